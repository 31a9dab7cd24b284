/*
 * Destroys the assigned object a configured number of seconds after this component wakes.
 */
using UnityEngine;

public class HideAfterSomeTimeOut : MonoBehaviour
{
	public float HideInSeconds;
	public GameObject ObjectToHide;

	void Awake() {
		Destroy(ObjectToHide, HideInSeconds);
	}

}
