/*
 * Keeps the shared score keys in PlayerPrefs in step with the HUD and the death and end-of-level
 * panels. Each frame it sums both players' totals into PlayersScore and raises BestScore when that
 * sum is higher. Once UIManager sets EndOrDeath, Update counts each player's displayed level gain
 * up in steps of 25 toward the level score that CubeScript accumulates. When both counters match,
 * the death and end coroutines slide the gain labels away and pulse and refresh the totals. The
 * end coroutine then sets SpeedLevel.CanGoToNext so the next scene can load.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using DG.Tweening;



public class Scoring : MonoBehaviour
{
    [Header("Transition Level")]
    public SpeedLevel ProgLevelScript;

    [Header("Text Score")]
    public Text PlayersScoreHUD;
    public Text BestScoreHUD;
    [Space]
    public Text PlayersScoreDeath;
    public Text PlayersScoreEnd;
    public Text BestScoreDeath;
    public Text BestScoreEnd;
    [Space]
    public Transform ScoreTotP1Death;
    public Transform ScoreTotP1End;
    public Text ScorePlayer1TotalDeath;
    public Text ScorePlayer1TotalEnd;
    public Transform ScoreTotP2Death;
    public Transform ScoreTotP2End;
    public Text ScorePlayer2TotalDeath;
    public Text ScorePlayer2TotalEnd;
    [Space]
    public GameObject ScoreP1LvDeath;
    public GameObject ScoreP1LvEnd;
    public Text ScoreP1LevelDeath;
    public Text ScoreP1LevelEnd;
    /// <summary>
    /// Displayed gain for P1, counted up toward ScorePlayer1Level; starts at 0 each scene.
    /// </summary>
    int P1ScoreLevel;
    public GameObject ScoreP2LvDeath;
    public GameObject ScoreP2LvEnd;
    public Text ScoreP2LevelDeath;
    public Text ScoreP2LevelEnd;
    int P2ScoreLevel;

    [Header("AudioSOurce")]
    public AudioSource CounterDeathP1;
    public AudioSource CounterDeathP2;
    public AudioSource CounterEndP1;
    public AudioSource CounterEndP2;
    [Space]
    public AudioSource ScoreAdingDeathP1;
    public AudioSource ScoreAdingDeathP2;
    public AudioSource ScoreAdingEndP1;
    public AudioSource ScoreAdingEndP2;



    [Header("Animation")]
    public bool EndOrDeath;


    void Start()
    {
        BestScoreHUD.text = "High : " + PlayerPrefs.GetInt("BestScore");
        PlayersScoreHUD.text = "Score : " + PlayerPrefs.GetInt("PlayersScore");

        // Level gains start from zero each scene, while the run totals ScorePlayer1 and
        // ScorePlayer2 carry over.
        PlayerPrefs.SetInt("ScorePlayer1Level", 0);
        PlayerPrefs.SetInt("ScorePlayer2Level", 0);

        // Totals shown here are the values at scene start; the score coroutines rewrite them once
        // the gains have been counted in.
        ScorePlayer1TotalDeath.text = "P1 : " + PlayerPrefs.GetInt("ScorePlayer1");
        ScorePlayer2TotalDeath.text = "P2 : " + PlayerPrefs.GetInt("ScorePlayer2");

        ScorePlayer1TotalEnd.text = "P1 : " + PlayerPrefs.GetInt("ScorePlayer1");
        ScorePlayer2TotalEnd.text = "P2 : " + PlayerPrefs.GetInt("ScorePlayer2");
    }

    // Update is called once per frame
    void Update()
    {
        //Recupeer alla diférenete place  de la variable PlayerPrefs.GetInt("BestScore") 
        BestScoreHUD.text = "High : " + PlayerPrefs.GetInt("BestScore");
        PlayersScoreHUD.text = "Score : " + PlayerPrefs.GetInt("PlayersScore");

        BestScoreDeath.text = "High : " + PlayerPrefs.GetInt("BestScore");
        PlayersScoreDeath.text = "Score : " + PlayerPrefs.GetInt("PlayersScore");
        // The counters are written before they are advanced below, so the panels show the previous
        // frame's value.
        ScoreP1LevelDeath.text = "+ " + P1ScoreLevel;
        ScoreP2LevelDeath.text = "+ " + P2ScoreLevel;

        BestScoreEnd.text = "High : " + PlayerPrefs.GetInt("BestScore");
        PlayersScoreEnd.text = "Score : " + PlayerPrefs.GetInt("PlayersScore");
        ScoreP1LevelEnd.text = "+ " + P1ScoreLevel;
        ScoreP2LevelEnd.text = "+ " + P2ScoreLevel;

        //le score des joueurs correspond à la somme de leur score
        PlayerPrefs.SetInt("PlayersScore", PlayerPrefs.GetInt("ScorePlayer1") + PlayerPrefs.GetInt("ScorePlayer2"));

        //Remplacement du meilleur score si le PlayerprefsScore est plus grand que le BestScore
        if (PlayerPrefs.GetInt("PlayersScore") > PlayerPrefs.GetInt("BestScore"))
        {
            PlayerPrefs.SetInt("BestScore", PlayerPrefs.GetInt("PlayersScore"));
        }


        //Anim Fin de niveau
        if (EndOrDeath == true)
        {
            // Each frame adds 25 to each counter still below its target and plays its tick sounds.
            // For example, a P1 level score of 200 is reached after 8 frames (25, 50, ..., 200),
            // while P2 counts in the same frames independently.
            PointLevelP1();
            PointLevelP2();

            // Both targets reached; if both level scores are 0, this holds on the first frame.
            if (P1ScoreLevel == PlayerPrefs.GetInt("ScorePlayer1Level") && P2ScoreLevel == PlayerPrefs.GetInt("ScorePlayer2Level"))
            {
                StartCoroutine(DeathScoreAnimation());
                StartCoroutine(EndScoreAnimation());

                // Muting both counter sources cuts off any tick still playing from the last step.
                CounterDeathP1.mute = true;
                CounterEndP1.mute = true;

                CounterDeathP2.mute = true;
                CounterEndP2.mute = true;
            }
        }
    }


    IEnumerator PointLevelAnim()
    {
        yield return new WaitForSeconds(0.25f);
        if (P1ScoreLevel < PlayerPrefs.GetInt("ScorePlayer1Level"))
        {
            P1ScoreLevel++;
        }

        if (P1ScoreLevel == PlayerPrefs.GetInt("ScorePlayer1Level"))
        {
            if (P2ScoreLevel < PlayerPrefs.GetInt("ScorePlayer2Level"))
            {
                P2ScoreLevel++;
            }
        }
    }

    void PointLevelP1()
    {
        if (P1ScoreLevel < PlayerPrefs.GetInt("ScorePlayer1Level"))
        {
            P1ScoreLevel += 25;
            CounterDeathP1.Play();
            CounterEndP1.Play();
        }
    }

    void PointLevelP2()
    {
        if (P2ScoreLevel < PlayerPrefs.GetInt("ScorePlayer2Level"))
        {
            P2ScoreLevel += 25;

            CounterDeathP2.Play();
            CounterEndP2.Play();
        }
    }

    IEnumerator DeathScoreAnimation()
    {
        CounterDeathP1.mute = true;
        CounterDeathP2.mute = true;

        // Cleared before the first yield, so the next Update does not restart either coroutine;
        // StartCoroutine runs each one up to its first yield at once.
        EndOrDeath = false;
        yield return new WaitForSeconds(0.25f);
        Sequence ScoreLvP1Anim = DOTween.Sequence();
        // After a 0.25 s pause, the gain labels slide to local Y 0 over 0.25 s. 0.15 s later the
        // adding sounds play and the labels are hidden before that slide has fully run.
        ScoreLvP1Anim.Append(ScoreP1LvDeath.GetComponent<RectTransform>().DOLocalMoveY(0, 0.25f));

        Sequence ScoreLvP2Anim = DOTween.Sequence();
        ScoreLvP2Anim.Append(ScoreP2LvDeath.GetComponent<RectTransform>().DOLocalMoveY(0, 0.25f));

        yield return new WaitForSeconds(0.15f);

        ScoreAdingDeathP1.Play();
        ScoreAdingDeathP2.Play();

        ScoreP1LvDeath.SetActive(false);
        Sequence ScoreTotP1Anim = DOTween.Sequence();
        // Each total pulses to scale 0.5 and back to 0.4, 0.1 s per step.
        ScoreTotP1Anim.Append(ScoreTotP1Death.DOScale(new Vector2(0.5f, 0.5f), 0.1f));
        ScoreTotP1Anim.Append(ScoreTotP1Death.DOScale(new Vector2(0.4f, 0.4f), 0.1f));

        ScoreP2LvDeath.SetActive(false);
        Sequence ScoreTotP2Anim = DOTween.Sequence();
        ScoreTotP2Anim.Append(ScoreTotP2Death.DOScale(new Vector2(0.5f, 0.5f), 0.1f));
        ScoreTotP2Anim.Append(ScoreTotP2Death.DOScale(new Vector2(0.4f, 0.4f), 0.1f));

        yield return new WaitForSeconds(0.075f);
        // The total now includes the level gain, since CubeScript adds each hit to both keys; for
        // example, 300 at scene start plus a 200 gain shows P1 : 500.
        ScorePlayer1TotalDeath.text = "P1 : " + PlayerPrefs.GetInt("ScorePlayer1");
        ScorePlayer2TotalDeath.text = "P2 : " + PlayerPrefs.GetInt("ScorePlayer2");
    }


    IEnumerator EndScoreAnimation()
    {
        CounterEndP1.mute = true;
        CounterEndP2.mute = true;

        EndOrDeath = false;
        yield return new WaitForSeconds(0.25f);
        Sequence ScoreLvP1Anim = DOTween.Sequence();
        ScoreLvP1Anim.Append(ScoreP1LvEnd.GetComponent<RectTransform>().DOLocalMoveY(0, 0.25f));

        Sequence ScoreLvP2Anim = DOTween.Sequence();
        ScoreLvP2Anim.Append(ScoreP2LvEnd.GetComponent<RectTransform>().DOLocalMoveY(0, 0.25f));

        yield return new WaitForSeconds(0.15f);

        ScoreAdingEndP1.Play();
        ScoreAdingEndP2.Play();

        ScoreP1LvEnd.SetActive(false);

        Sequence ScoreTotP1Anim = DOTween.Sequence();
        // The end panel pulses less, to 0.45, before settling at 0.4.
        ScoreTotP1Anim.Append(ScoreTotP1End.DOScale(new Vector2(0.45f, 0.45f), 0.1f));
        ScoreTotP1Anim.Append(ScoreTotP1End.DOScale(new Vector2(0.4f, 0.4f), 0.1f));

        ScoreP2LvEnd.SetActive(false);
        Sequence ScoreTotP2Anim = DOTween.Sequence();
        ScoreTotP2Anim.Append(ScoreTotP2End.DOScale(new Vector2(0.45f, 0.45f), 0.1f));
        ScoreTotP2Anim.Append(ScoreTotP2End.DOScale(new Vector2(0.4f, 0.4f), 0.1f));

        yield return new WaitForSeconds(0.075f);
        ScorePlayer1TotalEnd.text = "P1 : " + PlayerPrefs.GetInt("ScorePlayer1");
        ScorePlayer2TotalEnd.text = "P2 : " + PlayerPrefs.GetInt("ScorePlayer2");

        // The 2 s hold keeps the final totals on screen before SpeedLevel, which reads CanGoToNext
        // every frame, marks scoring finished and starts its 2.5 s delay to the next level.
        yield return new WaitForSeconds(2f);

        ProgLevelScript.CanGoToNext = true;
    }
}
