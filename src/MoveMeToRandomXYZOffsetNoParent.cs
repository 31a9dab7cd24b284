/*
 * On Awake, shifts this object's world x and y by random amounts within the ranges. Z is replaced
 * by a random value rather than offset.
 */
using UnityEngine;

public class MoveMeToRandomXYZOffsetNoParent : MonoBehaviour {

	public float minX = 1.0f;
	public float minY = 1.0f;
	public float minZ = 1.0f;

	public float maxX = 10.0f;
	public float maxY = 10.0f;
	public float maxZ = 10.0f;

	void Awake () {

		transform.position = new Vector3(Random.Range(minX, maxX)+transform.position.x, Random.Range(minY, maxY)+transform.position.y, Random.Range(minZ, maxZ));
		
	}
}
