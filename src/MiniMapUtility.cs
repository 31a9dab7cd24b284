using UnityEngine;

public static class MiniMapUtility {

	/// <summary>
	/// Ceil power of two by rounding input value up to the next largest power of two.
	/// </summary>
	/// <param name="value">The value.</param>
	/// <returns>The rounded power of two.</returns>
	public static int CeilPowerOfTwo(int value) {
		// Exact powers of two come back unchanged; others go up, so 300 gives 512.
		return Mathf.IsPowerOfTwo(value) ? value : Mathf.NextPowerOfTwo(value);
	}

	/// <summary>
	/// Ceil power of two by rounding input value up to the next largest power of two.
	/// </summary>
	/// <param name="value">The value.</param>
	/// <returns>The rounded power of two.</returns>
	public static int CeilPowerOfTwo(float value) {
		return CeilPowerOfTwo(Mathf.RoundToInt(value));
	}

	/// <summary>
	/// Each axis is rounded to whole pixels first, so 300.4 by 129.6 gives 512 by 256.
	/// </summary>
	public static Vector2 CeilPowerOfTwo(Vector2 value) {
		value.x = CeilPowerOfTwo(Mathf.RoundToInt(value.x));
		value.y = CeilPowerOfTwo(Mathf.RoundToInt(value.y));
		return value;
	}

}
