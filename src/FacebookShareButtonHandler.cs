/*
 * On click, opens the Facebook share menu and hides the panel two levels up. If connectivity is
 * not reported, it shows the connection warning and closes the main menu.
 */
using UnityEngine;

public class FacebookShareButtonHandler : MonoBehaviour
{
    private NGUIMenuScript hNGUIMenuScript;

    // Use this for initialization
    private void Start()
    {
        // Needs a GameObject named "UI Root (2D)" with NGUIMenuScript to exist when Start runs.
        hNGUIMenuScript =
            (NGUIMenuScript) GameObject.Find("UI Root (2D)").GetComponent(typeof(NGUIMenuScript));
    }

    private void OnClick()
    {
        if (!ConnectivityPollManager.HasInternet)
        {
            LoginManager.Instance.WrongConnectMessages.Show();
            hNGUIMenuScript.CloseMenu(NGUIMenuScript.NGUIMenus.MainMenuNew);
            return;
        }

        hNGUIMenuScript.ShowMenu(NGUIMenuScript.NGUIMenus.FBShare);
        // Deactivates the grandparent, not the parent.
        NGUITools.SetActive(transform.parent.parent.gameObject, false);
    }
}
