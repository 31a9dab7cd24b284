using UnityEngine;

namespace Rotorz.FreeScripts {
	/// <summary>
	/// Asset that contains a preset.
	/// </summary>
	public class SimpleMotorPresetAsset : ScriptableObject {
		#region Fields

		/// <summary>
		/// Settings.
		/// </summary>
		[SerializeField]
		private SimpleMotorPreset _preset;
		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets settings.
		/// </summary>
		public SimpleMotorPreset Preset {
			// Returns a copy, so changing fields on the result leaves the asset unchanged.
			get { return _preset; }
			set { _preset = value; }
		}
		#endregion

		/// <summary>
		/// The editor's Reset gives new assets the default values instead of zeros.
		/// </summary>
		private void Reset() {
			_preset = SimpleMotorPreset.Default;
		}
	}
}
