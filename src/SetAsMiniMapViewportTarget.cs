using UnityEngine;

/// <summary>
/// Specifies the starting target transform of the mini-map viewport.
/// </summary>
public sealed class SetAsMiniMapViewportTarget : MonoBehaviour {

	/// <summary>
	/// Polls each frame until a viewport exists, then assigns once and disables itself.
	/// </summary>
	void Update() {
		var miniMap = UIMiniMapViewport.Current;
		if(miniMap != null) {
			miniMap.TargetTransform = transform;
			enabled = false;
		}
	}

}
