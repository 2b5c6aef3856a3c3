/*
 * When enabled, drains the Timer image fill from full to empty over TimeForDisable seconds, then
 * sets the player's SimpleMissile flag and hides this HUD element.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class HUDInventaireTImer : MonoBehaviour
{
    public Image Timer;
    public float TimeForDisable;
    public GameObject Player;
    void OnEnable()
    {
        StartCoroutine(TimeObject(TimeForDisable));
    }

    IEnumerator TimeObject(float Sec)
    {
        DOTween.To(x => Timer.fillAmount = x,1f,0f,Sec);

        yield return new WaitForSeconds(Sec);
        Player.GetComponent<PlayerControl>().SimpleMissile = true;
        gameObject.SetActive(false);
    }
}
