/*
 * Stores a font's bounding extents as minimum and maximum X and Y.
 */
using System.Runtime.InteropServices;

namespace Virtence.VText {
/// <summary>
/// Sequential layout keeps the four floats in declared memory order.
/// </summary>
[StructLayout (LayoutKind.Sequential)]
public struct FontBounds {
	public float minX;
	public float maxX;
	public float minY;
	public float maxY;
}
}
