/*
 * Covers what happens in the world when rounds, pickups and vehicles collide. Each test fakes a
 * contact with GameScene.Touch or the Shoot helper, advances time with scene.Run, and reads static
 * player state, enemy state and counts of spawned effect objects.
 */
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class WorldTests : SceneTest
{
    [Fact]
    public void AmmoBoxAddsFiftyToEachFlaggedPoolAndGoes()
    {
        GameScene.Touch(scene.Player.GetComponent<Collider>(), scene.AmmoBox.GetComponent<Collider>());
        scene.Run(GameScene.FrameTime);
        // Each flagged pool gains 50 (512 to 562 and 256 to 306). The shotgun pool stays at 128
        // because it is not flagged on this box.
        Assert.Equal((562, 306, 128), (WeaponHandler.smgBullets, WeaponHandler.rifleBullets, WeaponHandler.shotgunBullets));
        Assert.True(scene.AmmoBox == null);
    }

    [Fact]
    public void PlayerRoundShowsAfterATenthHitsOnlyNonRoundsAndGoesAfterFiveAndAHalfSeconds()
    {
        GameObject round = Object.Instantiate(scene.BulletPrefab);
        scene.Run(GameScene.FrameTime);
        // The round is hidden on its first frame and becomes visible once a tenth of a second has
        // passed.
        Assert.False(round.GetComponent<MeshRenderer>().enabled);
        scene.Run(0.1f);
        Assert.True(round.GetComponent<MeshRenderer>().enabled);
        var wall = new GameObject("Wall") { tag = "CanBeShot" };
        wall.AddComponent<BoxCollider>();
        GameScene.Touch(round.GetComponent<Collider>(), wall.GetComponent<Collider>());
        Shoot(scene.Jeep, "smgBullet");
        GameObject other = Object.Instantiate(scene.BulletPrefab);
        other.tag = "rifleBullet";
        GameScene.Touch(Object.Instantiate(scene.BulletPrefab).GetComponent<Collider>(), other.GetComponent<Collider>());
        // The wall and the jeep produce two hit effects and one bullet hole between them. The
        // touch between two rounds adds none.
        Assert.Equal((2, 1), (Count("HitEffect(Clone)"), Count("BulletHole(Clone)")));
        // The round still exists after about 5.5 s and is gone by about 5.7 s.
        scene.Run(5.4f);
        Assert.False(round == null);
        scene.Run(0.2f);
        Assert.True(round == null);
    }

    [Fact]
    public void EnemyRoundTakesTenHealthEachContactAndZeroMarksThePlayerDead()
    {
        Collider round = Object.Instantiate(scene.Enemy.Bullet).GetComponent<Collider>();
        GameScene.Touch(round, scene.Player.GetComponent<Collider>());
        GameScene.Touch(round, scene.Player.GetComponent<Collider>());
        // Two contacts with the same enemy round cost ten health each, which leaves 80.
        Assert.Equal(80, PlayerStats.Health);
        GameScene.Touch(Object.Instantiate(scene.Enemy.Bullet).GetComponent<Collider>(), scene.Jeep.GetComponent<Collider>());
        Assert.Equal(1, Count("HitEffect(Clone)"));
        scene.Run(2.1f);
        // The hit effect spawned on the jeep is removed within 2.1 s.
        Assert.Equal(0, Count("HitEffect(Clone)"));
        PlayerStats.Health = 10;
        GameScene.Touch(round, scene.Player.GetComponent<Collider>());
        scene.Run(GameScene.FrameTime);
        // At 10 health, one more contact brings health to zero, and playerIsDead is set on the
        // following frame.
        Assert.True(PlayerStats.playerIsDead);
    }

    [Fact]
    public void PartBreaksAtBreakPointForSmgAndOneSoonerForRifleSpawningItsLimbOnce()
    {
        for (int hit = 0; hit < 3; hit++) { Shoot(scene.RightArm, "smgBullet"); }
        Assert.True(scene.RightArm.GetComponent<MeshRenderer>().enabled);
        Shoot(scene.RightArm, "shotgunBullet");
        Shoot(scene.RightArm, "smgBullet");
        // Three SMG hits leave the arm intact. The next shotgun and SMG hits break it, which hides
        // its mesh and spawns exactly one limb.
        Assert.False(scene.RightArm.GetComponent<MeshRenderer>().enabled);
        Assert.Equal(1, Count("RightArmLimb(Clone)"));
        Shoot(scene.Head, "rifleBullet");
        Assert.False(scene.Enemy.isDead);
        // Two rifle hits on the head are enough to kill the enemy.
        Shoot(scene.Head, "rifleBullet");
        Assert.True(scene.Enemy.isDead);
        Assert.False(scene.Head.GetComponent<MeshRenderer>().enabled);
        scene.Run(5.1f);
        // Blood spawned by the hits is gone within 5.1 s.
        Assert.Equal(0, Count("Blood(Clone)"));
    }

    [Fact]
    public void HitCountIsSharedAcrossRoundTypes()
    {
        Shoot(scene.RightArm, "smgBullet");
        Shoot(scene.RightArm, "smgBullet");
        Shoot(scene.RightArm, "rifleBullet");
        // Two SMG hits followed by one rifle hit break the arm, so all round types add to the same
        // hit count.
        Assert.Equal(1, Count("RightArmLimb(Clone)"));
    }

    [Fact]
    public void VehicleAboveTenKillsThroughAnyPartAndAtTenDoesNot()
    {
        Rigidbody jeep = scene.Jeep.GetComponent<Rigidbody>();
        // A speed of exactly 10 does not kill, while 10.5 kills through the body collider.
        jeep.velocity = new Vector3(0, 0, 10);
        scene.Run(GameScene.FrameTime);
        GameScene.Touch(scene.Jeep.GetComponent<Collider>(), scene.Body.GetComponent<Collider>());
        Assert.False(scene.Enemy.isDead);
        jeep.velocity = new Vector3(0, 0, 10.5f);
        scene.Run(GameScene.FrameTime);
        GameScene.Touch(scene.Jeep.GetComponent<Collider>(), scene.Body.GetComponent<Collider>());
        Assert.True(scene.Enemy.isDead);
    }
}
