using UnityEngine;

public class ShowMouseCursor : MonoBehaviour {

	// Use this for initialization
	void Start () {

        // Applied once on start; anything that hides the cursor later wins.
        Cursor.visible = true;

    }
	
}
