/*
 * Serializable settings for building a mini-map from a tile system: colours for empty, solid and
 * terrain tiles, a pixel scale and a border width.
 */
using System;
using UnityEngine;

/// <summary>
/// Describes parameters that are used to build a mini-map from a tile system.
/// </summary>
[Serializable]
public sealed class MiniMapParameters {
	[SerializeField] Color _emptyTileColor = Color.black;
	public Color EmptyTileColor {
		get { return _emptyTileColor; }
		set { _emptyTileColor = value; }
	}

	[SerializeField] Color _solidTileColor = Color.white;
	public Color SolidTileColor {
		get { return _solidTileColor; }
		set { _solidTileColor = value; }
	}

	[SerializeField] Color[] _terrainTileColors = new Color[] { Color.grey };
	public Color[] TerrainTileColors {
		get { return _terrainTileColors; }
		// A null assignment is replaced with a single grey entry.
		set { _terrainTileColors = value ?? new Color[] { Color.grey }; }
	}

	/// <summary>
	/// The fog of war scales its image by 100 divided by this value, so 20 gives a scale of 5.
	/// </summary>
	[SerializeField] float _pixelsPerUnit = 20;
	public float PixelsPerUnit {
		get { return _pixelsPerUnit; }
		set { _pixelsPerUnit = value; }
	}

	[SerializeField] int _borderSizeInPixels = 10;
	public int BorderSizeInPixels {
		get { return _borderSizeInPixels; }
		set { _borderSizeInPixels = value; }
	}

}
