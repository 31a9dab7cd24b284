using System.Collections.Generic;
using Rotorz.Tile;
using UnityEngine;

/// <summary>
/// This one just actually does all the real pathfinding.
/// It lives on the game object that holds the tile system and the nav graph.
/// </summary>
public sealed class Pathfinder : MonoBehaviour
{
    /// <summary>
    /// The last Pathfinder enabled becomes the shared instance. The static calls fail if none has
    /// been enabled.
    /// </summary>
    private static Pathfinder s_Instance;

    /// <summary>
    /// Called from the library to try to find a path.
    /// </summary>
    /// <param name="fromPosition">Position of the seeker.</param>
    /// <param name="toPosition">Position of the target we are trying to reach.</param>
    /// <param name="waypoints">A buffer of waypoints, copied from the navgraph library.</param>
    public static bool FindPath(Vector3 fromPosition, Vector3 toPosition, List<Vector3> waypoints)
    {
        // Call the object to do it.
        return s_Instance.InternalFindPath(fromPosition, toPosition, waypoints);
    }

    /// <summary>
    /// Is this point solid?
    /// </summary>
    /// <param name="point">Position of the point we are checking.</param>
    /// <returns>True if it is out of bounds or otherise solid.</returns>
    public static bool IsPointSolid(Vector3 point)
    {
        // Call the object to do it.
        return s_Instance.InternalIsPointSolid(point);
    }
 
    /// <summary>
    /// Is this point is passable and in bounds?
    /// </summary>
    /// <param name="point">The given point.</param>
    /// <returns>True if it is in bounds and not solid.</returns>
    public static bool IsPointPassable(Vector3 point)
    {
        // Out-of-bounds points count as solid, so they are never passable.
        return !IsPointSolid(point);
    }

    /// <summary>
    /// Gets the terrain index at a point.
    /// </summary>
    /// <param name="point">Position of the point we are checking.</param>
    /// <returns>Index of the terrain, with 0 being default, and basically meaning -1.</returns>
    public static int GetTerrainIndex(Vector3 point)
    {
        // Call the object to do it.
        return s_Instance.InternalGetTerrainIndex(point);;
    }
    /// <summary>
    /// Gets a user flag of the tile at a point.
    /// </summary>
    /// <param name="point">Position of the point we are checking.</param>
    /// <returns>True if there is a tile there and its flag is set.</returns>
    public static bool GetUserFlag(Vector3 point, int flagNumber)
    {
        // Call the object to do it.
        return s_Instance.InternalGetUserFlag(point, flagNumber);;
    }

    /// <summary>
    /// Our tile system.
    /// </summary>
    private TileSystem _system;

    /// <summary>
    /// And our graph.
    /// </summary>
    private JpsNavGraph _graph;

    /// <summary>
    /// This is the list of waypoints that we use for pooled pathfinding lookups.
    /// </summary>
    private readonly List<TileIndex> _waypointIndices = new List<TileIndex>();

    /// <summary>
    /// Called when the object is first instantiated.
    /// </summary>
    private void OnEnable()
    {
        // Set the shared static instance.
        s_Instance = this;
        // Get the tilesystem.
        _system = GetComponent<TileSystem>();
        // And the graph.
        _graph = GetComponent<JpsNavGraph>();
    }
    
    /// <summary>
    /// Checks whether the point is solid.
    /// </summary>
    private bool InternalIsPointSolid(Vector3 point)
    {
        // The graph arrays are indexed with a +1 offset on row and column, which implies a
        // one-tile border around the tile system.
        TileIndex index = _system.ClosestTileIndexFromWorld(point);
        
        // Return true if it's out of bounds.
        return !_system.InBounds(index) || _graph.nodes[index.row + 1, index.column + 1];
    }    
    /// <summary>
    /// Looks up the terrain index of the point.
    /// </summary>
    private int InternalGetTerrainIndex(Vector3 point)
    {
        // The same +1 offset applies here. Out of bounds returns 0, the default terrain.
        TileIndex index = _system.ClosestTileIndexFromWorld(point);
        
        // Return 0 as the index if it's out of bounds.
        return _system.InBounds(index) ? _graph.terrain[index.row + 1, index.column + 1] : 0;
    }    
    /// <summary>
    /// Looks up a user flag of the tile at the point.
    /// </summary>
    private bool InternalGetUserFlag(Vector3 point, int flagNumber)
    {
        // The tile is looked up twice. Out-of-range indices and empty cells both give false.
        TileIndex index = _system.ClosestTileIndexFromWorld(point);
        
        // Return false if there is no tile there.
        if (_system.GetTileOrNull(index) == null)
            return false;
        if (_system.GetTileOrNull(index).GetUserFlag(flagNumber))
            return true;
        return false;
    }
    
    /// <summary>
    /// Our inner function that actually does the pathfinding.
    /// </summary>
    /// <param name="fromPosition">Starting position.</param>
    /// <param name="toPosition">Ending position.</param>
    /// <param name="waypoints">A buffer of waypoints, copied from the navgraph library.</param>
    private bool InternalFindPath(Vector3 fromPosition, Vector3 toPosition, List<Vector3> waypoints)
    {
        // Get the tile index for the to and from.
        TileIndex fromIndex = _system.ClosestTileIndexFromWorld(fromPosition);
        // Both points snap to their closest tile, so the path runs between tile centres, not the
        // exact positions.
        TileIndex toIndex = _system.ClosestTileIndexFromWorld(toPosition);
        // Clear the waypoints in case the caller didn't initialize it with empty.
        waypoints.Clear();
        // Find the path from the tiles.
        if (_graph.FindPath(fromIndex, toIndex, _waypointIndices))
        {                
            // A found path with no waypoints, for example when start and goal share a tile, yields
            // just the target position. The caller therefore always gets at least one point on
            // success.
            if (_waypointIndices.Count != 0)
            {
                // For all waypoints in the graph, add them to the given list.
                for (int i = 0, count = _waypointIndices.Count; i < count; ++i)
                {
                    // Convert the waypoint given back to world space.
                    waypoints.Add(_system.WorldPositionFromTileIndex(_waypointIndices[i], true));
                }
            }
            else
                waypoints.Add(toPosition);
            
            // Found a path.
            return true;
        }
        // Couldn't find shit.
        return false;
    }
}
