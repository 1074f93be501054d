using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    /// <summary>
    /// True while the player drives. WeaponHandler stores the guns and EnemyBehavior looks for the
    /// vehicle while it is set.
    /// </summary>
    public static bool inVehicle;
}
