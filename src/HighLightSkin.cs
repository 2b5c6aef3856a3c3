/*
 * Moves and reskins a highlight to match a selection index that NextVisual and PreviousVisual step
 * with wrap-around. Update reapplies the sprite, position and scale for that index every frame.
 */
using System.Collections.Generic;
using UnityEngine;

public class HighLightSkin : MonoBehaviour
{
    public List<Sprite> Skin = new List<Sprite>();

    public List<Vector2> Pos = new List<Vector2>();
    public List<Vector2> Scale = new List<Vector2>();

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

        // Pos and Scale are read with the same index, so each needs as many entries as Skin.
        this.transform.position = Pos[SkinView];
        this.transform.localScale = Scale[SkinView];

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
