using UnityEngine;

public class BulletsLeft : MonoBehaviour
{
    public static int SetBullets(int x)
    {
        x = WeaponHandler.startBullets;
        return x;
    }

    private int bulletsLeftover;
    private float t;
    /// <summary>
    /// bulletsLeftover is sampled once, on the frame whose running time passes 0.1 s.
    /// </summary>
    void Update()
    {
        t += Time.deltaTime;
        if (t > 0.1f && t - Time.deltaTime <= 0.1f)
        {
            bulletsLeftover = WeaponHandler.bulletsLeftinGun;
        }
    }
    /// <summary>
    /// Hands the sampled count to WeaponHandler.startBullets, so the next weapon starts with the
    /// leftover rounds.
    /// </summary>
    void OnDestroy()
    {
        WeaponHandler.startBullets = bulletsLeftover;
    }
}
