/*
 * Turns on SpawnZone when a 2D trigger contact comes from an object tagged ActivateSpawner, and
 * draws a 20 by 1 wire box at its position in the editor.
 */
using UnityEngine;

public class EnableSpawn : MonoBehaviour
{
    public GameObject SpawnZone;

    [Header("Gizmos")]
    public Color GizmosColor;

    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.gameObject.tag == "ActivateSpawner")
        {
            SpawnZone.SetActive(true);
        }
    }

    private void OnDrawGizmos()
    {
        Gizmos.color = GizmosColor;
        Gizmos.DrawWireCube(transform.position, new Vector3(20, 1, 1));
    }
}
