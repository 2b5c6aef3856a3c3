/*
 * Shows TextEN or TextFR on this object's Text component, chosen by the "Langage" pref that
 * DropDown.LanguageData writes: 0, also the default when the key is missing, gives English, and
 * any other value gives French. Update re-reads the pref every frame, so a language change shows
 * at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class Langage : MonoBehaviour
{
    [Header("Text Display")]
    private Text DisplayText;

    [Header("Anglais")]
    [TextArea(3, 10)]
    public string TextEN;

    [Header("Français")]
    [TextArea(3, 10)]
    public string TextFR;

    void Awake()
    {
        DisplayText = GetComponent<Text>();
    }

    void Start()
    {
        if(PlayerPrefs.GetInt("Langage") == 0)
        {
            DisplayText.text = TextEN;
        } 
        else
        {
            DisplayText.text = TextFR;
        }
    }

    void Update()
    {
        if (PlayerPrefs.GetInt("Langage") == 0)
        {
            DisplayText.text = TextEN;
        }
        else
        {
            DisplayText.text = TextFR;
        }
    }
}
