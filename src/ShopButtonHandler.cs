/*
 * On click, opens the shop home menu through the menu script cached in Start and hides the parent
 * panel.
 */
using UnityEngine;

public class ShopButtonHandler : MonoBehaviour
{
    private NGUIMenuScript hNGUIMenuScript;

    // Use this for initialization
    private void Start()
    {
        // Needs a GameObject named "UI Root (2D)" at Start.
        hNGUIMenuScript =
            (NGUIMenuScript) GameObject.Find("UI Root (2D)").GetComponent(typeof(NGUIMenuScript));
    }

    private void OnClick()
    {
        hNGUIMenuScript.ShowMenu(NGUIMenuScript.NGUIMenus.ShopHome);
        NGUITools.SetActive(transform.parent.gameObject, false);
    }
}
