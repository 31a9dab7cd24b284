using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Provides an implementation of fog of war for the mini-map.
/// </summary>
[RequireComponent(typeof(RectTransform))]
public sealed class UIMiniMapFogOfWar : MonoBehaviour {
	bool _hasInitialized;

	Canvas _canvas;
	RectTransform _transform;
	RawImage _image;
	Material _fowMaterial;

	Camera _fowCamera;
	RenderTexture _renderTexture;

	Material _revealerMaterial;
	GameObject _revealerModel;

	/// <summary>
	/// Half the power-of-two padding, in map units.
	/// </summary>
	Vector2 _correction;

	[SerializeField] Texture2D _revealerTexture;
	public Texture2D RevealerTexture {
		get { return _revealerTexture; }
		set { _revealerTexture = value; }
	}

	[SerializeField] string _fowLayerName = "MiniMapFow";
	public string FowLayerName {
		get { return _fowLayerName; }
		set {
			_fowLayerName = value;

			// Update culling mask of FoW camera.
			if(_fowCamera != null) _fowCamera.cullingMask = LayerMask.GetMask(new string[] { FowLayerName });
			// Update layer of revealer graphic.
			if(_revealerModel != null) _revealerModel.layer = LayerMask.NameToLayer(FowLayerName);
		}
	}

	[SerializeField] Color _fowColor = Color.black;
	public Color FowColor {
		get { return _fowColor; }
		set {
			if(_fowColor == value) return;
			_fowColor = value;
			if(_fowMaterial != null) _fowMaterial.color = value;
		}
	}

	[SerializeField] Color _revealerKeyColor = Color.green;
	public Color RevealerKeyColor {
		get { return _revealerKeyColor; }
		set { _revealerKeyColor = value; }
	}

	[SerializeField] float _revealerScale = 20;
	public float RevealerScale {
		get { return _revealerScale; }
		set {
			if(value == _revealerScale) return;
			_revealerScale = value;
			if(_revealerModel != null) _revealerModel.transform.localScale = Vector3.one * value;
		}
	}

	void OnEnable() {
		_transform = GetComponent<RectTransform>();
		_canvas = GetComponentInParent<Canvas>();
	}

	void Start() {
		// Delayed setup because time is needed for dependancies to initialize.
		Invoke("LateInit", 0);
	}

	void LateInit() {
		var miniMap = UIMiniMapViewport.Current;

		SetupFowScene();

		// Beware, blatant use of magic numbers!
		_image = gameObject.AddComponent<RawImage>();
		_transform.anchorMin = new Vector2(0.5f, 0.5f);
		_transform.anchorMax = new Vector2(0.5f, 0.5f);
		var scale = 100 / miniMap.MiniMapParameters.PixelsPerUnit;
		_transform.localScale = Vector3.one * scale;

		// Create fog of war material.
		_fowMaterial = new Material(Shader.Find("Custom/Unlit-MiniMap"));
		_fowMaterial.color = _fowColor;
		_image.material = _fowMaterial;

		ResetShroud();

		_hasInitialized = true;
	}

	void OnDestroy() {
		if(_fowMaterial != null) {
			Destroy(_fowMaterial);
			_fowMaterial = null;
		}
		if(_fowCamera != null) {
			Destroy(_fowCamera.gameObject);
			_fowCamera = null;
		}
		if(_renderTexture != null) {
			Destroy(_renderTexture);
			_renderTexture = null;
		}
		if(_revealerMaterial != null) {
			Destroy(_revealerMaterial);
			_revealerMaterial = null;
		}
		if(_revealerModel != null) {
			Destroy(_revealerModel);
			_revealerModel = null;
		}
	}

	/// <summary>
	/// Nothing runs until LateInit has built the camera, image and texture.
	/// </summary>
	void LateUpdate() {
		if(!_hasInitialized) return;

		var miniMap = UIMiniMapViewport.Current;
		if(miniMap == null) return;

		// Keep mini-map aligned up and at very top.
		var tl = miniMap.MiniMapOffset;
		// Anchored at the map's top-left corner, which the pivot from ResetShroud matches.
		var pos = new Vector2(tl.x, miniMap.MapSize.y + tl.y);
		_transform.anchoredPosition = RectTransformUtility.PixelAdjustPoint(pos, _transform.parent, _canvas);

		// Keep revealer at target transform.
		PositionRevealerAtViewportTarget();
	}

	void SetupFowScene() {
		// Create game object and camera to render fog of war and revealer.
		var fowGo = new GameObject("Mini Map: FoW Camera");
		// Hidden from the hierarchy, but OnDestroy still destroys it along with the revealer
		// parented to it.
		fowGo.hideFlags = HideFlags.HideInHierarchy;
		{
			_fowCamera = fowGo.AddComponent<Camera>();
			_fowCamera.orthographic = true;
			_fowCamera.cullingMask = LayerMask.GetMask(new string[] { FowLayerName });
			_fowCamera.useOcclusionCulling = false;
			UpdateFowCameraForMiniMap();
		}

		// Create revealer material.
		_revealerMaterial = new Material(Shader.Find("Custom/Unlit-Texture-Tinted"));
		_revealerMaterial.mainTexture = RevealerTexture;
		_revealerMaterial.color = RevealerKeyColor;

		// Create revealer.
		_revealerModel = GameObject.CreatePrimitive(PrimitiveType.Quad);
		_revealerModel.layer = LayerMask.NameToLayer(FowLayerName);
		_revealerModel.transform.parent = fowGo.transform;
		_revealerModel.transform.localScale = Vector3.one * RevealerScale;
		var revealerRenderer = _revealerModel.GetComponent<MeshRenderer>();
		revealerRenderer.sharedMaterial = _revealerMaterial;

		PositionRevealerAtViewportTarget();

	}

	void PositionRevealerAtViewportTarget() {
		var miniMap = UIMiniMapViewport.Current;
		if(miniMap != null && miniMap.TargetTransform != null) {
			var pos = miniMap.TargetTransform.position;
			// Kept at z 10, in front of the camera placed at z -2.
			pos.z = 10;
			_revealerModel.transform.position = pos;
			_revealerModel.SetActive(true);
		}
		else {
			// With no target the revealer is hidden, so the fog stays as drawn.
			_revealerModel.SetActive(false);
		}
	}

	/// <summary>
	/// Updates position and orthographic size of the fog of war (FoW) camera
	/// because it does not follow the target transform.
	/// </summary>
	public void UpdateFowCameraForMiniMap() {
		var miniMap = UIMiniMapViewport.Current;
		if(miniMap == null) return;

		// Note: Ortho size is relative to height of camera.
		var mapLowerLeft = miniMap.PointFromMapToWorld(Vector2.zero);
		var mapUpperRight = miniMap.PointFromMapToWorld(miniMap.MapSize);
		var pos = (mapLowerLeft + mapUpperRight) * 0.5f;

		// Correction is added to ensure that power-of-two aligned mini-map
		// texture is not stretched.
		_correction = MiniMapUtility.CeilPowerOfTwo(miniMap.PixelSizeWithBorder) - miniMap.PixelSizeWithBorder;
		_correction = miniMap.MeasurementFromPixelsToMap(_correction) * 0.5f;

		// The texture is padded up to a power of two, so the camera must frame that padded height
		// or the fog would stretch across the map.
		var intendedSize = MiniMapUtility.CeilPowerOfTwo(miniMap.PixelSizeWithBorder);
		var realSize = miniMap.MeasurementFromPixelsToWorld(intendedSize);
		// Orthographic size is half the view height.
		_fowCamera.orthographicSize = Mathf.Abs(realSize.y) / 2;

		_fowCamera.transform.position = new Vector3(pos.x, pos.y, -2);
	}

	/// <summary>
	/// Resets shroud for fog of war (FoW) to black.
	/// </summary>
	public void ResetShroud() {
		var miniMap = UIMiniMapViewport.Current;

		// Power-of-two per axis; a 300 by 200 map gives a 512 by 256 texture.
		int rtWidth = MiniMapUtility.CeilPowerOfTwo(miniMap.PixelSizeWithBorder.x);
		int rtHeight = MiniMapUtility.CeilPowerOfTwo(miniMap.PixelSizeWithBorder.y);

		// Reinstate render texture if size has changed.
		if(_renderTexture != null) {
			if(_renderTexture.width != rtWidth || _renderTexture.height != rtHeight) {
				Destroy(_renderTexture);
				_renderTexture = null;
			}
		}

		// Create render texture with new size.
		if(_renderTexture == null) {
			// The camera is refit before any new texture so the first render matches the new size.
			UpdateFowCameraForMiniMap();
			// Point filtering keeps the fog cells sharp when scaled up.
			_renderTexture = new RenderTexture(rtWidth, rtHeight, 24, RenderTextureFormat.ARGB32);
			_renderTexture.filterMode = FilterMode.Point;
			_fowCamera.targetTexture = _renderTexture;
			_image.texture = _renderTexture;
			_image.SetNativeSize();

			// The padding splits evenly on both sides, so the pivot marks the real map's top-left:
			// 300 in 512 gives x = 0.207.
			_transform.pivot = new Vector2(
				((float)_renderTexture.width - miniMap.PixelSize.x) * 0.5f / (float)_renderTexture.width,
				1.0f - ((float)_renderTexture.height - miniMap.PixelSize.y) * 0.5f / (float)_renderTexture.height
			);
		}

		// Render shroud.
		DrawSolidColor(Color.black);
	}

	public void RevealEverything() {
		DrawSolidColor(RevealerKeyColor);
	}

	/// <summary>
	/// Clears once to the colour, then turns clearing off so later frames keep painting over it.
	/// </summary>
	void DrawSolidColor(Color color) {
		_fowCamera.clearFlags = CameraClearFlags.SolidColor;
		_fowCamera.backgroundColor = color;
		_fowCamera.Render();
		_fowCamera.clearFlags = CameraClearFlags.Nothing;
	}

}
