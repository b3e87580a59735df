/*
 * Moves an obstacle back and forth along world x between two bounds at a set speed, picking its
 * behaviour each frame from movementType. isLeftMoving holds the current direction between frames
 * and flips when the position passes a bound, so the obstacle swings from side to side.
 */
using UnityEngine;


namespace Models
{
    public enum ObstacleMovementType
    {
        UnMove,
        DownUp,
        UpDown,
        RightLeft,
        LeftRight,
        RotateAround
    }

    public class ObstacleAnimation : MonoBehaviour
    {
        public ObstacleAnimation()
        {
            
        }

        public ObstacleMovementType movementType;

        /// <summary>
        /// Starting direction: false means the first frames move right.
        /// </summary>
        public bool isLeftMoving = false;
        public bool isUpMoving = false;

        /// <summary>
        /// These are world x positions, not offsets from where the obstacle starts.
        /// </summary>
        public float leftUpperBound = -0.3f;    // for horizontal movement
        public float rightUpperBound = 0.3f;

        public float upUpperBound = -0.3f;  // for vertical movement
        public float downUpperBound = 0.3f;

        /// <summary>
        /// World units per second, because each step is scaled by Time.deltaTime.
        /// </summary>
        public float speed = 0.3f;

        /// <summary>
        /// The bound is checked after the step, so the object can pass a bound by one frame's move;
        /// at x=0.299 with a 0.01 step it reaches 0.309 before turning.
        /// </summary>
        private void LeftRightMove()
        {
            if (isLeftMoving)
            {
                transform.position -= Vector3.right * speed * Time.deltaTime;

                if (transform.position.x < leftUpperBound)
                    isLeftMoving = false;
            }
            else
            {
                transform.position += Vector3.right * speed * Time.deltaTime;

                if (transform.position.x > rightUpperBound)
                    isLeftMoving = true;
            }
        }

        /// <summary>
        /// Moves horizontally on the x bounds, the same as LeftRightMove; Update never calls it.
        /// </summary>
        private void UpDownMove()
        {
            if (isLeftMoving)
            {
                transform.position -= Vector3.right * speed * Time.deltaTime;

                if (transform.position.x < leftUpperBound)
                    isLeftMoving = false;
            }
            else
            {
                transform.position += Vector3.right * speed * Time.deltaTime;

                if (transform.position.x > rightUpperBound)
                    isLeftMoving = true;
            }
        }

        void Update()
        {
            // Only RightLeft and LeftRight move the object, and both call LeftRightMove, so the
            // starting direction comes from isLeftMoving and not from the enum value.
            switch (movementType)
            {
                case ObstacleMovementType.UpDown:
                    break;
                case ObstacleMovementType.DownUp:
                    break;
                case ObstacleMovementType.RightLeft:
                case ObstacleMovementType.LeftRight:
                    LeftRightMove();
                    break;
                case ObstacleMovementType.RotateAround:
                    break;
                case ObstacleMovementType.UnMove:
                    break;
            }
        }
    }
}
