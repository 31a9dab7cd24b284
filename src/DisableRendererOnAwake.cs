using UnityEngine;

public class DisableRendererOnAwake : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	void Awake(){
		// Hidden in Awake, before the first frame renders; a SpriteRenderer is required.
		GetComponent<SpriteRenderer>().enabled = false;
	}
}
