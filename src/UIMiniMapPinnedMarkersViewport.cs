using UnityEngine;

[RequireComponent(typeof(RectTransform))]
public sealed class UIMiniMapPinnedMarkersViewport : MonoBehaviour {

	public enum BoundaryType {
		Circle,
		Box,
	}

	/*
	 *	Static members
	 */
	public static UIMiniMapPinnedMarkersViewport Current { get; private set; }

	/*
	 *	Data members
	 */
	[SerializeField] BoundaryType _boundary;
	/// <summary>
	/// Circle clamps by the smaller half-extent; Box clamps each axis on its own.
	/// </summary>
	public BoundaryType Boundary {
		get { return _boundary; }
		set { _boundary = value; }
	}

	float _boxBoundaryHalfWidth;
	float _boxBoundaryHalfHeight;
	float _circleBoundaryRadius;

	/*
	 *	Unity functions
	 */

	#region Unity functions

	void OnEnable() {
		// The last enabled instance becomes Current, and OnDisable clears it only if it is still
		// this one.
		Current = this;
		var rt = GetComponent<RectTransform>();
		// Only rect here, not sizeDelta. Keeps parameter out of child
		// anchor space. Expecting anchor middle and pivot centre.
		_boxBoundaryHalfWidth = rt.rect.width / 2;
		_boxBoundaryHalfHeight = rt.rect.height / 2;
		// The radius is taken from the smaller half-extent so a circle fits inside a non-square
		// rect.
		_circleBoundaryRadius = Mathf.Min(_boxBoundaryHalfWidth, _boxBoundaryHalfHeight);
	}

	void OnDisable() {
		if(Current == this) Current = null;
	}

	#endregion

	/*
	 *	Public functions
	 */

	#region Public functions

	public Vector2 ConstrainMapPoint(Vector2 point) {

		switch(Boundary) {
			case BoundaryType.Circle:
				// A point at the origin is inside any radius, so normalized is never reached with
				// zero length.
				if(point.magnitude > _circleBoundaryRadius)
					point = point.normalized * _circleBoundaryRadius;
				break;
			case BoundaryType.Box:
				if(Mathf.Abs(point.x) > _boxBoundaryHalfWidth)
					point.x = _boxBoundaryHalfWidth * Mathf.Sign(point.x);
				if(Mathf.Abs(point.y) > _boxBoundaryHalfHeight)
					point.y = _boxBoundaryHalfHeight * Mathf.Sign(point.y);
				break;
			default:
				Debug.LogError(string.Format("Unexpected boundary type '{0}'.", Boundary));
				break;
		}

		return point;
	}

	/// <summary>
	/// Creates a child UI object.
	/// </summary>
	/// <param name="name">Name of child UI object.</param>
	/// <returns>The UI object.</returns>
	public GameObject CreateChildUiObject(string name) {
		var go = new GameObject(name);
		go.layer = LayerMask.NameToLayer("UI");
		// False keeps the child's local values instead of keeping its world position under the new
		// parent.
		go.transform.SetParent(transform, false);
		go.AddComponent<RectTransform>();
		return go;
	}

	#endregion

}
