/*
 * When clicked, opens the in-app purchase shop menu and hides this button's parent object. The
 * menu script is looked up at Start on "UI Root (2D)".
 */
using UnityEngine;

public class IAPButtonHandler : MonoBehaviour {
    
    private NGUIMenuScript hNGUIMenuScript;   
    
	void Start ()
	{
        hNGUIMenuScript = (NGUIMenuScript)GameObject.Find(
                          "UI Root (2D)").GetComponent(typeof(NGUIMenuScript));
	}    
    
    void OnClick()
    {
        hNGUIMenuScript.ShowMenu(NGUIMenuScript.NGUIMenus.ShopIAPs);
        NGUITools.SetActive(this.gameObject.transform.parent.gameObject,
                            false);
    }
    
}
