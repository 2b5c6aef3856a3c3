/*
 * At Start, spawns NumberEnemySpawn copies of the Enemy object, each at a random offset from the
 * spawner within the X and Y ranges, then parents and activates each one; in the editor a wire box
 * marks the area.
 */
using UnityEngine;

public class EnnemySpawnerStart : MonoBehaviour
{

    // Spawn d'un ennemi 

    [Header("Enemy")]
    public GameObject Enemy;

    [Header("Spawn Position")]
    public int NumberEnemySpawn;

    [Space]
    public float MinY;
    public float MaxY;
    [Space]
    public float MinX;
    public float MaxX;

    [Header("Gizmos")]
    public Color GizmosColor;

    void Start()
    {

        
        for (int i = 0; i < NumberEnemySpawn; i++)
        {
            // Position des ennemis quand il spawnent
            float randomY = UnityEngine.Random.Range(MinY, MaxY);
            float randomX = UnityEngine.Random.Range(MinX, MaxX);


            Vector3 position = transform.position + new Vector3(randomX, randomY, 0);

            GameObject enemy = Instantiate(Enemy, position, Quaternion.identity);
            enemy.transform.SetParent(this.transform);
            // Activating after parenting means an Enemy object saved inactive still appears
            // active.
            enemy.SetActive(true);

        }
        

    }

    private void OnDrawGizmos()
    {
        // Crée une zone de spawn afin de mieux les visualiser sur l'écran
        Gizmos.color = GizmosColor;
        // The box is centered on the spawner with half-sizes MaxX and MaxY, so MaxX 3 and MaxY 2
        // give a 6 by 4 box.
        Gizmos.DrawWireCube(transform.position, new Vector3(MaxX * 2, MaxY * 2, 1));

    }
}
