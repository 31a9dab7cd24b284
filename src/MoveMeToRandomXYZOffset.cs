/*
 * On Awake, moves to a random offset from the first object tagged CashSpawnerGreen. X and y add
 * the spawner's position, but z is a plain random value with no spawner offset.
 */
using UnityEngine;

public class MoveMeToRandomXYZOffset : MonoBehaviour {

	public float minX = 1.0f;
	/// <summary>
	/// minY and maxY both default to 10, so the y offset is exactly 10 unless changed.
	/// </summary>
	public float minY = 10.0f;
	public float minZ = 1.0f;

	public float maxX = 100.0f;
	public float maxY = 10.0f;
	public float maxZ = 100.0f;

	void Awake () {

		GameObject tempFindDropLocation = GameObject.FindWithTag("CashSpawnerGreen");
		Vector3 tempFindDropPos = tempFindDropLocation.transform.position;

		transform.position = new Vector3(Random.Range(minX, maxX)+tempFindDropPos.x, Random.Range(minY, maxY)+tempFindDropPos.y, Random.Range(minZ, maxZ));
		
	}

	// Update is called once per frame
	void Update () {

	}
}
