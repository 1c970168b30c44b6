/*
 * On click, opens the CreastmasTree menu and hides the parent panel. If connectivity is not
 * reported, it shows the connection warning and closes the main menu instead.
 */
using UnityEngine;

public class CreastmasTreeHandler : MonoBehaviour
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

        NGUIMenuScript.Instance.ShowMenu(NGUIMenuScript.NGUIMenus.CreastmasTree);

        NGUITools.SetActive(transform.parent.gameObject, false);
    }
}
