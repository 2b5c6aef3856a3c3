/*
 * Shows a level number that is the sum of three stored visit counts, with an English label when
 * Langage is 0 and a French one otherwise.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class LevelCounter : MonoBehaviour
{
    private string Level1 = "Lv1";
    private string Level2 = "Lv2";
    private string Level3 = "Lv3";
    private Text LevelCounterText;
    void Awake()
    {
        LevelCounterText = GetComponent<Text>();

        
       

    }
    private void Start()
    {
        if (PlayerPrefs.GetInt("Langage") == 0)
        {
            // Each key is the prefix plus a level tag, and missing keys read as 0, so counts of 1,
            // 1 and 0 display Level 2.
            LevelCounterText.text = "Level " + (PlayerPrefs.GetInt("Num Of Visite In"+Level1) + PlayerPrefs.GetInt("Num Of Visite In"+Level2) + PlayerPrefs.GetInt("Num Of Visite In"+Level3));
        }
        else
        {
            LevelCounterText.text = "Niveau " + (PlayerPrefs.GetInt("Num Of Visite In"+Level1) + PlayerPrefs.GetInt("Num Of Visite In"+Level2) + PlayerPrefs.GetInt("Num Of Visite In"+Level3));
        }
    }

}
