/*
 * Each time the object is enabled, including reuse from a pool, adds a timed screen shake if the
 * main camera's CameraController is enabled.
 */
using UnityEngine;

public class ScreenShakeOnAwake : MonoBehaviour
{
    public float amountOfCameraShake = 0.5f;
    public float lengthOfCameraShakeInSeconds = 0.5f;
    // Use this for initialization
    void OnEnable ()
    {

        GameObject cameraShake = GameObject.FindWithTag("MainCamera");

        if(cameraShake.GetComponent<CameraController>().enabled)
        {
            CameraController.AddScreenShakeOverTime(amountOfCameraShake, lengthOfCameraShakeInSeconds);
        }      
	}
}
