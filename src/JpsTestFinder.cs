using UnityEngine;
using System.Collections.Generic;
using Rotorz.Tile;

public class JpsTestFinder : MonoBehaviour {
	private Transform _transform;
	private TileSystem _system;

	private JpsNavGraph _graph;
	private TileIndex _target;

	private List<TileIndex> _route = new List<TileIndex>();
	private int _routeIndex;

	private Vector3 _lerpFrom;
	private Vector3 _lerpTo;

	public float speed = 1.0f;
	private float _lerp = 1.0f;

	private void Start () {
		_transform = transform;

		// Transform of the tile system that the navigation graph is generated from.
		Transform tileSystemTransform = GameObject.Find("Solid Tile").transform;
		_system = tileSystemTransform.GetComponent<TileSystem>();
		_graph = _system.GetComponent<JpsNavGraph>();
	}

	private void GeneratePathTo(TileIndex target) {
		// Clicking the tile already being walked to keeps the current route instead of planning
		// again.
		if (target == _target) return;

		//
		// Gathers information about the terrain / floodfill graph this just generates the graph
		//
		_graph.GatherTileFlags();

		TileIndex fromIndex = _system.ClosestTileIndexFromWorld(_transform.position);
		Debug.Log("From: " + fromIndex);
		Debug.Log("Target: " + target);

		// On failure or a route with no step past the start tile, _target and the walk state are left as they were.
		if (!_graph.FindPath(_system.ClosestTileIndexFromWorld(_transform.position), target, _route)) return;
		if (_route.Count < 2) return;

		_target = target;
		// Element 0 is taken as the start tile, so walking heads for element 1.
		_routeIndex = 1;
		// With _lerp at 1, the next Update picks the next segment at once, starting from the
		// current position.
		_lerp = 1.0f;
		_lerpFrom = _transform.position;
		_lerpTo = _system.WorldPositionFromTileIndex(_route[1]);
	}

	private void Update() {
		// Generate path to mouse point.
		if (Input.GetMouseButtonDown(0)) {
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			GeneratePathTo(_system.ClosestTileIndexFromRay(ray));
		}

		//
		// Draw the path to the target position
		//
		if (_route == null || _routeIndex == -1) return;

		// A row of -1 means no previous tile yet, so no line is drawn before the first tile.
		TileIndex prevIndex = new TileIndex(-1, -1);
		foreach (TileIndex currIndex in _route) {
			if (prevIndex.row != -1)
				Debug.DrawLine(_system.WorldPositionFromTileIndex(prevIndex), _system.WorldPositionFromTileIndex(currIndex));
			prevIndex = currIndex;
		}

		//
		// Travel the path to the target position
		//
		_lerp += speed * Time.deltaTime;
		// Each segment takes 1/speed seconds whatever its length. For example, speed 2 crosses any
		// tile gap in 0.5 s.
		if (_lerp >= 1.0f) {
			_lerp = 0f;
			if (_routeIndex >= _route.Count) {
				_routeIndex = -1;
				return;
			}

			// Starting from the current position rather than the previous tile keeps the motion
			// continuous.
			_lerpFrom = _transform.position;
			_lerpTo = _system.WorldPositionFromTileIndex(_route[_routeIndex++]);
		}
		Debug.DrawLine(_lerpFrom, _lerpTo);
		_transform.position = Vector3.Lerp(_lerpFrom, _lerpTo, _lerp);
	}
}
