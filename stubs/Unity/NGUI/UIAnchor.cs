// Stand-in for NGUI's UIAnchor: keeps an object at a screen-relative place; here it only keeps its offset.
using UnityEngine;

public class UIAnchor : MonoBehaviour
{
	public Vector2 relativeOffset;
}
