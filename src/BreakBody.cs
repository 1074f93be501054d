using UnityEngine;

/// <summary>
/// Per-part hit counter. SMG and shotgun hits break the part at breakPoint hits, rifle hits one hit
/// sooner. The counter is shared across bullet types.
/// </summary>
public class BreakBody : MonoBehaviour
{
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
    /// <summary>
    /// Shared by all bullet types; with breakPoint 4, two SMG hits and then a rifle hit give 3,
    /// which reaches the rifle threshold of 3.
    /// </summary>
    private float hitcount;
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
                ParticleSystem b;
                b = Instantiate(bloodExplosion, transform.position, Quaternion.identity);
                var a = b.emission;
                a.enabled = true;
                a.rateOverTime = bloodAmount;
                Destroy(b.gameObject, 5f);
            }
            // Runs on every hit at or past the threshold, not just the first. The limb, head and
            // body effects are guarded by count or hcount so they happen once. The blood burst,
            // mesh hiding and delayed Destroy below repeat on each hit.
            if (hitcount >= breakPoint)
            {
                // Arms, legs and Body share one count; this component holds a single bodyPart, so
                // each effect still fires at most once.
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
                // Head uses its own hcount. It kills the enemy through eScript.isDead and hides
                // every child mesh, not only this part's mesh.
                if (bodyPart == "Head" && hcount == 0)
                {
                    hcount += 1;
                    AudioSource.PlayClipAtPoint(headShotSound, transform.position);
                    eScript.isDead = true;
                    foreach (var v0 in gameObject.GetComponentsInChildren<MeshRenderer>())
                    {
                        v0.enabled = false;
                    }
                    ParticleSystem b3;
                    b3 = Instantiate(bloodExplosion, transform.position, Quaternion.identity);
                    var a3 = b3.emission;
                    a3.enabled = true;
                    // Five times the normal rate; with bloodAmount 200 this is 1000 particles per
                    // second.
                    a3.rateOverTime = bloodAmount * 5;
                    Destroy(b3, 5f);
                }
                if (bodyPart == "Body" && count == 0)
                {
                    eSound.clip = headShotSound;
                    eSound.Play();
                    count++;
                    ParticleSystem b4;
                    b4 = Instantiate(bloodExplosion, transform.position, Quaternion.identity);
                    var a4 = b4.emission;
                    a4.enabled = true;
                    a4.rateOverTime = bloodAmount * 5;
                    Destroy(b4, 5f);
                }
                ParticleSystem b2;
                b2 = Instantiate(bloodExplosion, transform.position, Quaternion.identity);
                var a2 = b2.emission;
                a2.enabled = true;
                a2.rateOverTime = bloodAmount * 3;
                Destroy(b2, 5f);
                // The mesh is hidden at once and the object removed after 2 s. EnemyBehavior
                // destroys the whole enemy once its Body reference becomes null.
                gameObject.GetComponent<MeshRenderer>().enabled = false;
                Destroy(gameObject, 2f);
            }
        }
        if (other.transform.tag == "rifleBullet")
        {
            hitcount += 1;
            // Rifle threshold is one lower: with breakPoint 4, the third rifle hit breaks the
            // part.
            if (hitcount < breakPoint-1)
            {
                eSound.clip = hitSound;
                eSound.Play();
                ParticleSystem b5;
                b5 = Instantiate(bloodExplosion, transform.position, Quaternion.identity);
                var a5 = b5.emission;
                a5.enabled = true;
                a5.rateOverTime = bloodAmount;
                Destroy(b5, 5f);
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
                    foreach (var v1 in gameObject.GetComponentsInChildren<MeshRenderer>())
                    {
                        v1.enabled = false;
                    }
                    ParticleSystem b6;
                    b6 = Instantiate(bloodExplosion, transform.position, Quaternion.identity);
                    var a6 = b6.emission;
                    a6.enabled = true;
                    a6.rateOverTime = bloodAmount * 5;
                    Destroy(b6, 5f);
                }
                if (bodyPart == "Body" && count == 0)
                {
                    eSound.clip = headShotSound;
                    eSound.Play();
                    count++;
                    ParticleSystem b7;
                    b7 = Instantiate(bloodExplosion, transform.position, Quaternion.identity);
                    var a7 = b7.emission;
                    a7.enabled = true;
                    a7.rateOverTime = bloodAmount * 5;
                    Destroy(b7, 5f);
                }
                ParticleSystem b8;
                b8 = Instantiate(bloodExplosion, transform.position, Quaternion.identity);
                var a8 = b8.emission;
                a8.enabled = true;
                a8.rateOverTime = bloodAmount * 3;
                Destroy(b8, 5f);
                gameObject.GetComponent<MeshRenderer>().enabled = false;
                Destroy(gameObject, 2f);
            }
        }
        // A fast vehicle kills through any part regardless of the hit count. There is no
        // once-guard, so every trigger entry above the speed repeats the effects.
        if (other.transform.tag == "PlayerVehicle")
        {
            // Strictly above 10; a vehicle at exactly 10 does nothing.
            if (JeepBehavior.currentVelocity > 10f)
            {
                AudioSource.PlayClipAtPoint(headShotSound, transform.position);
                ParticleSystem b9;
                b9 = Instantiate(bloodExplosion, transform.position, Quaternion.identity);
                var a9 = b9.emission;
                a9.enabled = true;
                a9.rateOverTime = bloodAmount * 3;
                Destroy(b9, 5f);
                eScript.isDead = true;
                gameObject.GetComponent<MeshRenderer>().enabled = false;
                Destroy(gameObject, 2f);
            }
        }
    }
}
