/*
 * Builds a one-pixel-per-tile mini map texture of a tile system's occupied area and exposes it as
 * a texture or a lazily made sprite. Build runs the steps in a fixed order: CalculateMetrics finds
 * the trimmed bounds and output size, PrepareMiniMapTexture allocates a power-of-two texture, and
 * PopulateMiniMapTexture paints each tile's pixel. Results can be read only after Build, and Build
 * runs once per instance.
 */
using System;
using UnityEngine;
using Rotorz.Tile;


/// <summary>
/// Builds mini map for a tile system.
/// </summary>
public sealed class MiniMapBuilder {

	private readonly TileSystem _system;
	private bool _hasBuilt;

	private Texture2D _outputTexture;
	private Sprite _outputSprite;

	private MiniMapParameters _parameters;


	#region Initialization

	public MiniMapBuilder(TileSystem system) {
		// ReferenceEquals catches a true null, while the overloaded Unity equality below also
		// catches a destroyed component.
		if (object.ReferenceEquals(system, null)) {
			throw new ArgumentNullException("system");
		}
		if (system == null) {
			throw new ArgumentException("Object has been destroyed.", "system");
		}

		_system = system;
	}

	private void CalculateMetrics() {
		TileSystemUtility.FindTileBounds(_system, out _minTileIndex, out _maxTileIndex);

		// Makes the max index exclusive, so rows 2..5 give max 6 and a count of 4.
		_maxTileIndex.row += 1;
		_maxTileIndex.column += 1;

		_minWorldPosition = (Vector2)_system.WorldPositionFromTileIndex(_minTileIndex, false);
		_maxWorldPosition = (Vector2)_system.WorldPositionFromTileIndex(_maxTileIndex, false);

		TrimmedRowCount = MaxTileIndex.row - MinTileIndex.row;
		TrimmedColumnCount = MaxTileIndex.column - MinTileIndex.column;
		// Border is added on both sides, so 4 rows with a 1-pixel border give height 6.
		OutputHeight = TrimmedRowCount + _parameters.BorderSizeInPixels * 2;
		OutputWidth = TrimmedColumnCount + _parameters.BorderSizeInPixels * 2;
	}

	private TileIndex _minTileIndex;
	private TileIndex MinTileIndex {
		get { return _minTileIndex; }
		set { _minTileIndex = value; }
	}

	private TileIndex _maxTileIndex;
	private TileIndex MaxTileIndex {
		get { return _maxTileIndex; }
		set { _maxTileIndex = value; }
	}

	private Vector2 _minWorldPosition;
	public Vector2 MinWorldPosition {
		get { return _minWorldPosition; }
		set { _minWorldPosition = value; }
	}

	private Vector2 _maxWorldPosition;
	public Vector2 MaxWorldPosition {
		get { return _maxWorldPosition; }
		set { _maxWorldPosition = value; }
	}

	private int TrimmedRowCount;
	private int TrimmedColumnCount;
	private int OutputHeight;
	private int OutputWidth;


	private void PrepareMiniMapTexture() {
		// The texture may be larger than the output size; the sprite rect later crops to
		// OutputWidth by OutputHeight.
		int height = MiniMapUtility.CeilPowerOfTwo(OutputHeight);
		int width = MiniMapUtility.CeilPowerOfTwo(OutputWidth);

		_outputTexture = new Texture2D(width, height, TextureFormat.ARGB32, false, false);
		_outputTexture.filterMode = FilterMode.Point;
		_outputTexture.wrapMode = TextureWrapMode.Clamp;
	}

	private void PopulateMiniMapTexture() {
		Color32[] colorBuffer = _outputTexture.GetPixels32();
		// Fills border, padding and empty tiles alike before any tile pixels are written.
		for (int i = 0; i < colorBuffer.Length; i++) {
			colorBuffer[i] = _parameters.EmptyTileColor;
		}

		int rowCount = TrimmedRowCount;
		int colCount = TrimmedColumnCount;
		int texWidth = _outputTexture.width;
		int border = _parameters.BorderSizeInPixels;

		for (int row = 0; row < rowCount; row++) {
			for (int col = 0; col < colCount; col++) {
				// Rows are flipped because texture row 0 is the bottom, so with 4 rows and border
				// 1, tile row 0 lands on texture row 4; texWidth is the stride because the texture
				// may be padded.
				int slot = ((rowCount - 1 - row + border) * texWidth) + col + border;

				TileData tile = _system.GetTileOrNull(row + MinTileIndex.row, col + MinTileIndex.column);
				if (tile == null) continue;

				// Flags 16 and 9 override the solid flag in each direction.
				if ((tile.SolidFlag && !tile.GetUserFlag(16)) || tile.GetUserFlag(9)) {
					colorBuffer[slot] = _parameters.SolidTileColor;
				} else {
					int terrainIndex = GetTerrainIndexFromTile(tile);
					colorBuffer[slot] = _parameters.TerrainTileColors[terrainIndex];
				}
			}
		}

		_outputTexture.SetPixels32(colorBuffer);
		_outputTexture.Apply();
	}

	private int GetTerrainIndexFromTile(TileData tile) {
		int index = 0;

		// Yields the position of the highest set bit in the low 8 user flags, so flags 0b100 give
		// 3 and no flags give 0.
		int userFlags = tile.UserFlags & 0xFF;
		while (userFlags != 0) {
			userFlags >>= 1;
			index++;
		}

		// Indexes past the colour table fall back to its last entry.
		return Mathf.Min(_parameters.TerrainTileColors.Length - 1, index);
	}

	#endregion


	private void CheckHasBuilt() {
		if (!_hasBuilt) {
			throw new InvalidOperationException("Mini map has not been built yet.");
		}
	}

	#region Configuration

	public void SetParameters(MiniMapParameters parameters) {
		_parameters = parameters;
	}

	#endregion


	// Builds mini map texture based on specified parameters.
	public void Build() {
		if (_hasBuilt) {
			throw new InvalidOperationException("Mini map has already been built.");
		}
		if (_parameters == null) {
			// Default parameters are used when SetParameters was never called.
			_parameters = new MiniMapParameters();
		}

		CalculateMetrics();
		PrepareMiniMapTexture();
		PopulateMiniMapTexture();

		_hasBuilt = true;
	}

	public Texture2D OutputTexture {
		get {
			CheckHasBuilt();
			return _outputTexture;
		}
	}

	public Sprite OutputSprite {
		get {
			CheckHasBuilt();
			if (_outputSprite == null) {
				if (_outputTexture == null) {
					throw new InvalidOperationException("Texture has been destroyed.");
				}

				// Create new sprite for texture.
				Rect outputSpriteRect = new Rect(0, 0, (float)OutputWidth, (float)OutputHeight);
				// The pivot is the bottom-left corner, and the sprite is cached for later reads.
				_outputSprite = Sprite.Create(OutputTexture, outputSpriteRect, Vector2.zero, _parameters.PixelsPerUnit);
			}
			return _outputSprite;
		}
	}
}
