/*
 * On Awake, places this object at a random local spot in the parent's XY plane with z at 0. The
 * distance runs from 0 up to a radius drawn between minRadius and maxRadius.
 */
using UnityEngine;

public class MoveMeToRandomRadiusOfParent : MonoBehaviour {

	public float minRadius = 1.0f;
	public float maxRadius = 10.0f;

	void Awake () {

		float tempRadius = Random.Range(minRadius, maxRadius);

		transform.localPosition = Random.insideUnitCircle * tempRadius;

	}

	// Update is called once per frame
	void Update () {

	}
}
