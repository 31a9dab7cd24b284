/*
 * Shows a scene object as an image on the mini-map UI. Awake creates a child UI object under the
 * pinned-markers viewport or the mini-map viewport, depending on Pinned, and gives it an Image
 * built from the serialized sprite and tint. Each Update maps the object's world position to a map
 * point, clamps that point to the pinned boundary when pinned, and optionally fades the image by
 * distance from the viewport target. OnDestroy removes the created UI object. Both viewports'
 * Current instances must exist before Awake runs.
 */
using UnityEngine;
using UnityEngine.UI;

public sealed class MiniMapMarker : MonoBehaviour {
	Image _markerImage;
	RectTransform _markerTransform;
	bool _isPinnedNow;

	[SerializeField] Sprite _markerSprite;
	public Sprite MarkerSprite {
		get { return _markerSprite; }
		set {
			_markerSprite = value;
			if(_markerImage != null) {
				_markerImage.sprite = value;
				// Resizes the marker rect to the sprite's own pixel size.
				_markerImage.SetNativeSize();
			}
		}
	}

	[SerializeField] Color _markerTint = Color.white;
	public Color MarkerTint {
		get { return _markerTint; }
		set {
			_markerTint = value;
			if(_markerImage != null) {
				_markerImage.color = value;
				// Re-applies the fade so that a new tint does not cancel the distance-based alpha.
				if(FadeAtDistance) SetAlphaForFadeDistance();
			}
		}
	}

	[SerializeField] bool _pinned = true;
	public bool Pinned {
		get { return _pinned; }
		set {
			// Skips reparenting when the value is unchanged.
			if(value == _pinned) return;
			_pinned = value;
			CorrectMarkerParent();
		}
	}

	[SerializeField]
	[Tooltip("Generally, this should be the same as 'Pinned'.")]
	bool _fadeAtDistance = true;
	public bool FadeAtDistance {
		get { return _fadeAtDistance; }
		set { _fadeAtDistance = value; }
	}

	[SerializeField] float _fadeDistanceInWorldUnits = 100;
	public float FadeDistanceInWorldUnits {
		get { return _fadeDistanceInWorldUnits; }
		set { _fadeDistanceInWorldUnits = value; }
	}

	[SerializeField] float _fadeRange = 10;
	public float FadeRange {
		get { return _fadeRange; }
		set { _fadeRange = value; }
	}

	void Awake() {
		var go = Pinned ?
			UIMiniMapPinnedMarkersViewport.Current.CreateChildUiObject(name) :
			UIMiniMapViewport.Current.CreateChildUiObject(name);
		_isPinnedNow = Pinned;
		_markerImage = go.AddComponent<Image>();
		_markerImage.sprite = MarkerSprite;
		_markerImage.color = MarkerTint;
		_markerImage.SetNativeSize();
		_markerTransform = go.GetComponent<RectTransform>();
		// Centre anchors make anchoredPosition relative to the viewport centre, which is the
		// origin that ConstrainMapPoint clamps around.
		_markerTransform.anchorMin = new Vector2(0.5f, 0.5f);
		_markerTransform.anchorMax = new Vector2(0.5f, 0.5f);
	}

	void OnDestroy() {
		if(_markerImage != null) {
			Destroy(_markerImage.gameObject);
			_markerImage = null;
		}
	}

	void Update() {
		var miniMap = UIMiniMapViewport.Current;
		var point = miniMap.PointFromWorldToMap(transform.position);
		if(Pinned) {
			// Keeps the marker inside the pinned viewport's circle or box instead of letting it
			// leave the view.
			point = UIMiniMapPinnedMarkersViewport.Current.ConstrainMapPoint(point);
		}
		_markerTransform.anchoredPosition = point;

		if(FadeAtDistance) SetAlphaForFadeDistance();
	}

	void CorrectMarkerParent() {
		if(Pinned) {
			// Passing true keeps the marker's world position when it moves to the new parent.
			_markerTransform.SetParent(UIMiniMapPinnedMarkersViewport.Current.transform, true);
		}
		else {
			_markerTransform.SetParent(UIMiniMapViewport.Current.transform, true);
		}
		_isPinnedNow = Pinned;
	}

	void SetAlphaForFadeDistance() {
		var miniMap = UIMiniMapViewport.Current;
		if(miniMap == null) return;
		var target = miniMap.TargetTransform;
		if(target == null) return;
		// Vector2 conversion ignores z, so the distance is measured in the XY plane only.
		var currentDistance = Vector2.Distance(transform.position, target.position);
		if(currentDistance > FadeDistanceInWorldUnits) {
			// With a fade distance of 100 and a range of 10, a distance of 105 gives min(10,5)/10
			// = 0.5, so alpha is 0.5. A distance of 120 gives 1, so alpha is 0.
			float fade = Mathf.Min(FadeRange, currentDistance - FadeDistanceInWorldUnits) / FadeRange;
			var color = _markerImage.color;
			color.a = 1.0f - fade;
			_markerImage.color = color;
		}
		else {
			// Within the fade distance, the full tint is restored, including its own alpha.
			_markerImage.color = MarkerTint;
		}
	}

}
