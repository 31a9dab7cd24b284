/*
 * Moves the main camera to a child named "target" when input is released on this object, unless
 * the camera is already moving.
 */
using UnityEngine;

public class TrampolineMovement : MonoBehaviour {
    [System.NonSerialized]
    private Transform _targetTransform;

    public Transform targetTransform {
        get {
            // A missing child leaves the cache null, so the search repeats on every access.
            if (_targetTransform == null) {
                _targetTransform = transform.FindChild("target");
            }
            return _targetTransform;
        }
    }

    public bool hideHandleMesh = true;

    private void Start() {
        Vector3 targetPosition = targetTransform.position;
        targetTransform.position = targetPosition;

        // Hides the marker's renderer so the target is not visible in play.
        if(hideHandleMesh)
            targetTransform.GetComponent<Renderer>().enabled = false;
    }

    private void OnInputUp(Vector2 position) {
        Debug.Log("Wonder Twin Powers... Activated!");
        CameraMovement cameraMovement = Camera.main.GetComponent<CameraMovement>();
        // StartMovement would log an error for a move already in progress, so the request is
        // dropped here.
        if (cameraMovement.IsMoving) return;
        cameraMovement.StartMovement(targetTransform);
    }
}
