/*
 * Moves its object up 10 units per second along its local y axis.
 */
using UnityEngine;

public class Overlay : MonoBehaviour
{
    void Update()
    {
        transform.Translate(new Vector3(0, 10 * Time.deltaTime));
    }
}
