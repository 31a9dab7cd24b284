/*
 * Turns this object into a trigger zone for SimpleMotor objects: on entry it switches acceleration
 * and deceleration on with this zone's rates, and on exit it switches both off but leaves the
 * rates as set. Colliders without a SimpleMotor are ignored.
 */
using UnityEngine;
using Rotorz.FreeScripts;

public class SimpleMotorModifier : MonoBehaviour {

	[SerializeField] private float _acceleration = 10;
	[SerializeField] private float _deceleration = 10;

	private void Start () {
	}

	private void Update () {
	}

	private void OnTriggerEnter (Collider colliderInfo) {
		SimpleMotor motor = colliderInfo.gameObject.GetComponent<SimpleMotor>();
		if (motor != null) {
			motor.EnableAcceleration = true;
			motor.EnableDeceleration = true;
			motor.Acceleration = _acceleration;
			motor.Deceleration = _deceleration;
		}
	}

	private void OnTriggerExit (Collider colliderInfo) {
		SimpleMotor motor = colliderInfo.gameObject.GetComponent<SimpleMotor>();
		if (motor != null) {
			motor.EnableAcceleration = false;
			motor.EnableDeceleration = false;
		}
	}
}
