// Stand-in for NGUI's UIWidget: the base of drawn widgets; it keeps its size, depth, pivot and colour so the host can print them.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public enum Pivot
	{
		Center,
		Left,
	}

	public int width = 100;
	public int height = 100;
	public int depth;
	public Pivot pivot = Pivot.Center;
	public Color color = Color.white;

	// The alpha is the colour's alpha, so setting color also sets alpha.
	public float alpha
	{
		get { return color.a; }
		set { color.a = value; }
	}
}
