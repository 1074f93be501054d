/*
 * Runs a two-slot weapon loadout each frame. It shows ammo counts on the HUD, stores and re-equips
 * weapons as the player enters and leaves a vehicle, and turns world pickups into held weapons.
 * Update casts a ray from the main camera against layer 7 to remember the pickup being aimed at.
 * It shows a prompt while that pickup stays within 2 units of Emittor, and on E it passes the
 * remembered gun name to PickUpWeapon. PickUpWeapon spawns the gun prefab under the WeaponOne or
 * WeaponTwo slot and drops a pickup for any weapon it replaces. A weapon counts as carried only
 * while it is a child of a slot, and only child 0 of each slot is ever inspected.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeaponHandler : MonoBehaviour
{
    /// <summary>
    /// Cached in Start and used every frame as the origin and facing of the pickup raycast.
    /// </summary>
    Camera mainCamera;

    /// <summary>
    /// Reference point for two things: the 2-unit range test that shows the prompt, and the spawn
    /// position of pickups dropped when a held weapon is replaced.
    /// </summary>
    public GameObject Emittor;
    public GameObject Weapons;

    /// <summary>
    /// Slot parents. A slot holds a weapon exactly when it has at least one child, and every check
    /// reads only GetChild(0) and its WeaponBehavior.
    /// </summary>
    public GameObject WeaponOne;
    public GameObject WeaponTwo;
    public GameObject CrossHair;

    /// <summary>
    /// Weapon prefabs spawned into a slot. PickUpWeapon selects one by the gun name strings Pistol,
    /// Shotgun, Scar, AWM, Mp5, M16, Revolver, Thompson and M4A1.
    /// </summary>
    public GameObject Mp5;
    public GameObject Pistol;
    public GameObject AWM;
    public GameObject Scar;
    public GameObject Shotgun;
    public GameObject M16;
    public GameObject Revolver;
    public GameObject Thompson;
    public GameObject M4A1;

    /// <summary>
    /// Pickup prefabs placed at Emittor when a held weapon is replaced. The one chosen depends on
    /// the held weapon's instance name, not its tag.
    /// </summary>
    public GameObject Mp5Pickup;
    public GameObject PistolPickup;
    public GameObject AWMPickup;
    public GameObject ScarPickup;
    public GameObject ShotgunPickup;
    public GameObject M16Pickup;
    public GameObject RevolverPickup;
    public GameObject ThompsonPickup;
    public GameObject M4A1Pickup;

    /// <summary>
    /// Static, so every instance shares one value and other classes can write it without a
    /// reference. Update reads only this one of the three, for the magazine text.
    /// </summary>
    public static int bulletsInGun;
    public static int bulletsLeftinGun;
    public static int startBullets;

    /// <summary>
    /// Reserve pools shared by weapon types. Start sets them to 512, 256 and 128, and Update
    /// chooses which one to display from the held weapon's tag.
    /// </summary>
    public static int smgBullets;
    public static int rifleBullets;
    public static int shotgunBullets;

    public Text BulletsInGun;
    public Text ReserveBullets;

    /// <summary>
    /// Prompt object. Update turns it on only while a remembered pickup is in range, and its active
    /// state is what lets the E key trigger a pickup.
    /// </summary>
    public GameObject interact;
    public Text interactText;
    /// <summary>
    /// Gun name handed to PickUpWeapon. The raycast sets it and nothing clears it, so it keeps the
    /// last aimed-at gun even after that pickup is gone.
    /// </summary>
    string gunToPickup;

    /// <summary>
    /// World pickup last hit by the ray. It is set to null after a successful pickup, and while it
    /// is null the prompt stays hidden.
    /// </summary>
    GameObject guntoDestroy;

    float t;
    float t1;
    /// <summary>
    /// Works as a one-shot flag. 0 means the re-equip after leaving a vehicle is still due, and 1
    /// means it has been done.
    /// </summary>
    float vc;

    /// <summary>
    /// The pools are static, so the start of any instance resets them for all instances.
    /// </summary>
    void Start()
    {
        mainCamera = Camera.main;
        smgBullets = 512;
        rifleBullets = 256;
        shotgunBullets = 128;
    }


    void Update()
    {
        // The "0" format prints the whole number, for example 30 as "30". An empty magazine is
        // shown in red and any other count in black.
        BulletsInGun.text = bulletsInGun.ToString("0");
        if (bulletsInGun == 0)
        {
            BulletsInGun.color = Color.red;
        }
        else
        {
            BulletsInGun.color = Color.black;
        }


        // Runs once per vehicle exit: vc goes to 1 and stays there until the player is back in a
        // vehicle. Only slot one is equipped here, so a weapon in slot two stays stored.
        if(PlayerMovement.inVehicle == false && vc == 0)
        {
            // Undoes the hiding done while in the vehicle.
            CrossHair.SetActive(true);
            if(WeaponOne.transform.childCount>0)
            WeaponOne.transform.GetChild(0).GetComponent<WeaponBehavior>().Equip();
            vc++;
        }
        // While in a vehicle this runs every frame. It keeps both weapons stored and resets vc so
        // the next exit equips slot one again.
        if (PlayerMovement.inVehicle == true)
        {
            vc = 0;
            CrossHair.SetActive(false);
            if (WeaponOne.transform.childCount > 0)
            WeaponOne.transform.GetChild(0).GetComponent<WeaponBehavior>().Store();
            if (WeaponTwo.transform.childCount > 0)
            WeaponTwo.transform.GetChild(0).GetComponent<WeaponBehavior>().Store();
        }

        // The stored check means only a weapon in hand changes the reserve text. A stored weapon
        // leaves the text from earlier frames.
        if (WeaponOne.transform.childCount > 0 && WeaponOne.transform.GetChild(0).GetComponent<WeaponBehavior>().isStored == false)
        {
            // Rifles and sniper rifles draw on the same rifle pool. An untagged weapon shows NA.
            // Other tags leave the reserve text as it was on the previous frame.
            if (WeaponOne.transform.GetChild(0).tag == "Rifle" || WeaponOne.transform.GetChild(0).tag == "SniperRifle")
            {
                ReserveBullets.text = rifleBullets.ToString("0");
            }
            if (WeaponOne.transform.GetChild(0).tag == "Shotgun")
            {
                ReserveBullets.text = shotgunBullets.ToString("0");
            }
            if (WeaponOne.transform.GetChild(0).tag == "Smg")
            {
                ReserveBullets.text = smgBullets.ToString("0");
            }
            if (WeaponOne.transform.GetChild(0).tag == "Untagged")
            {
                ReserveBullets.text = "NA";
            }
        }

        // Runs after the slot one block, so when both weapons are unstored on the same frame, slot
        // two's pool is the one left on screen.
        if (WeaponTwo.transform.childCount > 0 && WeaponTwo.transform.GetChild(0).GetComponent<WeaponBehavior>().isStored == false)
        {
            if (WeaponTwo.transform.GetChild(0).tag == "Rifle"|| WeaponTwo.transform.GetChild(0).tag == "SniperRifle")
            {
                ReserveBullets.text = rifleBullets.ToString("0");
            }
            if (WeaponTwo.transform.GetChild(0).tag == "Shotgun")
            {
                ReserveBullets.text = shotgunBullets.ToString("0");
            }
            if (WeaponTwo.transform.GetChild(0).tag == "Smg")
            {
                ReserveBullets.text = smgBullets.ToString("0");
            }
            if (WeaponTwo.transform.GetChild(0).tag == "Untagged")
            {
                ReserveBullets.text = "NA";
            }
        }


        // The prompt's state was set during the previous Update, so E works on exactly the frames
        // where the prompt is already visible.
        if (interact.activeInHierarchy&&Input.GetKeyDown(KeyCode.E))
        {
            // A replaced weapon stays a child until the end of the frame, so a spawn adds a child.
            int carried = WeaponOne.transform.childCount + WeaponTwo.transform.childCount;
            // gunToPickup holds a single name, so at most one of these calls is made. A name that
            // matches none of them spawns nothing and leaves the pickup in place.
            if (gunToPickup == "Scar")
            {
                PickUpWeapon("Scar");
            }
            if (gunToPickup == "Mp5")
            {
                PickUpWeapon("Mp5");
            }
            if (gunToPickup == "AWM")
            {
                PickUpWeapon("AWM");
            }
            if (gunToPickup == "Pistol")
            {
                PickUpWeapon("Pistol");
            }
            if (gunToPickup == "Shotgun")
            {
                PickUpWeapon("Shotgun");
            }
            if (gunToPickup == "M16")
            {
                PickUpWeapon("M16");
            }
            if (gunToPickup == "Revolver")
            {
                PickUpWeapon("Revolver");
            }
            if (gunToPickup == "Thompson")
            {
                PickUpWeapon("Thompson");
            }
            if (gunToPickup == "M4A1")
            {
                PickUpWeapon("M4A1");
            }
            // The world pickup is destroyed and the target cleared only when a weapon was spawned
            // into a slot. Clearing it hides the prompt on this same frame.
            if (WeaponOne.transform.childCount + WeaponTwo.transform.childCount > carried)
            {
                Destroy(guntoDestroy);
                guntoDestroy = null;
            }
        }

        // guntoDestroy is not cleared when the ray moves off the pickup. The prompt stays on while
        // the last target is within 2 units of Emittor, even if the player looks away. For
        // example, 1.5 units shows the prompt, while exactly 2 or more hides it.
        if (guntoDestroy!=null&&Vector3.Distance(guntoDestroy.transform.position, Emittor.transform.position) < 2)
        {
            interact.SetActive(true);
        }
        else
        {
            interact.SetActive(false);
        }
        // Bit 7 set, so the ray tests only objects on layer 7 and passes through everything else.
        int layermask = 1 << 7;

        // Draws the same 10-unit ray in the Scene view. It has no effect on what the raycast hits.
        Debug.DrawRay(mainCamera.transform.position, mainCamera.transform.TransformDirection(Vector3.forward) * 10, Color.red);

        // The ray runs 10 units along the camera's facing. It comes after the range check, so a
        // newly aimed-at pickup shows its prompt from the next frame on.
        if (Physics.Raycast(mainCamera.transform.position,
            mainCamera.transform.TransformDirection(Vector3.forward), out RaycastHit hit, 10, layermask))
        {

            // Each pickup tag sets three things together: the label shown in the prompt, the gun
            // name for PickUpWeapon, and the object to destroy once the pickup succeeds.
            if (hit.transform.tag == "AWMPickup")
            {
                interactText.text = "Press E to pick up AWM";
                gunToPickup = "AWM";
                guntoDestroy = hit.transform.gameObject;
            }
            if (hit.transform.tag == "ScarPickup")
            {
                interactText.text = "Press E to pick up Scar";
                gunToPickup = "Scar";
                guntoDestroy = hit.transform.gameObject;
            }
            if (hit.transform.tag == "Mp5Pickup")
            {
                interactText.text = "Press E to pick up Mp5";
                gunToPickup = "Mp5";
                guntoDestroy = hit.transform.gameObject;
            }
            // The label says 1911, but the gun name stored is Pistol, which is what PickUpWeapon
            // matches.
            if (hit.transform.tag == "1911Pickup")
            {
                interactText.text = "Press E to pick up 1911";
                gunToPickup = "Pistol";
                guntoDestroy = hit.transform.gameObject;
            }
            if (hit.transform.tag == "ShotgunPickup")
            {
                interactText.text = "Press E to pick up Shotgun";
                gunToPickup = "Shotgun";
                guntoDestroy = hit.transform.gameObject;
            }
            if (hit.transform.tag == "M16Pickup")
            {
                interactText.text = "Press E to pick up M16";
                gunToPickup = "M16";
                guntoDestroy = hit.transform.gameObject;
            }
            if (hit.transform.tag == "RevolverPickup")
            {
                interactText.text = "Press E to pick up Revolver";
                gunToPickup = "Revolver";
                guntoDestroy = hit.transform.gameObject;
            }
            if (hit.transform.tag == "ThompsonPickup")
            {
                interactText.text = "Press E to pick up Thompson";
                gunToPickup = "Thompson";
                guntoDestroy = hit.transform.gameObject;
            }
            if (hit.transform.tag == "M4A1Pickup")
            {
                interactText.text = "Press E to pick up M4A1";
                gunToPickup = "M4A1";
                guntoDestroy = hit.transform.gameObject;
            }
        }
    }

    /// <summary>
    /// Chooses a slot from how many weapons are carried. With both slots empty, the gun goes to
    /// slot one. With one weapon, it replaces that weapon if it is in hand, or fills slot two if it
    /// is stored. With two, it replaces whichever is not stored. If slot one is empty but slot two
    /// is not, none of the branches match and nothing is spawned; the caller then leaves the pickup.
    /// </summary>
    public void PickUpWeapon(string gun)
    {
        //0 as no weapons in hand
        if (WeaponOne.transform.childCount == 0 && WeaponTwo.transform.childCount == 0)
        {

            // Instantiate names the copy with a "(Clone)" suffix, and the replace branches later
            // recognise a held weapon by that name. Parenting the copy to the slot is what makes
            // every other check see it as carried.
            if (gun == "Pistol")
            {
                Instantiate(Pistol).transform.SetParent(WeaponOne.transform);
            }
            if (gun == "Shotgun")
            {
                Instantiate(Shotgun).transform.SetParent(WeaponOne.transform);
            }
            if (gun == "Scar")
            {
                Instantiate(Scar).transform.SetParent(WeaponOne.transform);
            }
            if (gun == "AWM")
            {
                Instantiate(AWM).transform.SetParent(WeaponOne.transform);
            }
            if (gun == "Mp5")
            {
                Instantiate(Mp5).transform.SetParent(WeaponOne.transform);
            }
            if (gun == "M16")
            {
                Instantiate(M16).transform.SetParent(WeaponOne.transform);
            }
            if (gun == "Revolver")
            {
                Instantiate(Revolver).transform.SetParent(WeaponOne.transform);
            }
            if (gun == "Thompson")
            {
                Instantiate(Thompson).transform.SetParent(WeaponOne.transform);
            }
            if (gun == "M4A1")
            {
                Instantiate(M4A1).transform.SetParent(WeaponOne.transform);
            }

        }
        //1 as one weapon in hand.
        else if (WeaponOne.transform.childCount != 0 && WeaponTwo.transform.childCount == 0)
        {
            //puts down current weapon
            if (WeaponOne.transform.GetChild(0).GetComponent<WeaponBehavior>().isStored == false)
            {
                // Drops the pickup that matches the held weapon. The pistol is recognised as
                // "1911(Clone)", so the instance name comes from the Pistol prefab's object name.
                // A held weapon whose name matches none of these is destroyed with no drop.
                if (WeaponOne.transform.GetChild(0).name == "Scar(Clone)")
                {
                    Instantiate(ScarPickup, Emittor.transform.position, Quaternion.identity);
                }
                if (WeaponOne.transform.GetChild(0).name == "AWM(Clone)")
                {
                    Instantiate(AWMPickup, Emittor.transform.position, Quaternion.identity);
                }
                if (WeaponOne.transform.GetChild(0).name == "Mp5(Clone)")
                {
                    Instantiate(Mp5Pickup, Emittor.transform.position, Quaternion.identity);
                }
                if (WeaponOne.transform.GetChild(0).name == "1911(Clone)")
                {
                    Instantiate(PistolPickup, Emittor.transform.position, Quaternion.identity);
                }
                if (WeaponOne.transform.GetChild(0).name == "Shotgun(Clone)")
                {
                    Instantiate(ShotgunPickup, Emittor.transform.position, Quaternion.identity);
                }
                if (WeaponOne.transform.GetChild(0).name == "M16(Clone)")
                {
                    Instantiate(M16Pickup, Emittor.transform.position, Quaternion.identity);
                }
                if (WeaponOne.transform.GetChild(0).name == "Revolver(Clone)")
                {
                    Instantiate(RevolverPickup, Emittor.transform.position, Quaternion.identity);
                }
                if (WeaponOne.transform.GetChild(0).name == "Thompson(Clone)")
                {
                    Instantiate(ThompsonPickup, Emittor.transform.position, Quaternion.identity);
                }
                if (WeaponOne.transform.GetChild(0).name == "M4A1(Clone)")
                {
                    Instantiate(M4A1Pickup, Emittor.transform.position, Quaternion.identity);
                }
                // Destroy takes effect at the end of the frame. Until then the old weapon stays as
                // child 0 for the rest of this call, and the new gun is appended after it as child
                // 1.
                Destroy(WeaponOne.transform.GetChild(0).gameObject);


                if (gun == "Pistol")
                {
                    Instantiate(Pistol).transform.SetParent(WeaponOne.transform);
                }
                if (gun == "Shotgun")
                {
                    Instantiate(Shotgun).transform.SetParent(WeaponOne.transform);
                }
                if (gun == "Scar")
                {
                    Instantiate(Scar).transform.SetParent(WeaponOne.transform);
                }
                if (gun == "AWM")
                {
                    Instantiate(AWM).transform.SetParent(WeaponOne.transform);
                }
                if (gun == "Mp5")
                {
                    Instantiate(Mp5).transform.SetParent(WeaponOne.transform);
                }
                if (gun == "M16")
                {
                    Instantiate(M16).transform.SetParent(WeaponOne.transform);
                }
                if (gun == "Revolver")
                {
                    Instantiate(Revolver).transform.SetParent(WeaponOne.transform);
                }
                if (gun == "Thompson")
                {
                    Instantiate(Thompson).transform.SetParent(WeaponOne.transform);
                }
                if (gun == "M4A1")
                {
                    Instantiate(M4A1).transform.SetParent(WeaponOne.transform);
                }
            }
            // Right after a replacement, child 0 is still the old weapon and its isStored is still
            // false. This check therefore fails, so the same gun is not also spawned into slot
            // two.
            if (WeaponOne.transform.GetChild(0).GetComponent<WeaponBehavior>().isStored == true)
            {
                // With the current weapon stored, the new gun fills the empty slot two and nothing
                // is dropped.
                if (gun == "Pistol")
                {
                    Instantiate(Pistol).transform.SetParent(WeaponTwo.transform);
                }
                if (gun == "Shotgun")
                {
                    Instantiate(Shotgun).transform.SetParent(WeaponTwo.transform);
                }
                if (gun == "Scar")
                {
                    Instantiate(Scar).transform.SetParent(WeaponTwo.transform);
                }
                if (gun == "AWM")
                {
                    Instantiate(AWM).transform.SetParent(WeaponTwo.transform);
                }
                if (gun == "Mp5")
                {
                    Instantiate(Mp5).transform.SetParent(WeaponTwo.transform);
                }
                if (gun == "M16")
                {
                    Instantiate(M16).transform.SetParent(WeaponTwo.transform);
                }
                if (gun == "Revolver")
                {
                    Instantiate(Revolver).transform.SetParent(WeaponTwo.transform);
                }
                if (gun == "Thompson")
                {
                    Instantiate(Thompson).transform.SetParent(WeaponTwo.transform);
                }
                if (gun == "M4A1")
                {
                    Instantiate(M4A1).transform.SetParent(WeaponTwo.transform);
                }
            }
        }
        //2 as two weapons in hand.
        else if (WeaponOne.transform.childCount != 0 && WeaponTwo.transform.childCount != 0)
        {
            //puts down current weapon
            if (WeaponOne.transform.GetChild(0).GetComponent<WeaponBehavior>().isStored == false)
            {
                // The same drop-and-replace as the one-weapon case: slot one is replaced only if
                // its weapon is in hand.
                if (WeaponOne.transform.GetChild(0).name == "Scar(Clone)")
                {
                    Instantiate(ScarPickup, Emittor.transform.position, Quaternion.identity);
                }
                if (WeaponOne.transform.GetChild(0).name == "AWM(Clone)")
                {
                    Instantiate(AWMPickup, Emittor.transform.position, Quaternion.identity);
                }
                if (WeaponOne.transform.GetChild(0).name == "Mp5(Clone)")
                {
                    Instantiate(Mp5Pickup, Emittor.transform.position, Quaternion.identity);
                }
                if (WeaponOne.transform.GetChild(0).name == "1911(Clone)")
                {
                    Instantiate(PistolPickup, Emittor.transform.position, Quaternion.identity);
                }
                if (WeaponOne.transform.GetChild(0).name == "Shotgun(Clone)")
                {
                    Instantiate(ShotgunPickup, Emittor.transform.position, Quaternion.identity);
                }
                if (WeaponOne.transform.GetChild(0).name == "M16(Clone)")
                {
                    Instantiate(M16Pickup, Emittor.transform.position, Quaternion.identity);
                }
                if (WeaponOne.transform.GetChild(0).name == "Revolver(Clone)")
                {
                    Instantiate(RevolverPickup, Emittor.transform.position, Quaternion.identity);
                }
                if (WeaponOne.transform.GetChild(0).name == "Thompson(Clone)")
                {
                    Instantiate(ThompsonPickup, Emittor.transform.position, Quaternion.identity);
                }
                if (WeaponOne.transform.GetChild(0).name == "M4A1(Clone)")
                {
                    Instantiate(M4A1Pickup, Emittor.transform.position, Quaternion.identity);
                }
                // The same deferred Destroy applies: the old slot one weapon remains child 0 until
                // the frame ends.
                Destroy(WeaponOne.transform.GetChild(0).gameObject);

                if (gun == "Pistol")
                {
                    Instantiate(Pistol).transform.SetParent(WeaponOne.transform);
                }
                if (gun == "Shotgun")
                {
                    Instantiate(Shotgun).transform.SetParent(WeaponOne.transform);
                }
                if (gun == "Scar")
                {
                    Instantiate(Scar).transform.SetParent(WeaponOne.transform);
                }
                if (gun == "AWM")
                {
                    Instantiate(AWM).transform.SetParent(WeaponOne.transform);
                }
                if (gun == "Mp5")
                {
                    Instantiate(Mp5).transform.SetParent(WeaponOne.transform);
                }
                if (gun == "M16")
                {
                    Instantiate(M16).transform.SetParent(WeaponOne.transform);
                }
                if (gun == "Revolver")
                {
                    Instantiate(Revolver).transform.SetParent(WeaponOne.transform);
                }
                if (gun == "Thompson")
                {
                    Instantiate(Thompson).transform.SetParent(WeaponOne.transform);
                }
                if (gun == "M4A1")
                {
                    Instantiate(M4A1).transform.SetParent(WeaponOne.transform);
                }
            }
            // Slot two is replaced only if its weapon is unstored. When neither weapon is stored,
            // both slots are emptied and each receives a copy of the new gun. When both are
            // stored, nothing is spawned and the caller leaves the world pickup.
            if (WeaponTwo.transform.GetChild(0).GetComponent<WeaponBehavior>().isStored == false)
            {
                if (WeaponTwo.transform.GetChild(0).name == "Scar(Clone)")
                {
                    Instantiate(ScarPickup, Emittor.transform.position, Quaternion.identity);
                }
                if (WeaponTwo.transform.GetChild(0).name == "AWM(Clone)")
                {
                    Instantiate(AWMPickup, Emittor.transform.position, Quaternion.identity);
                }
                if (WeaponTwo.transform.GetChild(0).name == "Mp5(Clone)")
                {
                    Instantiate(Mp5Pickup, Emittor.transform.position, Quaternion.identity);
                }
                if (WeaponTwo.transform.GetChild(0).name == "1911(Clone)")
                {
                    Instantiate(PistolPickup, Emittor.transform.position, Quaternion.identity);
                }
                if (WeaponTwo.transform.GetChild(0).name == "Shotgun(Clone)")
                {
                    Instantiate(ShotgunPickup, Emittor.transform.position, Quaternion.identity);
                }
                if (WeaponTwo.transform.GetChild(0).name == "M16(Clone)")
                {
                    Instantiate(M16Pickup, Emittor.transform.position, Quaternion.identity);
                }
                if (WeaponTwo.transform.GetChild(0).name == "Revolver(Clone)")
                {
                    Instantiate(RevolverPickup, Emittor.transform.position, Quaternion.identity);
                }
                if (WeaponTwo.transform.GetChild(0).name == "Thompson(Clone)")
                {
                    Instantiate(ThompsonPickup, Emittor.transform.position, Quaternion.identity);
                }
                if (WeaponTwo.transform.GetChild(0).name == "M4A1(Clone)")
                {
                    Instantiate(M4A1Pickup, Emittor.transform.position, Quaternion.identity);
                }
                // The dropped pickup is not made the new target. The caller then clears
                // guntoDestroy, so the dropped gun is only offered again after a fresh raycast
                // hit.
                Destroy(WeaponTwo.transform.GetChild(0).gameObject);


                if (gun == "Pistol")
                {
                    Instantiate(Pistol).transform.SetParent(WeaponTwo.transform);
                }
                if (gun == "Shotgun")
                {
                    Instantiate(Shotgun).transform.SetParent(WeaponTwo.transform);
                }
                if (gun == "Scar")
                {
                    Instantiate(Scar).transform.SetParent(WeaponTwo.transform);
                }
                if (gun == "AWM")
                {
                    Instantiate(AWM).transform.SetParent(WeaponTwo.transform);
                }
                if (gun == "Mp5")
                {
                    Instantiate(Mp5).transform.SetParent(WeaponTwo.transform);
                }
                if (gun == "M16")
                {
                    Instantiate(M16).transform.SetParent(WeaponTwo.transform);
                }
                if (gun == "Revolver")
                {
                    Instantiate(Revolver).transform.SetParent(WeaponTwo.transform);
                }
                if (gun == "Thompson")
                {
                    Instantiate(Thompson).transform.SetParent(WeaponTwo.transform);
                }
                if (gun == "M4A1")
                {
                    Instantiate(M4A1).transform.SetParent(WeaponTwo.transform);
                }
            }
        }
    }

    /// <summary>
    /// Deactivates the crosshair and both slot objects, which also hides every weapon parented
    /// under them.
    /// </summary>
    public void ActivateGuns()
    {
        CrossHair.SetActive(false);
        WeaponOne.SetActive(false);
        WeaponTwo.SetActive(false);
    }
}
