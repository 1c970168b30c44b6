/*
 * Each click puts the current list texture on the target, then advances, wrapping after the last
 * entry.
 */
using UnityEngine;
using System.Collections.Generic;

public class UISwitchImageTutor : MonoBehaviour
{

	public List<Texture> Textures = new List<Texture> ();
	public UITexture Texture;
	private int index;


	void OnClick ()
	{
		Texture.mainTexture = Textures [index];

		// With three textures, clicks show entries 0, 1, 2, then 0 again.
		if (index == Textures.Count - 1) {
			index = 0;
		} else {
			index++;
		}
	}

}
