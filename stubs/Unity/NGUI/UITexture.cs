// Stand-in for NGUI's UITexture: a widget drawing one texture; it keeps the texture.
using UnityEngine;

public class UITexture : UIWidget
{
	public Texture mainTexture;
}
