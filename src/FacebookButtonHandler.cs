/*
 * On click, opens the Facebook login menu through the cached menu script and hides the parent
 * panel. No connectivity check is done.
 */
using UnityEngine;

public class FacebookButtonHandler : MonoBehaviour
{
    private NGUIMenuScript hNGUIMenuScript;

    // Use this for initialization
    private void Start()
    {
        // The lookup by name happens once, so the UI root must exist at Start.
        hNGUIMenuScript =
            (NGUIMenuScript) GameObject.Find("UI Root (2D)").GetComponent(typeof(NGUIMenuScript));
    }

    private void OnClick()
    {
        hNGUIMenuScript.ShowMenu(NGUIMenuScript.NGUIMenus.LoginFacebook);
        NGUITools.SetActive(transform.parent.gameObject, false);
    }
}
