using UnityEngine;

/// <summary>
/// Restricts the attached camera's viewport to the screen area between two world-space corners
/// as seen by the source camera, and scales its orthographic size to match.
/// </summary>

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
    /// <summary>
    /// Camera used to project the corners onto the screen.
    /// </summary>

    public Camera sourceCamera;

    /// <summary>
    /// Top-left corner of the viewport area.
    /// </summary>

    public Transform topLeft;

    /// <summary>
    /// Bottom-right corner of the viewport area.
    /// </summary>

    public Transform bottomRight;

    /// <summary>
    /// Full-aspect size, used to force the camera to stay the same size regardless of aspect ratio.
    /// </summary>

    public float fullSize = 1f;

	// Cache the camera component
    Camera mCam;

    void Start ()
    {
        mCam = camera;

        if (sourceCamera == null)
			sourceCamera = Camera.main;
	}

    void LateUpdate()
    {
        if (topLeft != null && bottomRight != null)
        {
            Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
            Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);
            // Normalized viewport rect: x comes from the top-left corner, y from the bottom-right,
            // because screen y grows upward. On a 1000x500 screen, with tl at (100,400) and br at
            // (600,100), the rect is (0.1, 0.2, 0.5, 0.6).
            Rect rect = new Rect(tl.x / Screen.width, br.y / Screen.height, (br.x - tl.x) / Screen.width, (tl.y - br.y) / Screen.height);
            // Orthographic size scales with the height fraction, so a viewport 0.6 of the screen
            // tall with fullSize 1 gets size 0.6.
            float size = fullSize * rect.height;

            // Camera properties are written only when they change.
            if (rect != mCam.rect)
                mCam.rect = rect;

            if (mCam.orthographicSize != size)
                mCam.orthographicSize = size;
        }
    }
}
