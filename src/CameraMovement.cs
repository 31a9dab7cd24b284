/*
 * Moves the camera from where it stands to a target transform's position over several frames,
 * eased by movementCurve. StartMovement records the start, target, distance and direction, and
 * turns off CameraController. Update then advances the distance travelled at movementSpeed and
 * maps the fraction done through the curve. On arrival it snaps to the target and re-enables
 * CameraController and the Player component on the object named "PLAYER". A second StartMovement
 * during a move is refused with an error.
 */
using UnityEngine;

public class CameraMovement : MonoBehaviour {
    public Vector3 SourcePosition { get; private set; }
    public Vector3 TargetPosition { get; private set; }
    public float DistanceTravelled { get; private set; }
    public float TotalDistance { get; private set; }
    public Vector3 MovementDirection { get; private set; }

    public bool IsMoving { get; private set; }

    private Transform _transform;

    public float movementSpeed = 5.0f;
    public AnimationCurve movementCurve = AnimationCurve.EaseInOut(0.0f, 0.0f, 1.0f, 1.0f);
    
    private void Awake () {
        _transform = transform;
    }

    public void StartMovement(Transform target) {
        if (IsMoving) {
            Debug.LogError("Trying to move camera, but it's already moving :/");
            return;
        }

        SourcePosition      = _transform.position;
        TargetPosition      = target.position;
        DistanceTravelled   = 0.0f;
        TotalDistance       = Vector3.Distance(SourcePosition, TargetPosition);
        MovementDirection   = Vector3.Normalize(TargetPosition - SourcePosition);
        IsMoving            = true;
        // The controller would put the view back on the player each frame; Update re-enables it at the end.
        GetComponent<CameraController>().enabled = false;
    }

    private void Update() {
        if (!IsMoving) return;
        // Clamping to TotalDistance lets the equality test below be reached exactly: with a total
        // of 10, speed 5 and deltaTime 0.5, it reads 2.5, 5, 7.5, then 10.
        DistanceTravelled = Mathf.Min(TotalDistance, DistanceTravelled + movementSpeed * Time.deltaTime);

        // A zero-length move matches here on the first frame, so the division below never sees a
        // zero TotalDistance.
        if(DistanceTravelled == TotalDistance) {
            _transform.position = TargetPosition;
            IsMoving = false;
            GetComponent<CameraController>().enabled = true;

            GameObject player = GameObject.Find("PLAYER");
            player.GetComponent<Player>().enabled = true;

            return;
        }

        // Travelling 5 of 10 gives 0.5, and the default ease curve returns 0.5, placing the camera
        // 5 units along MovementDirection.
        float curveTime = DistanceTravelled / TotalDistance;
        float curveValue = movementCurve.Evaluate(curveTime);

        Vector3 offsetFromSource = MovementDirection * (curveValue * TotalDistance);
        _transform.position = SourcePosition + offsetFromSource;
    }
}
