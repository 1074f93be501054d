/*
 * Runs one gun from player input every frame. Update advances its timers and toggles between
 * stored and out on Alpha1 or Tab. While the gun is out and not reloading it runs Aim and then
 * Fire, and it runs Reload on every out frame. The magazine count and the reserve pools are static
 * fields of WeaponHandler. The component keeps a private copy of the count while the gun is stored
 * and writes it back after equip. Fire spawns bullet prefabs at the Emittor, pushes them forward
 * with a random spread and tags them by the gun's tag. Animator parameters drive the gun's
 * animations, and ReloadDone and the sound and hide helpers at the end are not called from within
 * this class.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class WeaponBehavior : MonoBehaviour{
    /// <summary>
    /// Magazine capacity. Reload starts only while the shared count is below it, and ReloadDone
    /// tops the magazine up to it.
    /// </summary>
    public int clipSize = 30;
    /// <summary>
    /// Minimum seconds between shots. Firing, empty clicks and magazine reloads all wait until t
    /// exceeds it.
    /// </summary>
    public float fireRate = 0.1f;
    /// <summary>
    /// Field of view used while aiming. A sniper rifle jumps straight to it, and other guns step
    /// down toward it one degree at a time.
    /// </summary>
    public float weaponZoom = 50f;
    /// <summary>
    /// Seconds between one-degree zoom steps. lt is reset on each step, so there is at most one
    /// step per frame whatever this value is.
    /// </summary>
    public float zoomTime = 0.005f;
    /// <summary>
    /// Found by tag in Start. Bullets spawn at its position, and their force and spread use its
    /// rotation.
    /// </summary>
    private Transform Emittor;
    public bool isAutomatic;
    public bool isBurstFire;
    public GameObject Bullet;
    private GameObject CrossHair;
    private Image SniperCrossHair;
    public Animator gunAnimator;
    public ParticleSystem flashEffect;
    public ParticleSystem bulletShellEffect;
    public float bulletSpeed;
    /// <summary>
    /// Base spread. Aim swaps the working spread for a fixed value and restores this one on release
    /// or Store.
    /// </summary>
    public float bulletSpread;
    public float recoilAmount;
    private Camera mainCamera;
    private LookController recoilComponent;
    /// <summary>
    /// Working spread used by Fire: 20 while a non-sniper gun aims, 10 while a sniper rifle aims,
    /// otherwise bulletSpread.
    /// </summary>
    private float bulSpread;
    public AudioSource gunAudio;
    public AudioClip shotSound;
    public AudioClip maginSound;
    public AudioClip magoutSound;
    public AudioClip boltSound;
    public AudioClip emptySound;
    public AudioClip readySound;
    /// <summary>
    /// Private copy of the magazine, filled by Store and written back to WeaponHandler after the
    /// next equip.
    /// </summary>
    private int bulletsInGun;
    /// <summary>
    /// Seconds since the last shot. It starts at 1 so the first shot is not held back.
    /// </summary>
    private float t = 1.0f;
    /// <summary>
    /// Timer for the zoom steps in Aim.
    /// </summary>
    private float lt;
    /// <summary>
    /// 0 while stored, 1 once the Ready trigger has been replayed after equip, so that step runs
    /// once per equip.
    /// </summary>
    private float ready = 1f;
    /// <summary>
    /// Seconds the gun has spent out since start. It pauses while stored and is never reset.
    /// </summary>
    private float bst;
    /// <summary>
    /// Seconds spent stored, and 0 while out. The toggle key reads it to choose Store or Equip.
    /// </summary>
    private float storeTime;
    private float delayReady;
    /// <summary>
    /// Seconds since the last toggle. It starts at 1 so the first press passes the 0.85 gate.
    /// </summary>
    private float st = 1f;
    /// <summary>
    /// Set to 1 once the starting magazine has been loaded, and it enables the restore step in
    /// Update.
    /// </summary>
    private float s;
    /// <summary>
    /// Seconds since the last equip. It is zeroed on every stored frame.
    /// </summary>
    private float count;
    /// <summary>
    /// Shots fired in the current burst, capped at three until the mouse button is released.
    /// </summary>
    private float burstCount;
    /// <summary>
    /// Seconds since the last burst shot. Burst shots need more than 0.05 of it.
    /// </summary>
    private float burstRate;
    private bool burstFiring;
    private bool isReloading;
    public bool isStored;

    /// <summary>
    /// Caches the crosshairs, the emitter, the main camera and its LookController, all looked up by
    /// tag or by Camera.main, and plays the Ready trigger.
    /// </summary>
    void Start(){
        bulletsInGun = 0;
        bulSpread = bulletSpread;
        CrossHair = GameObject.FindGameObjectWithTag("CrossHair");
        SniperCrossHair = GameObject.FindGameObjectWithTag("SniperCrossHair").GetComponent<Image>();
        SniperCrossHair.enabled = false;
        mainCamera = Camera.main;
        recoilComponent = mainCamera.gameObject.GetComponent<LookController>();
        Emittor = GameObject.FindWithTag("Emittor").transform;
        gunAnimator.SetTrigger("Ready");
    }

    void OnDestroy(){
        // Copies the shared magazine count into WeaponHandler.bulletsLeftinGun when this object is
        // destroyed.
        WeaponHandler.bulletsLeftinGun = WeaponHandler.bulletsInGun;
    }

    void Update(){
        // Advances on every frame, stored or not, so the toggle cooldown runs in both states.
        st += Time.deltaTime;
        if (!isStored){
            delayReady += Time.deltaTime;
            // About 0.4 s after equip, replays the Ready animation and shows the child objects
            // again. HidGun or the sniper scope may have hidden them.
            if (delayReady > .4f && ready == 0f){
                gunAnimator.SetTrigger("Ready");
                foreach (Transform child in transform){
                    child.gameObject.SetActive(true);}
                ready = 1f;
                }
            // Held at 0 while the gun is out, so the next toggle press calls Store.
            storeTime = 0f;
            bst += Time.deltaTime;
            count += Time.deltaTime;
            // bst is never reset, so this runs once, on the frame that bst passes 0.05s after
            // start. It loads the starting magazine and sets s to allow the restore below.
            if (bst > .05f && bst - Time.deltaTime <= .05f){
                WeaponHandler.bulletsInGun = WeaponHandler.startBullets;
                s = 1f;
                if (WeaponHandler.bulletsInGun > 0){
                    gunAnimator.SetBool("Empty", false);
                }
            }
            if (!isReloading){
                Aim();
                Fire();
            }
            if (isReloading){
                // The camera and crosshair are forced back to normal on every reload frame, in
                // case aiming had zoomed them.
                mainCamera.fieldOfView = PlayerSettings.pFOV;
                CrossHair.SetActive(true);
                // Aim does not run while reloading, so a release of the aim button is handed to it.
                if (Input.GetKeyUp(KeyCode.Mouse1)){
                    Aim();}
            }
            // Runs after Aim and Fire, so a reload started this frame blocks them only from the
            // next frame on.
            Reload();
            // Count is zeroed while stored, so this runs on the frame that count passes 0.01s after
            // each equip. It writes back the count saved by Store. On first start count and bst
            // run together, so bst > count fails and startBullets is not overwritten.
            if (count > .01f && count - Time.deltaTime <= .01f && s > .1f && bst > count){
                WeaponHandler.bulletsInGun = bulletsInGun;
            }
        }
        // While stored, ready and delayReady are reset so the next equip replays the 0.4 s Ready
        // delay. count is reset so the restore step waits for the new equip.
        if (isStored){
            delayReady = 0f;
            ready = 0f;
            storeTime += Time.deltaTime;
            count = 0f;
        }
        // && binds tighter than ||, so each key needs st above 0.85. A press with storeTime at 0
        // stores the gun, and one after more than 0.1 s stored equips it.
        if (Input.GetKeyDown(KeyCode.Alpha1) && st > .85f || Input.GetKeyDown(KeyCode.Tab)
        && st > .85f){
            st = 0f;
            if (storeTime == 0f){
                Store();
            }
            if (storeTime > .1f){
                Equip();
            }
        }
    }

    public void Store(){
        // Acts only when the gun is out, so a repeated call changes nothing.
        if (!isStored){
            // Saves the magazine, because the shared count may be overwritten while stored. The
            // step at count 0.01 restores it on equip.
            bulletsInGun = WeaponHandler.bulletsInGun;
            // Aim does not run while stored, so its spread, zoom, scope and sensitivity are undone
            // here. Equip shows the crosshair again.
            bulSpread = bulletSpread;
            mainCamera.fieldOfView = PlayerSettings.pFOV;
            SniperCrossHair.enabled = false;
            LookController.mouseSensitivity = PlayerSettings.pSensitivity;
            gunAnimator.SetBool("Aim", false);
            gunAnimator.SetBool("AimFire", false);
            gunAnimator.SetBool("Fire", false);
            // Cancels any reload in progress. A magazine reload started before storing never adds
            // its rounds.
            isReloading = false;
            isStored = true;
            gunAnimator.SetBool("Store", true);}
    }

    public void Equip(){
        if (isStored){
            // Zeroing t makes a newly equipped gun wait fireRate before its first shot.
            t = 0.0f;
            isStored = false;
            CrossHair.SetActive(true);
            gunAnimator.SetBool("Store", false);}
    }

    /// <summary>
    /// isAutomatic fires while the button is held. Semi-automatic needs a fresh press for each
    /// shot, and burst fires three rounds while the button is held. Each shot applies recoil, takes
    /// one round from the shared count, plays effects and spawns a bullet.
    /// </summary>
    void Fire(){
        if (isAutomatic && Input.GetKey(KeyCode.Mouse0) && WeaponHandler.bulletsInGun > 0 && t > fireRate){
            recoilComponent.Recoil(recoilAmount);
            t = 0f;
            WeaponHandler.bulletsInGun--;
            gunAnimator.SetBool("Fire", true);
            // Automatic fire restarts the same AudioSource for each shot. The other modes use
            // PlayClipAtPoint, which plays each shot on its own temporary source.
            gunAudio.clip = shotSound;
            gunAudio.Play();
            flashEffect.Play();
            bulletShellEffect.Play();
            var bullet = Instantiate(Bullet, Emittor.position, Quaternion.identity);
            bullet.transform.rotation = transform.rotation;
            // The bullet's tag follows the gun's tag. Any other gun tag leaves the prefab's own
            // tag.
            if (transform.tag == "Smg"){
                bullet.transform.tag = "smgBullet";}
            if (transform.tag == "Rifle" || transform.tag == "SniperRifle"){
                bullet.transform.tag = "rifleBullet";}
            Rigidbody bulletRB = bullet.GetComponent<Rigidbody>();
            // The force scales with the fixed physics step, not the frame time. For example,
            // bulletSpeed 100 with the default 0.02s step gives 100 * 0.02 * 1000 = 2000 along the
            // muzzle.
            bulletRB.AddForce(Emittor.transform.forward * bulletSpeed * Time.fixedDeltaTime * 1000);
            // Each axis draws from -bulSpread to twice bulSpread, so at 20 the range is -20 to 40.
            // The vector is turned into the muzzle's frame and added as a second force.
            float x = Random.Range(-bulSpread, bulSpread * 2);
            float y = Random.Range(-bulSpread, bulSpread * 2);
            float z = Random.Range(-bulSpread, bulSpread * 2);
            bulletRB.AddForce(Emittor.transform.rotation * (new Vector3(x,y,z)));
            // Every spawned bullet is destroyed 5 seconds later, hit or not.
            Destroy(bullet, 5f);
         }

        // Fires on the press frame only, so holding the button gives one shot.
        if (!isAutomatic && !isBurstFire && Input.GetKeyDown(KeyCode.Mouse0) && WeaponHandler.bulletsInGun > 0 && t > fireRate){
            recoilComponent.Recoil(recoilAmount);
            t = 0f;
            WeaponHandler.bulletsInGun--;
            gunAnimator.SetBool("Fire", true);
            AudioSource.PlayClipAtPoint(shotSound, transform.position);
            flashEffect.Play();
            bulletShellEffect.Play();
            var bullet = Instantiate(Bullet, Emittor.position, Quaternion.identity);
            bullet.transform.rotation = transform.rotation;
            if (transform.tag == "Smg"){
                bullet.transform.tag = "smgBullet";}
            if (transform.tag == "Rifle" || transform.tag == "SniperRifle"){
                bullet.transform.tag = "rifleBullet";}
            if(transform.tag == "Shotgun"){
                bullet.transform.tag = "shotgunBullet";}
            Rigidbody bulletRB = bullet.GetComponent<Rigidbody>();
            bulletRB.AddForce(Emittor.transform.forward * bulletSpeed * Time.fixedDeltaTime * 1000);
            float x = Random.Range(-bulSpread, bulSpread * 2);
            float y = Random.Range(-bulSpread, bulSpread * 2);
            float z = Random.Range(-bulSpread, bulSpread * 2);
            bulletRB.AddForce(Emittor.transform.rotation * (new Vector3(x,y,z)));
            Destroy(bullet, 5f);
            // A shotgun adds four more pellets, each 0.2 units right, left, down or up of the
            // muzzle, along its own axes. Together with the first bullet that makes five pellets
            // for one round taken from the magazine.
            if (gameObject.tag == "Shotgun"){
                var bullet2 = Instantiate(Bullet, Emittor.position + Emittor.transform.rotation * (new Vector3(.2f,0,0)), Quaternion.identity);
                bullet2.transform.rotation = transform.rotation;
                bullet2.transform.tag = "shotgunBullet";
                Rigidbody bulletRB2 = bullet2.GetComponent<Rigidbody>();
                bulletRB2.AddForce(Emittor.transform.forward * bulletSpeed * Time.fixedDeltaTime * 1000);
                float x2 = Random.Range(-bulSpread, bulSpread * 2);
                float y2 = Random.Range(-bulSpread, bulSpread * 2);
                float z2 = Random.Range(-bulSpread, bulSpread * 2);
                bulletRB2.AddForce(Emittor.transform.rotation * (new Vector3(x2,y2,z2)));
                Destroy(bullet2, 5f);
                var bullet3 = Instantiate(Bullet, Emittor.position + Emittor.transform.rotation * (new Vector3(-.2f,0,0)), Quaternion.identity);
                bullet3.transform.rotation = transform.rotation;
                bullet3.transform.tag = "shotgunBullet";
                Rigidbody bulletRB3 = bullet3.GetComponent<Rigidbody>();
                bulletRB3.AddForce(Emittor.transform.forward * bulletSpeed * Time.fixedDeltaTime * 1000);
                float x3 = Random.Range(-bulSpread, bulSpread * 2);
                float y3 = Random.Range(-bulSpread, bulSpread * 2);
                float z3 = Random.Range(-bulSpread, bulSpread * 2);
                bulletRB3.AddForce(Emittor.transform.rotation * (new Vector3(x3,y3,z3)));
                Destroy(bullet3, 5f);
                var bullet4 = Instantiate(Bullet, Emittor.position + Emittor.transform.rotation * (new Vector3(0,-.2f,0)), Quaternion.identity);
                bullet4.transform.rotation = transform.rotation;
                bullet4.transform.tag = "shotgunBullet";
                Rigidbody bulletRB4 = bullet4.GetComponent<Rigidbody>();
                bulletRB4.AddForce(Emittor.transform.forward * bulletSpeed * Time.fixedDeltaTime * 1000);
                float x4 = Random.Range(-bulSpread, bulSpread * 2);
                float y4 = Random.Range(-bulSpread, bulSpread * 2);
                float z4 = Random.Range(-bulSpread, bulSpread * 2);
                bulletRB4.AddForce(Emittor.transform.rotation * (new Vector3(x4,y4,z4)));
                Destroy(bullet4, 5f);
                var bullet5 = Instantiate(Bullet, Emittor.position + Emittor.transform.rotation * (new Vector3(0,.2f,0)), Quaternion.identity);
                bullet5.transform.rotation = transform.rotation;
                bullet5.transform.tag = "shotgunBullet";
                Rigidbody bulletRB5 = bullet5.GetComponent<Rigidbody>();
                bulletRB5.AddForce(Emittor.transform.forward * bulletSpeed * Time.fixedDeltaTime * 1000);
                float x5 = Random.Range(-bulSpread, bulSpread * 2);
                float y5 = Random.Range(-bulSpread, bulSpread * 2);
                float z5 = Random.Range(-bulSpread, bulSpread * 2);
                bulletRB5.AddForce(Emittor.transform.rotation * (new Vector3(x5,y5,z5)));
                Destroy(bullet5, 5f);
                }
         }

        if (isBurstFire){
            // The Fire animation starts on the press. The rounds themselves come from the
            // held-button branch below.
            if (Input.GetKeyDown(KeyCode.Mouse0) && WeaponHandler.bulletsInGun > 0 && burstCount < 3 && t > fireRate){
                gunAnimator.SetBool("Fire", true);}
            if (Input.GetKey(KeyCode.Mouse0) && WeaponHandler.bulletsInGun > 0 && burstCount < 3 && t > fireRate){
                // burstRate is zeroed inside the loop, so the loop runs at most once per frame.
                // Burst rounds come one per frame, just over 0.05 s apart.
                while (burstCount < 3 && burstRate > .05f){
                    burstRate = 0f;
                    if (burstCount == 1){
                        // The second round of a burst kicks 10 harder than the others.
                        recoilComponent.Recoil(recoilAmount + 10f);}
                    else{
                        recoilComponent.Recoil(recoilAmount);}
                    // Only the outer check guards this decrement. Each frame fires one round after
                    // checking that the count is above zero.
                    WeaponHandler.bulletsInGun--;
                    AudioSource.PlayClipAtPoint(shotSound, transform.position);
                    flashEffect.Play();
                    bulletShellEffect.Play();
                    var bullet = Instantiate(Bullet, Emittor.position, Quaternion.identity);
                    bullet.transform.rotation = transform.rotation;
                    if (transform.tag == "Smg"){
                        bullet.transform.tag = "smgBullet";}
                    if (transform.tag == "Rifle" || transform.tag == "SniperRifle"){
                        bullet.transform.tag = "rifleBullet";}
                    if(transform.tag == "Shotgun"){
                        bullet.transform.tag = "shotgunBullet";}
                    Rigidbody bulletRB = bullet.GetComponent<Rigidbody>();
                    bulletRB.AddForce(Emittor.transform.forward * bulletSpeed * Time.fixedDeltaTime * 1000);
                    float x = Random.Range(-bulSpread, bulSpread * 2);
                    float y = Random.Range(-bulSpread, bulSpread * 2);
                    float z = Random.Range(-bulSpread, bulSpread * 2);
                    bulletRB.AddForce(Emittor.transform.rotation * (new Vector3(x,y,z)));
                    Destroy(bullet, 5f);
                    burstCount++;
                }
                if (burstCount >= 3){
                    // t resets only after the third round, so the fireRate cooldown counts from
                    // the end of the burst.
                    t = 0f;}
                if (burstRate > fireRate || WeaponHandler.bulletsInGun == 0){
                    gunAnimator.SetBool("Fire", false);
                    gunAnimator.SetBool("AimFire", false);}    
            }
            if (Input.GetKeyUp(KeyCode.Mouse0)){
                // Releasing resets the burst. Holding past three rounds fires nothing more, and
                // pressing again starts a new burst.
                burstCount = 0;}
        }

        // A press with an empty magazine plays the empty sound, at most once per fireRate.
        if (Input.GetKeyDown(KeyCode.Mouse0) && WeaponHandler.bulletsInGun <= 0 && t > fireRate){
            t = 0f;
            gunAudio.clip = emptySound;
            gunAudio.Play();}

        // Once fireRate has passed since the last shot, the Fire and AimFire animation flags are
        // cleared.
        if (t > fireRate || WeaponHandler.bulletsInGun == 0 && t > fireRate){
            gunAnimator.SetBool("Fire", false);
            gunAnimator.SetBool("AimFire", false);}

        if(WeaponHandler.bulletsInGun == 0){
            // Set whenever the magazine is empty. It is cleared by the starting load, by
            // ReloadDone and by the shotgun reload key.
            gunAnimator.SetBool("Empty", true);}

        // The timers advance after the shot checks, so a shot fired this frame leaves t equal to
        // one frame's time.
        t += Time.deltaTime;
        burstRate += Time.deltaTime;
    }

    /// <summary>
    /// Holding Mouse1 applies the aim state every frame, and releasing it restores the
    /// PlayerSettings values. Update also calls this during a reload so that a release is not
    /// missed.
    /// </summary>
    void Aim(){
        if (Input.GetKey(KeyCode.Mouse1)){
                lt += Time.deltaTime;
                if (transform.tag != "SniperRifle"){
                    bulSpread = 20f;
                    // With pFOV 60 and weaponZoom 50, the view narrows over ten steps, one at most
                    // per frame.
                    if (mainCamera.fieldOfView > weaponZoom && lt > zoomTime){
                        lt = 0f;
                        mainCamera.fieldOfView -= 1;}
                    }
                if (transform.tag == "SniperRifle"){
                    bulSpread = 10f;
                    mainCamera.fieldOfView = weaponZoom;
                    // Aiming a sniper rifle sets the shared LookController sensitivity to 50 and
                    // shows the scope overlay instead of the gun's children.
                    LookController.mouseSensitivity = 50;
                    SniperCrossHair.enabled = true;
                    foreach (Transform child in transform){
                        child.gameObject.SetActive(false);}
                    }
                CrossHair.SetActive(false);
                gunAnimator.SetBool("Aim", true);
                if (Input.GetKey(KeyCode.Mouse0) && WeaponHandler.bulletsInGun > 0){
                    // Set while aiming and firing, and cleared in Fire once fireRate has passed.
                    gunAnimator.SetBool("AimFire", true);}
            }
            
        if (Input.GetKeyUp(KeyCode.Mouse1)){
                // Restores the base spread, the player FOV and the sensitivity, and shows the
                // crosshair and the gun's children again.
                bulSpread = bulletSpread;
                mainCamera.fieldOfView = PlayerSettings.pFOV;
                gunAnimator.SetBool("Aim", false);
                CrossHair.SetActive(true);
                SniperCrossHair.enabled = false;
                LookController.mouseSensitivity = PlayerSettings.pSensitivity;
                foreach (Transform child in transform){
                    child.gameObject.SetActive(true);}
            }
    }

    void Reload(){
        // A magazine gun starts its reload on an R press when its reserve pool has rounds, the
        // magazine is not full, the shot cooldown has passed and no reload is running. isReloading
        // stays set until ReloadDone or Store.
        if (transform.tag == "Smg"){
            if (Input.GetKeyDown(KeyCode.R) && WeaponHandler.smgBullets > 0 && WeaponHandler.bulletsInGun < clipSize && t > fireRate && !isReloading){
                gunAnimator.SetBool("Aim", false);
                gunAnimator.SetBool("AimFire", false);
                gunAnimator.SetBool("Fire", false);
                isReloading = true;
                gunAnimator.SetTrigger("Reload");}
            }
        if (transform.tag == "Rifle" || transform.tag == "SniperRifle"){
            if (Input.GetKeyDown(KeyCode.R) && WeaponHandler.rifleBullets > 0 && WeaponHandler.bulletsInGun < clipSize && t > fireRate && !isReloading){
                gunAnimator.SetBool("Aim", false);
                gunAnimator.SetBool("AimFire", false);
                gunAnimator.SetBool("Fire", false);
                isReloading = true;
                gunAnimator.SetTrigger("Reload");
            }
        }
        // A shotgun reloads while R is held, and the animator's Reload flag stays on while shells
        // can still go in. ReloadDone adds one shell per call, and releasing R ends the reload.
        if (transform.tag == "Shotgun"){
            if (Input.GetKey(KeyCode.R)){
                isReloading = true;
                gunAnimator.SetBool("Aim", false);
                gunAnimator.SetBool("AimFire", false);
                gunAnimator.SetBool("Fire", false);
                if (WeaponHandler.shotgunBullets > 0 && WeaponHandler.bulletsInGun < clipSize){
                    gunAnimator.SetBool("Reload", true);}
                else{
                    gunAnimator.SetBool("Empty", false);
                    gunAnimator.SetBool("Reload", false);}
            }
            if (Input.GetKeyUp(KeyCode.R)){
                isReloading = false;
                gunAnimator.SetBool("Empty", false);
                gunAnimator.SetBool("Reload", false);
            }
        }
    }

    /// <summary>
    /// Animation event at the end of a reload cycle. For a magazine, a clip of 30 with 12 rounds
    /// left takes 18 from the pool, for example 100 becomes 82, and the magazine is refilled to
    /// clipSize. A pool holding less gives all it has: 5 leaves 0 and the magazine at 17.
    /// </summary>
    void ReloadDone(){
        // The room left in the magazine, capped below by the pool for magazine guns.
        int loaded = clipSize - WeaponHandler.bulletsInGun;
        if (transform.tag == "Smg"){
            loaded = Mathf.Min(loaded, WeaponHandler.smgBullets);
            WeaponHandler.smgBullets = WeaponHandler.smgBullets - loaded;}
        if (transform.tag == "Rifle" || transform.tag == "SniperRifle"){
            loaded = Mathf.Min(loaded, WeaponHandler.rifleBullets);
            WeaponHandler.rifleBullets = WeaponHandler.rifleBullets - loaded;} 
        if (transform.tag == "SniperRifle" || transform.tag == "Shotgun"){
            // Sets the cooldown after a reload. Sniper rifle and shotgun resume with t at 0.65,
            // and other guns wait 0.25 s plus fireRate, for example 0.35 s with fireRate 0.1.
            t = .65f;}
        else{
            t = -.25f;}
        if (transform.tag != "Shotgun"){
            WeaponHandler.bulletsInGun = WeaponHandler.bulletsInGun + loaded;
            isReloading = false;
            gunAnimator.SetTrigger("StopReload");
            gunAnimator.SetBool("Empty", false);}
        if (transform.tag == "Shotgun"){
            // The shotgun path ignores loaded. Each call moves exactly one shell from the shotgun
            // pool into the magazine.
            WeaponHandler.shotgunBullets--;
            WeaponHandler.bulletsInGun++;
        }
    }
    /// <summary>
    /// These helpers each play one clip on gunAudio and cut off whatever that source was playing.
    /// </summary>
    void MagOut(){
        gunAudio.clip = magoutSound;
        gunAudio.Play();
    }

    void MagIn(){
        gunAudio.clip = maginSound;
        gunAudio.Play();
    }
    
    void Bolt(){
        gunAudio.clip = boltSound;
        gunAudio.Play();
    }

    void Ready(){
        gunAudio.clip = readySound;
        gunAudio.Play();
    }

    /// <summary>
    /// Hides every child of the gun. The Ready step after equip and the release of the aim button
    /// show them again.
    /// </summary>
    void HidGun(){
        foreach (Transform child in transform){
            child.gameObject.SetActive(false);}
    }

    void ExitAnimation(){
        // Fires the animator's StopA trigger.
        gunAnimator.SetTrigger("StopA");
    }
}
