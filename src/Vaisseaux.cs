/*
 * Asset holding a ship's movement animator controller, its single, double and triple missile
 * prefabs, and its color.
 */
using UnityEngine;

[CreateAssetMenu]
public class Vaisseaux : ScriptableObject
{
    [Header("Game")]
    public RuntimeAnimatorController ShipMovement;
    public GameObject MissilePrefabSimple;
    public GameObject MissilePrefabDouble;
    public GameObject MissilePrefabTriple;
    public Color ShipColor;
}
