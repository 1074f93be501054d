/*
 * Handles damage to one enemy body part. Each bullet entering the trigger adds a hit. Until the
 * part's breakPoint is reached, a hit only plays the hit sound and a small blood burst. Once it is
 * reached, the part spawns its severed-limb prefab, or for the head kills the enemy and hides its
 * meshes, then sprays heavier blood, hides itself and is destroyed two seconds later. Rifle
 * bullets break the part one hit sooner, and a fast player vehicle breaks it at once and kills the
 * enemy through eScript.
 */
using UnityEngine;

public class BreakBody : MonoBehaviour
{
    /// <summary>
    /// Emission rate per second for blood bursts: a normal hit uses it as is (200), a break triples
    /// it (600), and a head or Body break adds a burst at five times the rate (1000).
    /// </summary>
    public float bloodAmount = 200f;
    public float bodyPartWeight = 50f;
    public EnemyBehavior eScript;
    public ParticleSystem bloodExplosion;
    public AudioSource eSound;
    public AudioClip headShotSound;
    public AudioClip hitSound;
    public GameObject rightArm;
    public GameObject leftArm;
    public GameObject rightLeg;
    public GameObject leftLeg;
    public string bodyPart;
    public float breakPoint;
    private float hitcount;
    /// <summary>
    /// Guards the limb and Body effects so they happen once, even though hits keep arriving during
    /// the two seconds before the part is destroyed; hcount does the same for the head.
    /// </summary>
    private int count;
    private int hcount;

    private void OnTriggerEnter(Collider other)
    {
        if (other.transform.tag == "smgBullet" || other.transform.tag == "shotgunBullet")
        {          
            hitcount += 1;
            if (hitcount < breakPoint)
            {
                eSound.clip = hitSound;
                eSound.Play();
                ParticleSystem blood = Instantiate(bloodExplosion, transform.position, Quaternion.identity);
                var emission = blood.emission;
                emission.enabled = true;
                emission.rateOverTime = bloodAmount;
                Destroy(blood.gameObject, 5f);
            }
            if (hitcount >= breakPoint)
            {
                // Only the branch matching bodyPart runs, each string-compared against a fixed
                // name, so a bodyPart outside these six names gets only the generic blood burst
                // below.
                if (bodyPart == "RightArm" && count == 0)
                {
                    count+=1;
                    Instantiate(rightArm, transform.position, Quaternion.identity);
                }
                if (bodyPart == "LeftArm" && count == 0)
                {
                    count += 1;
                    Instantiate(leftArm, transform.position, Quaternion.identity);
                }
                if (bodyPart == "RightLeg" && count == 0)
                {
                    count += 1;
                    Instantiate(rightLeg, transform.position, Quaternion.identity);
                }
                if (bodyPart == "LeftLeg" && count == 0)
                { 
                    count += 1;
                    Instantiate(leftLeg, transform.position, Quaternion.identity);
                }
                // A head break marks the owning enemy dead, which makes EnemyBehavior run only
                // Death, and hides every mesh under this part.
                if (bodyPart == "Head" && hcount == 0)
                {
                    hcount += 1;
                    AudioSource.PlayClipAtPoint(headShotSound, transform.position);
                    eScript.isDead = true;
                    foreach (var meshRenderer in gameObject.GetComponentsInChildren<MeshRenderer>())
                    {
                        meshRenderer.enabled = false;
                    }
                    ParticleSystem headBlood = Instantiate(bloodExplosion, transform.position, Quaternion.identity);
                    var headEmission = headBlood.emission;
                    headEmission.enabled = true;
                    headEmission.rateOverTime = bloodAmount * 5;
                    Destroy(headBlood.gameObject, 5f);
                }
                // Body does not set isDead; it only adds the large blood burst.
                if (bodyPart == "Body" && count == 0)
                {
                    eSound.clip = headShotSound;
                    eSound.Play();
                    count++;
                    ParticleSystem bodyBlood = Instantiate(bloodExplosion, transform.position, Quaternion.identity);
                    var bodyEmission = bodyBlood.emission;
                    bodyEmission.enabled = true;
                    bodyEmission.rateOverTime = bloodAmount * 5;
                    Destroy(bodyBlood.gameObject, 5f);
                }
                // This block has no once-only guard, so every later hit before destruction still
                // adds a tripled blood burst and another Destroy request.
                ParticleSystem blood = Instantiate(bloodExplosion, transform.position, Quaternion.identity);
                var emission = blood.emission;
                emission.enabled = true;
                emission.rateOverTime = bloodAmount * 3;
                Destroy(blood.gameObject, 5f);
                // The renderer is hidden now but the object lives two more seconds; GetComponent
                // expects a MeshRenderer on this same object.
                gameObject.GetComponent<MeshRenderer>().enabled = false;
                Destroy(gameObject, 2f);
            }
        }
        if (other.transform.tag == "rifleBullet")
        {
            // Rifle hits share this counter and break at breakPoint - 1. With breakPoint 3, an SMG
            // or shotgun breaks the part on the third hit and a rifle on the second, and two SMG
            // hits plus one rifle hit also break it.
            hitcount += 1;
            if (hitcount < breakPoint-1)
            {
                eSound.clip = hitSound;
                eSound.Play();
                ParticleSystem blood = Instantiate(bloodExplosion, transform.position, Quaternion.identity);
                var emission = blood.emission;
                emission.enabled = true;
                emission.rateOverTime = bloodAmount;
                Destroy(blood.gameObject, 5f);
            }
            if (hitcount >= breakPoint-1)
            {
                if (bodyPart == "RightArm" && count == 0)
                {
                    count += 1;
                    Instantiate(rightArm, transform.position, Quaternion.identity);
                }
                if (bodyPart == "LeftArm" && count == 0)
                {
                    count += 1;
                    Instantiate(leftArm, transform.position, Quaternion.identity);
                }
                if (bodyPart == "RightLeg" && count == 0)
                {
                    count += 1;
                    Instantiate(rightLeg, transform.position, Quaternion.identity);
                }
                if (bodyPart == "LeftLeg" && count == 0)
                {
                    count += 1;
                    Instantiate(leftLeg, transform.position, Quaternion.identity);
                }
                if (bodyPart == "Head" && hcount == 0)
                {
                    hcount += 1;
                    AudioSource.PlayClipAtPoint(headShotSound, transform.position);
                    eScript.isDead = true;
                    foreach (var meshRenderer in gameObject.GetComponentsInChildren<MeshRenderer>())
                    {
                        meshRenderer.enabled = false;
                    }
                    ParticleSystem headBlood = Instantiate(bloodExplosion, transform.position, Quaternion.identity);
                    var headEmission = headBlood.emission;
                    headEmission.enabled = true;
                    headEmission.rateOverTime = bloodAmount * 5;
                    Destroy(headBlood.gameObject, 5f);
                }
                if (bodyPart == "Body" && count == 0)
                {
                    eSound.clip = headShotSound;
                    eSound.Play();
                    count++;
                    ParticleSystem bodyBlood = Instantiate(bloodExplosion, transform.position, Quaternion.identity);
                    var bodyEmission = bodyBlood.emission;
                    bodyEmission.enabled = true;
                    bodyEmission.rateOverTime = bloodAmount * 5;
                    Destroy(bodyBlood.gameObject, 5f);
                }
                ParticleSystem blood = Instantiate(bloodExplosion, transform.position, Quaternion.identity);
                var emission = blood.emission;
                emission.enabled = true;
                emission.rateOverTime = bloodAmount * 3;
                Destroy(blood.gameObject, 5f);
                gameObject.GetComponent<MeshRenderer>().enabled = false;
                Destroy(gameObject, 2f);
            }
        }
        if (other.transform.tag == "PlayerVehicle")
        {
            // JeepBehavior.currentVelocity is a static, so this checks one shared vehicle speed;
            // at 10 or below the contact does nothing, and above it the part dies without any hit
            // count or once-only guard.
            if (JeepBehavior.currentVelocity > 10f)
            {
                AudioSource.PlayClipAtPoint(headShotSound, transform.position);
                ParticleSystem blood = Instantiate(bloodExplosion, transform.position, Quaternion.identity);
                var emission = blood.emission;
                emission.enabled = true;
                emission.rateOverTime = bloodAmount * 3;
                Destroy(blood.gameObject, 5f);
                eScript.isDead = true;
                gameObject.GetComponent<MeshRenderer>().enabled = false;
                Destroy(gameObject, 2f);
            }
        }
    }
}
