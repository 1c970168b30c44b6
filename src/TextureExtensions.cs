/*
 * Treats any texture of exactly 8 by 8 pixels as bogus, while an 8 by 16 one is not.
 */
using UnityEngine;

public static class TextureExtensions
{
	public static bool IsBogus(this Texture t)
	{
		return (t.width == 8 && 
				t.height == 8);
	}
}
