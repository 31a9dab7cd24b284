using UnityEngine;
using Rotorz.Tile;

/// <summary>
/// Provides a convenient interface for building and visualizing the
/// contents of a tile system as a mini-map.
/// </summary>
public sealed class MiniMappedTileSystem : MonoBehaviour {

	[SerializeField] bool _updateOnStart = true;
	public bool UpdateOnStart {
		get { return _updateOnStart; }
		set { _updateOnStart = value; }
	}

	void Start() {
		if(UpdateOnStart) UpdateMiniMap();
	}

	/// <summary>
	/// Rebuilds the map sprite from this object's TileSystem and hands it to the viewport; without
	/// a viewport it warns and does nothing.
	/// </summary>
	public void UpdateMiniMap() {
		var miniMap = UIMiniMapViewport.Current;
		if(miniMap == null) {
			Debug.LogWarning("Cannot update mini map because the UI doesn't have the mini map viewport.");
			return;
		}

		var tileSystem = GetComponent<TileSystem>();
		var builder = new MiniMapBuilder(tileSystem);
		builder.SetParameters(miniMap.MiniMapParameters);
		builder.Build();
		miniMap.SetMiniMap(builder.OutputSprite, builder.MinWorldPosition, builder.MaxWorldPosition, true);
	}

}
