/*
 * Builds every object of one play scene in a fixed order and keeps the ones the example and the
 * tests touch in public fields. Build makes the player with its camera, emitter and two weapon
 * slots, then the HUD texts and a WeaponHandler wired by hand. It adds five guns with their pickup
 * prefabs, an ammo box, a jeep and an enemy whose body parts can break. Run advances the host one
 * fixed frame at a time and calls Contacts after each frame. Contacts gives every new round on
 * layer 2 a single raycast hit and hands that hit to Touch. The set of rounds already handled
 * belongs to the instance, so each Build starts with an empty set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// The host's part: builds the scene that the game's Unity scene would hold, with the scripts of
/// src/ wired as the inspector would set them, runs its frames and reports the physics contacts.
/// Missing art and sound are blank placeholders. The example and the tests share it.
/// </summary>
public class GameScene
{
    /// <summary>
    /// One sixtieth of a second, about 0.0167. Run turns any duration into a whole number of these
    /// frames.
    /// </summary>
    public const float FrameTime = 1f / 60f;

    public GameObject Player, MainCamera, Emittor, WeaponOne, WeaponTwo, CrossHair, SniperCrossHair, Interact;
    public GameObject GroundPickup, AmmoBox, Jeep, BulletPrefab, Head, Body, RightArm;
    public Text BulletsInGun, ReserveBullets, InteractText;
    public WeaponHandler Handler;
    public EnemyBehavior Enemy;
    /// <summary>
    /// Holds the rounds that have already had their one contact. HashSet.Add returns false for a
    /// repeat, so Contacts never raycasts the same round twice, even one that missed.
    /// </summary>
    readonly HashSet<Rigidbody> flown = new HashSet<Rigidbody>();

    public static GameScene Build()
    {
        // Comes before the first object is made, because every GameObject adds itself to
        // EngineHost.objects in its constructor.
        EngineHost.ClearScene();
        var scene = new GameScene();
        scene.Player = Make("Player", null, new Vector3(0, 1, 0), "Player");
        Box(scene.Player, new Vector3(0.8f, 2, 0.8f));
        scene.Player.AddComponent<PlayerMovement>();
        scene.Player.AddComponent<PlayerStats>();
        // Children are placed by local position, so the camera sits at world (0, 1.6, 0), 0.6
        // above the player at y 1, and the emitter is half a unit ahead of the camera.
        scene.MainCamera = Make("Main Camera", scene.Player, new Vector3(0, 0.6f, 0), "MainCamera");
        scene.MainCamera.AddComponent<Camera>();
        scene.MainCamera.AddComponent<LookController>();
        scene.Emittor = Make("Emittor", scene.MainCamera, new Vector3(0, 0, 0.5f), "Emittor");
        scene.WeaponOne = Make("WeaponOne", scene.MainCamera, new Vector3(0.2f, -0.2f, 0.4f));
        scene.WeaponTwo = Make("WeaponTwo", scene.MainCamera, new Vector3(0.2f, -0.2f, 0.4f));

        GameObject hud = Make("HUD", null, new Vector3(0, 0, 0));
        scene.CrossHair = Make("CrossHair", hud, new Vector3(0, 0, 0), "CrossHair");
        scene.SniperCrossHair = Make("SniperCrossHair", hud, new Vector3(0, 0, 0), "SniperCrossHair");
        // Only the sniper crosshair gets an Image; the plain crosshair has nothing beyond its
        // transform.
        scene.SniperCrossHair.AddComponent<Image>();
        scene.BulletsInGun = Make("BulletsInGun", hud, new Vector3(0, 0, 0)).AddComponent<Text>();
        scene.ReserveBullets = Make("ReserveBullets", hud, new Vector3(0, 0, 0)).AddComponent<Text>();
        scene.Interact = Make("Interact", hud, new Vector3(0, 0, 0));
        scene.InteractText = Make("InteractText", scene.Interact, new Vector3(0, 0, 0)).AddComponent<Text>();

        // This one round prefab is handed to all five guns below.
        scene.BulletPrefab = Round<Bullet>("Bullet");
        WeaponHandler handler = scene.Handler = Make("WeaponHandler", null, new Vector3(0, 0, 0)).AddComponent<WeaponHandler>();
        handler.Emittor = scene.Emittor;
        handler.WeaponOne = scene.WeaponOne;
        handler.WeaponTwo = scene.WeaponTwo;
        handler.CrossHair = scene.CrossHair;
        handler.BulletsInGun = scene.BulletsInGun;
        handler.ReserveBullets = scene.ReserveBullets;
        handler.interact = scene.Interact;
        handler.interactText = scene.InteractText;
        // name and slot field, weapon tag, automatic, burst, clip size, fire rate, zoom
        Gun(handler, scene.BulletPrefab, "Mp5", "Smg", true, false, 30, 0.1f, 50);
        Gun(handler, scene.BulletPrefab, "Scar", "Rifle", true, false, 30, 0.12f, 45);
        Gun(handler, scene.BulletPrefab, "M16", "Rifle", false, true, 30, 0.3f, 45);
        Gun(handler, scene.BulletPrefab, "AWM", "SniperRifle", false, false, 5, 1.2f, 20);
        Gun(handler, scene.BulletPrefab, "Shotgun", "Shotgun", false, false, 8, 0.6f, 50);
        // Must follow the Gun calls, which fill handler.Mp5Pickup. The clone sits at (0, 1.6, 5),
        // level with the camera and 4.5 units ahead of the emitter at z 0.5.
        scene.GroundPickup = Object.Instantiate(handler.Mp5Pickup, new Vector3(0, 1.6f, 5), Quaternion.identity);

        scene.AmmoBox = Make("AmmoBox", null, new Vector3(3, 1, 3));
        Box(scene.AmmoBox, new Vector3(0.6f, 0.4f, 0.4f));
        AmmoBoxPickup box = scene.AmmoBox.AddComponent<AmmoBoxPickup>();
        box.SmgBullets = box.RifleBullets = true;
        box.PickupSound = Clip("AmmoPickup");
        scene.Jeep = Make("Jeep", null, new Vector3(-10, 1, 10), "PlayerVehicle");
        Box(scene.Jeep, new Vector3(2, 1.5f, 4));
        scene.Jeep.AddComponent<Rigidbody>().mass = 1000;
        scene.Jeep.AddComponent<JeepBehavior>();
        // Also depends on the Gun calls: the enemy's drop is the Mp5 pickup prefab itself, not the
        // clone lying on the ground.
        scene.BuildEnemy(handler.Mp5Pickup);
        return scene;
    }

    /// <summary>
    /// An instance method because it fills the scene's Enemy, Head, Body and RightArm fields
    /// alongside the enemy's own fields.
    /// </summary>
    void BuildEnemy(GameObject dropPrefab)
    {
        GameObject root = Make("Enemy", null, new Vector3(8, 1, 40));
        EnemyBehavior enemy = Enemy = root.AddComponent<EnemyBehavior>();
        enemy.enemyRB = root.AddComponent<Rigidbody>();
        enemy.enemyRB.mass = 80;
        enemy.eAnimator = root.AddComponent<Animator>();
        enemy.eSound = root.AddComponent<AudioSource>();
        enemy.alert = Clip("Alert");
        enemy.Crap = Clip("Crap");
        enemy.shotSound = Clip("EnemyShot");
        enemy.reloadSound = Clip("EnemyReload");
        enemy.MainBody = Make("MainBody", root, new Vector3(0, 0, 0));
        // The head turns on its own, so the sight camera follows the head and not the walking body.
        Head = enemy.Head = Make("Head", root, new Vector3(0, 0.8f, 0));
        // Euler(0, 90, 0) turns the head's forward from +z to +x. At the start the head and its
        // camera therefore look along world +x, while MainBody faces +z.
        enemy.Head.transform.localRotation = Quaternion.Euler(0, 90, 0);
        Make("EnemyCamera", enemy.Head, new Vector3(0, 0, 0.1f)).AddComponent<Camera>();
        // Emitter, gun, flash and shells all hang under AimPart, so turning AimPart moves them
        // together.
        enemy.AimPart = Make("AimPart", enemy.MainBody, new Vector3(0, 0.3f, 0.3f));
        enemy.enemyEmittor = Make("EnemyEmittor", enemy.AimPart, new Vector3(0, 0, 0.6f));
        // GuntoDestory is the gun in the enemy's hand; GuntoDrop is the prefab that replaces it.
        enemy.GuntoDestory = Make("EnemyGun", enemy.AimPart, new Vector3(0, 0, 0.3f));
        enemy.GuntoDrop = dropPrefab;
        enemy.flashEffect = Make("Flash", enemy.AimPart, new Vector3(0, 0, 0.6f)).AddComponent<ParticleSystem>();
        enemy.bulletShellEffect = Make("Shells", enemy.AimPart, new Vector3(0, 0, 0.3f)).AddComponent<ParticleSystem>();
        // Enemy rounds come from the same helper and also sit on layer 2, so Contacts handles them
        // like the player's.
        enemy.Bullet = Round<EnemyBullet>("EnemyBullet");

        // One blood particle system is shared by every body part.
        ParticleSystem blood = Prefab("Blood").AddComponent<ParticleSystem>();
        // A local function that captures enemy and blood. Each call gives the part a box collider
        // and links it back to the enemy. Each call also makes its own clips and limb prefabs, so
        // six of each are built.
        BreakBody Part(GameObject part, string bodyPart, float breakPoint, Vector3 size)
        {
            Box(part, size);
            part.AddComponent<MeshRenderer>();
            BreakBody breakBody = part.AddComponent<BreakBody>();
            breakBody.bodyPart = bodyPart;
            breakBody.breakPoint = breakPoint;
            breakBody.eScript = enemy;
            breakBody.bloodExplosion = blood;
            breakBody.eSound = enemy.eSound;
            breakBody.headShotSound = Clip("HeadShot");
            breakBody.hitSound = Clip("Hit");
            breakBody.rightArm = Prefab("RightArmLimb");
            breakBody.leftArm = Prefab("LeftArmLimb");
            breakBody.rightLeg = Prefab("RightLegLimb");
            breakBody.leftLeg = Prefab("LeftLegLimb");
            return breakBody;
        }
        // Break points are 3 for the head, 6 for the body and 4 for each limb. The enemy test
        // shoots the body six times.
        Part(enemy.Head, "Head", 3, new Vector3(0.3f, 0.3f, 0.3f));
        Body = enemy.Body = Make("Body", enemy.MainBody, new Vector3(0, 0, 0));
        Part(enemy.Body, "Body", 6, new Vector3(0.6f, 1, 0.4f));
        RightArm = Make("RightArm", enemy.MainBody, new Vector3(0.45f, 0, 0));
        Part(RightArm, "RightArm", 4, new Vector3(0.2f, 0.8f, 0.2f));
        Part(Make("LeftArm", enemy.MainBody, new Vector3(-0.45f, 0, 0)), "LeftArm", 4, new Vector3(0.2f, 0.8f, 0.2f));
        Part(Make("RightLeg", enemy.MainBody, new Vector3(0.15f, -0.9f, 0)), "RightLeg", 4, new Vector3(0.25f, 0.8f, 0.25f));
        Part(Make("LeftLeg", enemy.MainBody, new Vector3(-0.15f, -0.9f, 0)), "LeftLeg", 4, new Vector3(0.25f, 0.8f, 0.25f));
    }

    /// <summary>A weapon prefab and its pickup prefab, set into the handler's fields of that name.</summary>
    static void Gun(WeaponHandler handler, GameObject bullet, string name, string tag, bool automatic, bool burst, int clipSize, float fireRate, float zoom)
    {
        GameObject gun = Prefab(name);
        gun.tag = tag;
        WeaponBehavior weapon = gun.AddComponent<WeaponBehavior>();
        weapon.isAutomatic = automatic;
        weapon.isBurstFire = burst;
        weapon.clipSize = clipSize;
        weapon.fireRate = fireRate;
        weapon.weaponZoom = zoom;
        weapon.Bullet = bullet;
        // Every gun gets bullet speed 100, spread 1 and recoil 5; only the arguments make the guns
        // differ.
        weapon.bulletSpeed = 100;
        weapon.bulletSpread = 1;
        weapon.recoilAmount = 5;
        weapon.gunAnimator = gun.AddComponent<Animator>();
        weapon.gunAudio = gun.AddComponent<AudioSource>();
        Make("Model", gun, new Vector3(0, 0, 0)).AddComponent<MeshRenderer>();
        weapon.flashEffect = Make("Flash", gun, new Vector3(0, 0, 0.5f)).AddComponent<ParticleSystem>();
        weapon.bulletShellEffect = Make("Shells", gun, new Vector3(0, 0, 0)).AddComponent<ParticleSystem>();
        // The shot clip follows the gun name, for example "Mp5Shot"; the magazine, bolt, empty and
        // ready clips use shared names.
        weapon.shotSound = Clip(name + "Shot");
        weapon.maginSound = Clip("MagIn");
        weapon.magoutSound = Clip("MagOut");
        weapon.boltSound = Clip("Bolt");
        weapon.emptySound = Clip("Empty");
        weapon.readySound = Clip("Ready");
        // Type.GetField finds only public fields by default and returns null for an unknown name.
        // A gun name without a matching public WeaponHandler field therefore ends in a
        // NullReferenceException here.
        typeof(WeaponHandler).GetField(name).SetValue(handler, gun);

        GameObject pickup = Prefab(name + "Pickup");
        // A pickup's tag equals its prefab name, for example "Mp5Pickup", and it sits on layer 7.
        pickup.tag = name + "Pickup";
        pickup.layer = 7;
        Box(pickup, new Vector3(0.8f, 0.3f, 0.3f));
        pickup.AddComponent<BulletsLeft>();
        typeof(WeaponHandler).GetField(name + "Pickup").SetValue(handler, pickup);
    }

    /// <summary>A round prefab on layer 2, Ignore Raycast, so sight and pickup rays pass it.</summary>
    static GameObject Round<T>(string name) where T : Component, new()
    {
        GameObject round = Prefab(name);
        round.layer = 2;
        Box(round, new Vector3(0.05f, 0.05f, 0.05f));
        round.AddComponent<Rigidbody>();
        round.AddComponent<MeshRenderer>();
        round.AddComponent<T>();
        // Typed dynamic because T is only known to be a Component. hitEffect, bulletHole and
        // hitSound are looked up at run time, so Bullet and EnemyBullet must both have them or the
        // binder throws.
        dynamic script = round.GetComponent<T>();
        script.hitEffect = Prefab("HitEffect").AddComponent<ParticleSystem>();
        script.bulletHole = Prefab("BulletHole");
        script.hitSound = Clip("BulletHit");
        return round;
    }

    /// <summary>
    /// Parents with worldPositionStays false and then sets localPosition, so the position is
    /// relative to the parent; a null parent leaves the object at the root.
    /// </summary>
    static GameObject Make(string name, GameObject parent, Vector3 localPosition, string tag = "Untagged")
    {
        var gameObject = new GameObject(name) { tag = tag };
        gameObject.transform.SetParent(parent?.transform, false);
        gameObject.transform.localPosition = localPosition;
        return gameObject;
    }

    static GameObject Prefab(string name)
    {
        GameObject prefab = Make(name, null, new Vector3(0, 0, 0));
        EngineHost.MakePrefab(prefab);
        return prefab;
    }

    static void Box(GameObject gameObject, Vector3 size)
    {
        gameObject.AddComponent<BoxCollider>().size = size;
    }

    static AudioClip Clip(string name)
    {
        // One second of mono audio: 44100 samples at 44100 Hz, not streamed. The enemy sound test
        // relies on that length.
        return AudioClip.Create(name, 44100, 1, 44100, false);
    }

    /// <summary>Runs frames for the given time, reporting contacts after each.</summary>
    public void Run(float seconds)
    {
        // The frame count is max(1, round(seconds / FrameTime)). For example, 0.5 gives 30 frames,
        // 0.1 gives 6, and any duration under half a frame still runs one.
        for (int frame = 0; frame < Math.Max(1, (int)Math.Round(seconds / FrameTime)); frame++)
        {
            EngineHost.RunFrame(FrameTime);
            // Contacts runs after every frame, so a round fired in that frame is handled before
            // the next frame.
            Contacts();
        }
    }

    /// <summary>
    /// The physics engine's part for rounds: each new one travels along its velocity to the first
    /// collider in its way and touches it there.
    /// </summary>
    public void Contacts()
    {
        // The Where clause adds to flown while it filters. A layer-2 rigidbody is therefore
        // examined only in the first Contacts that finds it active.
        foreach (Rigidbody round in Object.FindObjectsOfType<Rigidbody>().Where(r => r.gameObject.layer == 2 && flown.Add(r)))
        {
            // The ray follows the round's velocity for at most 200 units. A round that hits
            // nothing within that reach gets no contact at all.
            if (Physics.Raycast(round.transform.position, round.velocity, out RaycastHit hit, 200f))
            {
                // The round is moved onto the hit point before the messages go out, so receivers
                // see it where it struck.
                round.transform.position = hit.point;
                Touch(round.GetComponent<Collider>(), hit.collider);
            }
        }
    }

    /// <summary>A contact as the engine reports it: a collision to the moving body, a trigger entry to the other.</summary>
    public static void Touch(Collider body, Collider other)
    {
        // Each SendMessage reaches every behaviour on that object. The moving collider gets a
        // Collision naming the other, and the other gets the moving collider itself.
        body.gameObject.SendMessage("OnCollisionEnter", new Collision(other));
        other.gameObject.SendMessage("OnTriggerEnter", body);
    }
}
