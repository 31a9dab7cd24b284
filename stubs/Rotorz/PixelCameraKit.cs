// Stand-in for Rotorz Pixel Camera Kit (namespace Rotorz.PixelCameraKit; asset-store library, not
// here): a camera whose position goes through an optional constraint, and a boundary constraint that
// keeps the view inside a boundary area. Nothing is drawn and no pixel snapping is done.
using UnityEngine;

namespace Rotorz.PixelCameraKit
{
    public class PixelCamera : MonoBehaviour
    {
        static PixelCamera mainInstance;

        // The last pixel camera enabled.
        public static PixelCamera MainInstance { get { return mainInstance == null ? null : mainInstance; } }

        public BoundaryCameraConstraint PositionConstraint { get; set; }

        public Vector3 Position
        {
            get { return transform.position; }
            set
            {
                BoundaryCameraConstraint constraint = PositionConstraint;
                transform.position = constraint != null && constraint.enabled ? constraint.ApplyConstraint(this, value) : value;
            }
        }

        // Width and height of the view in world units, from the Camera on this object, on the
        // x/y play plane (z 0).
        public Vector2 ViewportSizeInWorld
        {
            get
            {
                Camera cam = GetComponent<Camera>();
                if (cam == null) return Vector2.zero;
                float depth = Mathf.Abs(transform.position.z);
                Vector3 size = cam.ViewportToWorldPoint(new Vector3(1f, 1f, depth)) - cam.ViewportToWorldPoint(new Vector3(0f, 0f, depth));
                return new Vector2(Mathf.Abs(size.x), Mathf.Abs(size.y));
            }
        }

        void Awake() { mainInstance = this; }
        void OnEnable() { mainInstance = this; }
        void OnDisable() { if (mainInstance == this) mainInstance = null; }
    }

    public class BoundaryComponent : MonoBehaviour
    {
        // For the host: the area's width and height in world units, centred on this object.
        public Vector2 Size;
    }

    public class BoundaryCameraConstraint : MonoBehaviour
    {
        public BoundaryComponent Boundary { get; set; }

        // Keeps the whole view inside the boundary; on an axis where the view is larger than the
        // boundary, the view is centred on it.
        internal Vector3 ApplyConstraint(PixelCamera camera, Vector3 position)
        {
            BoundaryComponent boundary = Boundary;
            if (boundary == null) return position;
            Vector2 view = camera.ViewportSizeInWorld * 0.5f;
            Vector3 centre = boundary.transform.position;
            Vector2 half = boundary.Size * 0.5f;
            position.x = Clamp(position.x, centre.x - half.x + view.x, centre.x + half.x - view.x, centre.x);
            position.y = Clamp(position.y, centre.y - half.y + view.y, centre.y + half.y - view.y, centre.y);
            return position;
        }

        static float Clamp(float value, float min, float max, float centre) { return min > max ? centre : Mathf.Clamp(value, min, max); }
    }
}
