/*
 * At start, makes this object's BoundaryComponent the position constraint of the main PixelCamera
 * by adding a BoundaryCameraConstraint to the camera's object, then removes this component.
 */
using Rotorz.PixelCameraKit;
using UnityEngine;

public class SetAsActiveCameraBoundary : MonoBehaviour {
    private void Start() {
        BoundaryComponent boundary = GetComponent<BoundaryComponent>();
        // With no boundary, only a warning is logged and the component stays.
        if (boundary == null) {
            Debug.LogWarning("Cannot set as active camera boundary... none specified.");
            return;
        }

        PixelCamera pixelCamera = PixelCamera.MainInstance;
        BoundaryCameraConstraint pixelCameraPositionConstraint = pixelCamera.gameObject.AddComponent<BoundaryCameraConstraint>();
        pixelCameraPositionConstraint.Boundary = boundary;
        pixelCamera.PositionConstraint = pixelCameraPositionConstraint;

        // Destroy this component after it has been used.
        Destroy(this);
    }
}
