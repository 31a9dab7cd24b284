/*
 * Runs in LateUpdate, after other Update changes. It writes the chosen angles values into the
 * enabled local Euler axes and leaves the other axes as they are.
 */
using UnityEngine;

public class ForceFreezeRotation : MonoBehaviour
{
	public Vector3 angles;

	public bool freezeX;
	public bool freezeY;
	public bool freezeZ;

	void LateUpdate()
	{
		Vector3 temp = transform.localEulerAngles;

		if(freezeX)
		{
			temp.x = angles.x;
		}
		if (freezeY)
		{
			temp.y = angles.y;
		}
		if(freezeZ)
		{
			temp.z = angles.z;
		}

		transform.localEulerAngles = temp;
	}
}
