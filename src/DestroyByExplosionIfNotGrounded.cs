using UnityEngine;

/// <summary>
/// Check if grounded - otherwise call explode
/// </summary>
public class DestroyByExplosionIfNotGrounded : MonoBehaviour {
	private float _lastTimeChecked;
	private float newRandomness = 6.66f;
	[SerializeField] private float _waitForSeconds = 2.5f;
	[SerializeField] private float moreRandomness = 3.5f;
	[SerializeField] protected GameObject deathPrefab;
	[SerializeField] protected float timeTillDestroyDeathPrefab = 3.0f;
	
	void Start () {
		// Intialize to a random offset so that all the objects do not check in the same frame
		_lastTimeChecked = Time.time - Random.Range(0, _waitForSeconds);
	}
	void Update () {
        // Check if this is time to check the ground
        if ((UnityEngine.Time.time - _lastTimeChecked) >= _waitForSeconds)
        {
			newRandomness = Random.Range (0.0f, moreRandomness);
			// Setting the mark in the future adds up to moreRandomness seconds to the wait, so
			// checks fall 2.5–6 s apart by default.
			_lastTimeChecked = UnityEngine.Time.time + newRandomness; // Reset this for next time we want to check

            if (Pathfinder.IsPointPassable(this.transform.position) == false)
            {
				// The explosion spawns only where the point is impassable and user flag 10 is
				// clear; this object goes with it.
				if( Pathfinder.GetUserFlag(this.transform.position, 10) == false)
				{
					GameObject clone = Instantiate(deathPrefab, this.transform.position - Vector3.forward, Quaternion.identity);
					Destroy(clone.gameObject, timeTillDestroyDeathPrefab);
					Destroy(gameObject);
                }
            }
        }
	}
}
