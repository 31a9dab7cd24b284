using UnityEngine;
using Rotorz.Tile;
using System.Collections.Generic;
using System.Linq;

namespace Rotorz.FreeScripts {
	/// <summary>
	/// Detects changes in terrain and updates motor over time.
	/// </summary>
	public class TileTerrainMotorPresetDetector : MonoBehaviour {
		private SimpleMotor _motor;
		/// <summary>
		/// Maps a terrain index to its position in _entries.
		/// </summary>
		private Dictionary<int, int> _presetsByTerrainIndex = new Dictionary<int, int>();
		/// <summary>
		/// Starts at -1 so the first Update applies a preset, unless the terrain index is also -1.
		/// </summary>
		private int _lastTerrainIndex = -1;


		#region Fields

		[SerializeField]
		private Entry[] _entries;

		#endregion

		#region Types

		[System.Serializable]
		private struct Entry {
			public int TerrainIndex;
			public SimpleMotorPresetAsset PresetAsset;

			public Entry(int terrainIndex, SimpleMotorPresetAsset presetAsset) {
				TerrainIndex = terrainIndex;
				PresetAsset = presetAsset;
			}
		}

		#endregion

		private void Awake() {
			_motor = GetComponent<SimpleMotor>();

			// Create a dictionary for quick lookup of preset assets based on terrain index; where
			// entries share a terrain index, the first of them is used.
			_presetsByTerrainIndex = _entries
				.Select((entry, index) => new KeyValuePair<int, int>(index, entry.TerrainIndex))
				.GroupBy(entry => entry.Value)
				.ToDictionary(group => group.Key, group => group.First().Key);
		}

		private void Update() {
			int currentTerrainIndex = Pathfinder.GetTerrainIndex(transform.position);
			if (currentTerrainIndex != _lastTerrainIndex) {
				_lastTerrainIndex = currentTerrainIndex;

				int terrainPresetIndex = TerrainPresetIndexFromTerrainIndex(currentTerrainIndex);
				ApplyTerrainPresetToMotor(terrainPresetIndex);
			}
		}


		private void Reset() {
			// Automatically add initial entry.
			_entries = new Entry[] {
				new Entry(0, null) // Added manually to avoid validation error.
			};
		}

		private int TerrainPresetIndexFromTerrainIndex(int terrainIndex) {
			int value;
			// Unlisted terrain indices yield 0, so they use the first entry's preset.
			_presetsByTerrainIndex.TryGetValue(terrainIndex, out value);
			return value;
		}

		private void ApplyTerrainPresetToMotor(int terrainPresetIndex) {
			// The fallback index 0 needs at least one entry; Reset supplies one.
			SimpleMotorPresetAsset presetAsset = _entries[terrainPresetIndex].PresetAsset;
			// Fall back on default preset when no preset asset is specified.
			SimpleMotorPreset preset = presetAsset != null
				? presetAsset.Preset
				: SimpleMotorPreset.Default;

			// Setting MaxSpeed first also pulls TargetSpeed down to the new cap.
			_motor.MaxSpeed = preset.MaxSpeed;
			_motor.Acceleration = preset.Acceleration;
			_motor.Deceleration = preset.Deceleration;
			_motor.EnableAcceleration = preset.EnableAcceleration;
			_motor.EnableDeceleration = preset.EnableDeceleration;
		}
	}
}
