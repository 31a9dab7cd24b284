using UnityEngine;

namespace Rotorz.FreeScripts {
	/// <summary>
	/// Provides preset of parameters that can be applied to a <see cref="SimpleMotor"/>.
	/// </summary>
	[System.Serializable]
	public struct SimpleMotorPreset {
		/// <summary>
		/// Set by the static constructor. Reading it gives a copy, since this is a struct.
		/// </summary>
		public static readonly SimpleMotorPreset Default;


		#region Fields

		/// <summary>
		/// Maximum target speed that this preset will allow.
		/// </summary>
		public float MaxSpeed;
		/// <summary>
		/// Acceleration rate to apply to target motor.
		/// </summary>
		public float Acceleration;
		/// <summary>
		/// Deceleration rate to apply to target motor.
		/// </summary>
		public float Deceleration;

		/// <summary>
		/// Acceleration is enabled when body is moving at a velocity lower than
		/// the desired velocity.
		/// </summary>
		public bool EnableAcceleration;
		/// <summary>
		/// Deceleration is enabled when body is moving at a velocity higher than
		/// the desired velocity.
		/// </summary>
		public bool EnableDeceleration;

		#endregion

		static SimpleMotorPreset() {
			// Acceleration and deceleration are off by default, so speed changes within one
			// physics step. The rates of 10 apply only once those flags are enabled.
			Default = new SimpleMotorPreset() {
				MaxSpeed = 100.0f,
				Acceleration = 10.0f,
				Deceleration = 10.0f,
				EnableAcceleration = false,
				EnableDeceleration = false
			};
		}
	}
}
