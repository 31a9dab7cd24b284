using UnityEngine;

/// <summary>
/// On Start, destroys this object after a random delay between the low and high values, both
/// inclusive for floats.
/// </summary>
public class DestroyAfterSomeRandomTimeOut : MonoBehaviour {

	public float DestroyInSecondsRangeLow = 3;
	public float DestroyInSecondsRangeHigh = 5;
	void Start () {
		float RandomDestroyInSeconds = Random.Range (DestroyInSecondsRangeLow, DestroyInSecondsRangeHigh);
		Destroy(this.gameObject, RandomDestroyInSeconds);
	}
}
