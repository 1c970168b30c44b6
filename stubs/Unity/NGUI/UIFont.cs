// Stand-in for NGUI's UIFont: a bitmap font; no art here, so it holds nothing.
using UnityEngine;

public class UIFont : MonoBehaviour
{
}
