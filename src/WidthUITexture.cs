/*
 * Keeps a UITexture or UISprite on this object as wide as the screen in UI units, setting the
 * width once at start and again every frame.
 */
using UnityEngine;

public class WidthUITexture : MonoBehaviour
{
    private UITexture uiTexture;
    private UISprite uiSprite;
	// Use this for initialization
	void Start () {
	    uiTexture = GetComponent<UITexture>();
	    uiSprite = GetComponent<UISprite>();
	    if (uiTexture != null && UIRoot.Instance != null)
	    {
	        // Screen width in pixels times the root's pixel-size adjustment gives virtual units:
	        // 1920 pixels at an adjustment of 0.5 give 960.
	        uiTexture.width = (int) (Screen.width*UIRoot.Instance.GetPixelSizeAdjustment(Screen.height));
	    }
	    if (uiSprite != null)
	    {
            uiSprite.width = (int)(Screen.width * UIRoot.Instance.GetPixelSizeAdjustment(Screen.height));
	    }
	}
	
	// Update is called once per frame
	void Update () {
	    if (uiTexture != null)
	    {
            uiTexture.width = (int)(Screen.width * UIRoot.Instance.GetPixelSizeAdjustment(Screen.height));
	    }
	    if (uiSprite != null)
	    {
            uiSprite.width = (int)(Screen.width * UIRoot.Instance.GetPixelSizeAdjustment(Screen.height));
	    }
    }
}
