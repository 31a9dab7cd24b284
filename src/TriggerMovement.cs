/*
 * As soon as it starts, moves the main camera to a child named "target", whose z is first set to
 * match the camera's. The child's renderer can be hidden.
 */
using UnityEngine;

public class TriggerMovement : MonoBehaviour {
    [System.NonSerialized]
    private Transform _targetTransform;

    public Transform targetTransform {
        get {
            // Found once by name and cached; if the child is missing, the search runs again on
            // each access.
            if (_targetTransform == null) {
                _targetTransform = transform.FindChild("target");
            }
            return _targetTransform;
        }
    }
    public bool hideHandleMesh = true;

    private void Start() {
        var cameraTransform = Camera.main.transform;
        Vector3 targetPosition = targetTransform.position;
        // CameraMovement interpolates all three axes, so matching z keeps the camera's depth fixed
        // during the move.
        targetPosition.z = cameraTransform.position.z;  // keep the camera z position at a consistent value
        targetTransform.position = targetPosition;

        if(hideHandleMesh)
            targetTransform.GetComponent<Renderer>().enabled = false;

        // The move begins in Start, so it runs when this object starts rather than on input.
        DoItNow();
    }

    private void DoItNow() {
        Debug.Log("Wonder Twin Powers... Activated!");
        CameraMovement cameraMovement = Camera.main.GetComponent<CameraMovement>();
        // Skipped if another move is running, because StartMovement would otherwise log an error.
        if (cameraMovement.IsMoving) return;
        cameraMovement.StartMovement(targetTransform);
    }
}
