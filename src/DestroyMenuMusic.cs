using UnityEngine;

/// <summary>
/// On Start, destroys the first object found with the DestroyThis tag and logs it.
/// </summary>
public class DestroyMenuMusic : MonoBehaviour {
	
	void Start () {
		GameObject parentTagObject = GameObject.FindWithTag("DestroyThis");
		Destroy(parentTagObject);
		Debug.Log("Destroying those tagged DestroyThis");
	}
	void Update () {
	}
}
