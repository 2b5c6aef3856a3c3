/*
 * Turns off the CircleCollider2D of any player missile that enters this trigger, so it stops
 * registering hits.
 */
using UnityEngine;

public class MslDestroy : MonoBehaviour
{

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "MissileP1" || other.tag == "MissileP2")
        {
            other.GetComponent<CircleCollider2D>().enabled = false;
        }
    }
}
