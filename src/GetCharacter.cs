/*
 * In Awake, looks up both players' Peluches and Vaisseaux from saved PlayerPrefs indexes into the
 * Skin and Ship lists, logging the raw values first.
 */
using System.Collections.Generic;
using UnityEngine;

public class GetCharacter : MonoBehaviour
{
    public List<Peluches> Skin;
    public List<Vaisseaux> Ship;

    [Header("Player 1 Apparence")]
    public Peluches PelucheP1;
    public Vaisseaux VaisseauxP1;

    [Header("Player 2 Apparence")]
    public Peluches PelucheP2;
    public Vaisseaux VaisseauxP2;

    private void Awake()
    {
        Debug.Log(PlayerPrefs.GetInt("SkinP1"));
        Debug.Log(PlayerPrefs.GetInt("ShipP1"));
        Debug.Log(PlayerPrefs.GetInt("SkinP2"));
        Debug.Log(PlayerPrefs.GetInt("ShipP2"));
        

        int SkinP1Value = PlayerPrefs.GetInt("SkinP1");
        PelucheP1 = Skin[SkinP1Value];

        // Player 2 takes the entry after the saved index and wraps 4 to 0. For example, saved 3
        // gives Skin[0], so Skin needs at least four entries.
        int SkinP2Value = PlayerPrefs.GetInt("SkinP2")+1;
        if (SkinP2Value == 4)
        {
            SkinP2Value = 0;
        }
        PelucheP2 = Skin[SkinP2Value];

        int ShipP1Value = PlayerPrefs.GetInt("ShipP1");
        VaisseauxP1 = Ship[ShipP1Value];

        // Ships use the same offset but wrap at 5, so saved 4 gives Ship[0] and Ship needs five
        // entries.
        int ShipP2Value = PlayerPrefs.GetInt("ShipP2")+1;
        if (ShipP2Value == 5)
        {
            ShipP2Value = 0;
        }
        VaisseauxP2 = Ship[ShipP2Value];
    }
}
