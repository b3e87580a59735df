using UnityEngine;


namespace Models
{
    /// <summary>
    /// Has no members and is not referenced by any shown code.
    /// </summary>
    public enum ObstacleSize
    {
        Small,
        Medium,
        Large
    }

    public enum ObstacleColor
    {
        Red,
        Yellow,
        Green
    }

    public enum ObstacleShape
    {
        Rectangle,
        Circle
    }
}
