/*
 * Shows a runtime GUI panel for tuning the SimpleMotor on the same object. Start copies the
 * motor's max speed and acceleration and deceleration settings into fields. Each OnGUI pass lets
 * the user edit those fields and then writes them all back to the motor. Target speed is only sent
 * when a button is pressed. Update returns the object to the origin once its z passes 70.
 */
using UnityEngine;

namespace Rotorz.FreeScripts {
	/// <summary>
	/// Motion tester can be used to perform tests on a <see cref="SimpleMotor"/>.
	/// </summary>
	public sealed class MotionTester : MonoBehaviour {
		private SimpleMotor _motor;

		private float _speed = 10f;
		private float _maxSpeed;
		private float _maxRandomSpeed = 10f;
		private float _minRandomSpeed;

		private bool _enableAcceleration;
		private float _acceleration;
		private bool _enableDeceleration;
		private float _deceleration;


		#region Methods

		private void Start() {
			_motor = GetComponent<SimpleMotor>();

			_maxSpeed = _motor.MaxSpeed;
			_enableAcceleration = _motor.EnableAcceleration;
			_acceleration = _motor.Acceleration;
			_enableDeceleration = _motor.EnableDeceleration;
			_deceleration = _motor.Deceleration;
		}

		private void Update() {
			if (transform.position.z > 70f) ResetPosition();
		}

		private void OnGUI() {
			GUILayout.BeginArea(new Rect(10, 10, 200, Screen.height-10));

			// Presets
			GUILayout.Label("Max Speed:");
			// float.TryParse writes 0 to the field when the text does not parse, so clearing a box
			// sets that value to 0, and it is applied at once.
			float.TryParse(GUILayout.TextField(_maxSpeed.ToString()), out _maxSpeed);
			GUILayout.Space(10);

			// Acceleration / deceleration
			_enableAcceleration = GUILayout.Toggle(_enableAcceleration, "Enable Acceleration");
			float.TryParse(GUILayout.TextField(_acceleration.ToString()), out _acceleration);
			_enableDeceleration = GUILayout.Toggle(_enableDeceleration, "Enable Deceleration");
			float.TryParse(GUILayout.TextField(_deceleration.ToString()), out _deceleration);
			GUILayout.Space(10);

			// Extra speed settings for passing to the simple motor
			GUILayout.Label("Speed:");
			float.TryParse(GUILayout.TextField(_speed.ToString()), out _speed);
			// The motor's TargetSpeed setter caps the value at its MaxSpeed.
			if (GUILayout.Button("Apply Speed")) _motor.TargetSpeed = _speed;
			GUILayout.Space(10f);

			GUILayout.Label("Min Random Speed:");
			float.TryParse(GUILayout.TextField(_minRandomSpeed.ToString()), out _minRandomSpeed);
			GUILayout.Label("Max Random Speed:");
			float.TryParse(GUILayout.TextField(_maxRandomSpeed.ToString()), out _maxRandomSpeed);
			// The random pick is capped at MaxSpeed by the same setter.
			if (GUILayout.Button("Apply Random Speed")) _motor.TargetSpeed = Random.Range(_minRandomSpeed, _maxRandomSpeed);
			GUILayout.Space(10f);

			// Utility buttons
			if (GUILayout.Button("Reset Position")) ResetPosition();
			if (GUILayout.Button("Stop")) _motor.TargetSpeed = 0f;
			// Zeroing TargetSpeed as well keeps FixedUpdate from accelerating back up.
			if (GUILayout.Button("Stop Immediately")) { _motor.Speed = 0f; _motor.TargetSpeed = 0f; }

			GUILayout.EndArea();

			// OnGUI runs several times per frame, so these fields keep overriding any other script
			// that changes the same motor settings.
			ApplyValuesToMotor();
		}

		private void ApplyValuesToMotor() {
			// Apply presets
			_motor.MaxSpeed = _maxSpeed;

			// Apply acceleration / deceleration values
			_motor.EnableAcceleration = _enableAcceleration;
			_motor.Acceleration = _acceleration;
			_motor.EnableDeceleration = _enableDeceleration;
			_motor.Deceleration = _deceleration;
		}


		private void ResetPosition() {
			transform.position = Vector3.zero;
		}

		#endregion
	}
}
