/*
 * Fades an AudioSource with DOTween, using the volume the component has at Awake as the peak. With
 * SoundArrivé set, the volume ramps up over TimeToPush, holds for 5 s, then fades out over four
 * times TimeToPush. Otherwise the script waits TimeWaitForLunch, starts playback and fades in over
 * 10 s. StopMusic and PlayMusicAgain let other code stop playback and restart the delayed fade-in.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class SoundVolume : MonoBehaviour
{
    private AudioSource FondSonore;
    private float TimeBeforeStop = 5f;
    public float TimeWaitForLunch;
    public float TimeToPush;
    private float MaxVolume;
    public bool SoundArrivé = false;

    void Awake()
    {
        FondSonore = GetComponent<AudioSource>();
        MaxVolume = FondSonore.volume;
        if (SoundArrivé)
        {
            StartCoroutine(MusicArrivé());
        } else 
        {
            StartCoroutine(StartMusic(TimeWaitForLunch));
        }
    }

    IEnumerator StartMusic(float Seconds)
    {
        yield return new WaitForSeconds(Seconds);
        FondSonore.Play();
        DOTween.To(x => FondSonore.volume = x, 0, MaxVolume, 10);
    }

    IEnumerator MusicArrivé()
    {
        DOTween.To(x => GetComponent<AudioSource>().volume = x, 0, MaxVolume, TimeToPush);
        yield return new WaitForSeconds(TimeBeforeStop);
        DOTween.To(y => GetComponent<AudioSource>().volume = y, MaxVolume, 0, TimeToPush * 4);
    }

    public void StopMusic(float sec)
    {
        // The tween's start volume is read before the next line zeroes it, and Stop halts playback
        // after sec seconds.
        DOTween.To(y => FondSonore.volume = y, FondSonore.volume, 0, 0.75f);
        StartCoroutine(Stop(sec));
        FondSonore.volume = 0;
    }

    public void PlayMusicAgain()
    {
        StartCoroutine(StartMusic(TimeWaitForLunch));
    }

    IEnumerator Stop(float sec)
    {
        yield return new WaitForSeconds(sec);
        FondSonore.Stop();
    }
}
