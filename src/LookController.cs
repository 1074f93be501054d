using UnityEngine;

public class LookController : MonoBehaviour
{
    /// <summary>
    /// Degrees per second for a full mouse axis. A sniper scope lowers it while aiming.
    /// </summary>
    public static float mouseSensitivity;

    void Start()
    {
        mouseSensitivity = PlayerSettings.pSensitivity;
    }

    void Update()
    {
        transform.Rotate(new Vector3(-Input.GetAxis("Mouse Y"), Input.GetAxis("Mouse X"), 0) * mouseSensitivity * Time.deltaTime);
    }

    /// <summary>
    /// Turns the camera up about its x axis by amount degrees per second of this frame.
    /// </summary>
    public void Recoil(float amount)
    {
        transform.Rotate(new Vector3(-amount * Time.deltaTime, 0, 0));
    }
}
