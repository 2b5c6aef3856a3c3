/*
 * When enabled, shows the player's shield and drains the Timer fill from full to empty over
 * TimeForDisable seconds, then clears the player's BouclierPlayer flag and hides both the shield
 * and this element.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class HUDShieldTimer : MonoBehaviour
{
    public Image Timer;
    public float TimeForDisable;
    public GameObject Player;
    public GameObject ShieldPLayer;
    void OnEnable()
    {
        StartCoroutine(TimeObject(TimeForDisable));
        ShieldPLayer.SetActive(true);
    }

    IEnumerator TimeObject(float Sec)
    {
        DOTween.To(x => Timer.fillAmount = x, 1f, 0f, Sec);
        yield return new WaitForSeconds(Sec);
        Player.GetComponent<PlayerControl>().BouclierPlayer = false;
        ShieldPLayer.SetActive(false);
        gameObject.SetActive(false);
    } 
}
