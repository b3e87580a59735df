using UnityEngine;

/// <summary>
/// 背景画面のスクロールのスクリプト
/// </summary>
public class Background : MonoBehaviour {

    /// <summary>
    /// 背景のスクロールの速度。
    /// </summary>
    public float FallDownSpeed { get; set; }

    // Use this for initialization
    void Start () {
        FallDownSpeed = 0.1f;
    }
	
	// Update is called once per frame
	void Update ()
	{
	    // Repeat wraps the offset into [0, 1) so the texture loops. At 0.1, one cycle takes one
	    // second. sharedMaterial affects every renderer using it.
	    var offset = Mathf.Repeat(Time.time * FallDownSpeed * 10, 1); // 10 倍数
	    var offsetVec = new Vector2(0, offset);
        renderer.sharedMaterial.SetTextureOffset("_MainTex", offsetVec);
	}
}
