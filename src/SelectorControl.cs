/*
 * Lets a player cycle through control sprites, writing the chosen index to PlayerPrefs under
 * "Commande " plus NamePlayer every frame. The sprite is placed on the left for player 1 and on
 * the right for player 2.
 */
using System.Collections.Generic;
using UnityEngine;

public class SelectorControl : MonoBehaviour
{
    public string NamePlayer;
    public bool ItsPlayer1;
    public Sprite ToucheFR;
    public Sprite ToucheEN;

    public List<Sprite> Skin = new List<Sprite>();

    private int SkinView;

    private SpriteRenderer SpR;

    private void Awake()
    {
        SpR = GetComponent<SpriteRenderer>();

        SpR.sprite = Skin[SkinView];

        // Entry 0 is replaced with the sprite for the current language; the Awake assignment above
        // still shows the old entry until the first Update.
        if (PlayerPrefs.GetInt("Langage") == 0)
        {
            Skin[0] = ToucheEN;
        }
        else
        {
            Skin[0] = ToucheFR;

        }

    }

    private void Update()
    {
        SpR.sprite = Skin[SkinView];
        PlayerPrefs.SetInt("Commande " + NamePlayer, SkinView);

        // Only indexes 0 and 1 set the transform, and they differ only in scale (0.25 against
        // 0.2). Other indexes keep the last placement.
        if(SkinView == 0)
        {
            transform.localScale = new Vector3(0.25f, 0.25f, 0.25f);

            if (ItsPlayer1)
            {
                transform.position = new Vector3(-5f, -1.75f, -5f);
            }
            else
            {
                transform.position = new Vector3(5f, -1.75f, -5f);

            }
        }

        if (SkinView == 1)
        {
            transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
            if (ItsPlayer1)
            {
                transform.position = new Vector3(-5f, -1.75f, -5f);

            }
            else
            {
                transform.position = new Vector3(5f, -1.75f, -5f);

            }
        }
    }

    public void NextVisual()
    {
        SkinView++;

        if (SkinView > Skin.Count - 1)
        {
            SkinView = 0;
        }
    }

    public void PreviousVisual()
    {
        SkinView--;

        if (SkinView < 0)
        {
            SkinView = Skin.Count - 1;
        }
    }
}
