// Stand-in for NGUI's UISlider: a bar with a value from 0 to 1; it keeps the value.
using UnityEngine;

public class UISlider : MonoBehaviour
{
	public float value;
}
