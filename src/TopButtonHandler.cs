/*
 * Opens the leaderboard and hides the button's parent panel. When offline, it shows the connection
 * error and closes MainMenuNew instead.
 */
using UnityEngine;

public class TopButtonHandler : MonoBehaviour {
    private InGameScriptCS hInGameScriptCS;
    private NGUIMenuScript hNGUIMenuScript;
    // Use this for initialization
    void Start () {
        hInGameScriptCS = (InGameScriptCS)GameObject.Find("Player").GetComponent(typeof(InGameScriptCS));
        hNGUIMenuScript = (NGUIMenuScript)GameObject.Find("UI Root (2D)").GetComponent(typeof(NGUIMenuScript));
    }
	
	void OnClick () {

        if (!ConnectivityPollManager.HasInternet)
        {
            LoginManager.Instance.WrongConnectMessages.Show();
            // The offline path closes the main menu panel itself, whereas the online path only
            // deactivates the parent.
            hNGUIMenuScript.CloseMenu(NGUIMenuScript.NGUIMenus.MainMenuNew);
            return;
        }

        NGUIMenuScript.Instance.ShowMenu(NGUIMenuScript.NGUIMenus.LeaderBoardNew);
        NGUITools.SetActive(transform.parent.gameObject, false);
    }

}
