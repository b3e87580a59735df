/*
 * When a Dot-tagged collider enters the trigger, it copies originalDot at that dot's position and
 * rotation, then destroys itself.
 */
using UnityEngine;
using Apps;

/// <summary>
/// ドットを複製させる機能
/// </summary>
public class ItemDot : MonoBehaviour {

    /// <summary>
    /// 複製モデル。
    /// </summary>
    public GameObject originalDot;

    void OnTriggerEnter2D(Collider2D other) {
        if (other.gameObject.tag == Tag.Dot) {
            Instantiate(originalDot, other.transform.position, other.transform.rotation);
            Destroy(gameObject);
        }
    }
}
