/*
 * Makes each dot chase the Player by setting its velocity every frame, and destroys the dot once
 * it falls more than 1.1 units below the camera.
 */
using UnityEngine;
using Apps;

public class Dot : MonoBehaviour {

	private Player player;

    private float maxSpeed = 25f;
	
	// Use this for initialization
	void Start () {
        player = GameObject.FindGameObjectWithTag(Tag.Player).GetComponent<Player>();
	}
	
	// Update is called once per frame
	void Update () {
        Vector3 diff = player.transform.position - transform.position;
        // Weighting the vertical gap 2.5 times makes dots close height differences faster.
        diff.y *= 2.5f;

        var distance = diff.magnitude;
        var direction = diff.normalized;

        // Speed is 5 per unit of distance, capped at 25: distance 2 gives 10, distance 6 gives 25.
        rigidbody2D.velocity = direction * Mathf.Min(5f * distance, maxSpeed);

        if (transform.position.y < Camera.main.transform.position.y - 1.1f) {
            Destroy(gameObject);
        }
	}
}
