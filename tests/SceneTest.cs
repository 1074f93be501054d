using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test runs the example's scene afresh, with the statics that a new game process starts with.
/// </summary>
public abstract class SceneTest
{
    protected readonly GameScene scene;

    protected SceneTest()
    {
        WeaponHandler.bulletsInGun = WeaponHandler.bulletsLeftinGun = WeaponHandler.startBullets = 0;
        PlayerMovement.inVehicle = false;
        JeepBehavior.currentVelocity = 0;
        scene = GameScene.Build();
        scene.Run(0.2f);
    }

    protected void Tap(KeyCode key)
    {
        EngineHost.Press(key);
        scene.Run(GameScene.FrameTime);
        EngineHost.Release(key);
    }

    protected void Hold(KeyCode key, float seconds)
    {
        EngineHost.Press(key);
        scene.Run(seconds);
        EngineHost.Release(key);
        scene.Run(GameScene.FrameTime);
    }

    /// <summary>Frames of a tenth of a second, as on a slow machine or after a hitch.</summary>
    protected static void Slow(int frames)
    {
        for (int frame = 0; frame < frames; frame++) { EngineHost.RunFrame(0.1f); }
    }

    protected WeaponBehavior Gun(GameObject slot)
    {
        return slot.transform.GetChild(0).GetComponent<WeaponBehavior>();
    }

    /// <summary>Picks up a gun whose pickup hands on the given magazine, and waits for it to load.</summary>
    protected WeaponBehavior Take(string gun, int magazine)
    {
        WeaponHandler.startBullets = magazine;
        scene.Handler.PickUpWeapon(gun);
        scene.Run(0.3f);
        return Gun(scene.WeaponOne.transform.childCount > 0 && !Gun(scene.WeaponOne).isStored ? scene.WeaponOne : scene.WeaponTwo);
    }

    /// <summary>A round of the given tag touching the collider of target.</summary>
    protected void Shoot(GameObject target, string tag)
    {
        GameObject round = Object.Instantiate(scene.BulletPrefab);
        round.tag = tag;
        GameScene.Touch(round.GetComponent<Collider>(), target.GetComponent<Collider>());
    }

    protected static int Count(string name)
    {
        return Object.FindObjectsOfType<Transform>().Count(t => t.name == name);
    }
}
