/*
 * Holds a texture field for the inspector; Start has an empty body.
 */
using UnityEngine;

public class ShareTests : MonoBehaviour {
	
	public Texture2D texture;
	
	void Start() 
	{
    }

	
}
