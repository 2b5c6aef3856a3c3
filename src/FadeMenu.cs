/*
 * Tweens a UI Image's color with DOTween. On start it flashes to ColorMiddle2 and then ColorEnd,
 * and then deactivates its object. FadeChangeScene and FadeWhite tween back to ColorStart or to
 * GoWhite after a 0.25 s wait.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FadeMenu : MonoBehaviour
{
    private Image Ima;
    public Color ColorStart;
    public Color ColorMiddle;
    public Color ColorMiddle2;
    public Color ColorEnd;
    [Space]
    public Color GoWhite;
    public Color GoBlack;
    private void Awake()
    {
        Ima = GetComponent<Image>();
        Ima.color = ColorStart;
    }
    private void Start()
    {
        StartCoroutine(AnimationFlash());
    }

    private IEnumerator AnimationFlash()
    {
        // The sequence runs 0.35 s to ColorMiddle2, holds that color for 0.15 s, then takes 0.5 s
        // to ColorEnd. The 1 s wait covers that whole second before the object is hidden.
        yield return new WaitForSeconds(0.15f);
        {
            Sequence sequence = DOTween.Sequence();
            sequence.Append(Ima.DOColor(ColorMiddle2, 0.35f));
            sequence.Append(Ima.DOColor(ColorMiddle2, 0.15f));
            sequence.Append(Ima.DOColor(ColorEnd, 0.5f));
            yield return new WaitForSeconds(1);
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// These must be called while the object is active, since a coroutine cannot start on an
    /// inactive object.
    /// </summary>
    public void FadeChangeScene()
    {
        StartCoroutine(FadeChange());
    }

    private IEnumerator FadeChange()
    {
        yield return new WaitForSeconds(0.25f);
        {
            Sequence sequence = DOTween.Sequence();
            sequence.Append(Ima.DOColor(ColorStart, 1));
        }
    }

    public void FadeWhite()
    {
        StartCoroutine(FadeGoWhite());
    }

    private IEnumerator FadeGoWhite()
    {
        yield return new WaitForSeconds(0.25f);
        {
            Sequence sequence = DOTween.Sequence();
            sequence.Append(Ima.DOColor(GoWhite, 0.5f));
        }
    }

}
