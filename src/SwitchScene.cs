/*
 * Scene transitions for menu buttons and level flow. Most routes fade out the music through
 * FondSonore when it is assigned, wait slightly longer than the fade, then load the scene named in
 * the inspector. Starting a new game also resets the run's PlayerPrefs, while NextLevel, GameOver
 * and Winner load at once.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class SwitchScene : MonoBehaviour {

    [Header("Buttons Options")]
    public string Chest;
    public string FirstLevel;
    public string nextLevel;
    public string gameOver;
    public string winner;
    public string Credits;
    public string menu;

    [Header("LevelScene")]
    string NameLevel1 = "Lv1";
    string NameLevel2 = "Lv2";
    string NameLevel3 = "Lv3";

    [Header("Transition Parameter")]
    public SoundVolume FondSonore;
    public GameObject FadeImmersion;
    public GameObject FadeMenu;


    public void ChoiceCharacter()
    {
        StartCoroutine(WaitGoSelect());
    }

    IEnumerator WaitGoSelect()
    {
        if(FondSonore != null)
        {
            FondSonore.StopMusic(2.75f);
        }
        yield return new WaitForSeconds(3f);
        SceneManager.LoadScene(Chest);
    }

    public void StartGame()
    {
        FadeImmersion.SetActive(true);

        // The fade object carries either a FadeScript or a FadeMenu; without a FadeScript, a
        // FadeMenu is assumed present.
        if (FadeImmersion.GetComponent<FadeScript>() == null){
            FadeImmersion.GetComponent<FadeMenu>().FadeWhite();
        }
        else
        {
            FadeImmersion.GetComponent<FadeScript>().FadeIn(2);
        }

        StartCoroutine(WaitForRestetScore());
    }

    /// <summary>
    /// Restet tout les player prefs
    /// </summary>
    /// <returns></returns>
    IEnumerator WaitForRestetScore()
    {
        if (FondSonore != null)
        {
            FondSonore.StopMusic(2.75f);
        }
        // Music fades over 2.75 s and the load follows after 3 s.
        yield return new WaitForSeconds(3f);
        // LoadScene completes later, so the resets below still run in this step and are in place
        // when the first level starts.
        SceneManager.LoadScene(FirstLevel);

        //Retour à 3 vies
        PlayerPrefs.SetInt("PlayersLife", 3);

        //Ptaya Number Of visite 
        PlayerPrefs.SetInt("Num Of Visite In" + NameLevel1, 0);
        // Zero visits puts each level's fall step back to the base -0.05 in SpawnnerCube.
        PlayerPrefs.SetInt("Num Of Visite In" + NameLevel2, 0);
        PlayerPrefs.SetInt("Num Of Visite In" + NameLevel3, 0);

        //Score total
        PlayerPrefs.SetInt("PlayersScore", 0);
        //Score du joueur 1
        PlayerPrefs.SetInt("ScorePlayer1", 0);
        // BestScore is left untouched, so the high score survives a new game; the level scores are
        // cleared by Scoring on scene start.
        PlayerPrefs.SetInt("ScorePlayer2", 0);
    }

    public void NextLevel ()
    {
        SceneManager.LoadScene(nextLevel);
    }

    public void NextLevelAfterCinématique()
    {
        // The fade runs only when a FadeMenu is present; the music fade and the load happen either
        // way.
        if (FadeImmersion != null && FadeImmersion.GetComponent<FadeMenu>())
        {
            FadeImmersion.SetActive(true);
            FadeImmersion.GetComponent<FadeMenu>().FadeChangeScene();
        }

        StartCoroutine(GoNextAC());
    }

    IEnumerator GoNextAC()
    {
        if (FondSonore != null)
        {
            FondSonore.StopMusic(1.25f);
        }
        yield return new WaitForSeconds(1.5f);
        SceneManager.LoadScene(nextLevel);
    }

    public void GameOver()
    {
        SceneManager.LoadScene(gameOver);
    }

    public void Winner()
    {
        SceneManager.LoadScene(winner);
    }

    public void GoCredits()
    {
        StartCoroutine(WaitGoCredits());
    }


    IEnumerator WaitGoCredits()
    {
        if (FondSonore != null)
        {
            FondSonore.StopMusic(1.25f);
        }
        yield return new WaitForSeconds(1.5f);
        SceneManager.LoadScene(Credits);
    }

    public void Menu()
    {
        if (FadeImmersion != null && FadeImmersion.GetComponent<FadeMenu>())
        {
            FadeImmersion.SetActive(true);
            FadeImmersion.GetComponent<FadeMenu>().FadeChangeScene();
        }

        StartCoroutine(GoMenu());
    }


    IEnumerator GoMenu()
    {
        if (FondSonore != null)
        {
            FondSonore.StopMusic(1.25f);
        }
        yield return new WaitForSeconds(1.5f);
        SceneManager.LoadScene(menu);
    }

    public void Quit()
    {
        StartCoroutine(WaitToQuit());
    }

    IEnumerator WaitToQuit()
    {
        if (FondSonore != null)
        {
            FondSonore.StopMusic(2.75f);

        }
        yield return new WaitForSeconds(3f);
        Application.Quit();
    }
}
