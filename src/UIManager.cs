using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// Reacts each frame to the LevelEnd and Dead flags set by SpeedLevel.
/// </summary>
public class UIManager : MonoBehaviour {

    [Header("Immersion")]
    public GameObject Immersion;
    public GameObject ImmersionReussi;
    public GameObject CongratulationFlou;
    public GameObject NuageAnim;
    public bool LevelEnd;

    [Header("Mort")]
    public GameObject FinImmersion;
    public Scoring ScoreManager;
    public bool ScoringAnimFinish;
    public bool  Dead;


    // Use this for initialization
    void Start () {
        Immersion.GetComponent<FadeScript>().FadeOut(5f);
    }
	
	// Update is called once per frame
	void Update () {
		if (LevelEnd)
        {
            // LevelEnd stays set, so the end is set off only on the frame the panel comes on.
            if (!ImmersionReussi.activeSelf)
            {
                NuageAnim.GetComponent<AnimNuage>().End();
                ImmersionReussi.SetActive(true);
                ImmersionReussi.GetComponent<AudioSource>().Play();

                // The score tally starts about 4 s after the level end (2.5 + 1.5).
                StartCoroutine(VisualENdLevel());
            }


            // Set by SpeedLevel once Scoring allows the level change. The fade overlay then comes
            // back with its text hidden.
            if(ScoringAnimFinish == true)
            {
                ScoringEndAnim();
            }
        }
        // Dead stays set, so the death panel and its sound start only once.
        if (Dead && !FinImmersion.activeSelf)
        {
            // Dead is set by SpeedLevel when Life is destroyed.
            FinImmersion.SetActive(true);
            FinImmersion.GetComponent<AudioSource>().Play();
        }
    }

    IEnumerator VisualENdLevel()
    {
        yield return new WaitForSeconds(2.5f);

        CongratulationFlou.SetActive(true);

        yield return new WaitForSeconds(1.5f);

        //Anim Score en P1 ou P2
        ScoreManager.EndOrDeath = true;
    }

    void ScoringEndAnim()
    {
        Immersion.SetActive(true);
        Immersion.GetComponentInChildren<Text>().enabled = false;
        
    }
}
