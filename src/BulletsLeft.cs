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
    /// bulletsLeftover is sampled only on frames whose running time falls between 0.1 and 0.12 s.
    /// If no frame lands in that window it stays 0.
    /// </summary>
    void Update()
    {
        t += Time.deltaTime;
        if (t > 0.1f && t < 0.12f)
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
