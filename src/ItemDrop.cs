/*
 * Moves the object down every frame at Speed units per second, scaled by the frame time.
 */
using UnityEngine;

public class ItemDrop : MonoBehaviour
{
    public float Speed;

    private Vector3 VoyagePosition;

    private void Update()
    {
        Vector3 MoveUp = new Vector3(0,1,0);
    
        // Apply speed
        MoveUp *= Speed * Time.deltaTime;

        VoyagePosition = transform.position;
        VoyagePosition -= MoveUp;

        transform.position = VoyagePosition;
    }




}
