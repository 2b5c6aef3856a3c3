/*
 * Asset holding a character's game sprite, its move animator controller, and its AvatarHUD and
 * AvatarHUDCry sprites.
 */
using UnityEngine;

[CreateAssetMenu]
public class Peluches : ScriptableObject
{
    [Header("Game")]
    public Sprite GameAvatar;
    public RuntimeAnimatorController MoveAnimation;

    [Header("HUD")]
    public Sprite AvatarHUD;
    public Sprite AvatarHUDCry;
}
