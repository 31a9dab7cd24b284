/*
 * Finds grid paths over a tile system with jump point search, an A* variant that keeps only the
 * cells where a straight run must stop or turn. JpsNavGraph copies the tile grid into a
 * blocked-cell array and a terrain array, both padded with a one-cell solid border. FindPath then
 * drives a Pathfinder through Begin and repeated NextStep calls. Pathfinder keeps an open queue
 * ordered by cost plus straight-line distance and a closed set of visited cells, and it expands
 * nodes through IdentifySuccessors and the recursive Jump. PathNode objects come from a pool
 * shared by every Pathfinder, and each search records the nodes it takes and returns them when it
 * is done.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using JumpPointSearch;
using Rotorz.Tile;

public sealed class JpsNavGraph : MonoBehaviour
{
	// Limit terrain flags to the low 8 bits.
	private const int APPLICABLE_TILE_TYPE_FLAGS_MASK = 0x000000FF;

	private TileSystem _system;

	[System.NonSerialized]
	[HideInInspector]
	public int rows;
	[System.NonSerialized]
	[HideInInspector]
	public int columns;

	/// <summary>
	/// True marks a cell as blocked; indexed [row, column] in padded coordinates, where tile (r, c)
	/// of the tile system sits at [r + 1, c + 1].
	/// </summary>
	public bool[,] nodes;
	/// <summary>
	/// Terrain index per padded cell, from 0 to 8, taken from the tile's user flags; the border
	/// cells keep 0.
	/// </summary>
	public int[,] terrain;

    private JumpPointSearch.Pathfinder _finder;

	private void Awake()
	{
		_system = GetComponent<TileSystem>();

		rows = _system.RowCount;
		columns = _system.ColumnCount;

		// Two extra rows and columns give a solid frame, so Jump and the forced-neighbour checks
		// can read one cell past any interior cell without bounds tests.
		nodes = new bool[rows + 2, columns + 2];
		terrain = new int[rows + 2, columns + 2];
		// GatherTileFlags writes only the interior, so the border set here stays solid when it is
		// called again.
		MakeBorderSolid();

		GatherTileFlags();

		_finder = new JumpPointSearch.Pathfinder(this);
	}

	private void MakeBorderSolid()
	{
		int r = rows + 2;
		int c = columns + 2;
		bool val = true;
		
		for (int ri = 0; ri < r; ri++)
		{
			nodes[ri, 0] = nodes[ri, c - 1] = val;
		}

		for (int ci = 0; ci < c; ci++)
		{
			nodes[0, ci] = nodes[r - 1, ci] = val;
		}
	}

	/// <summary>
	/// Can be called again after tiles change to refresh the interior.
	/// </summary>
	public void GatherTileFlags()
	{
		for (int ri = 0; ri < rows; ri++)
		{
			for (int ci = 0; ci < columns; ci++)
			{
				var tileData = _system.GetTileOrNull(ri, ci);
				// A missing tile and a solid tile are both impassable; a missing tile also gets
				// terrain 0.
				nodes[ri + 1, ci + 1] = (tileData == null || tileData.SolidFlag);
				terrain[ri + 1, ci + 1] = TerrainIndexFromUserFlags(tileData != null ? tileData.UserFlags : 0);
			}
		}
	}

	/// <summary>
	/// Returns one plus the position of the lowest set bit among the low 8 flag bits, or 0 when
	/// none is set. For flags 0x0C the value is 12, bits 0 and 1 are clear and bit 2 is set, so the
	/// result is 3; flags 0x100 mask to 0 and give 0.
	/// </summary>
	private static int TerrainIndexFromUserFlags(int flags)
	{
		if (flags == 0)
			return 0;
		int value = (flags & APPLICABLE_TILE_TYPE_FLAGS_MASK);
		int bit = 1;
		for (int i = 0; i < 8; i++)
		{
			if ((value & bit) != 0)
				return i + 1;
			bit <<= 1;
		}
		return 0;
	}


	/// <summary>
	/// Takes padded coordinates: valid cells run from 1 to rows and from 1 to columns, so border
	/// row 0 and row rows + 1 are out of bounds.
	/// </summary>
	public bool InBounds(TileIndex index)
	{
		return  !(
						index.row	   <= 0 || 
						index.column   <= 0 || 
						index.row	   > rows || 
						index.column   > columns
					);
	}

	/// <summary>
	/// Takes zero-based tile indices and fills output with the zero-based jump points of the path,
	/// start first; consecutive entries can be several cells apart along a straight or diagonal
	/// run.
	/// </summary>
	public bool FindPath(TileIndex @from, TileIndex to, List<TileIndex> output)
	{
		// Shift to padded coordinates before the bounds check; on a 10 x 10 grid, tile (0, 0)
		// becomes (1, 1) and tile (9, 9) becomes (10, 10).
		++from.row;
		++from.column;
		++to.row;
		++to.column;

		if (!InBounds(from) || !InBounds(to)) 
			return false;

		_finder.Begin(from, to);
		// Each NextStep expands one open node; a non-null result is the goal node and ends the
		// search.
		while (_finder.hasNextStep)
		{
			var result = _finder.NextStep();
			if (result != null)
			{
				// The path must be copied out before the nodes are recycled, since recycling
				// clears their previous links and lets the next search reuse them.
				result.ReverseToListZeroBased(output);
				_finder.ReturnBorrowedPathNodes();
				return true;
			}
		}
		_finder.ReturnBorrowedPathNodes();
		return false;
    }
}

namespace JumpPointSearch
{
	/// <summary>
	/// Linked path entry: previous points toward the start, totalCost is the cost from the start,
	/// and direction is the move that reached this cell, which decides which neighbours are
	/// expanded next.
	/// </summary>
	public sealed class PathNode
	{
		/// <summary>
		/// Recycle pushes and GetInstance pops, so a node must not be used after it is recycled.
		/// </summary>
		private static Stack<PathNode> _pool = new Stack<PathNode>();

		public PathNode	     previous;
		public TileIndex	 index;
		public float		 totalCost;
		public Direction     direction;

		public PathNode(PathNode previous, TileIndex index, float totalCost, Direction direction)
		{
			this.previous = previous;
			this.index = index;
            this.totalCost = totalCost;
			this.direction = direction;
        }

		public static PathNode GetInstance(
			PathNode previous, 
			TileIndex index, 
			float totalCost, 
			Direction direction)
		{
			if (_pool.Count > 0)
			{
				PathNode pn = _pool.Pop();
				pn.previous = previous;
				pn.index = index;
				pn.totalCost = totalCost;
				pn.direction = direction;
				return pn;
			}
			return new PathNode(previous, index, totalCost, direction);
		}

		/// <summary>
		/// Only the previous link is cleared; the other fields stay until GetInstance overwrites
		/// them.
		/// </summary>
		public static void Recycle(PathNode node)
		{
			node.previous = null;
			_pool.Push(node);
		}

		public PathNode AddPath(TileIndex index, float totalCost, Direction direction)
		{
			return GetInstance(this, index, totalCost, direction);
        }

		/// <summary>
		/// Walks previous links from this node back to the start, subtracting one from each row and
		/// column to undo the padding, then reverses so the start comes first.
		/// </summary>
		public void ReverseToListZeroBased(List<TileIndex> output)
		{
			output.Clear();

			PathNode p = this;
			while (p != null)
			{
				output.Add(new TileIndex(p.index.row - 1, p.index.column - 1));
				p = p.previous;
			}
			output.Reverse();
		}
	}

	public sealed class Pathfinder
	{
		public JpsNavGraph	 graph;

		/// <summary>
		/// Filled by IdentifySuccessors and read by NextStep straight after; there is at most one
		/// entry for each of the eight directions.
		/// </summary>
		private TileIndex[]			 _successors = new TileIndex[8];
		private int					 _successorCount;
		/// <summary>
		/// Cells already expanded in the current search; Begin clears it.
		/// </summary>
		private HashSet<TileIndex>	 _closed = new HashSet<TileIndex>();
		private PriorityQueue<float, PathNode>	 _open = new PriorityQueue<float, PathNode>();
		/// <summary>
		/// Every node handed out during a search, so ReturnBorrowedPathNodes can pool them all,
		/// including nodes still waiting in the open queue.
		/// </summary>
		private List<PathNode>		 _borrowed = new List<PathNode>();
		private TileIndex	         _to;

		public bool	hasNextStep;

		public Pathfinder(JpsNavGraph graph)
		{
			this.graph = graph;
		}

		/// <summary>
		/// IdentifySuccessors pairs bit i of the Direction flags with entry i, so this order must
		/// match the flag bits.
		/// </summary>
		private static readonly TileIndex[] _neighbourOffsets = new TileIndex[]{
			 new TileIndex(-1, 0),
			 new TileIndex(0, 1),
			 new TileIndex(1, 0),
			 new TileIndex(0, -1),
			 new TileIndex(-1, 1),
			 new TileIndex(1, 1),
			 new TileIndex(1, -1),
			 new TileIndex(-1, -1)
		};	   

		/// <summary>
		/// Only the signs of the row and column differences matter; equal cells fall through to E.
		/// </summary>
		private Direction DirectionToNode(TileIndex from, TileIndex to)
		{
			Direction direction;
			if (to.row < from.row) {
				direction = to.column < from.column ? Direction.NW : to.column > from.column ? Direction.NE : Direction.N;
			} else if (to.row > from.row) {
				direction = to.column < from.column ? Direction.SW : to.column > from.column ? Direction.SE : Direction.S;
			} else if (to.column < from.column) {
				direction = Direction.W;
			} else {
				direction = Direction.E;
			}
			return direction;
		}

		/// <summary>
		/// A straight move keeps only its own direction, while a diagonal keeps its two cardinal
		/// parts and itself. Any other value, including the 0 the start node carries, yields all
		/// bits set, so every neighbour of the start is tried.
		/// </summary>
		private Direction GetNaturalNeighbours(Direction direction) 
		{
			switch (direction)
			{
				case Direction.N:
				case Direction.E:
				case Direction.S:
				case Direction.W:
					return direction;
				case Direction.NE:
					return Direction.N | Direction.E | Direction.NE;
				case Direction.SE:
					return Direction.E | Direction.S | Direction.SE;
				case Direction.SW:
					return Direction.S | Direction.W | Direction.SW;
				case Direction.NW:
					return Direction.N | Direction.W | Direction.NW;

			}
			return (Direction)(~0);
		}


		/// <summary>
		/// A blocked cell beside the current cell opens a diagonal that the natural set would skip;
		/// for example, moving N with a wall to the west adds NW.
		/// </summary>
		private Direction GetForcedNeighbours(bool[,] nodes, TileIndex current, Direction direction)
		{
			Direction neighbours = 0;
			switch (direction)
			{
				case Direction.N:
					if (nodes[current.row, current.column - 1])
						neighbours |= Direction.NW;
					if (nodes[current.row, current.column + 1])
						neighbours |= Direction.NE;
					break;

				case Direction.S:
					if (nodes[current.row, current.column - 1])
						neighbours |= Direction.SW;
					if (nodes[current.row, current.column + 1])
						neighbours |= Direction.SE;
					break;

				case Direction.E:
					if (nodes[current.row - 1, current.column])
						neighbours |= Direction.NE;
					if (nodes[current.row + 1, current.column])
						neighbours |= Direction.SE;
					break;

				case Direction.W:
					if (nodes[current.row - 1, current.column])
						neighbours |= Direction.NW;
					if (nodes[current.row + 1, current.column])
						neighbours |= Direction.SW;
					break;

				case Direction.NE:
					if (nodes[current.row, current.column - 1])	  neighbours |= Direction.NW;
					if (nodes[current.row + 1, current.column])	  neighbours |= Direction.SE;
					break;

				case Direction.SE:
					if (nodes[current.row - 1, current.column])   neighbours |= Direction.NE;
					if (nodes[current.row, current.column - 1])   neighbours |= Direction.SW;
					break;

				case Direction.SW:
					if (nodes[current.row - 1, current.column])   neighbours |= Direction.NW;
					if (nodes[current.row, current.column + 1])   neighbours |= Direction.SE;
					break;

				case Direction.NW:
					if (nodes[current.row, current.column + 1])   neighbours |= Direction.NE;
					if (nodes[current.row + 1, current.column])   neighbours |= Direction.SW;
					break;
			}

			return neighbours;
		}

		private void IdentifySuccessors(TileIndex current, Direction direction, TileIndex goal)
		{
			int neighbours = ((int)GetNaturalNeighbours(direction) | (int)GetForcedNeighbours(graph.nodes, current, direction));
			_successorCount = 0;

			TileIndex next;

			int flag = 1;
			int oi = 0;

			bool[,] nodes = graph.nodes;

			// Walks the eight low bits in step with oi, and skips a direction that is not in the
			// set or whose first cell is blocked or off the grid.
			for (; flag < (1<<8); flag <<= 1, ++oi)
			{
				if (0 == (neighbours & flag)) continue;
				next = _neighbourOffsets[oi];
				next.row += current.row;
				next.column += current.column;
				if (!graph.InBounds(next) || nodes[next.row, next.column])
					continue;
				// Jump starts from current again and repeats that first step itself.
				next = Jump(current, (Direction)flag, goal);
				// A row of -1 is how a failed jump is recognised.
				if (next.row != -1)
				{
					_successors[_successorCount++] = next;
				}
			}
		}

		/// <summary>
		/// Any value that is not a single direction gives TileIndex.invalid.
		/// </summary>
		private TileIndex Step(TileIndex index, Direction direction)
		{
			switch (direction)
			{
				case Direction.N:
					return new TileIndex(index.row - 1, index.column);
				case Direction.E:
					return new TileIndex(index.row, index.column + 1);
				case Direction.S:
					return new TileIndex(index.row + 1, index.column);
				case Direction.W:
					return new TileIndex(index.row, index.column - 1);
				case Direction.NE:
					return new TileIndex(index.row - 1, index.column + 1);
				case Direction.SE:
					return new TileIndex(index.row + 1, index.column + 1);
				case Direction.SW:
					return new TileIndex(index.row + 1, index.column - 1);
				case Direction.NW:
					return new TileIndex(index.row - 1, index.column - 1);
			}
			return TileIndex.invalid;
		}

		/// <summary>
		/// Runs from current in one direction and returns the first cell that is the goal or has a
		/// forced neighbour. It returns the invalid index when the run reaches a blocked cell, and
		/// the solid border stops every run before a read leaves the array.
		/// </summary>
		private TileIndex Jump(TileIndex current, Direction direction, TileIndex goal)
		{
			TileIndex next = Step(current, direction);

			bool[,] nodes = graph.nodes;

			if (nodes[next.row, next.column])
			{
				return TileIndex.invalid;
			}

			if (next == goal)
			{
				return next;
			}
			
			switch (direction)
			{
				case Direction.N:
					// A blocked cell beside the run with an open cell diagonally ahead of it means
					// a path may need to turn here, so this cell is a jump point.
					if ((nodes[next.row, next.column - 1] && !nodes[next.row - 1, next.column - 1]) ||
						(nodes[next.row, next.column + 1] && !nodes[next.row - 1, next.column + 1]))
						return next;
					break;
				case Direction.S:
					if ((nodes[next.row, next.column - 1] && !nodes[next.row + 1, next.column - 1]) ||
						(nodes[next.row, next.column + 1] && !nodes[next.row + 1, next.column + 1]))
						return next;
					break;
				case Direction.E:
					if ((nodes[next.row - 1, next.column] && !nodes[next.row - 1, next.column + 1]) ||
						(nodes[next.row + 1, next.column] && !nodes[next.row + 1, next.column + 1]))
						return next;
					break;
				case Direction.W:
					if ((nodes[next.row - 1, next.column] && !nodes[next.row - 1, next.column - 1]) ||
						(nodes[next.row + 1, next.column] && !nodes[next.row + 1, next.column - 1]))
						return next;
					break;

				case Direction.NE:
					if ((nodes[next.row + 1, next.column] && !nodes[next.row + 1, next.column + 1]) ||
						(nodes[next.row, next.column - 1] && !nodes[next.row - 1, next.column - 1]))
						return next;
					// A diagonal cell is also a jump point when a straight run from it along
					// either of its cardinal parts finds one; those runs are repeated when the
					// cell is expanded.
					if (Jump(next, Direction.N, goal).row != -1 ||
						Jump(next, Direction.E, goal).row != -1)
						return next;
					break;
				case Direction.SE:
					if ((nodes[next.row - 1, next.column] && !nodes[next.row - 1, next.column + 1]) ||
						(nodes[next.row, next.column - 1] && !nodes[next.row + 1, next.column - 1]))
						return next;
					if (Jump(next, Direction.S, goal).row != -1 ||
						Jump(next, Direction.E, goal).row != -1)
						return next;
					break;
				case Direction.SW:
					if ((nodes[next.row - 1, next.column] && !nodes[next.row - 1, next.column - 1]) ||
						(nodes[next.row, next.column + 1] && !nodes[next.row + 1, next.column + 1]))
						return next;
					if (Jump(next, Direction.S, goal).row != -1 ||
						Jump(next, Direction.W, goal).row != -1)
						return next;
					break;
				case Direction.NW:
					if ((nodes[next.row + 1, next.column] && !nodes[next.row + 1, next.column - 1]) ||
						(nodes[next.row, next.column + 1] && !nodes[next.row - 1, next.column + 1]))
						return next;
					if (Jump(next, Direction.N, goal).row != -1 ||
						Jump(next, Direction.W, goal).row != -1)
						return next;
					break;
			}
			// Nothing stopped the run, so it continues one more cell; the recursion depth grows
			// with the length of the run.
			return Jump(next, direction, goal);
		}

		/// <summary>
		/// Expects padded coordinates, and returns false without changing any state when either end
		/// is off the grid or blocked.
		/// </summary>
		public bool Begin(TileIndex from, TileIndex to)
		{
			bool[,] nodes = graph.nodes;

			if (!graph.InBounds(from) || nodes[from.row, from.column]) return false;
			if (!graph.InBounds(to) || nodes[to.row, to.column]) return false;

			_to = to;
			_closed.Clear();
			_open.Clear();
			// Pooled nodes from an earlier search go back to the pool before the start node is
			// borrowed.
			ReturnBorrowedPathNodes();

			// Direction 0 makes GetNaturalNeighbours expand all eight neighbours of the start.
			PathNode begin = PathNode.GetInstance(null, from, 0, (Direction)0);
			_borrowed.Add(begin);
			_open.Enqueue(0, begin);

			hasNextStep = true;
			return true;
		}

		public void ReturnBorrowedPathNodes()
		{
			foreach (PathNode p in _borrowed)
			{
				PathNode.Recycle(p);
			}
			_borrowed.Clear();
		}

		/// <summary>
		/// This clears the goal and stops the search, but leaves the open set as it is.
		/// </summary>
		public void Cancel()
		{
			_to = TileIndex.invalid;
			hasNextStep = false;
		}

		private float CalculateDistance(TileIndex a, TileIndex b)
		{
			float dx = Mathf.Pow(a.row - b.row, 2);
			float dy = Mathf.Pow(a.column - b.column, 2);
			return Mathf.Sqrt(dx + dy);
		}

		/// <summary>
		/// Must only be called while hasNextStep is true, because dequeuing from an empty queue
		/// fails. Returns the goal node once it is dequeued, otherwise null.
		/// </summary>
		public PathNode NextStep()
		{
			// grab node pair (cost, parent) with lowest cost and parent path
			PathNode path = _open.Dequeue();

			// A cell can be enqueued more than once, so copies of an expanded cell are discarded
			// here.
			if (!_closed.Contains(path.index))
			{
				// The goal is tested on dequeue, not on enqueue, so the goal copy returned is the
				// one with the lowest cost plus heuristic.
				var goal = _to;
				
				// if node is the target node
				if (path.index.Equals(goal))
				{
					hasNextStep = false;
					return path;
				}

				// otherwise, mark node as visited, and start building list of successors
				_closed.Add(path.index);
		
				IdentifySuccessors(path.index, path.direction, goal);

				// iterate through each successor
				for (int si = 0; si < _successorCount; ++si)
				{
					var successor = _successors[si];

					var direction = DirectionToNode(path.index, successor);
					// Jumps are straight or exactly diagonal, so one axis gives the length: the
					// row change for N or S, otherwise the column change. From (5, 5) to (2, 8)
					// the direction is NE and the length is 3.
					int nextMoveCost = (int)(direction & (Direction.N | Direction.S)) != 0 ? successor.row - path.index.row : successor.column - path.index.column;
					if (nextMoveCost < 0) nextMoveCost = -nextMoveCost;
					// Any direction at or above NE counts as diagonal and costs sqrt(2) per cell,
					// so that NE jump of 3 adds about 4.243.
					float newTotalCost = path.totalCost + (direction >= Direction.NE ? nextMoveCost * 1.4142135624f : nextMoveCost);
					// Straight-line distance to the goal; from (2, 8) to (2, 12) it is 4, so the
					// priority is the new total plus 4.
					float heuristicCost = this.CalculateDistance(successor, goal);
					float remainingCost = newTotalCost + heuristicCost;
					// Draws a short yellow ray at each successor for three seconds, converting
					// back to zero-based indices for the world position.
					Debug.DrawRay(graph.GetComponent<TileSystem>().WorldPositionFromTileIndex(new TileIndex(successor.row - 1, successor.column - 1), vertexAligned: true), Vector3.up / 4f, Color.yellow, 3f);

					PathNode newPath = path.AddPath(successor, newTotalCost, direction);
					_borrowed.Add(newPath);
					_open.Enqueue(remainingCost, newPath);
				}
			}

			// The search ends without a path once the open queue runs dry.
			hasNextStep = !_open.IsEmpty;
			return null;
		}
	}
}
