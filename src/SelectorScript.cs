/*
 * Cycles a display slot through four characters, Belier, Chat, Lapin and Renard in that order,
 * with NextCharacter and PreviousCharacter. The outgoing character has its renderer turned off and
 * is moved to OffScreen; the incoming one is moved to CharacterPosition and shown. Each step also
 * writes a number for the newly shown character to PlayerPrefs under SelectedCharacter, and
 * nothing is written before the first step.
 */
using UnityEngine;

public class SelectorScript : MonoBehaviour
{
    public GameObject Belier;
    public GameObject Chat;
    public GameObject Lapin;
    public GameObject Renard;

    /// <summary>
    /// Index of the character in view: 1 Belier, 2 Chat, 3 Lapin, 4 Renard.
    /// </summary>
    private int CharacterInt = 1;

    private readonly string SelectedCharacter = "SelectedCharacter";
    Vector3 CharacterPosition;
    Vector3 OffScreen;

    SpriteRenderer BelierRenderer;
    SpriteRenderer ChatRenderer;
    SpriteRenderer LapinRenderer;
    SpriteRenderer RenardRenderer;

    private void Awake()
    {
        // Belier's starting position is taken as the display point and Chat's as the hidden point,
        // so the scene has to start with Belier shown and Chat parked off screen.
        CharacterPosition = Belier.transform.position;
        OffScreen = Chat.transform.position;
        BelierRenderer = Belier.GetComponent<SpriteRenderer>();
        ChatRenderer = Chat.GetComponent<SpriteRenderer>();
        LapinRenderer = Lapin.GetComponent<SpriteRenderer>();
        RenardRenderer = Renard.GetComponent<SpriteRenderer>();

    }

    public void NextCharacter()
    {
        switch (CharacterInt)
        {
            // The stored number is the shown character's index minus one, wrapping to 4: Chat 1,
            // Lapin 2, Renard 3, Belier 4.
            case 1:
                PlayerPrefs.SetInt(SelectedCharacter, 1);
                BelierRenderer.enabled = false;
                Belier.transform.position = OffScreen;
                Chat.transform.position = CharacterPosition;
                ChatRenderer.enabled = true;
                CharacterInt += 1;
                break;
            case 2:
                PlayerPrefs.SetInt(SelectedCharacter, 2);
                ChatRenderer.enabled = false;
                Chat.transform.position = OffScreen;
                Lapin.transform.position = CharacterPosition;
                LapinRenderer.enabled = true;
                CharacterInt += 1;
                break;
            case 3:
                PlayerPrefs.SetInt(SelectedCharacter, 3);
                LapinRenderer.enabled = false;
                Lapin.transform.position = OffScreen;
                Renard.transform.position = CharacterPosition;
                RenardRenderer.enabled = true;
                CharacterInt += 1;
                break;
            case 4:
                // Case 4 wraps back to Belier and resets the index to 1.
                PlayerPrefs.SetInt(SelectedCharacter, 4);
                RenardRenderer.enabled = false;
                Renard.transform.position = OffScreen;
                Belier.transform.position = CharacterPosition;
                BelierRenderer.enabled = true;
                CharacterInt = 1;
                break;
        }
    }

    public void PreviousCharacter()
    {
        switch (CharacterInt)
        {
            // Stepping back writes the same numbers as stepping forward. Going from Belier (1) to
            // Renard stores 3, the value NextCharacter stores for Renard.
            case 1:
                PlayerPrefs.SetInt(SelectedCharacter, 3);
                BelierRenderer.enabled = false;
                Belier.transform.position = OffScreen;
                Renard.transform.position = CharacterPosition;
                RenardRenderer.enabled = true;
                CharacterInt = 4;
                break;
            case 2:
                PlayerPrefs.SetInt(SelectedCharacter, 4);
                ChatRenderer.enabled = false;
                Chat.transform.position = OffScreen;
                Belier.transform.position = CharacterPosition;
                BelierRenderer.enabled = true;
                CharacterInt -= 1;
                break;
            case 3:
                PlayerPrefs.SetInt(SelectedCharacter, 1);
                LapinRenderer.enabled = false;
                Lapin.transform.position = OffScreen;
                Chat.transform.position = CharacterPosition;
                ChatRenderer.enabled = true;
                CharacterInt -= 1;
                break;
            case 4:
                PlayerPrefs.SetInt(SelectedCharacter, 2);
                RenardRenderer.enabled = false;
                Renard.transform.position = OffScreen;
                Lapin.transform.position = CharacterPosition;
                LapinRenderer.enabled = true;
                CharacterInt -= 1;
                break;
        }
    }
}
