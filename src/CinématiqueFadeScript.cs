/*
 * Plays a cinematic after a delay by enabling its Animator and audio, then after TimeOfCinématique
 * fades its music, shows the fade overlay and asks the scene switcher for the next level, all in
 * one coroutine started at Start.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine.UI;
using UnityEngine;

public class CinématiqueFadeScript : MonoBehaviour
{
    public float TimeBeforeLunch;
    public GameObject Cinématique;
    public float TimeOfCinématique;
    public GameObject Fade;

    public SwitchScene SceneManager;
    private void Start()
    {
        StartCoroutine(TransitionFadeCiné());

    }
    IEnumerator TransitionFadeCiné()
    {
        // The wait is cut by 0.75 seconds, so TimeBeforeLunch 2 gives a 1.25 second wait.
        yield return new WaitForSeconds(TimeBeforeLunch - 0.75f);

        // Lance la video
        Cinématique.GetComponent<Animator>().enabled = true;
        Cinématique.GetComponent<AudioSource>().Play();

        yield return new WaitForSeconds(TimeOfCinématique);


        Cinématique.GetComponent<SoundVolume>().StopMusic(1f);
        // Lance le fade
        Fade.SetActive(true);
        Fade.GetComponent<FadeMenu>().FadeChangeScene();

        SceneManager.NextLevelAfterCinématique();
    }

}
