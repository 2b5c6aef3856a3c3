/*
 * Scales a level by how often it has been entered: Awake raises a per-level visit counter in
 * PlayerPrefs and moves Progression to the PositionInTime point for that visit. Once the visits
 * run past the list, a delayed coroutine sets each GridSpawner's NbEnnemy from the visit count.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DifficultyManager : MonoBehaviour
{
    public string NameLevel;
    public GameObject Progression;
    public List<Vector2> PositionInTime = new List<Vector2>();

    public List<GridSpawner> SpawnerEnemy = new List<GridSpawner>();

    private void Awake()
    {
        if (SpawnerEnemy.Count != 0)
        {
            for (int a = 0; a < SpawnerEnemy.Count; a++)
            {
                SpawnerEnemy[a].TotalCount = SpawnerEnemy[a].xCount * SpawnerEnemy[a].yCount;
                // Three quarters of the cells, by integer division: 5 x 4 = 20 gives 20 - 20/4 =
                // 15.
                SpawnerEnemy[a].MaxCount = SpawnerEnemy[a].TotalCount - SpawnerEnemy[a].TotalCount / 4;
            }
        }


        PlayerPrefs.SetInt("Num Of Visite In" + NameLevel, PlayerPrefs.GetInt("Num Of Visite In" + NameLevel) + 1);

        // The counter was just raised, so the value minus one is the zero-based visit index, and
        // the first visit uses entry 0.
        if(PlayerPrefs.GetInt("Num Of Visite In" + NameLevel) - 1 <= PositionInTime.Count - 1)
        {
            Progression.transform.position = PositionInTime[PlayerPrefs.GetInt("Num Of Visite In" + NameLevel) - 1];
        }
        else
        {
            // PositionInTime must hold at least one entry.
            Progression.transform.position = PositionInTime[PositionInTime.Count - 1];

            if (SpawnerEnemy.Count != 0)
            {
                StartCoroutine(HowManyInstantiate());
            }

        }
        
    }
    IEnumerator HowManyInstantiate()
    {
        yield return new WaitForSeconds(0.5f);
        for (int a = 0; a < SpawnerEnemy.Count; a++)
        {
            // An index below MaxCount/3 is lifted to that floor. With MaxCount 15, index 3 gives
            // 5, index 8 gives 8 and index 20 gives 15.
            if(PlayerPrefs.GetInt("Num Of Visite In" + NameLevel) - 1 < SpawnerEnemy[a].MaxCount)
            {
                if (PlayerPrefs.GetInt("Num Of Visite In" + NameLevel) - 1 < SpawnerEnemy[a].MaxCount / 3)
                {
                    SpawnerEnemy[a].NbEnnemy = SpawnerEnemy[a].MaxCount / 3;
                }
                else
                {
                    SpawnerEnemy[a].NbEnnemy = PlayerPrefs.GetInt("Num Of Visite In" + NameLevel) - 1;
                }
            }
            else
            {
                SpawnerEnemy[a].NbEnnemy = SpawnerEnemy[a].MaxCount;
            }

        }
    }

    private void Update()
    {
        Debug.Log(PlayerPrefs.GetInt("Num Of Visite In" + NameLevel) - 1);
    }
}
