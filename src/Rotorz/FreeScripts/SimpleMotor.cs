using UnityEngine;

namespace Rotorz.FreeScripts {
	/// <summary>
	/// Basic motor for rigidbody-based movement control. Can be used in either
	/// three dimensional or two dimensional applications.
	/// </summary>
	public sealed class SimpleMotor : MonoBehaviour {
		#region Constants

		/// <summary>
		/// Speeds at or below this count as stopped for IsMoving.
		/// </summary>
		private const float TINY_MOVEMENT_DETECTION_THRESHOLD = 0.001f;
		/// <summary>
		/// Used as the rate when acceleration or deceleration is disabled, so the change completes
		/// within one physics step. For example, 1e8 * 0.02 s exceeds any speed.
		/// </summary>
		private const float LARGE_VALUE = 100000000.0f;
		#endregion

		#region Fields

		[SerializeField]
		private SimpleMotorPreset _values = SimpleMotorPreset.Default;

		private bool _is3D;
		private Rigidbody _rigidbody;
		private Rigidbody2D _rigidbody2D;

		private Vector3 _targetDirection;
		private float _targetSpeed;

		#endregion

		#region Methods

		/// <summary>
		/// Keeps the direction and limits the magnitude to 0..maxSpeed. A zero vector stays zero,
		/// since its normalized form is zero.
		/// </summary>
		private static Vector3 ClampVelocityToMaximumSpeed(Vector3 velocity, float maxSpeed) {
			Vector3 direction = velocity.normalized;
			float speed = Mathf.Clamp(velocity.magnitude, 0f, maxSpeed);
			return direction * speed;
		}


		private void Awake() {
			_rigidbody = GetComponent<Rigidbody>();
			_rigidbody2D = GetComponent<Rigidbody2D>();
			// A Rigidbody takes priority over a Rigidbody2D when both are present.
			_is3D = _rigidbody != null;
		}

		private void Start() {
			TargetDirection = transform.forward;
		}

		private void FixedUpdate() {
			Vector3 velocity;

			float acceleration = EnableAcceleration ? Acceleration : LARGE_VALUE;
			float deceleration = EnableDeceleration ? Deceleration : LARGE_VALUE;

			if (IsDecelerating) {
				// Speed drops by deceleration * dt but never below TargetSpeed. For example, speed
				// 10, deceleration 10 and dt 0.02 give 9.8.
				float speed = Mathf.Max(TargetSpeed, Speed - deceleration * Time.deltaTime);
				velocity = Direction * speed;
				if (velocity == Vector3.zero) {
					velocity = Vector3.zero;
				}
			}
			else {
				// Pushes the current velocity toward TargetDirection, then caps its magnitude at
				// TargetSpeed.
				velocity = Velocity + TargetDirection * acceleration * Time.deltaTime;
				velocity = ClampVelocityToMaximumSpeed(velocity, TargetSpeed);
			}

			// The Velocity setter also caps the magnitude at MaxSpeed.
			Velocity = velocity;
		}

		#endregion


		#region Properties

		/// <summary>
		/// Gets or sets desired velocity; the velocity that the rigidbody should try to
		/// achieve. This is the combined product of <see cref="TargetDirection"/> and
		/// <see cref="TargetSpeed"/>.
		/// </summary>
		public Vector3 TargetVelocity {
			get { return TargetDirection * TargetSpeed; }
			set {
				// A zero vector gives a zero direction and zero speed.
				TargetDirection = value.normalized;
				TargetSpeed = value.magnitude;
			}
		}


		/// <summary>
		/// Gets or sets desired movement direction.
		/// </summary>
		public Vector3 TargetDirection {
			get { return _targetDirection; }
			set { _targetDirection = value; }
		}

		/// <summary>
		/// Gets or sets desired movement speed. Speed is automatically limited to
		/// <see cref="MaxSpeed"/>.
		/// </summary>
		public float TargetSpeed {
			get { return _targetSpeed; }
			// Capped only at the moment of setting; the MaxSpeed setter pulls it down when the cap
			// shrinks later.
			set { _targetSpeed = Mathf.Min(value, MaxSpeed); }
		}

		/// <summary>
		/// Gets or sets maximum movement speed.
		/// </summary>
		public float MaxSpeed {
			get { return _values.MaxSpeed; }
			set {
				_values.MaxSpeed = value;
				// Keeps TargetSpeed within the new maximum.
				TargetSpeed = Mathf.Min(TargetSpeed, value);
			}
		}

		/// <summary>
		/// Gets or sets acceleration rate that is in effect when the motor
		/// is accelerating. Units are meters per second per second (m/s/s).
		/// </summary>
		public float Acceleration {
			get { return _values.Acceleration; }
			set { _values.Acceleration = value; }
		}

		/// <summary>
		/// Gets or sets deceleration rate that is in effect when the motor
		/// is decelerating. Units are meters per second per second (m/s/s).
		/// </summary>
		public float Deceleration {
			get { return _values.Deceleration; }
			set { _values.Deceleration = value; }
		}

		/// <summary>
		/// Acceleration is enabled when motor is moving at a speed lower than
		/// the <see cref="TargetSpeed"/>. This can be used to disable acceleration.
		/// </summary>
		public bool EnableAcceleration {
			get { return _values.EnableAcceleration; }
			set { _values.EnableAcceleration = value; }
		}

		/// <summary>
		/// Deceleration is enabled when motor is moving at a speed higher than
		/// the <see cref="TargetSpeed"/>. This can be used to disable deceleration.
		/// </summary>
		public bool EnableDeceleration {
			get { return _values.EnableDeceleration; }
			set { _values.EnableDeceleration = value; }
		}


		/// <summary>
		/// Gets a value indicating whether motor is in the process of accelerating.
		/// </summary>
		public bool IsAccelerating { get { return TargetSpeed > Speed; } }

		/// <summary>
		/// Gets a value indicating whether motor is in the process of decelerating.
		/// </summary>
		public bool IsDecelerating { get { return TargetSpeed < Speed; } }

		/// <summary>
		/// Gets a value indicating whether body is actively moving.
		/// </summary>
		public bool IsMoving { get { return Speed > TINY_MOVEMENT_DETECTION_THRESHOLD; } }


		/// <summary>
		/// Gets or sets velocity of referenced body.
		/// </summary>
		public Vector3 Velocity {
			// A 2D velocity is widened with z = 0.
			get { return _is3D
				? _rigidbody.velocity
				: (Vector3)_rigidbody2D.velocity;
			}
			set {
				value = ClampVelocityToMaximumSpeed(value, MaxSpeed);
				if (_is3D) {
					_rigidbody.velocity = value;
				}
				else {
					_rigidbody2D.velocity = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets actual movement speed.
		/// </summary>
		public float Speed {
			get { return Velocity.magnitude; }
			// The direction is kept. From rest, normalized is zero, so setting Speed on a stopped
			// body leaves it stopped.
			set { Velocity = Velocity.normalized * Mathf.Min(value, MaxSpeed); }
		}

		/// <summary>
		/// Gets or sets actual movement direction.
		/// </summary>
		public Vector3 Direction {
			get { return Velocity.normalized; }
			// The length of value scales the speed, so only a unit vector keeps the current speed.
			set { Velocity = value * Velocity.magnitude; }
		}

		#endregion
	}
}
