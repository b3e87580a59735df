/*
 * Drags the object with the mouse. While the left button is held, each frame adds the scaled mouse
 * movement since the last frame to the position. The new position is clamped horizontally and kept
 * in a range relative to the main camera vertically.
 */
using UnityEngine;

public class Player : MonoBehaviour 
{
    #region variables

    private bool isPressed = false;
    private Vector3 prevPosition;
    #endregion

    #region properties

    private Vector3 NavigatePosition
    {
        get
        {
            return Input.mousePosition;
        }
    }

    #endregion

    // Use this for initialization
    void Start()
    {
        prevPosition = Vector3.zero;
    }

    // Update is called once per frame
    void Update () 
    {
        Vector3 presentPosition = NavigatePosition;
        // The pixel change is multiplied by 0.005, so a 100-pixel move shifts the object 0.5
        // units.
        Vector3 adjustedNavigatePosition = 
                        (transform.position + (presentPosition - prevPosition) * 0.005f);

        adjustedNavigatePosition.x = Mathf.Clamp(adjustedNavigatePosition.x, -0.6f, 0.6f);
        adjustedNavigatePosition.y = Mathf.Clamp(adjustedNavigatePosition.y,
                                                 Camera.main.transform.position.y - 0.7f,
                                                 Camera.main.transform.position.y + 0.9f);

        if (isPressed)
             transform.position = adjustedNavigatePosition;

        // Saved every frame, even when not pressed, so a new press never applies movement made
        // before it.
        prevPosition = presentPosition;

        if(Input.GetMouseButtonDown(0))
        {
            isPressed = true;
        }
        if(Input.GetMouseButtonUp(0))
        {
            isPressed = false;
        }
    }
}
