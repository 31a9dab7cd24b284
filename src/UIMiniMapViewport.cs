using UnityEngine;
using UnityEngine.UI;
using Rotorz.PixelCameraKit;

/// <summary>
/// Keeps a scrolling map picture centred on a target and converts points between mini-map pixels,
/// map units and world units. SetMiniMap must be called before Update or any conversion runs, since
/// the conversion factors start at zero.
/// </summary>
[RequireComponent(typeof(RectTransform))]
public sealed class UIMiniMapViewport : MonoBehaviour
{
	private Canvas _canvas;
	private Image _backgroundImage;
	private Image _miniMapImage;
	private RectTransform _miniMapTransform;
	private Vector2 _miniMapOffset;
	private bool _ownsMiniMapResources;

	[SerializeField]
	private Sprite _backgroundSprite;
	
	[SerializeField]
	[Space(5f)]
	private MiniMapParameters _miniMapParameters;

	[Space(5f)]
	[SerializeField]
	private Transform _targetTransform;
	private Vector2 _minWorldPoint;
	private Vector2 _maxWorldPoint;
	private Vector2 _mapToWorldConversion;
	private Vector2 _worldToMapConversion;
	private float _mapPpu;
	private float _mapPpuInverse;
	[SerializeField]
	private Color _backgroundTint = Color.white;

	/// <summary>
	/// Gets the currently active instance.
	/// </summary>
	public static UIMiniMapViewport Current { get; private set; }

	/// <summary>
	/// Gets or sets the background sprite.
	/// Can be null.
	/// </summary>
	public Sprite BackgroundSprite
	{
		get { return _backgroundSprite; }
		set
		{
			_backgroundSprite = value;
			if (_backgroundImage != null)
			{
				_backgroundImage.sprite = value;
				_backgroundImage.gameObject.SetActive(value != null);
			}
		}
	}

	/// <summary>
	/// Gets or sets the background colour tint.
	/// </summary>
	public Color BackgroundTint
	{
		get { return _backgroundTint; }
		set
		{
			_backgroundTint = value;
			if (_backgroundImage != null) {
				_backgroundImage.color = value;
			}
		}
	}

	/// <summary>
	/// Gets or sets mini-map parameters.
	/// </summary>
	public MiniMapParameters MiniMapParameters
	{
		get { return _miniMapParameters; }
		set { _miniMapParameters = value; }
	}

	/// <summary>
	/// Gets or sets the transform that mini-map view is centered upon.
	/// </summary>
	public Transform TargetTransform
	{
		get { return _targetTransform; }
		set { _targetTransform = value; }
	}

	private void OnEnable()
	{
		// The most recently enabled viewport becomes Current.
		Current = this;
		_canvas = GetComponentInParent<Canvas>();
	}

	private void OnDisable()
	{
		// Clears Current only if it still points here, so disabling an older viewport does not
		// drop a newer one.
		if (Current == this)
			Current = null;
	}

	private void Awake()
	{
		SetupViewport();
	}

	private void OnDestroy()
	{
		CleanupResources();
	}

	private void Update()
	{
		if (TargetTransform == null)
			return;

		// The map is shifted by minus the target's map point, so the target ends up under the
		// parent's centre anchor.
		var p = PointFromWorldToMapInternal((Vector2)TargetTransform.position);
		_miniMapOffset.x = -p.x;
		_miniMapOffset.y =  -p.y;

		// Adding MapSize.y undoes the flip done in PointFromWorldToMapInternal, because the
		// image's pivot is at its top edge.
		var targetPoint = new Vector2(_miniMapOffset.x, MapSize.y + _miniMapOffset.y);
		// Snapping to whole canvas pixels keeps the scrolling picture from blurring between
		// pixels.
		_miniMapTransform.anchoredPosition = RectTransformUtility.PixelAdjustPoint(targetPoint, _miniMapTransform.parent, _canvas);
	}

	private void CalculateMetrics(Sprite sprite, Vector2 minWorldPoint, Vector2 maxWorldPoint)
	{
		// Each border is BorderSizeInPixels wide and sits on both sides of the picture, so it is
		// subtracted twice. For example, a 260 px texture with a 2 px border gives PixelSize 256.
		PixelSizeWithBorder = new Vector2(sprite.textureRect.width, sprite.textureRect.height);
		PixelSize = new Vector2(PixelSizeWithBorder.x - this.MiniMapParameters.BorderSizeInPixels * 2, PixelSizeWithBorder.y - this.MiniMapParameters.BorderSizeInPixels * 2);

		_minWorldPoint = minWorldPoint;
		_maxWorldPoint = maxWorldPoint;
		// Taking max minus min gives a positive size even when the two corners are passed in
		// either order.
		WorldSize = new Vector2(Mathf.Max(_minWorldPoint.x, _maxWorldPoint.x) - Mathf.Min(_minWorldPoint.x, _maxWorldPoint.x), Mathf.Max(_minWorldPoint.y, _maxWorldPoint.y) - Mathf.Min(_minWorldPoint.y, _maxWorldPoint.y));

		// One map unit is 1/100 of a sprite unit. For example, a sprite at 100 pixels per unit
		// gives 1 map unit per pixel, and one at 50 pixels per unit gives 2.
		_mapPpu = 100f / sprite.pixelsPerUnit;
		_mapPpuInverse = 1f / _mapPpu;

		_worldToMapConversion.x =  MeasurementFromPixelsToMap(PixelSize.x) / WorldSize.x;
		// The y factor is negative because world y grows upward while map y grows downward from
		// the top edge.
		_worldToMapConversion.y = -MeasurementFromPixelsToMap(PixelSize.y) / WorldSize.y;

		// If a world extent is zero, these reciprocals become zero or infinite.
		_mapToWorldConversion.x = 1 / _worldToMapConversion.x;
		_mapToWorldConversion.y = 1 / _worldToMapConversion.y;

		MapSize = MeasurementFromPixelsToMap(PixelSize);
	}

	/// <summary>
	/// Gets mini-map size in pixels including border.
	/// </summary>
	public Vector2 PixelSizeWithBorder { get; private set; }

	/// <summary>
	/// Gets mini-map size in pixels.
	/// </summary>
	public Vector2 PixelSize { get; private set; }

	/// <summary>
	/// Gets mini-map size in units of measurement.
	/// </summary>
	public Vector2 MapSize { get; private set; }

	/// <summary>
	/// Gets world size.
	/// </summary>
	public Vector2 WorldSize { get; private set; }

	/// <summary>
	/// Applying the offset turns a point relative to the unscrolled map into one relative to the
	/// current view; ApplyInverseTransformToMapPoint undoes it.
	/// </summary>
	private Vector2 ApplyTransformToMapPoint(Vector2 mapPoint)
	{
		mapPoint.x += _miniMapOffset.x;
		mapPoint.y += _miniMapOffset.y;
		return mapPoint;
	}

	private Vector2 ApplyInverseTransformToMapPoint(Vector2 mapPoint)
	{
		mapPoint.x -= _miniMapOffset.x;
		mapPoint.y -= _miniMapOffset.y;
		return mapPoint;
	}

	/// <summary>
	/// Calculates a point in the world from a point on the map.
	/// </summary>
	/// <param name="mapPoint">Point on the map.</param>
	/// <returns>World point.</returns>
	public Vector2 PointFromMapToWorld(Vector2 mapPoint)
	{
		mapPoint = ApplyInverseTransformToMapPoint(mapPoint);
		// This mirrors the flip in PointFromWorldToMapInternal. Combined with the negative y
		// factor, map top maps to the max world y.
		mapPoint.y = MapSize.y - mapPoint.y;

		Vector2 result;
		result.x = mapPoint.x * _mapToWorldConversion.x + _minWorldPoint.x;
		result.y = mapPoint.y * _mapToWorldConversion.y + _minWorldPoint.y;
		return result;
	}

	/// <summary>
	/// Calculates a point on the map from a pixel point in the mini-map.
	/// </summary>
	/// <param name="pixelPoint">Mini-map pixel point.</param>
	/// <returns>Point on the map.</returns>
	public Vector2 PointFromPixelsToMap(Vector2 pixelPoint)
	{
		Vector2 result;
		result.x = pixelPoint.x * _mapPpu;
		result.y = pixelPoint.y * _mapPpu;
		return ApplyTransformToMapPoint(result);
	}

	/// <summary>
	/// Calculates a pixel point in the mini-map from a point on the map.
	/// </summary>
	/// <param name="mapPoint">Point on the map.</param>
	/// <returns>Mini-map pixel point.</returns>
	public Vector2 PointFromMapToPixels(Vector2 mapPoint)
	{
		mapPoint = ApplyInverseTransformToMapPoint(mapPoint);
		Vector2 result;
		result.x = mapPoint.x * _mapPpuInverse;
		result.y = mapPoint.y * _mapPpuInverse;
		return result;
	}

	/// <summary>
	/// Calculates a point in the world from a pixel point in the mini-map.
	/// </summary>
	/// <param name="pixelPoint">Mini-map pixel point.</param>
	/// <returns>World point.</returns>
	public Vector2 PointFromPixelsToWorld(Vector2 pixelPoint)
	{
		return PointFromMapToWorld(PointFromPixelsToMap(pixelPoint));
	}

	private Vector2 PointFromWorldToMapInternal(Vector2 worldPoint)
	{
		Vector2 result;
		result.x = (worldPoint.x - _minWorldPoint.x) * _worldToMapConversion.x;
		result.y = (worldPoint.y - _minWorldPoint.y) * _worldToMapConversion.y;
		result.y = MapSize.y - result.y;
		return result;
	}

	/// <summary>
	/// Calculates a point on the map from a point in the world.
	/// </summary>
	/// <param name="worldPoint">World point in world unit of measurement.</param>
	/// <returns>Point on the map.</returns>
	public Vector2 PointFromWorldToMap(Vector2 worldPoint)
	{
		return ApplyTransformToMapPoint(PointFromWorldToMapInternal(worldPoint));
	}

	/// <summary>
	/// Calculates a pixel point in the mini-map from a point in the world.
	/// </summary>
	/// <param name="worldPoint">World point in world unit of measurement.</param>
	/// <returns>Mini-map pixel point.</returns>
	public Vector2 PointFromWorldToPixels(Vector2 worldPoint)
	{
		return PointFromMapToPixels(PointFromWorldToMap(worldPoint));
	}

	/// <summary>
	/// Converts a measurement in pixels to a map measurement.
	/// </summary>
	/// <param name="pixelMeasurement">Measurement in pixels.</param>
	/// <returns>Map measurement.</returns>
	public float MeasurementFromPixelsToMap(float pixelMeasurement)
	{
		return pixelMeasurement * _mapPpu;
	}

	/// <summary>
	/// Converts a map measurement to a measurement in pixels.
	/// </summary>
	/// <param name="mapMeasurement">Map measurement.</param>
	/// <returns>Measurement in pixels.</returns>
	public float MeasurementFromMapToPixels(float mapMeasurement)
	{
		return mapMeasurement * _mapPpuInverse;
	}

	/// <summary>
	/// Converts a measurement in pixels to a map measurement.
	/// </summary>
	/// <param name="pixelMeasurement">Measurement in pixels.</param>
	/// <returns>Map measurement.</returns>
	public Vector2 MeasurementFromPixelsToMap(Vector2 pixelMeasurement)
	{
		// Subtracting the converted origin cancels the scroll offset, leaving just a size.
		return PointFromPixelsToMap(pixelMeasurement) - PointFromPixelsToMap(Vector2.zero);
	}

	/// <summary>
	/// Converts a measurement in pixels to a world measurement.
	/// </summary>
	/// <param name="pixelMeasurement">Measurement in pixels.</param>
	/// <returns>World measurement.</returns>
	public Vector2 MeasurementFromPixelsToWorld(Vector2 pixelMeasurement)
	{
		// The difference of two converted points cancels both the offset and the min world point.
		return PointFromPixelsToWorld(pixelMeasurement) - PointFromPixelsToWorld(Vector2.zero);
	}

	/// <summary>
	/// Gets mini-map offset.
	/// </summary>
	public Vector2 MiniMapOffset { get { return _miniMapOffset; } }

	private void SetupViewport()
	{
		// Create 'Background' child object.
		var backgroundObject = CreateChildUiObject("Background");
		_backgroundImage = backgroundObject.AddComponent<Image>();
		_backgroundImage.sprite = BackgroundSprite;
		_backgroundImage.color = BackgroundTint;

		// Hide background initially if no sprite is assigned
		if (BackgroundSprite == null)
			backgroundObject.SetActive(false);

		// Create 'Mini Map' child object.
		var miniMapObject = CreateChildUiObject("Mini Map");
		_miniMapImage = miniMapObject.AddComponent<Image>();
		_miniMapTransform = miniMapObject.GetComponent<RectTransform>();
		_miniMapTransform.anchorMin = new Vector2(0.5f, 0.5f);
		_miniMapTransform.anchorMax = new Vector2(0.5f, 0.5f);
		// This pivot is only a starting value; SetMiniMap moves it inside the border.
		_miniMapTransform.pivot = new Vector2(0.0f, 1.0f);
		_miniMapTransform.localPosition = Vector2.zero;
	}

	public GameObject CreateChildUiObject(string name)
	{
		var childObject = new GameObject(name);
		childObject.layer = LayerMask.NameToLayer("UI");
		childObject.transform.SetParent(transform, false);
		childObject.AddComponent<RectTransform>();
		return childObject;
	}

	public void SetMiniMap(Sprite sprite, Vector2 minWorldPoint, Vector2 maxWorldPoint, bool ownsMiniMapResources)
	{
		CleanupResources();

		// Placing the pivot at the inner corner of the border means anchoredPosition is measured
		// from where the map content begins, not from the texture edge.
		_miniMapTransform.pivot = new Vector2((float)this.MiniMapParameters.BorderSizeInPixels / sprite.textureRect.width, 1.0f - (float)this.MiniMapParameters.BorderSizeInPixels / sprite.textureRect.height);
		_miniMapImage.sprite = sprite;
		// SetNativeSize sizes the image to the sprite before CalculateMetrics reads the texture
		// rectangle.
		_miniMapImage.SetNativeSize();

		// This is set after CleanupResources so the newly given sprite is the one released next
		// time.
		_ownsMiniMapResources = ownsMiniMapResources;
		CalculateMetrics(sprite, minWorldPoint, maxWorldPoint);
	}

	/// <summary>
	/// Releases the texture and sprite only when the caller passed ownership; otherwise it just
	/// detaches the sprite. OnDestroy calls this, and it dereferences _miniMapImage, which Awake
	/// creates.
	/// </summary>
	private void CleanupResources()
	{
		if (_ownsMiniMapResources)
		{
			Object.Destroy(_miniMapImage.sprite.texture);
			Object.Destroy(_miniMapImage.sprite);
		}
		_ownsMiniMapResources = false;
		_miniMapImage.sprite = null;
	}
}
