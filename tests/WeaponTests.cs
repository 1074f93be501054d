/*
 * Exercises the weapon pipeline end to end through a built scene: picking guns up, the ammo HUD,
 * firing, aiming, reloading, storing and swapping between the two slots. Each test drives input
 * through helpers such as Take, Tap and Hold, advances simulated time with scene.Run, and then
 * reads the static ammo counters on WeaponHandler and the state of scene objects. Take returns the
 * equipped WeaponBehavior with a given magazine count, so a test can also send animation events
 * such as ReloadDone to it directly.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class WeaponTests : SceneTest
{
    [Fact]
    public void PickupInSightIsNamedPromptedWithinTwoUnitsAndTakenWithE()
    {
        // The prompt text is already filled in before the player moves into range, because the
        // pickup is visible from the start; only the prompt object's visibility depends on
        // distance.
        Assert.Equal("Press E to pick up Mp5", scene.InteractText.text);
        Assert.False(scene.Interact.activeSelf);
        scene.Player.transform.position = new Vector3(0, 1, 3.5f);
        scene.Run(0.1f);
        Assert.True(scene.Interact.activeSelf);
        Tap(KeyCode.E);
        Assert.Equal("Mp5(Clone)", scene.WeaponOne.transform.GetChild(0).name);
        // Uses == null rather than Assert.Null because Unity's overloaded equality reports a
        // destroyed object as null even though the C# reference is still set.
        Assert.True(scene.GroundPickup == null);
        Assert.False(scene.Interact.activeSelf);
    }

    [Fact]
    public void PickupOffLayerSevenIsNotSeen()
    {
        // Builds a separate scene so that changing the pickup's layer happens before any frame has
        // run, leaving InteractText.text untouched at null.
        GameScene fresh = GameScene.Build();
        fresh.GroundPickup.layer = 0;
        fresh.Run(0.2f);
        Assert.Null(fresh.InteractText.text);
    }

    [Fact]
    public void HudShowsMagazineRedAtZeroAndTheHeldGunsPool()
    {
        Take("Mp5", 0);
        // Each gun type reads its own reserve pool: 512 for the SMG, 256 for the AWM and 128 for
        // the shotgun. An empty magazine turns the count red.
        Assert.Equal(("0", Color.red, "512"), (scene.BulletsInGun.text, scene.BulletsInGun.color, scene.ReserveBullets.text));
        Take("AWM", 5);
        Assert.Equal(("5", Color.black, "256"), (scene.BulletsInGun.text, scene.BulletsInGun.color, scene.ReserveBullets.text));
        Take("Shotgun", 8);
        Assert.Equal("128", scene.ReserveBullets.text);
    }

    [Fact]
    public void DrivingStoresBothGunsAndLeavingEquipsSlotOne()
    {
        Take("Mp5", 30);
        Tap(KeyCode.Tab);
        Take("Scar", 30);
        // inVehicle is static, so setting it here changes what the next frame sees for every
        // weapon.
        PlayerMovement.inVehicle = true;
        scene.Run(GameScene.FrameTime);
        Assert.True(Gun(scene.WeaponOne).isStored && Gun(scene.WeaponTwo).isStored);
        Assert.False(scene.CrossHair.activeSelf);
        PlayerMovement.inVehicle = false;
        scene.Run(GameScene.FrameTime);
        Assert.False(Gun(scene.WeaponOne).isStored);
        Assert.True(scene.CrossHair.activeSelf);
        // Called after leaving the vehicle, ActivateGuns hides the crosshair and both slots.
        scene.Handler.ActivateGuns();
        Assert.False(scene.CrossHair.activeSelf || scene.WeaponOne.activeSelf || scene.WeaponTwo.activeSelf);
    }

    [Fact]
    public void AutomaticGunFiresOnceAFireRateWithRecoilAndTaggedRounds()
    {
        Take("Mp5", 30);
        Hold(KeyCode.Mouse0, 0.5f);
        Assert.Equal(25, WeaponHandler.bulletsInGun);
        Assert.Equal(5, Object.FindObjectsOfType<Bullet>().Count(b => b.tag == "smgBullet"));
        // Recoil tilts the camera upward, so forward.y becomes positive.
        Assert.True(scene.MainCamera.transform.forward.y > 0);
        Take("Scar", 30);
        Tap(KeyCode.Mouse0);
        Assert.Equal(1, Object.FindObjectsOfType<Bullet>().Count(b => b.tag == "rifleBullet"));
        // Takes the first rifle round's speed as a baseline. The second shot, made in a single
        // 1/30 s frame, must match it to within 1%, so muzzle speed does not depend on frame time.
        float speed = Object.FindObjectsOfType<Rigidbody>().Single(r => r.gameObject.tag == "rifleBullet").velocity.magnitude;
        scene.Run(0.2f);
        EngineHost.Press(KeyCode.Mouse0);
        EngineHost.RunFrame(1f / 30);
        EngineHost.Release(KeyCode.Mouse0);
        Assert.All(Object.FindObjectsOfType<Rigidbody>().Where(r => r.gameObject.tag == "rifleBullet"), r => Assert.InRange(r.velocity.magnitude / speed, 0.99f, 1.01f));
    }

    [Fact]
    public void ShotgunSendsFivePelletsForOneRoundAndBurstSendsThree()
    {
        Take("Shotgun", 8);
        Tap(KeyCode.Mouse0);
        // One shotgun trigger pull costs one round (8 to 7) but spawns five shotgunBullet pellets.
        Assert.Equal(7, WeaponHandler.bulletsInGun);
        Assert.Equal(5, Object.FindObjectsOfType<Bullet>().Count(b => b.tag == "shotgunBullet"));
        Take("M16", 30);
        // The burst M16 fires three rounds per 0.6 s hold: 30 to 27, then 27 to 24.
        Hold(KeyCode.Mouse0, 0.6f);
        Assert.Equal(27, WeaponHandler.bulletsInGun);
        Hold(KeyCode.Mouse0, 0.6f);
        Assert.Equal(24, WeaponHandler.bulletsInGun);
    }

    [Fact]
    public void EmptyGunClicks()
    {
        WeaponBehavior gun = Take("Mp5", 0);
        Tap(KeyCode.Mouse0);
        // With an empty magazine the gun plays the clip named "Empty" and spawns no bullets.
        Assert.Equal("Empty", gun.gunAudio.clip.name);
        Assert.Empty(Object.FindObjectsOfType<Bullet>());
    }

    [Fact]
    public void AimingZoomsByStepsAndASniperScopeJumpsUntilRelease()
    {
        Camera camera = scene.MainCamera.GetComponent<Camera>();
        Take("Mp5", 30);
        EngineHost.Press(KeyCode.Mouse1);
        // Aiming narrows the field of view one degree per frame, so after three frames it reads
        // 57. It stops at 50 and snaps back to 60 on release.
        scene.Run(GameScene.FrameTime * 3);
        Assert.Equal(57, camera.fieldOfView);
        scene.Run(0.5f);
        Assert.Equal(50, camera.fieldOfView);
        EngineHost.Release(KeyCode.Mouse1);
        scene.Run(GameScene.FrameTime);
        Assert.Equal(60, camera.fieldOfView);
        WeaponBehavior sniper = Take("AWM", 5);
        EngineHost.Press(KeyCode.Mouse1);
        scene.Run(GameScene.FrameTime);
        // The AWM scope skips the steps and goes to 20 degrees in one frame, halves mouse
        // sensitivity from 100 to 50 and shows the sniper crosshair image.
        Assert.Equal((20f, 50f, true), (camera.fieldOfView, LookController.mouseSensitivity, scene.SniperCrossHair.GetComponent<UnityEngine.UI.Image>().enabled));
        EngineHost.Release(KeyCode.Mouse1);
        scene.Run(GameScene.FrameTime);
        Assert.Equal((60f, 100f, false), (camera.fieldOfView, LookController.mouseSensitivity, scene.SniperCrossHair.GetComponent<UnityEngine.UI.Image>().enabled));
        WeaponHandler.bulletsInGun = 4;
        EngineHost.Press(KeyCode.Mouse1);
        scene.Run(GameScene.FrameTime);
        // Reloading while scoped drops the scope at once. Releasing Mouse1 afterwards then finds
        // the defaults of 60, 100 and a hidden image, and the gun's first child stays active
        // during the reload.
        Tap(KeyCode.R);
        EngineHost.Release(KeyCode.Mouse1);
        scene.Run(GameScene.FrameTime);
        Assert.Equal((60f, 100f, false), (camera.fieldOfView, LookController.mouseSensitivity, scene.SniperCrossHair.GetComponent<UnityEngine.UI.Image>().enabled));
        Assert.True(sniper.transform.GetChild(0).gameObject.activeSelf);
        sniper.gameObject.SendMessage("ReloadDone");
        EngineHost.Press(KeyCode.Mouse1);
        scene.Run(1f);
        // Storing the gun with Tab while scoped also clears the scope. Tab again brings the gun
        // back with its normal crosshair.
        Tap(KeyCode.Tab);
        EngineHost.Release(KeyCode.Mouse1);
        scene.Run(1f);
        Assert.Equal((60f, 100f, false), (camera.fieldOfView, LookController.mouseSensitivity, scene.SniperCrossHair.GetComponent<UnityEngine.UI.Image>().enabled));
        Tap(KeyCode.Tab);
        Assert.True(scene.CrossHair.activeSelf);
    }

    [Fact]
    public void ReloadTakesTheDifferenceFromThePoolAndShotgunLoadsAShellAnEvent()
    {
        WeaponBehavior gun = Take("Mp5", 12);
        Tap(KeyCode.R);
        Assert.True(gun.gunAnimator.GetBool("Reload"));
        gun.gameObject.SendMessage("ReloadDone");
        // Reloading 12 rounds pulls the 18-round difference from the 512 pool, which leaves 494.
        Assert.Equal((30, 494), (WeaponHandler.bulletsInGun, WeaponHandler.smgBullets));
        WeaponHandler.bulletsInGun = 12;
        WeaponHandler.smgBullets = 5;
        scene.Run(0.5f);
        Tap(KeyCode.R);
        gun.gameObject.SendMessage("ReloadDone");
        // With only 5 spares, the reload tops up to 12 + 5 = 17 and empties the pool rather than
        // filling the magazine.
        Assert.Equal((17, 0), (WeaponHandler.bulletsInGun, WeaponHandler.smgBullets));
        WeaponBehavior shotgun = Take("Shotgun", 6);
        EngineHost.Press(KeyCode.R);
        scene.Run(GameScene.FrameTime);
        Assert.True(shotgun.gunAnimator.GetBool("Reload"));
        shotgun.gameObject.SendMessage("ReloadDone");
        // Each shotgun ReloadDone loads a single shell. Two events take 6 to 8 and 128 to 126, and
        // the Reload flag clears once the tube is full.
        shotgun.gameObject.SendMessage("ReloadDone");
        scene.Run(GameScene.FrameTime);
        Assert.Equal((8, 126), (WeaponHandler.bulletsInGun, WeaponHandler.shotgunBullets));
        Assert.False(shotgun.gunAnimator.GetBool("Reload"));
    }

    [Fact]
    public void ReloadNeedsSparesOfTheGunsOwnPoolAndRoomInTheMagazine()
    {
        WeaponHandler.smgBullets = 0;
        WeaponBehavior smg = Take("Mp5", 12);
        Tap(KeyCode.R);
        // A reload does not start when the gun's own pool is empty or the magazine is already
        // full. The AWM still reloads because the rifle pool is separate from the empty SMG pool.
        Assert.False(smg.gunAnimator.GetBool("Reload"));
        WeaponBehavior rifle = Take("AWM", 4);
        Tap(KeyCode.R);
        Assert.True(rifle.gunAnimator.GetBool("Reload"));
        WeaponBehavior full = Take("Scar", 30);
        Tap(KeyCode.R);
        Assert.False(full.gunAnimator.GetBool("Reload"));
    }

    [Fact]
    public void StoredGunIsEquippedByAPressAfterMoreThanADebounceWithItsMagazine()
    {
        WeaponBehavior gun = Take("Mp5", 30);
        Tap(KeyCode.Tab);
        Assert.True(gun.isStored);
        WeaponHandler.bulletsInGun = 0;
        scene.Run(0.5f);
        // Alpha1 pressed 0.5 s after storing does not equip the gun. Tab pressed a further 0.5 s
        // later does.
        Tap(KeyCode.Alpha1);
        Assert.True(gun.isStored);
        scene.Run(0.5f);
        Tap(KeyCode.Tab);
        scene.Run(0.1f);
        Assert.False(gun.isStored);
        // The stored gun keeps its own magazine of 30, so it replaces the 0 that was written to
        // the shared counter while the gun was stored.
        Assert.Equal(30, WeaponHandler.bulletsInGun);
        scene.Run(1f);
        Tap(KeyCode.Tab);
        WeaponHandler.bulletsInGun = 0;
        scene.Run(1f);
        EngineHost.Press(KeyCode.Tab);
        Slow(1);
        EngineHost.Release(KeyCode.Tab);
        Slow(2);
        Assert.Equal(30, WeaponHandler.bulletsInGun);
    }

    [Fact]
    public void DroppedGunsPickupCarriesItsMagazineToTheNextGunTakenFromIt()
    {
        Take("Mp5", 30);
        Hold(KeyCode.Mouse0, 0.2f);
        int left = WeaponHandler.bulletsInGun;
        Take("Scar", 30);
        Transform dropped = Object.FindObjectsOfType<Transform>().Single(t => t.tag == "Mp5Pickup" && t.gameObject != scene.GroundPickup);
        // The replaced Mp5 is dropped as a new Mp5Pickup at the Emittor's position, separate from
        // the scene's original ground pickup.
        Assert.Equal(scene.Emittor.transform.position, dropped.position);
        Tap(KeyCode.E);
        scene.Run(0.3f);
        Assert.Equal("Mp5(Clone)", scene.WeaponOne.transform.GetChild(0).name);
        // Picking the dropped pickup back up restores the rounds that were left in its magazine
        // rather than a full load.
        Assert.Equal(left, WeaponHandler.bulletsInGun);
        Hold(KeyCode.Mouse0, 0.2f);
        left = WeaponHandler.bulletsInGun;
        scene.Handler.PickUpWeapon("Scar");
        scene.Run(GameScene.FrameTime * 2);
        Slow(3);
        Object.Destroy(Object.FindObjectsOfType<Transform>().Single(t => t.tag == "Mp5Pickup" && t.gameObject != scene.GroundPickup).gameObject);
        Slow(1);
        // Dropping the Mp5 again writes its remaining rounds into the static startBullets. The
        // next gun taken loads that value, which is why setting it to 8 gives the shotgun 8.
        Assert.Equal(left, WeaponHandler.startBullets);
        WeaponHandler.startBullets = 8;
        scene.Handler.PickUpWeapon("Shotgun");
        Slow(3);
        Assert.Equal(8, WeaponHandler.bulletsInGun);
    }

    [Fact]
    public void PickUpReplacesTheGunInHandOrFillsSlotTwoBesideAStoredOne()
    {
        Take("Scar", 30);
        Take("Mp5", 30);
        // Taking a gun while holding one replaces it in slot one, leaves slot two empty and drops
        // one ScarPickup.
        Assert.Equal((1, 0, 1), (scene.WeaponOne.transform.childCount, scene.WeaponTwo.transform.childCount, Count("ScarPickup(Clone)")));
        Tap(KeyCode.Tab);
        // When the slot-one gun is stored, new guns go into slot two and replace each other there.
        Take("Shotgun", 8);
        Assert.Equal(("Mp5(Clone)", "Shotgun(Clone)"), (scene.WeaponOne.transform.GetChild(0).name, scene.WeaponTwo.transform.GetChild(0).name));
        Take("AWM", 5);
        Assert.Equal(("Mp5(Clone)", "AWM(Clone)"), (scene.WeaponOne.transform.GetChild(0).name, scene.WeaponTwo.transform.GetChild(0).name));
        PlayerMovement.inVehicle = true;
        scene.Player.transform.position = new Vector3(0, 1, 3.5f);
        scene.Run(0.1f);
        // Inside a vehicle, E leaves the ground pickup in place and the slot contents unchanged.
        Tap(KeyCode.E);
        Assert.False(scene.GroundPickup == null);
        Assert.Equal((1, 1), (scene.WeaponOne.transform.childCount, scene.WeaponTwo.transform.childCount));
    }

    [Fact]
    public void FireTimerWaitsAfterEquipAndAfterAMagazineReloadButNotAShotgunShell()
    {
        WeaponBehavior gun = Take("Mp5", 30);
        Tap(KeyCode.Tab);
        scene.Run(1f);
        Tap(KeyCode.Tab);
        scene.Run(0.05f);
        Tap(KeyCode.Mouse0);
        // A shot fired 0.05 s after equipping is ignored, and a shot 0.2 s after a magazine
        // ReloadDone is ignored too. A shotgun shell event does not delay the next shot, so 6
        // stays 6 only because that pull is also checked right away.
        Assert.Equal(30, WeaponHandler.bulletsInGun);
        gun.gameObject.SendMessage("ReloadDone");
        scene.Run(0.2f);
        Tap(KeyCode.Mouse0);
        Assert.Equal(30, WeaponHandler.bulletsInGun);
        WeaponBehavior shotgun = Take("Shotgun", 6);
        shotgun.gameObject.SendMessage("ReloadDone");
        Tap(KeyCode.Mouse0);
        Assert.Equal(6, WeaponHandler.bulletsInGun);
    }
}
