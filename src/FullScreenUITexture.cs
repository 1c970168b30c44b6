/*
 * Sizes a UITexture, a UISprite, or both on the same GameObject to the full screen in UI units,
 * once in Start and again every frame, so the size follows resolution changes.
 */
using UnityEngine;

public class FullScreenUITexture : MonoBehaviour {

    private UITexture uiTexture;
    private UISprite uiSprite;

	// Use this for initialization
	void Start () {
        uiTexture = this.GetComponent<UITexture>();
        uiSprite = this.GetComponent<UISprite>();

        if (uiTexture != null)
        {
            // Each side is screen pixels times the UIRoot's pixel-size adjustment for the current
            // screen height, truncated to int: 1920 pixels at an adjustment of 0.5 gives 960.
            uiTexture.width = (int)(Screen.width * UIRoot.Instance.GetPixelSizeAdjustment(Screen.height));
            uiTexture.height = (int)(Screen.height * UIRoot.Instance.GetPixelSizeAdjustment(Screen.height));
        }

        if (uiSprite != null)
        {
            uiSprite.width = (int)(Screen.width * UIRoot.Instance.GetPixelSizeAdjustment(Screen.height));
            uiSprite.height = (int)(Screen.height * UIRoot.Instance.GetPixelSizeAdjustment(Screen.height));
        }
	}
	
	// Update is called once per frame
	void Update () 
    {
        // The components are cached in Start, so one added to the object later is not resized.
        if (uiTexture != null)
        {
            uiTexture.width  = (int)(Screen.width  * UIRoot.Instance.GetPixelSizeAdjustment(Screen.height));
            uiTexture.height = (int)(Screen.height * UIRoot.Instance.GetPixelSizeAdjustment(Screen.height));
        }
        if (uiSprite != null)
        {
            uiSprite.width = (int)(Screen.width * UIRoot.Instance.GetPixelSizeAdjustment(Screen.height));
            uiSprite.height = (int)(Screen.height * UIRoot.Instance.GetPixelSizeAdjustment(Screen.height));
        }
	}
}
