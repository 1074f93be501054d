/*
 * Builds the scene once and then plays one scripted session in order. Each step moves the player,
 * presses keys or sends messages by hand before Show prints the state, and later steps rely on the
 * gun picked up in earlier ones.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

// Plays Unity's part for one game scene: runs its frames and feeds the keys, contacts and animation
// events a player's session would bring, printing what the HUD and the scene show after each step.
GameScene scene = GameScene.Build();

void Show(string step)
{
    // Slot one shows its first child's name, or "empty" while WeaponOne has no child.
    Transform gun = scene.WeaponOne.transform.childCount > 0 ? scene.WeaponOne.transform.GetChild(0) : null;
    Console.WriteLine($"{step}:");
    Console.WriteLine($"  prompt {(scene.Interact.activeSelf ? "shown" : "hidden")}: \"{scene.InteractText.text}\"; slot one: {gun?.name ?? "empty"}; " +
        $"magazine {scene.BulletsInGun.text} ({(scene.BulletsInGun.color.r > 0 ? "red" : "black")}), reserve {scene.ReserveBullets.text}");
    Console.WriteLine($"  player health {PlayerStats.Health}; enemy {(scene.Enemy.isDead ? "dead" : "alive")}, " +
        $"its gun {(scene.Enemy.GuntoDestory == null ? "dropped" : "in hand")}; rounds in the scene {Object.FindObjectsOfType<Bullet>().Length}");
}

// Moves the mouse for one frame so that LookController turns the camera onto target.
void AimAt(Vector3 target)
{
    // Puts the target into the camera's own frame. Atan2(x, z) is then the yaw and Asin(y /
    // length) the pitch needed, both in radians.
    Vector3 local = Quaternion.Inverse(scene.MainCamera.transform.rotation) * (target - scene.MainCamera.transform.position);
    // Each axis value is that angle divided by mouseSensitivity × FrameTime degrees, the turn this
    // code takes one axis unit to give in one frame. A target straight ahead gives 0 on both axes.
    float radiansPerFrame = LookController.mouseSensitivity * GameScene.FrameTime * (float)(Math.PI / 180);
    EngineHost.SetAxis("Mouse X", (float)Math.Atan2(local.x, local.z) / radiansPerFrame);
    EngineHost.SetAxis("Mouse Y", (float)Math.Asin(local.y / local.magnitude) / radiansPerFrame);
    scene.Run(GameScene.FrameTime);
    // The axes are zeroed after exactly one frame so the camera does not keep turning.
    EngineHost.SetAxis("Mouse X", 0);
    EngineHost.SetAxis("Mouse Y", 0);
}

void Tap(KeyCode key)
{
    EngineHost.Press(key);
    scene.Run(GameScene.FrameTime);
    EngineHost.Release(key);
}

scene.Run(0.2f);
Show("Looks at the gun on the ground, 4.5 units away");
// Puts the emitter at z 4, one unit short of the pickup at z 5.
scene.Player.transform.position = new Vector3(0, 1, 3.5f);
scene.Run(0.1f);
Show("Walks up to it");
Tap(KeyCode.E);
scene.Run(0.3f);
Show("Presses E");
Tap(KeyCode.R);
// Stands in for the reload animation's event. GetChild(0) throws if slot one is still empty.
scene.WeaponOne.transform.GetChild(0).gameObject.SendMessage("ReloadDone");
scene.Run(0.5f);
Show("Presses R; the reload animation ends");
EngineHost.Press(KeyCode.Mouse0);
scene.Run(0.5f);
EngineHost.Release(KeyCode.Mouse0);
scene.Run(0.1f);
Show("Holds the trigger for half a second");
scene.Player.transform.position = scene.AmmoBox.transform.position;
// Touched by hand, since Contacts handles only rounds on layer 2.
GameScene.Touch(scene.Player.GetComponent<Collider>(), scene.AmmoBox.GetComponent<Collider>());
scene.Run(0.1f);
Show("Walks into the ammo box");
scene.Player.transform.position = scene.Enemy.transform.position + new Vector3(0, 0, -12);
// Stops at the first damage or after 300 frames, which is five seconds.
for (int frame = 0; frame < 300 && PlayerStats.Health == 100; frame++)
{
    scene.Run(GameScene.FrameTime);
}
Show("Walks up to the enemy, who sees the player and shoots");
AimAt(scene.Head.transform.position);
EngineHost.Press(KeyCode.Mouse0);
for (int frame = 0; frame < 300 && !scene.Enemy.isDead; frame++)
{
    scene.Run(GameScene.FrameTime);
}
EngineHost.Release(KeyCode.Mouse0);
scene.Run(0.1f);
Show("Aims at the enemy's head and fires until it breaks");
