/*
 * Each time it is enabled, pops the transform to scale 0.6 and then settles it at 0.5, while
 * BossDead shrinks it to zero in 0.1 seconds.
 */
using DG.Tweening;
using UnityEngine;

public class LifeBarBossAnim : MonoBehaviour
{
    private Transform Trans;
    void Awake()
    {
        Trans = GetComponent<Transform>();
    }
    private void OnEnable()
    {

        Sequence LifeBarSequence = DOTween.Sequence();
        LifeBarSequence.Append(Trans.DOScale(new Vector2(0.6f, 0.6f), 0.35f)) .
            Append(Trans.DOScale(new Vector2(0.5f, 0.5f), 0.15f));
    }

    public void BossDead()
    {
        Sequence LifeBarSequence = DOTween.Sequence();
        LifeBarSequence.Append(Trans.DOScale(Vector2.zero, 0.1f));
    }
}
