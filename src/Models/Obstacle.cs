/*
 * Pushes an obstacle along one axis with a force that swings with a sine wave, chosen by
 * movementType. It also destroys Dot-tagged objects that hit it when its color is the enum's zero
 * value. Shape and size are held as data only.
 */
using UnityEngine;
using Apps;

namespace Models {
    /// <summary>
    /// 障害物のクラス
    /// </summary>
    [RequireComponent(typeof(Rigidbody2D))]
    public class Obstacle : MonoBehaviour {
		
        /// <summary>
        /// 障害物が動く方向のタイプ。
        /// </summary>
        public ObstacleMovementType movementType;

        /// <summary>
        /// 障害物の色。
        /// </summary>
        public ObstacleColor color = ObstacleColor.Yellow;

        /// <summary>
        /// 障害物の形。
        /// </summary>
        public ObstacleShape shape = ObstacleShape.Circle;

        /// <summary>
        /// 障害物の大きさ。
        /// </summary>
        public ObstacleSize size = ObstacleSize.Medium;

        /// <summary>
        /// 障害物の移動速度。
        /// </summary>
        public float speed = 0.005f;
		
		// Use this for initialization
		void Start () {
		}
		
		// Update is called once per frame
		void Update () {
	        // The force follows sin(Time.time), so it changes sign every π seconds. DownUp and
	        // LeftRight are the negated forms of UpDown and RightLeft. speed scales the force, not
	        // a velocity.
	        switch (movementType) {
	            case ObstacleMovementType.UpDown: rigidbody2D.AddForce(speed * Vector2.up * Mathf.Sin(Time.time)); break;
	            case ObstacleMovementType.DownUp: rigidbody2D.AddForce(-speed * Vector2.up * Mathf.Sin(Time.time)); break;
	            case ObstacleMovementType.RightLeft: rigidbody2D.AddForce(speed * Vector2.right * Mathf.Sin(Time.time)); break;
	            case ObstacleMovementType.LeftRight: rigidbody2D.AddForce(-speed * Vector2.right * Mathf.Sin(Time.time)); break;
                case ObstacleMovementType.UnMove: break;
	        }
		}

        /// <summary>
        /// 既定の色の障害物にぶつかったドットを消す。
        /// </summary>
		void OnCollisionEnter2D(Collision2D other) {
		    // Only an obstacle whose color equals default(ObstacleColor) removes dots. Obstacles
		    // of other colors leave colliding dots to the physics engine.
		    if (color == default(ObstacleColor) &&
		        other.gameObject.tag == Tag.Dot) {

                Destroy(other.gameObject);
            }
		}
	}
}
