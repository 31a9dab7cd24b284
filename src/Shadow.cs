/*
 * Keeps world rotation at identity after each frame's updates, whatever the parent's rotation.
 */
using UnityEngine;

public class Shadow : MonoBehaviour
{
	void LateUpdate ()
	{
        transform.rotation = Quaternion.identity;
    }
}
