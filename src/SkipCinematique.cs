/*
 * Keeps the cursor hidden and locked while a cutscene plays. On the first Space press it shows the
 * fade, starts its scene-change fade and asks Switcher for the next level, and ChooseToSkip blocks
 * repeat presses.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SkipCinematique : MonoBehaviour
{
    public SwitchScene Switcher;
    public GameObject Fade;
    bool ChooseToSkip;

    private void Awake()
    {
        Cursor.visible = false;
        Cursor.lockState = CursorLockMode.Locked;
    }
    void Update()
    {
        Cursor.visible = false;
        Cursor.lockState = CursorLockMode.Locked;

        if (!ChooseToSkip && Input.GetKeyDown(KeyCode.Space))
        {
            ChooseToSkip = true;

            Fade.SetActive(true);
            Fade.GetComponent<FadeMenu>().FadeChangeScene();
            Switcher.NextLevelAfterCinématique();

        }
    }
}
