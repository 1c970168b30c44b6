/*
 * Handles a back button whose destination depends on the current popup state. From no popup or the
 * Tavling state it goes to the game-over menu. From the start menu or the about page it goes to
 * the main menu and records Menu as the state. Any other state shows the main menu without
 * changing the state. Each branch that leaves also deactivates the button's parent panel.
 */
using UnityEngine;

public class MenuButtonHandler : MonoBehaviour {
    private NGUIMenuScript hNGUIMenuScript;
    private bool LeaderboardBackGameOverMenu;
    // Use this for initialization
    void Start () {
        hNGUIMenuScript = (NGUIMenuScript) GameObject.Find("UI Root (2D)").GetComponent(typeof(NGUIMenuScript));
	}
	
	void OnClick () {
        
        // Clicks do nothing until LoginManager's Age flag is set.
        if (!LoginManager.Instance.Age)
        {
            return;
        }

        if (hNGUIMenuScript.CurStatePopup == NGUIMenuScript.StatesMenuForPopup.Popup)
        {
            // In the Popup state, only this flag leads anywhere, calling LoadStartSanta. Otherwise
            // the click is ignored and the panel stays up.
            if (LeaderboardBackGameOverMenu)
            {
                Debug.Log("LeaderboardBackGameOverMenu");
                InGameScriptCS.Instance.LoadStartSanta();
            }
            else
            {
            }
        }
        else if (hNGUIMenuScript.CurStatePopup == NGUIMenuScript.StatesMenuForPopup.None)
        {
            // Clears the URL flag before showing game over from the no-popup state; the Tavling
            // branch leaves it as it is.
            NGUIMenuScript.Instance.GameOverURL = false;
            hNGUIMenuScript.ShowMenu(NGUIMenuScript.NGUIMenus.GameOver);
            NGUITools.SetActive(transform.parent.gameObject, false);
        }
        else if (hNGUIMenuScript.CurStatePopup == NGUIMenuScript.StatesMenuForPopup.Tavling)
        {
            hNGUIMenuScript.ShowMenu(NGUIMenuScript.NGUIMenus.GameOver);
            NGUITools.SetActive(transform.parent.gameObject, false);
        }
        else if (hNGUIMenuScript.CurStatePopup == NGUIMenuScript.StatesMenuForPopup.StartMenu)
        {
            NGUIMenuScript.Instance.CurStatePopup = NGUIMenuScript.StatesMenuForPopup.Menu;
            hNGUIMenuScript.ShowMenu(NGUIMenuScript.NGUIMenus.Menu);
            NGUITools.SetActive(transform.parent.gameObject, false);
        }
        else if (hNGUIMenuScript.CurStatePopup == NGUIMenuScript.StatesMenuForPopup.AboutPage)
        {
            NGUIMenuScript.Instance.CurStatePopup = NGUIMenuScript.StatesMenuForPopup.Menu;
            hNGUIMenuScript.ShowMenu(NGUIMenuScript.NGUIMenus.Menu);
            NGUITools.SetActive(transform.parent.gameObject, false);
        }
        else {
            hNGUIMenuScript.ShowMenu(NGUIMenuScript.NGUIMenus.Menu);
            NGUITools.SetActive(transform.parent.gameObject, false);
        }
    }
}
