using UnityEngine;
using Apps;

public class DamageObstacle : MonoBehaviour 
{
    public DamageObstacle()
    {
        
    }

    // when dot collide with any obstacle then OnCollisionEnter2D will be called
    void OnCollisionEnter2D(Collision2D other)
    {
	    // Only objects tagged as dots are removed; any other collision is ignored.
	    if (other.gameObject.tag == Tag.Dot)
        {
            Destroy(other.gameObject);    // the dot will be removed
        }
    }
}
