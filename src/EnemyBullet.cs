using UnityEngine;

public class EnemyBullet : MonoBehaviour
{
    public ParticleSystem hitEffect;
    public GameObject bulletHole;
    public AudioClip hitSound;
    private float t;
    private int collisions;

    // Use this for initialization
    void Start() {
        GetComponent<MeshRenderer>().enabled = false;
    }

    // Update is called once per frame
    void Update() {
        t += Time.deltaTime;
        // Hidden for the first 0.1 seconds after spawn.
        if (t > 0.1f) {
            GetComponent<MeshRenderer>().enabled = true;
        }
    }

    void OnCollisionEnter(Collision other) {
        // The collisions count gates the effect, sound and bullet hole to the first contact; later
        // contacts skip this block but still run the player damage and destroy calls below.
        if (collisions == 0) {
            if (other.transform.tag != "smgBullet" && other.transform.tag != "rifleBullet" && other.transform.tag != "shotgunBullet" && other.transform.tag != "Player") {
                ParticleSystem effect = Instantiate(hitEffect, transform.position, Quaternion.identity);
                AudioSource.PlayClipAtPoint(hitSound, transform.position);
                Destroy(effect.gameObject, 2f);
            }
            if (other.transform.tag == "CanBeShot") { Destroy(Instantiate(bulletHole, transform.position, Quaternion.identity), 60); }
            collisions++;
        }
        if (other.transform.tag == "Player") {
            // Sits outside the collisions gate, so every collision with the player costs 10 health,
            // not just the first.
            PlayerStats.Health -= 10;
        }
        // Each collision restarts nothing; the earliest scheduled destroy wins.
        Destroy(gameObject, 5.5f);
    }
}
