using UnityEngine;

public class LoopAnimation : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		// Set every frame; setting it once would do the same as long as nothing else changes the
		// wrap mode.
		GetComponent<Animation>().wrapMode = WrapMode.Loop;
	}
}
