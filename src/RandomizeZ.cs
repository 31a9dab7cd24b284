/*
 * On start, gives the object a random local Z rotation between 0 and 360 degrees and keeps its X
 * and Y angles.
 */
using UnityEngine;

public class RandomizeZ : MonoBehaviour
{
    private float minZ = 0.0f;
    private float maxZ = 360.0f;

	// Use this for initialization
	protected void Start ()
    {
        transform.localEulerAngles = new Vector3(transform.localEulerAngles.x
                                                , transform.localEulerAngles.y
                                                , Random.Range(minZ, maxZ));
	}
}
