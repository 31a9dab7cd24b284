using UnityEngine;

/// <summary>
/// Destroys this object after a random 3 to 20 second delay. The range fields are static, so
/// changing them affects every instance that starts afterward.
/// </summary>
public class DestroyBodyPartsAfterSomeRandomTimeOut : MonoBehaviour {
	public static float DestroyInSecondsRangeLow = 3;
	public static float DestroyInSecondsRangeHigh = 20;
	void Start () {
		float RandomDestroyInSeconds = Random.Range (DestroyInSecondsRangeLow, DestroyInSecondsRangeHigh);
		Destroy(this.gameObject, RandomDestroyInSeconds);		
	}
}
