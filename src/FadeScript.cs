/*
 * Fades every UI Graphic under this object by tweening its alpha with DOTween: enabling it fades
 * in over two seconds, FadeOut fades to transparent and later deactivates the object, and GoToMenu
 * tints its Image gray.
 */
using DG.Tweening;
using System.Collections.Generic;
using System.Collections;
using UnityEngine.UI;
using UnityEngine;

public class FadeScript : MonoBehaviour
{
    public Color GrayUnity;
    private void Awake()
    {
    }
    private void OnEnable()
    {
        FadeIn(2f);
    }
    public void FadeIn(float Duration)
    {
        Fade(0f, 1f, Duration);
    }
    public void FadeOut(float Duration)
    {
        Fade(1f, 0f, Duration);
        // Deactivation comes 16 seconds after the fade ends, so Duration 2 disables the object
        // after 18 seconds.
        StartCoroutine(DésactiveObject(Duration + 16));
    }
    public void Fade(float StartOpacity, float EndOpacity, float Duration)
    {
        foreach (Graphic G in this.gameObject.GetComponentsInChildren<Graphic>())
        {
            // Alpha is first set to the start value so each tween runs from it whatever the
            // current alpha, and the color channels stay unchanged.
            Color StartTempColor = G.color;
            StartTempColor.a = StartOpacity;
            G.color = StartTempColor;
            Color color = G.color;
            color.a = EndOpacity;
            G.DOColor(color, Duration);

        }
    }

    IEnumerator DésactiveObject(float sec)
    {
        yield return new WaitForSeconds(sec);
        gameObject.SetActive(false);
    }

    public void GoToMenu() //Appeler dans L'event de la Transition
    {
        // Grisé le fond
        Sequence Transition = DOTween.Sequence();
        Transition.Append(this.gameObject.GetComponent<Image>().DOColor(GrayUnity, 1.6f)); // Grisé le fond du menu
    }

    IEnumerator WaitToFade()
    {
        yield return new WaitForSeconds(0.25f); // pour attendre avant d'utiliser la fonc

    }

}
