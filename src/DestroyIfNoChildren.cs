using UnityEngine;

public class DestroyIfNoChildren : MonoBehaviour {
	// Update is called once per frame
	void Update () {
		int count = transform.childCount;
		// Checked every frame, so removing the last child destroys the parent within a frame.
		if (count < 1) {
			Destroy (gameObject);
		}
	}
}
