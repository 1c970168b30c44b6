// Stand-in for NGUI's UIPanel: the container of widgets; it keeps its alpha.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	public float alpha = 1f;
}
