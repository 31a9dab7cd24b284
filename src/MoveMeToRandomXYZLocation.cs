using UnityEngine;

public class MoveMeToRandomXYZLocation : MonoBehaviour {

	public bool UseLocalSpace;

	[HideInInspector] public float theX = 1.0f;
	[HideInInspector] public float theY = 1.0f;
	[HideInInspector] public float theZ = 1.0f;
	public float minX = 1.0f;
	public float maxX = 100.0f;

	public float safeMinX = 1.0f;
	public float safeMaxX = 100.0f;

	public float minY = 10.0f;
	public float maxY = 10.0f;

	public float safeMinY = 10.0f;
	public float safeMaxY = 10.0f;

	public float minZ = 1.0f;
	public float maxZ = 100.0f;

	void Awake () {

		RollDice();

		// A point strictly inside both the safe X and Y ranges is re-rolled, at most three more
		// times. The last roll is kept even if still inside.
		if(theX > safeMinX && theX < safeMaxX &&
			theY > safeMinY && theY < safeMaxY ) {
			//re-roll two Xes or Ys until the Xes or Ys are in the safe zone area
			RollDice();
			if(theX > safeMinX && theX < safeMaxX &&
				theY > safeMinY && theY < safeMaxY ) {
				//re-roll until the Xes or Ys are in the safe zone area
				RollDice();
				if(theX > safeMinX && theX < safeMaxX &&
					theY > safeMinY && theY < safeMaxY ) {
					RollDice();
				}
			}
		}



	}

	// Update is called once per frame
	void Update () {

	}

	/// <summary>
	/// Each roll moves the object right away, so the final roll is where it stays.
	/// </summary>
	void RollDice() {


		theX = Random.Range(minX, maxX);
		// With minY equal to maxY (10 and 10), Y is always 10. The strict < test against safe
		// 10..10 is then never true, so no re-roll happens.
		theY = Random.Range(minY, maxY);
		theZ = Random.Range(minZ, maxZ);

		if (UseLocalSpace) {
			transform.localPosition = new Vector3 (theX, theY, theZ);
		} else {
			transform.position = new Vector3 (theX, theY, theZ);
		}
	}
}
