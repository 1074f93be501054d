using UnityEngine;

public class PlayerStats : MonoBehaviour
{
    /// <summary>
    /// EnemyBullet takes 10 a hit. playerIsDead is set once Health is 0 or less, and stops
    /// EnemyBehavior.Attack from shooting.
    /// </summary>
    public static int Health;
    public static bool playerIsDead;

    void Start()
    {
        Health = 100;
        playerIsDead = false;
    }

    void Update()
    {
        if (Health <= 0)
        {
            playerIsDead = true;
        }
    }
}
