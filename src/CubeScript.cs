/*
 * A falling block that moves down each frame and is removed below y -550. When a player's missile
 * first enters its trigger, it freezes and credits that player's run and level scores in
 * PlayerPrefs. It also removes the missile, shakes the screen, and spawns short-lived particle and
 * floating-text effects. SpawnnerCube sets Speed and ScreenShake on each clone.
 */
using UnityEngine;

public class CubeScript : MonoBehaviour
{
    [Header("Vitesse")]
    public float Speed ;

    Vector3 pos;
    /// <summary>
    /// Points credited per hit, added to both the run total key and the level key that Scoring
    /// counts up.
    /// </summary>
    int Value = 100;

    [Header("Effect")]
    public GameObject FloatingTextPrefab;

    /// <summary>
    /// Set on the first missile hit so later triggers are ignored; the block stays frozen in place
    /// rather than being destroyed.
    /// </summary>
    bool StopMove;

    public ScreenShaker ScreenShake;
    public float Duration;

    public GameObject ParticuleLockCube;

    // Update is called once per frame
    void Update ()
    {
        // Speed is added per frame, not scaled by Time.deltaTime, so a Speed of -0.05 moves 0.05
        // units down each frame.
        pos = transform.position;
        pos.y += Speed;
        transform.position = pos;

        if (transform.position.y < -550)
        {
            Destroy(gameObject);
        }
	}

    void OnTriggerEnter2D(Collider2D other)
    {
        if (StopMove == false)
        {
            if (other.gameObject.tag == "MissileP1")
            {
                StopMove = true;
                GetComponent<AudioSource>().Play();
                PlayerPrefs.SetInt("ScorePlayer1", PlayerPrefs.GetInt("ScorePlayer1") + Value);
                PlayerPrefs.SetInt("ScorePlayer1Level", PlayerPrefs.GetInt("ScorePlayer1Level") + Value);

                Destroy(other.gameObject);
                ScreenShake.Shake(Duration);
                Speed = 0;
                Destroy(Instantiate(ParticuleLockCube, new Vector3(transform.position.x, transform.position.y, transform.position.z - 0.5f),
                     Quaternion.identity), 2);

                if (FloatingTextPrefab)
                {
                    ShowFloatingText();
                }
            }
            if (other.gameObject.tag == "MissileP2")
            {
                StopMove = true;
                GetComponent<AudioSource>().Play();
                PlayerPrefs.SetInt("ScorePlayer2", PlayerPrefs.GetInt("ScorePlayer2") + Value);
                PlayerPrefs.SetInt("ScorePlayer2Level", PlayerPrefs.GetInt("ScorePlayer2Level") + Value);

                Destroy(other.gameObject);
                ScreenShake.Shake(Duration);
                Speed = 0;
                Destroy(Instantiate(ParticuleLockCube, new Vector3(transform.position.x, transform.position.y, transform.position.z - 0.5f),
                     Quaternion.identity), 2);

                if (FloatingTextPrefab)
                {
                    ShowFloatingText();
                }
            }
        }
    }

    void ShowFloatingText()
    {
        // The text is set on the prefab before Instantiate, so the clone made on the next line
        // copies it.
        FloatingTextPrefab.GetComponent<TextMesh>().text = ""+Value;
        Destroy(Instantiate(FloatingTextPrefab, new Vector3(transform.position.x, transform.position.y, transform.position.z -1 ), Quaternion.identity), 0.5f);
    }
}
