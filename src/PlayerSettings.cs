using UnityEngine;

/// <summary>
/// The player's field of view and look sensitivity, which WeaponBehavior restores after aiming.
/// </summary>
public class PlayerSettings : MonoBehaviour
{
    public static float pFOV = 60f;
    public static float pSensitivity = 100f;
}
