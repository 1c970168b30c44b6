/*
 * Starts level selection from a menu. When offline, it shows the connection error; when the Age
 * flag is unset, it ignores the click. Otherwise the popup state becomes ChangeLevel and that menu
 * is shown.
 */
using UnityEngine;

public class StartButtonHandler : MonoBehaviour {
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
            return;
        }

        if (!LoginManager.Instance.Age)
        {
            return;
        }

        NGUIMenuScript.Instance.CurStatePopup = NGUIMenuScript.StatesMenuForPopup.ChangeLevel;

        NGUIMenuScript.Instance.ShowMenu(NGUIMenuScript.NGUIMenus.ChangeLevel);


        // While the greetings view is visible, the parent panel is left active; otherwise it is
        // hidden.
        if (UISendGreetings.Visible) {
            return;
        }
        NGUITools.SetActive(transform.parent.gameObject, false);
    }
}
