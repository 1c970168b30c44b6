// Stand-in for NGUI's UIAtlas: a sprite sheet; no art here, so it holds nothing.
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
}
