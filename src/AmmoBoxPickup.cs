/*
 * When a collider tagged Player enters the trigger, each flagged ammo type adds 50 rounds to its
 * static WeaponHandler pool, then the sound plays at the box and the box is destroyed.
 */
using UnityEngine;

public class AmmoBoxPickup : MonoBehaviour
{
    public bool RifleBullets;
    public bool SmgBullets;
    public bool ShotgunBullets;
    public AudioClip PickupSound;

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            if (RifleBullets) { WeaponHandler.rifleBullets += 50; }
            if (SmgBullets) { WeaponHandler.smgBullets += 50; }
            if (ShotgunBullets) { WeaponHandler.shotgunBullets += 50; }
            AudioSource.PlayClipAtPoint(PickupSound, transform.position);
            Destroy(gameObject, 0.01f);
        }
    }
}
