/*
 * Drives the enemy through the scene's own frames and judges it only from outside. The checks use
 * the player's static health, the enemy's position, its rigidbody velocity, its animator bools and
 * the name of the clip on its audio source. scene, Count, Shoot and Tap come from SceneTest. Each
 * test moves the player or the jeep, runs a fixed time and then asserts.
 */
using UnityEngine;
using Xunit;

public class EnemyTests : SceneTest
{
    Animator Animator
    {
        get { return scene.Enemy.eAnimator; }
    }

    void FaceEnemy(float distance)
    {
        // Puts the player distance units along world -z from the enemy root, at the same height.
        scene.Player.transform.position = scene.Enemy.transform.position + new Vector3(0, 0, -distance);
    }

    [Fact]
    public void SeenPlayerIsShotOnceAFireRateUntilEmptyThenReloadedAndSparedWhenDead()
    {
        FaceEnemy(12);
        scene.Run(1.4f);
        // 30 health is gone after 1.4 s and 80 after 5.9 s in total. The rest goes only once
        // ReloadDone is sent by hand in place of the animation event.
        Assert.Equal(70, PlayerStats.Health);
        scene.Run(4.5f);
        Assert.Equal(20, PlayerStats.Health);
        Assert.True(Animator.GetBool("Reload"));
        scene.Enemy.ReloadDone();
        scene.Run(2f);
        Assert.Equal(0, PlayerStats.Health);
        Assert.True(PlayerStats.playerIsDead);
    }

    [Fact]
    public void SeenVehicleIsFledAndDodgedOnceUntilExitA()
    {
        // inVehicle is static and is set directly, with the jeep placed 20 units along -z.
        PlayerMovement.inVehicle = true;
        scene.Jeep.transform.position = scene.Enemy.transform.position + new Vector3(0, 0, -20);
        Vector3 start = scene.Enemy.transform.position;
        scene.Run(0.1f);
        Assert.True(Vector3.Distance(start, scene.Jeep.transform.position) < Vector3.Distance(scene.Enemy.transform.position, scene.Jeep.transform.position));
        scene.Jeep.transform.position = scene.Enemy.transform.position + new Vector3(0, 0, -6);
        scene.Run(0.1f);
        Assert.True(Animator.GetBool("Dodge"));
        Vector3 dodge = scene.Enemy.enemyRB.velocity;
        Assert.True(dodge.y > 0);
        scene.Run(0.5f);
        // Uses exact equality, so the dodge velocity must hold unchanged for the whole 0.5 s until
        // ExitA.
        Assert.Equal(dodge, scene.Enemy.enemyRB.velocity);
        scene.Enemy.gameObject.SendMessage("ExitA");
        scene.Run(GameScene.FrameTime);
        Assert.True(scene.Enemy.enemyRB.velocity.y > dodge.y);
    }

    [Fact]
    public void VehicleSeenBeforeTheFirstDriveIsFled()
    {
        // The head looks along +x at the start, so this puts the jeep in its sight without setting
        // inVehicle.
        scene.Jeep.transform.position = scene.Head.transform.position + scene.Head.transform.forward * 20;
        float start = Vector3.Distance(scene.Enemy.transform.position, scene.Jeep.transform.position);
        scene.Run(0.5f);
        Assert.True(Vector3.Distance(scene.Enemy.transform.position, scene.Jeep.transform.position) > start);
    }

    [Fact]
    public void EnemyWandersToASpotAndWaits()
    {
        Vector3 spot = scene.Enemy.transform.position;
        Assert.False(Animator.GetBool("Walking"));
        scene.Run(1.5f);
        Assert.Equal(spot, scene.Enemy.transform.position);
        scene.Run(4f);
        Assert.NotEqual(spot, scene.Enemy.transform.position);
    }

    [Fact]
    public void PlayerLostForTenSecondsIsLookedForAtTheLastSightingThenLookedAround()
    {
        FaceEnemy(12);
        Vector3 sighting = scene.Player.transform.position;
        // Waits up to 600 frames, ten seconds, for the first reload before the player moves 70
        // units away.
        for (int frame = 0; frame < 600 && !Animator.GetBool("Reload"); frame++) { scene.Run(GameScene.FrameTime); }
        FaceEnemy(70);
        scene.Run(9.5f);
        Assert.True(Vector3.Distance(sighting, scene.Enemy.transform.position) > 5);
        scene.Run(1f);
        Assert.True(Vector3.Distance(sighting, scene.Enemy.transform.position) < 1);
        Vector3 facing = scene.Enemy.MainBody.transform.forward;
        scene.Run(0.5f);
        Assert.NotEqual(facing, scene.Enemy.MainBody.transform.forward);
        Assert.False(Animator.GetBool("Walking"));
    }

    [Fact]
    public void ContactPlaysTheAlertUnlessAClipIsPlaying()
    {
        scene.Enemy.gameObject.SendMessage("OnTriggerEnter", scene.Jeep.GetComponent<Collider>());
        Assert.Equal("Crap", scene.Enemy.eSound.clip.name);
        scene.Enemy.gameObject.SendMessage("OnTriggerEnter", scene.Player.GetComponent<Collider>());
        Assert.Equal("Crap", scene.Enemy.eSound.clip.name);
        // GameScene makes every clip one second long, so after 1.1 s the Crap clip is over and the
        // next contact plays Alert.
        scene.Run(1.1f);
        scene.Enemy.gameObject.SendMessage("OnTriggerEnter", scene.Player.GetComponent<Collider>());
        Assert.Equal("Alert", scene.Enemy.eSound.clip.name);
    }

    [Fact]
    public void DeadEnemyDropsItsGunOnceAndIsRemovedOnceItsBodyIsGone()
    {
        scene.Enemy.isDead = true;
        scene.Run(0.5f);
        Assert.True(scene.Enemy.GuntoDestory == null);
        // Two clones exist: the pickup GameScene puts on the ground and the one the enemy drops.
        Assert.Equal(2, Count("Mp5Pickup(Clone)"));
        Assert.False(Animator.enabled);
        // Six hits on the body, whose break point is 6.
        for (int hit = 0; hit < 6; hit++) { Shoot(scene.Body, "smgBullet"); }
        scene.Run(2.9f);
        Assert.False(scene.Enemy == null);
        scene.Run(0.2f);
        Assert.True(scene.Enemy == null);
    }

    [Fact]
    public void VMakesTheEnemyJumpAside()
    {
        Tap(KeyCode.V);
        // An upward speed together with a larger total speed means the jump also has a sideways
        // part.
        Assert.True(scene.Enemy.enemyRB.velocity.y > 0 && scene.Enemy.enemyRB.velocity.magnitude > scene.Enemy.enemyRB.velocity.y);
    }
}
