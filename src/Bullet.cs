/*
 * Controls a fired projectile's look and impact: its mesh stays hidden for about the first 0.1 s,
 * and only its first collision plays a hit effect and sound (skipped when the other object is a
 * bullet) and leaves a 60-second bullet hole on objects tagged CanBeShot.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
    public ParticleSystem hitEffect;
    public GameObject bulletHole;
    public AudioClip hitSound;
    private float t;
    private int collisions;

    void Start()
    {
        gameObject.GetComponent<MeshRenderer>().enabled = false;
    }

    void Update()
    {
        t += Time.deltaTime;
        if (t > 0.1f)
        {
            gameObject.GetComponent<MeshRenderer>().enabled = true;
        }
    }

    void OnCollisionEnter(Collision other)
    {
        // The collisions count limits effects and bullet holes to the first contact; later contacts
        // only schedule destruction again.
        if (collisions == 0)
        {
            if (other.transform.tag != "smgBullet" && other.transform.tag != "rifleBullet" && other.transform.tag != "shotgunBullet")
            {
                ParticleSystem explosion = Instantiate(hitEffect, transform.position, Quaternion.identity);
                AudioSource.PlayClipAtPoint(hitSound, transform.position);
                Destroy(explosion.gameObject, 2f);
            }
            if (other.transform.tag == "CanBeShot")
            {
                Destroy(Instantiate(bulletHole, transform.position, Quaternion.identity), 60);
            }
            collisions += 1;
        }
        // Every contact, first or later, requests destruction 5.5 s away.
        Destroy(gameObject, 5.5f);
    }
}
