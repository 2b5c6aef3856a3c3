/*
 * Lets a player cycle through a list of sprites with wrap-around, shows the current one and saves
 * its index to PlayerPrefs under Name.
 */
using System.Collections.Generic;
using UnityEngine;

public class SelectorSkin : MonoBehaviour
{
    public string Name;
    public List<Sprite> Skin = new List<Sprite>();

    private int SkinView;

    private SpriteRenderer SpR;

    private void Awake()
    {
        SpR = GetComponent<SpriteRenderer>();

        SpR.sprite = Skin[SkinView];
    }

    private void Update()
    {
        SpR.sprite = Skin[SkinView];
        // Rewritten each frame, so the saved value matches the shown sprite from the first frame
        // on.
        PlayerPrefs.SetInt(Name, SkinView);
    }

    public void NextVisual()
    {
        SkinView++;

        if(SkinView > Skin.Count - 1)
        {
            SkinView = 0;
        }
    }

    public void PreviousVisual()
    {
        SkinView--;

        if (SkinView < 0)
        {
            SkinView = Skin.Count -1;
        }
    }
}
