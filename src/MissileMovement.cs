/*
 * Moves the object up by MissileSpeed world units each frame, not scaled by frame time, and
 * destroys it once Life, counted in seconds, exceeds Death (2 s by default).
 */
using UnityEngine;

public class MissileMovement : MonoBehaviour
{
	[Header("Limite du Missile")]
    private float Borning;
    public float Life;
    private Vector3 pos;
    public float Death = 2.0f;

    [Header("Decalage_X du Missile")]
    public float MissileSpeed = 0.5f;

    void Start()
    {
        Borning = transform.position.y;	
    }
    void Update()
    {
        pos = transform.position;
        pos.y += MissileSpeed;
        transform.position = pos;
       
        Life += Time.deltaTime;
        if (Life > Death)
        {
            Destroy(gameObject);
        }
    }
}
