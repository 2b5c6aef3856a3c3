/*
 * Two seconds after being enabled, tells the score manager the run has ended, turns off the
 * spawner and the player, and shows and unlocks the cursor when Death is set.
 */
using System.Collections;
using UnityEngine;

public class FinImmersion : MonoBehaviour
{
    public Scoring ScoreManager;
    public bool Death;
    public GameObject Spawner;
    public GameObject Player;
    private void OnEnable()
    {
        StartCoroutine(WaitActiveEndOrEnd());
    }

    IEnumerator WaitActiveEndOrEnd()
    {
        yield return new WaitForSeconds(2f);
        // Réactive curseur GameOver
        if (Death)
        {
            Cursor.visible = true;
            Cursor.lockState = CursorLockMode.None;
        }
        ScoreManager.EndOrDeath = true;
        Spawner.SetActive(false);
        Player.SetActive(false);
    }
}
