using UnityEngine;

/// <summary>
/// On Start, destroys the assigned destroyThis object, which may differ from this one, after a
/// random delay within the range. Unset ranges of 0 destroy it at the end of the frame.
/// </summary>
public class DestroyObjectAfterSomeRandomTimeOut : MonoBehaviour {
	public float DestroyInSecondsRangeLow;
	public float DestroyInSecondsRangeHigh;
	public GameObject destroyThis;
	// Use this for initialization
	void Start () {
		float RandomDestroyInSeconds = Random.Range (DestroyInSecondsRangeLow, DestroyInSecondsRangeHigh);
		Destroy(destroyThis, RandomDestroyInSeconds);
	}
}
