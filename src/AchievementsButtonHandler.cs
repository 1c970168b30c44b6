/*
 * On click, opens the leaderboard menu and hides the parent panel. If connectivity is not
 * reported, it shows the connection warning and closes the main menu instead.
 */
using UnityEngine;

public class AchievementsButtonHandler : MonoBehaviour
{
    private NGUIMenuScript hNGUIMenuScript;

    // Use this for initialization
    private void Start()
    {
        // Needs a GameObject named "UI Root (2D)" that carries NGUIMenuScript to exist when Start
        // runs.
        hNGUIMenuScript =
            (NGUIMenuScript) GameObject.Find("UI Root (2D)").GetComponent(typeof(NGUIMenuScript));
    }

    private void OnClick()
    {
        // The early return keeps the leaderboard and parent panel unchanged when offline.
        if (!ConnectivityPollManager.HasInternet)
        {
            LoginManager.Instance.WrongConnectMessages.Show();
            hNGUIMenuScript.CloseMenu(NGUIMenuScript.NGUIMenus.MainMenuNew);
            return;
        }

        NGUIMenuScript.Instance.ShowMenu(NGUIMenuScript.NGUIMenus.LeaderBoardNew);

        NGUITools.SetActive(transform.parent.gameObject, false);
    }
}
