using UnityEngine;

public class JeepBehavior : MonoBehaviour
{
    /// <summary>
    /// Speed of the player's vehicle; BreakBody kills on contact above 10.
    /// </summary>
    public static float currentVelocity;
    private Rigidbody jeepRB;

    void Start()
    {
        jeepRB = GetComponent<Rigidbody>();
    }

    void Update()
    {
        currentVelocity = jeepRB.velocity.magnitude;
    }
}
