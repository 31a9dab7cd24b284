using System;

namespace JumpPointSearch
{
	/// <summary>
	/// The eight neighbour directions. Bit i matches _neighbourOffsets[i] in Pathfinder, and every
	/// direction from NE on is diagonal.
	/// </summary>
	[Flags]
	public enum Direction
	{
		N  = 1,
		E  = 2,
		S  = 4,
		W  = 8,
		NE = 16,
		SE = 32,
		SW = 64,
		NW = 128
	}
}
