/*
 * Small numeric helpers: one-sided clamps for ints and floats, and a vertical distance.
 */
using UnityEngine;

public static class Ixlezo {
	/// <summary>
	/// Only a lower bound is applied, e.g. ClampMin(-4, 0) gives 0 while 7 stays 7.
	/// </summary>
	public static int ClampMin(int value, int min) {
		return value < min ? min : value;
	}

	public static float ClampMin(float value, float min) {
		return value < min ? min : value;
	}

	public static float ClampMax(float value, float max) {
		return value > max ? max : value;
	}

	/// <summary>
	/// The vertical distance between two points.
	/// </summary>
	public static float GetDisY(Vector3 a, Vector3 b) {
		return Mathf.Abs(a.y - b.y);
	}
}
