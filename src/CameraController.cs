using Rotorz.PixelCameraKit;
using System.Collections;
using UnityEngine;

/// <summary>
/// Positions the camera each LateUpdate between the player and its reticule, pushed ahead along the
/// player's up direction, plus a screen-shake offset that decays every frame. The static shake
/// methods reach the controller through instance, which Awake sets, so they need a controller to
/// have woken first. The final position is written to a PixelCamera when one is on this object,
/// otherwise to the transform.
/// </summary>
public class CameraController : MonoBehaviour
{
    [SerializeField]
    protected Camera cam;
    [SerializeField]
    protected bool followPlayer;
    private PixelCamera _pixelCamera;

    protected static CameraController instance;
    protected Vector3 shakeBuffer;
    protected Vector3 lastPlayerPos;
    /// <summary>
    /// The look-ahead offset is the player-to-reticule distance times this value. For example, a
    /// distance of 10 gives 0.7 along player up; its y part is then multiplied by
    /// lookAheadExtender, giving 5.95 for an unrotated player.
    /// </summary>
    public float lookAhead = 0.07f;
    public float lookAheadExtender = 8.5f;

    public static void AddScreenShake(Vector3 dir)
    {
        instance.shakeBuffer += dir;
    }

    public static void AddScreenShakeOverTime(float power, float duration)
    {
        instance.StartCoroutine(instance.addShakeOverTime(power, duration));
    }

    protected void Awake()
    {
        instance = this;
        _pixelCamera = GetComponent<PixelCamera>();
    }

    protected IEnumerator addShakeOverTime(float power, float duration)
    {
        float timestart = Time.time;
        while (Time.time < timestart + duration)
        {
            AddScreenShake(Random.insideUnitCircle * power);
            // About 60 shakes a second, each a random vector within a circle of radius power,
            // added until duration has passed.
            yield return new WaitForSeconds(0.01666f);
        }
    }

    protected void LateUpdate()
    {
        Player player = Player.Current;
        if(player != null)
        {
            var facingOffset = Vector3.Distance(player.transform.position, player.ReticuleTransform.position) * lookAhead;
            var up = player.transform.up * facingOffset;
            up.y *= lookAheadExtender;
            // The 0.25 places the camera a quarter of the way from the player toward the reticule
            // plus the look-ahead offset.
            var camBase = Vector3.Lerp(player.transform.position, player.ReticuleTransform.position + up, 0.25f);
            if (followPlayer && Player.Current != null)
            {
                camBase += shakeBuffer;
                lastPlayerPos = Player.Current.transform.position;
            }
            else
            {
                // When not following, the look-ahead position is discarded. The camera holds the
                // last player position recorded while following, which is the zero vector if
                // following never happened.
                camBase = lastPlayerPos + shakeBuffer;
                camBase.z = 0;
            }


            // Multiplying by 0.1^deltaTime leaves 10% of the shake after one second, whatever the
            // frame rate.
            shakeBuffer *= Mathf.Pow(0.1f, Time.deltaTime);
            // This sets the camera 10 units back along negative z from the computed base.
            SetCameraPosition(camBase - Vector3.forward * 10f);
         }
    }
    private void SetCameraPosition(Vector3 newPosition)
    {
        if (_pixelCamera != null)
        {
            _pixelCamera.Position = newPosition;
        }
        else
        {
            transform.position = newPosition;
        }
    }
}
