/*
 * Declares enums for obstacle size, color and shape in the Models namespace.
 */
using UnityEngine;


namespace Models
{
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
