using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AnimSkipCinematique : MonoBehaviour
{
    public float TimeEffect;

    public float Min = 0.25f;
    public float Max = 0.5f;

    private SpriteRenderer SpRe;
    private Image Im;
    void Awake()
    {
        SpRe = GetComponent<SpriteRenderer>();
        // Needs an Image; the SpriteRenderer is read but not used for fading.
        Im = GetComponent<Image>();
        // FadeIn and FadeOut start each other, so the blink between Max and Min loops for as long
        // as the object lives. Each half takes TimeEffect to wait plus TimeEffect to tween.
        StartCoroutine(FadeIn());

    }

    IEnumerator FadeIn()
    {
        yield return new WaitForSeconds(TimeEffect);

        Sequence OpeningCineHUD = DOTween.Sequence();
        OpeningCineHUD.Append(Im.DOFade(Max, TimeEffect)); // Pour le texte qui peut se lancer en même temps que la transition

        StartCoroutine(FadeOut());
    }
    IEnumerator FadeOut()
    {
        yield return new WaitForSeconds(TimeEffect);

        Sequence OpeningCineHUD = DOTween.Sequence();
        OpeningCineHUD.Append(Im.DOFade(Min, TimeEffect)); // Pour le texte qui peut se lancer en même temps que la transition
        StartCoroutine(FadeIn());

    }
}
