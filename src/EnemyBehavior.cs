/*
 * Runs one enemy soldier as a per-frame state machine. Each Update, switchState picks attack or
 * flee from a forward raycast, then tooClose may switch to searching or wandering once the player
 * has gone unseen long enough. The chosen state method then moves the body, sets animator flags
 * and fires. Reloading takes two steps: Reload starts the animation and blocks moving and firing
 * until ReloadDone fills the clip. Once isDead is set, only Death runs.
 */
using UnityEngine;

public class EnemyBehavior : MonoBehaviour
{
    public bool isDead;
    public Rigidbody enemyRB;

    public GameObject GuntoDestory;
    public GameObject GuntoDrop;

    public AudioSource eSound;
    private Camera ECamera;
    private Transform playerPos;

    public AudioClip alert;
    public AudioClip Crap;
    public AudioClip shotSound;
    public AudioClip reloadSound;

    public Animator eAnimator;
    public GameObject Bullet;
    public ParticleSystem flashEffect;
    public ParticleSystem bulletShellEffect;

    public GameObject enemyEmittor;

    public GameObject Head;
    public GameObject MainBody;
    public GameObject Body;
    public GameObject AimPart;

    /// <summary>
    /// 0 wander, 1 attack, 2 flee, 3 look for the last seen position, 4 death; any other value,
    /// such as the 9 set by LookFor, falls to LookAround.
    /// </summary>
    private int enemyState;
    private Vector3 targetPos;
    private Transform vehiclePos;
    private Vector3 moveSpot;
    private Vector3 viewPos;
    private Vector3 lastSeen;
    private Vector3 stuckSpot;

    private float bullets;
    public float bulletSpread = 25f;
    public float fireRate = 0.5f;
    public float bulletSpeed = 1500f;
    public float startBullets = 50f;
    public float clipSize = 8f;
    private float bulletInGun;
    private bool isReloading;
    private bool isDodging;
    public float speed = 100f;
    public float dodgeStrength = 3f;
    public float viewDistance = 50f;
    private bool stopWandering;
    private int count;
    /// <summary>
    /// Seconds since the last shot; Shoot resets it, and both the fire and reload checks in Attack
    /// read it.
    /// </summary>
    private float t;
    private float wt;
    /// <summary>
    /// Seconds the player has gone unseen; switchState resets it on sight, and tooClose compares it
    /// with 10 and 30.
    /// </summary>
    private float checkTime;
    // Start is called before the first frame update
    void Start()
    {
        // With startBullets 50, the spare pool starts between 50 and 100, and the first clip is
        // full on top of it.
        bullets = Random.Range(startBullets,startBullets + 50);
        playerPos = GameObject.FindGameObjectWithTag("Player").transform;
        ECamera = gameObject.GetComponentInChildren<Camera>();
        bulletInGun = clipSize;
        moveSpot = transform.position + new Vector3(Random.Range(-5f, 5f), 0, Random.Range(-5f, 5f));
    }

    // Update is called once per frame
    void Update()
    {
        // This runs before the isDead check, so every enemy with this component, alive or dead,
        // gets an upward and rightward impulse on each V press.
        if(Input.GetKeyDown(KeyCode.V))
        {
            enemyRB.AddForce(MainBody.transform.up * dodgeStrength * Time.fixedDeltaTime * 500f, ForceMode.Impulse);
            enemyRB.AddForce(MainBody.transform.right * dodgeStrength * Time.fixedDeltaTime * 1500f, ForceMode.Impulse);
        }
        t += Time.deltaTime;
        // vehiclePos is set by vehicleInSight when a vehicle is seen, and looked up again every
        // frame while in the vehicle. Flee and tooClose read it.
        if (PlayerMovement.inVehicle)
        {
            vehiclePos = GameObject.FindGameObjectWithTag("PlayerVehicle").transform;
        }
        if (isDead == false)
        {
            // Order matters: switchState sets attack or flee from sight, then tooClose may
            // overwrite that with search (3) or wander (0) before the switch dispatches.
            switchState();
            tooClose();
            switch (enemyState)
            {
                case 0:
                    Wander();
                    break;

                case 1:
                    Attack();
                    break;
                case 2:
                    Flee();
                    break;
                case 3:
                    LookFor();
                    break;
                case 4:
                    Death();
                    break;
                default:
                    LookAround();
                    break;
            }
        }
        if (isDead == true)
        {
            Death();
            if (Body == null)
            {
                Destroy(gameObject, 1f);
            }
        }
    }
    /// <summary>
    /// Keeps the enemy facing the player on foot within 20 units, or facing the vehicle within 40,
    /// and decides when an unseen player is searched for or forgotten.
    /// </summary>
    void tooClose()
    {  
        if (PlayerMovement.inVehicle == false)
        {
            targetPos = new Vector3(playerPos.position.x, MainBody.transform.position.y, playerPos.position.z);
            float dis1 = Vector3.Distance(transform.position, playerPos.position);
            if (dis1 < 20)
            {
                Head.transform.LookAt(playerPos.transform);
                MainBody.transform.LookAt(targetPos);
                if (!playerInSight())
                {
                    // Integer Random.Range excludes the upper bound, so this is 1 or 2. That makes
                    // a fresh coin flip each frame, so the enemy jitters sideways along world x
                    // while it cannot see a nearby player.
                    if (Random.Range(1, 3) == 1)
                    {
                        transform.position += Vector3.right * Time.deltaTime;
                    }
                    else
                    {
                        transform.position -= Vector3.right * Time.deltaTime;
                    }
                }
            }
            if (dis1 >= 20f && !playerInSight() && checkTime > 10f && lastSeen != Vector3.zero) { enemyState = 3; }
            // This runs after the search check, so once checkTime passes 30 s wander wins every
            // frame while the player stays unseen and far; between 10 and 30 s the enemy searches
            // only if a last seen point exists.
            if (dis1 >= 20f && !playerInSight() && checkTime > 30f) { enemyState = 0; }
        }
        if (PlayerMovement.inVehicle == true)
        {
            targetPos = new Vector3(playerPos.position.x, MainBody.transform.position.y, vehiclePos.position.z);
            float dis = Vector3.Distance(transform.position, vehiclePos.position);
            if (dis < 40f)
            {
                targetPos = new Vector3(playerPos.position.x, MainBody.transform.position.y, playerPos.position.z);
                if (isDodging == false)
                {
                    Head.transform.LookAt(vehiclePos.transform);
                    MainBody.transform.LookAt(targetPos);
                }   
            }
            if (dis >= 40 && !playerInSight() && checkTime > 10f && lastSeen != Vector3.zero) { enemyState = 3; }
            if (dis >= 40 && !playerInSight() && checkTime > 30f) { enemyState = 0; }
        }
    }
    void switchState()
    {
        // Raycasts twice for the player and once for the vehicle. The vehicle check runs last, so
        // seeing the vehicle leaves state 2, which stays set until one of these rules changes it.
        if (playerInSight() == true) { checkTime = 0f; enemyState = 1; }
        if (playerInSight() == false) { checkTime += Time.deltaTime; }


        if (vehicleInSight() == true) { enemyState = 2; }
    }
    /// <summary>
    /// Casts one ray straight ahead from the enemy's camera; only the first collider hit counts, so
    /// anything in between hides the player. A hit also records lastSeen, which LookFor walks to.
    /// </summary>
    public bool playerInSight()
    {
        RaycastHit hit;
        Debug.DrawRay(ECamera.transform.position, ECamera.transform.TransformDirection(Vector3.forward) * viewDistance, Color.red);
        if (Physics.Raycast(ECamera.transform.position, ECamera.transform.TransformDirection(Vector3.forward), out hit, viewDistance))
        {
            if (hit.transform.tag == "Player")
            {
                lastSeen = hit.transform.position;
                return true;
            }
            else
            {
                return false;
            }
        }
        else
        {
            return false;
        }
    }
    public bool vehicleInSight()
    {
        RaycastHit hit;
        Debug.DrawRay(ECamera.transform.position, ECamera.transform.TransformDirection(Vector3.forward) * viewDistance, Color.red);
        if (Physics.Raycast(ECamera.transform.position, ECamera.transform.TransformDirection(Vector3.forward), out hit, viewDistance))
        {
            if(hit.transform.tag == "PlayerVehicle") { vehiclePos = hit.transform; return true; }
            else { return false; }
        }
        else { return false; }
    }
    void Attack()
    {
        targetPos = new Vector3(playerPos.position.x, MainBody.transform.position.y, playerPos.position.z);
        viewPos = ECamera.WorldToViewportPoint(playerPos.position);
        Head.transform.LookAt(playerPos.transform);
        MainBody.transform.LookAt(targetPos);

        var dis = Vector3.Distance(transform.position, playerPos.position);
        // Between 15 and 50 units and not reloading, the enemy closes in at normal speed; beyond
        // 50, the later block closes in at 1.5 times speed; otherwise it stops walking.
        if(dis < 50 && dis > 15 && isReloading == false)
        {
            moveSpot = playerPos.position;
            transform.position = Vector3.MoveTowards(transform.position, moveSpot, speed * Time.deltaTime);
            eAnimator.SetBool("Walking", true);
        } 
        else
        {
            eAnimator.SetBool("Walking", false);
        }
        if (dis < 25 && PlayerStats.playerIsDead == false)
        {
            if (GuntoDrop.name == "1911Pickup")
            {
                eAnimator.SetBool("Aim", true);
            }
            if (GuntoDrop.name == "Mp5Pickup")
            {
                eAnimator.SetBool("AimMp5", true);
            }
            AimPart.transform.LookAt(playerPos.transform);
            // The reload delay is re-rolled every frame between fireRate and fireRate + 1, so with
            // fireRate 0.5 a reload starts somewhat after 0.5 s since the last shot. isReloading
            // then blocks firing and moving until ReloadDone.
            if (bulletInGun == 0 && bullets > 0 && t > Random.Range(fireRate, fireRate + 1) && isReloading == false)
            {
                Reload();
            }
            if(t > fireRate && bulletInGun > 0 && isReloading == false)
            {
                Shoot();
            }
            else { eAnimator.SetBool("Fire", false); }
        }
        if( dis > 25)
        {
            if (GuntoDrop.name == "1911Pickup")
            {
                eAnimator.SetBool("Aim", false);
            }
            if (GuntoDrop.name == "Mp5Pickup")
            {
                eAnimator.SetBool("AimMp5", false);
            }
        }
        if (dis > 50 && isReloading == false)
        {
            moveSpot = playerPos.position;
            transform.position = Vector3.MoveTowards(transform.position, moveSpot, speed * Time.deltaTime * 1.5f);
            eAnimator.SetBool("Walking", true);
        }
    }
    void Flee()
    {
        targetPos = new Vector3(playerPos.position.x, MainBody.transform.position.y, vehiclePos.position.z);
        viewPos = ECamera.WorldToViewportPoint(vehiclePos.position);
        if (!isDodging)
        {
            Head.transform.LookAt(vehiclePos.transform.position);
            MainBody.transform.LookAt(targetPos);
        }
        // viewPos.z is the vehicle's depth along the camera view in world units, so it is also
        // below 10 when the vehicle is behind. A dodge is an upward impulse plus a forward push or
        // a stronger backward one, chosen 50/50. isDodging then stops facing changes and further
        // dodges.
        if (viewPos.z < 10 && !isDodging)
        {
            isDodging = true;
            enemyRB.AddForce(MainBody.transform.up * dodgeStrength * Time.fixedDeltaTime * 500f, ForceMode.Impulse);
            if (Random.Range(1,3) == 1)
            {
                enemyRB.AddForce(MainBody.transform.forward * dodgeStrength * Time.fixedDeltaTime * 1500f, ForceMode.Impulse);
            }
            else
            {
                enemyRB.AddForce(-MainBody.transform.forward * dodgeStrength * Time.fixedDeltaTime * 2500f, ForceMode.Impulse);
            }
            eAnimator.SetBool("Walking", false);
            eAnimator.SetTrigger("Dodge");
        }
        if (viewPos.z >= 10)
        {
            moveSpot = vehiclePos.position;
            // A negative maximum distance makes MoveTowards step away from the vehicle, here at
            // twice normal speed.
            transform.position = Vector3.MoveTowards(transform.position, moveSpot, -speed * Time.deltaTime *2f);
            eAnimator.SetBool("Walking", true);
        } 
        else
        {           
            eAnimator.SetBool("Walking", false);
        }

    }
    /// <summary>
    /// Walks at half speed to moveSpot. Once within 0.2 units, stopWandering holds the enemy still
    /// until a pause ends, then a new spot is picked within 5 units on x and z.
    /// </summary>
    void Wander()
    {
        if (Vector3.Distance(transform.position, moveSpot) > 0.2f && stopWandering == false)
        {
            targetPos = new Vector3 (moveSpot.x, MainBody.transform.position.y, moveSpot.z);
            MainBody.transform.LookAt(targetPos);
            if (GuntoDrop.name == "1911Pickup")
            {
                eAnimator.SetBool("Aim", false);
            }
            if (GuntoDrop.name == "Mp5Pickup")
            {
                eAnimator.SetBool("AimMp5", false);
            }
            eAnimator.SetBool("Walking", true);
            transform.position = Vector3.MoveTowards(transform.position, moveSpot, speed * Time.deltaTime /2f);
        } 
        else 
        {
            stopWandering = true;
            eAnimator.SetBool("Walking", false);
            wt += Time.deltaTime;
            // The integer bound is drawn again each frame from 2 to 5, so the pause ends on the
            // first frame wt beats that draw: at wt 2.5, only a draw of 2, one chance in four,
            // ends it.
            if (wt > Random.Range(2, 6))
            {
                stopWandering = false;
                moveSpot = transform.position + new Vector3(Random.Range(-5f, 5f), 0, Random.Range(-5f, 5f));
                wt = 0;
            }
                
        }
    }
    void LookFor()
    {
        // Arriving within 1 unit clears lastSeen, which also stops tooClose from sending the enemy
        // back to search, and state 9 hands it to LookAround.
        if (Vector3.Distance(transform.position,lastSeen) < 1f)
        {
            lastSeen = Vector3.zero;
            eAnimator.SetBool("Walking", false);
            enemyState = 9;
        }
        else
        {
            if (GuntoDrop.name == "1911Pickup")
            {
                eAnimator.SetBool("Aim", false);
            }
            if (GuntoDrop.name == "Mp5Pickup")
            {
                eAnimator.SetBool("AimMp5", false);
            }
            eAnimator.SetBool("Walking", true);
            transform.position = Vector3.MoveTowards(transform.position, lastSeen, speed * Time.deltaTime /1.5f);
        }
        

    }
    void LookAround()
    {      
        eAnimator.SetBool("Walking", false);
        MainBody.transform.Rotate(Vector3.up * Time.deltaTime * 20, Space.Self);
    }
    void Death()
    {
        // The sound is muted on every call; count makes the gun swap and the animator shutdown
        // happen once.
        eSound.volume = 0;
        if(count == 0)
        {
            Destroy(GuntoDestory);
            Instantiate(GuntoDrop, transform.position, Quaternion.identity);
            eAnimator.enabled = false;
            count++;
        }
        
    }

    void Shoot()
    {
        t = 0;
        bulletInGun--;
        eAnimator.SetBool("Fire", true);
        eSound.clip = shotSound;
        eSound.Play();
        flashEffect.Play();
        bulletShellEffect.Play();
        // The launch force is scaled by the fixed physics step, not the frame time; with
        // bulletSpeed 1500 and the default 0.02s step that is 1500 * 0.02 * 1000 = 30000.
        GameObject bullet = Instantiate(Bullet, enemyEmittor.transform.position, Quaternion.identity);
        // The bullet is placed at the emitter but takes the enemy root's rotation, not the
        // emitter's.
        bullet.transform.rotation = transform.rotation;
        Rigidbody rb = bullet.GetComponent<Rigidbody>();
        rb.AddForce(enemyEmittor.transform.forward * bulletSpeed * Time.fixedDeltaTime * 1000);
        // The range is skewed: with bulletSpread 25, each axis draws from -25 to 50, applied in
        // the emitter's local frame as an extra push.
        var x = Random.Range(-bulletSpread, bulletSpread * 2);
        var y = Random.Range(-bulletSpread, bulletSpread * 2);
        var z = Random.Range(-bulletSpread, bulletSpread * 2);
        rb.AddForce(enemyEmittor.transform.rotation * new Vector3(x, y, z));
        Destroy(bullet, 5f);
    }
    void Reload()
    {
        isReloading = true;
        eAnimator.SetTrigger("Reload");
        eSound.clip = reloadSound;
        eSound.Play();
    }
    /// <summary>
    /// Public and called from outside this class. It loads a full clip, or all the spare ammo when
    /// less remains: 5 spare with an 8-round clip loads 5 and leaves 0, after which Attack no
    /// longer reloads.
    /// </summary>
    public void ReloadDone()
    {
        isReloading = false;
        eAnimator.SetTrigger("StopReload");
        bulletInGun = Mathf.Min(clipSize, bullets);
        bullets -= bulletInGun;
    }
    private void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Player")
        {
            // Plays only when nothing else is playing, so the alert or vehicle clip never cuts off
            // a shot or reload sound.
            if(eSound.isPlaying == false)
            {
                eSound.clip = alert;
                eSound.Play();
            }
        }
        if (other.tag == "PlayerVehicle")
        {
            if (eSound.isPlaying == false)
            {
                eSound.clip = Crap;
                eSound.Play();
            }
        }
    }
    void ExitA()
    { 
        // Clearing isDodging lets Flee turn the enemy toward the vehicle and dodge again.
        isDodging = false;
        eAnimator.SetTrigger("Exit");
    }
}
