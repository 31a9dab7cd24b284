// Stand-in for Rotorz Tile System (namespace Rotorz.Tile; asset-store library, not here): a grid of
// tiles on a MonoBehaviour. Rows run down along the object's -y and columns along its +x from the
// object's transform, one cell being CellSize; tiles keep their solid flag and 16 user flags, and solid
// tiles may have colliders.
using System;
using UnityEngine;

namespace Rotorz.Tile
{
    public struct TileIndex : IEquatable<TileIndex>
    {
        public static readonly TileIndex invalid = new TileIndex(-1, -1);

        public int row;
        public int column;

        public TileIndex(int row, int column) { this.row = row; this.column = column; }

        public static bool operator ==(TileIndex a, TileIndex b) { return a.row == b.row && a.column == b.column; }
        public static bool operator !=(TileIndex a, TileIndex b) { return !(a == b); }
        public bool Equals(TileIndex other) { return this == other; }
        public override bool Equals(object obj) { return obj is TileIndex other && this == other; }
        public override int GetHashCode() { return row * 7919 + column; }
        public override string ToString() { return "(" + row + ", " + column + ")"; }
    }

    public class TileData
    {
        public bool SolidFlag { get; set; }
        // Bit n-1 holds user flag n (flags 1 to 16).
        public int UserFlags { get; set; }

        public bool GetUserFlag(int flag)
        {
            if (flag < 1 || flag > 16) throw new ArgumentOutOfRangeException("flag", "User flag must be between 1 and 16.");
            return (UserFlags & (1 << (flag - 1))) != 0;
        }
    }

    public class TileSystem : MonoBehaviour
    {
        int rows, columns;
        Vector3 cellSize = Vector3.one;
        TileData[] tiles = new TileData[0];

        // For the host: the solid tiles are painted with a brush whose prefab has a collider, so each
        // one gets a box collider the size of its cell, on a child object, when the tile system starts.
        public bool SolidTilesHaveColliders;

        public int RowCount { get { return rows; } }
        public int ColumnCount { get { return columns; } }

        // For the host: makes an empty grid (in Unity the tile map is painted in the editor).
        public void CreateSystem(float cellWidth, float cellHeight, int rows, int columns)
        {
            if (cellWidth <= 0f || cellHeight <= 0f || rows < 0 || columns < 0) throw new ArgumentException("Invalid tile system size.");
            this.rows = rows;
            this.columns = columns;
            cellSize = new Vector3(cellWidth, cellHeight, 1f);
            tiles = new TileData[rows * columns];
        }

        // For the host: puts a tile in a cell, or empties it with null.
        public void SetTile(int row, int column, TileData tile)
        {
            if (!InBounds(new TileIndex(row, column))) throw new ArgumentOutOfRangeException("row", "Tile (" + row + ", " + column + ") is outside the tile system.");
            tiles[row * columns + column] = tile;
        }

        void Start()
        {
            if (!SolidTilesHaveColliders) return;
            for (int row = 0; row < rows; row++)
                for (int column = 0; column < columns; column++)
                {
                    var index = new TileIndex(row, column);
                    TileData tile = GetTileOrNull(index);
                    if (tile == null || !tile.SolidFlag) continue;
                    var go = new GameObject("Tile " + index);
                    go.transform.SetParent(transform, false);
                    go.transform.position = WorldPositionFromTileIndex(index);
                    go.AddComponent<BoxCollider>().size = cellSize;
                }
        }

        public bool InBounds(TileIndex index)
        {
            return index.row >= 0 && index.row < rows && index.column >= 0 && index.column < columns;
        }

        public TileData GetTileOrNull(int row, int column) { return GetTileOrNull(new TileIndex(row, column)); }
        public TileData GetTileOrNull(TileIndex index)
        {
            return InBounds(index) ? tiles[index.row * columns + index.column] : null;
        }

        // The tile whose cell holds the point, in or out of the grid; a point on a cell edge
        // belongs to the cell right of and below it.
        public TileIndex ClosestTileIndexFromWorld(Vector3 worldPoint)
        {
            Vector3 local = transform.InverseTransformPoint(worldPoint);
            return new TileIndex((int)Math.Floor(-local.y / cellSize.y + 1e-4), (int)Math.Floor(local.x / cellSize.x + 1e-4));
        }

        // Where the ray meets the plane of the tile system.
        public TileIndex ClosestTileIndexFromRay(Ray ray)
        {
            Vector3 normal = transform.forward;
            float along = Vector3.Dot(ray.direction, normal);
            if (Math.Abs(along) < 1e-6f) return TileIndex.invalid;
            float t = Vector3.Dot(transform.position - ray.origin, normal) / along;
            return ClosestTileIndexFromWorld(ray.origin + ray.direction * t);
        }

        // vertexAligned true gives the centre of the cell, false its top-left corner.
        public Vector3 WorldPositionFromTileIndex(TileIndex index, bool vertexAligned = true)
        {
            float offset = vertexAligned ? 0.5f : 0f;
            return transform.TransformPoint(new Vector3((index.column + offset) * cellSize.x, -(index.row + offset) * cellSize.y, 0f));
        }
    }

    public static class TileSystemUtility
    {
        // The smallest and largest row and column holding a tile; (0, 0) and (-1, -1) if none does.
        public static void FindTileBounds(TileSystem system, out TileIndex min, out TileIndex max)
        {
            min = new TileIndex(int.MaxValue, int.MaxValue);
            max = new TileIndex(int.MinValue, int.MinValue);
            for (int row = 0; row < system.RowCount; row++)
                for (int column = 0; column < system.ColumnCount; column++)
                {
                    if (system.GetTileOrNull(row, column) == null) continue;
                    min = new TileIndex(Math.Min(min.row, row), Math.Min(min.column, column));
                    max = new TileIndex(Math.Max(max.row, row), Math.Max(max.column, column));
                }
            if (max.row < 0) { min = new TileIndex(0, 0); max = new TileIndex(-1, -1); }
        }
    }
}
