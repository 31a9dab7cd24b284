using UnityEngine;

/// <summary>
/// On Start, destroys this object after DestroyInSeconds.
/// </summary>
public class DestroyAfterSomeTimeOut : MonoBehaviour {
	public float DestroyInSeconds;
	void Start () {
		Destroy(this.gameObject, DestroyInSeconds);
	}
}
