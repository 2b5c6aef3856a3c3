/*
 * Moves the level's progression object up at Speed units per second and drives the level's end. It
 * halts for a boss at y 77 and flags death when Life is gone. At y 80 it starts the end sequence,
 * loading the next level once Scoring sets CanGoToNext.
 */
using UnityEngine;
using System.Collections;

public class SpeedLevel : MonoBehaviour {

    [Header("Progression")]
    public float Speed;
    private float SaveSpeed;
    float SecondsToChange = 2.5f;
    Vector3 VoyagePosition;
    public SwitchScene SceneManager;

    [Header("Reference")]
    public GameObject Life;
    public GameObject Boss;
    public bool BossFight;
    public GameObject ImmersionDialogue;

    [Header("Canvas")]
    public GameObject UIMan;

    [Header("Animation")]
    public CameraZooming ZoomingScript;
    public bool CanGoToNext;

    // Use this for initialization
    void Start () {
        SaveSpeed = Speed;
	}
	
	// Update is called once per frame
	void Update () {
        if (Boss != null)
        {
            if (gameObject.transform.position.y >= 77)
            {
                // Sets Speed to 0 every frame from y 77 while the boss exists; once Boss is
                // destroyed, the else branch restores 0.5 and the climb resumes toward 80.
                Speed -= Speed;
                StartCoroutine(ActiveBoos());
                ImmersionDialogue.SetActive(false);
            }
        }
        else
        {
            // Without a boss, the inspector Speed is replaced by 0.5 every frame.
            Speed = 0.5f;
        }

        if (Life == null)
        {
            // Follows the boss branch so that a lost Life overrides the 0.5 set there.
            Speed -= Speed;
        }

        Vector3 speed = new Vector3(0, 1, 0);
        speed *= Speed * Time.deltaTime;

        VoyagePosition = gameObject.transform.position;
        VoyagePosition += speed;
        gameObject.transform.position = VoyagePosition;

        if (gameObject.transform.position.y >= 80)
        {
            ZoomingScript.Zoom = true;
            UIMan.GetComponent<UIManager>().LevelEnd = true;
            if(CanGoToNext == true)
            {
                UIMan.GetComponent<UIManager>().ScoringAnimFinish = true;
                StartCoroutine(GotoNextLevel(SecondsToChange));
            }
        }

        if (Life == null)
        {
            UIMan.GetComponent<UIManager>().Dead = true;
        }
    }

    IEnumerator GotoNextLevel(float Seconds)
    {
        yield return new WaitForSeconds(Seconds);
        SceneManager.NextLevel();
    }

    IEnumerator ActiveBoos()
    {
        Boss.SetActive(true);
        yield return new WaitForSeconds(2);
        BossFight = true;
    }
}
