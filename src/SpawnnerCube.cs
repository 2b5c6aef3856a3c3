/*
 * Spawns falling blocks at random x positions under this object until the Progression object
 * climbs past y 60. The blocks' fall step grows with the number of visits to the level, read from
 * a PlayerPrefs key built from DifficultyManager.NameLevel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SpawnnerCube : MonoBehaviour {

    public GameObject Progression;
    public List<GameObject> Cube;
    float LargeurSpawner = 13.5f;
    float SpeedBlock = -0.05f;

    [Header("ScreenShale")]
    public ScreenShaker ScreenShake;

    [Header("Difficulty Manager")]
    public DifficultyManager DifficultyManager;

    private void Awake()
    {
        // Up to PositionInTime.Count visits, the base step of -0.05 is kept.
        if (PlayerPrefs.GetInt("Num Of Visite In" + DifficultyManager.NameLevel) <= DifficultyManager.PositionInTime.Count)
        {
            SpeedBlock = -0.05f;
        }

        //Passer un certain nombre de fois censé augmenter la difficulter
        if (PlayerPrefs.GetInt("Num Of Visite In" + DifficultyManager.NameLevel) > DifficultyManager.PositionInTime.Count && SpeedBlock > -0.1f)
        {
            // Beyond that, each visit adds 0.001 to the fall step, down to -0.1. For example, 20
            // visits gives -0.05 - 0.02 = -0.07.
            SpeedBlock = Mathf.Max(-0.1f, -0.05f + (- PlayerPrefs.GetInt("Num Of Visite In" + DifficultyManager.NameLevel) * 0.001f));
        }
    }

    // Use this for initialization
    void Start () {
        StartCoroutine(SpawnCube());
        Debug.Log(SpeedBlock);
    }

    IEnumerator SpawnCube()
    {
        if  (Progression.transform.position.y <= 60)
        {
            Vector3 position = new Vector3(UnityEngine.Random.Range(-LargeurSpawner, LargeurSpawner), transform.position.y, transform.position.z);

            // Picks one prefab at random; Cube must hold at least one prefab carrying a
            // CubeScript.
            GameObject CloneCube = Instantiate(Cube[UnityEngine.Random.Range(0, Cube.Count)], position, Quaternion.identity);
            // SetParent keeps the world position by default, so the block stays at its random x.
            CloneCube.transform.SetParent(gameObject.transform);
            CloneCube.GetComponent<CubeScript>().Speed = SpeedBlock;
            CloneCube.GetComponent<CubeScript>().ScreenShake = ScreenShake;
            // The int overload of Random.Range excludes its maximum, so the gap is 3, 4 or 5
            // seconds. The next spawn runs as a new coroutine, and once Progression is above 60
            // the chain ends.
            yield return new WaitForSeconds(UnityEngine.Random.Range(3, 6));
            StartCoroutine(SpawnCube());
        }
    }

    /// <summary>
    /// Cube representant la zone de spawn dans la scen
    /// </summary>
    void OnDrawGizmos()
    {
        Gizmos.color = Color.gray;

        Gizmos.DrawWireCube(new Vector2(0, transform.position.y), new Vector3(LargeurSpawner * 2, 2, 1));
    }
}
