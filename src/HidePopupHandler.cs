/*
 * Closes the popup screen this button sits under, choosing where to go from the menu's popup
 * state. In the StartMenu state it only hides the screen; otherwise it shows the game-over menu as
 * well.
 */
using UnityEngine;

public class HidePopupHandler : MonoBehaviour
{

    private NGUIMenuScript hNGUIMenuScript;

    // Use this for initialization
    void Start()
    {
        hNGUIMenuScript = (NGUIMenuScript)GameObject.Find("UI Root (2D)").GetComponent(typeof(NGUIMenuScript));
    }

    void OnClick()
    {
        if (NGUIMenuScript.Instance.CurStatePopup == NGUIMenuScript.StatesMenuForPopup.StartMenu)
        {
            transform.parent.GetComponent<ScreenBase>().Hide();
        }
        else if (LoginManager.Instance.LoginOpen)
        {
            hNGUIMenuScript.ShowMenu(NGUIMenuScript.NGUIMenus.GameOver);
            transform.parent.gameObject.GetComponent<ScreenBase>().Hide();
            // Clearing LoginOpen here pairs with PublicButtonHandler, which sets it when it opens
            // the login popup.
            LoginManager.Instance.LoginOpen = false;
        }
        else
        {
            hNGUIMenuScript.ShowMenu(NGUIMenuScript.NGUIMenus.GameOver);
            transform.parent.gameObject.GetComponent<ScreenBase>().Hide();
        }
    }
}
