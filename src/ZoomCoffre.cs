/*
 * Zooms this UI image toward a point with DOTween: joined tweens move it over 5 s, fade its alpha
 * to 1 over 1 s and triple its scale over 5 s.
 */
using UnityEngine;
using DG.Tweening;


public class ZoomCoffre : MonoBehaviour
{
    public void ZoomInCoffre()
    {
        DOTween.Sequence().Append(transform.DOLocalMove(new Vector3(-500f, 445, 0f), 5f)).Join(GetComponent<UnityEngine.UI.Image>().DOFade(1f, 1f)).Join(transform.DOScale(new Vector3 (3f,3f,3f),5f));

    }

    public void ZoomInPoster()
    {
        DOTween.Sequence().Append(transform.DOLocalMove(new Vector3(625f, -415f, 0f), 5f)).Join(GetComponent<UnityEngine.UI.Image>().DOFade(1f, 1f)).Join(transform.DOScale(new Vector3(3f, 3f, 3f), 5f));

    }
}
