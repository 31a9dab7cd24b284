using UnityEngine;

/// <summary>
/// Kill this game object if it is not on the ground 
/// </summary>
public class DestroyIfNotGrounded : MonoBehaviour {
	private float _lastTimeChecked;
	[SerializeField] private float _waitForSeconds = 0.5f;
	
	void Start () {
		// Intialize to a random offset so that all the objects do not check in the same frame
		_lastTimeChecked = Time.time - Random.Range(0, _waitForSeconds);
	}
	void Update () {
		// Check if this is time to check the ground
		if ((Time.time - _lastTimeChecked) >= _waitForSeconds) 
		{
		   // Reset to now, so checks stay _waitForSeconds apart after the random first offset.
		   _lastTimeChecked = Time.time; // Reset this for next time we want to check

			// Destroyed on the first check that finds its position impassable.
			if (Pathfinder.IsPointPassable(this.transform.position) == false)
			{
				Destroy (this.gameObject);
			}
		}
	}
}
