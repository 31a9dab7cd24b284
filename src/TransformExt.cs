/*
 * Rotation helpers that point a transform's local up axis at a target in the XY plane.
 */
using UnityEngine;

public static class TransformExt
{
    // Look at 2D for 2D entities
    public static void LookAt2D(this Transform transform, Vector3 position)
    {
        // Works in local space, so the rotation is added to the current one.
        Vector3 v = transform.InverseTransformPoint(position);
        float angle = Mathf.Atan2(v.y, v.x) * Mathf.Rad2Deg;
        transform.Rotate(0, 0, angle - 90);
    }

    public static Quaternion GetLookAt2DRotation(this Transform transform, Vector3 position)
    {
        Vector3 diff = position - transform.position;
        // Example: a target straight to the right gives an angle of 0, so the z rotation is -90,
        // which turns local up toward +x.
        float angle = Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg;
        return Quaternion.Euler(0f, 0f, angle - 90f);
    }
}
