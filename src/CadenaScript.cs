/*
 * Pulses its x scale in a loop until a player missile hits it. A hit from either player's missile
 * turns off its collider and plays its sound. It adds 50 to that player's total and per-level
 * PlayerPrefs scores, enables the chain Animator and shakes the screen. It then spawns a particle
 * burst and, if set, a floating score, may drop a life item, and destroys the chain object six
 * seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class CadenaScript : MonoBehaviour
{
    public Animator AnimatorChaine;
    private float Duration = 0.15f;
    private int Value = 50;
    public ScreenShaker ScrenShake;
    public GameObject Particule;
    public GameObject FloatingText;
    public GameObject ItemLife;
    private void Start()
    {
        StartCoroutine(CadenaAnim());
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "MissileP1")
        {
            // The collider goes off first so later missiles pass through without scoring again.
            gameObject.GetComponent<BoxCollider2D>().enabled = false;
            gameObject.GetComponent<AudioSource>().Play();
            PlayerPrefs.SetInt("ScorePlayer1", PlayerPrefs.GetInt("ScorePlayer1") + Value);
            PlayerPrefs.SetInt("ScorePlayer1Level", PlayerPrefs.GetInt("ScorePlayer1Level") + Value);
            // This stops the CadenaAnim loop, but any scale tween already appended still finishes.
            StopAllCoroutines();
            AnimatorChaine.enabled = true;
            Destroy(other.gameObject);
            ScrenShake.Shake(Duration);
            GameObject ParticuleSucess = Instantiate(Particule, transform.position, Quaternion.identity);
            ParticuleSucess.transform.localScale = new Vector3(0.75f, 0.75f, 0.75f);
            Destroy(ParticuleSucess, 2f);
            if (FloatingText)
            {
                ShowFloatingText();
            }
            InstantiateCollectible();
            Destroy(AnimatorChaine.gameObject, 6f);
        }
        if (other.gameObject.tag == "MissileP2")
        {
            gameObject.GetComponent<BoxCollider2D>().enabled = false;
            gameObject.GetComponent<AudioSource>().Play();
            PlayerPrefs.SetInt("ScorePlayer2", PlayerPrefs.GetInt("ScorePlayer2") + Value);
            PlayerPrefs.SetInt("ScorePlayer2Level", PlayerPrefs.GetInt("ScorePlayer2Level") + Value);
            StopAllCoroutines();
            AnimatorChaine.enabled = true;
            Destroy(other.gameObject);
            ScrenShake.Shake(Duration);
            GameObject ParticuleSucess = Instantiate(Particule, transform.position, Quaternion.identity);
            ParticuleSucess.transform.localScale = new Vector3(0.75f, 0.75f, 0.75f);
            Destroy(ParticuleSucess, 2f);
            if (FloatingText)
            {
                ShowFloatingText();
            }
            InstantiateCollectible();
            Destroy(AnimatorChaine.gameObject, 6f);
        }
    }
    private void ShowFloatingText()
    {
        // The text is set on the referenced FloatingText object before it is cloned, so the clone
        // shows 50. The clone lives 0.5 s.
        FloatingText.GetComponent<TextMesh>().text = "" + Value;
        GameObject go = Instantiate(FloatingText, new Vector3(transform.position.x, transform.position.y, transform.position.z - 1), Quaternion.identity);
        Destroy(go, 0.5f);
    }
    private void InstantiateCollectible()
    {
        // Integer Random.Range(0, 100) returns 0 to 99, and only 1 passes, so the chance is 1 in
        // 100. PlayersLife must also be 1 or 2.
        int i = Random.Range(0, 100);
        if (i > 0 && i < 2)
        {
            if (PlayerPrefs.GetInt("PlayersLife") < 3)
            {
                if (PlayerPrefs.GetInt("PlayersLife") > 0)
                {
                    Instantiate(ItemLife, transform.position, Quaternion.identity);
                }
            }
        }
    }
    /// <summary>
    /// Restarts itself every second. Each run scales x to 1.15 over 0.5 s and back to 1 over 0.5 s,
    /// filling that second.
    /// </summary>
    private IEnumerator CadenaAnim()
    {
        Sequence sequence = DOTween.Sequence();
        sequence.Append(transform.DOScaleX(1.15f, 0.5f));
        sequence.Append(transform.DOScaleX(1f, 0.5f));
        yield return new WaitForSeconds(1);
        StartCoroutine(CadenaAnim());
    }
}
