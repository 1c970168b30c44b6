/*
 * Fills a level-start popup from the achievement level that matches the stored "Level" preference,
 * and starts the game when the popup is closed. Awake hides the screen through ScreenBase, raises
 * the panel's alpha to 1 after half a second, wires the close button and finds the player's
 * InGameScriptCS. Each time the popup is enabled, the shown values are refreshed.
 */
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class StartLevelMessage : MonoBehaviour
{

    public UILabel Distance;
    public UILabel Gifts;
    public Transform DistanceGroup;
    public Transform GiftsGroup;
    public UILabel InfoEndGame;
    public UILabel InfoOtherGame;
    public UIButton CloseButton;
    public AchivmentController AchivmentController;

    InGameScriptCS hInGameScriptCS;
	// Use this for initialization
	void Awake ()
	{
        StartCoroutine(AlphaActive());
	    GetComponent<ScreenBase>().Hide();
        CloseButton.onClick.Add(new EventDelegate(OnClose));
	    hInGameScriptCS = (InGameScriptCS)GameObject.Find("Player").GetComponent(typeof(InGameScriptCS));
	}

    public IEnumerator AlphaActive()
    {
        yield return new WaitForSeconds(0.5f);
        GetComponent<UIPanel>().alpha = 1;
    }

    public void OnEnable()
    {
        // Levels are one-based, and a stored level past the end of the list falls back to the last
        // entry: level 5 with 3 entries uses index 2.
        if (PlayerPrefs.GetInt("Level") - 1 < AchivmentController.Levels.Count())
        {
            this.SetValue(this.AchivmentController.Levels[PlayerPrefs.GetInt("Level") - 1]);
        }
        else this.SetValue(this.AchivmentController.Levels[this.AchivmentController.Levels.Count() - 1]);
        }

    private void SetValue(AchivmentController.Level level)
    {
        // Level 3 shows the end-game text instead of the distance and gift targets.
        if (PlayerPrefs.GetInt("Level") == 3)
        {
            DistanceGroup.gameObject.SetActive(false);
            GiftsGroup.gameObject.SetActive(false);
            InfoEndGame.gameObject.SetActive(true);
            InfoOtherGame.gameObject.SetActive(false);
        }
        else
        {
            DistanceGroup.gameObject.SetActive(true);
            GiftsGroup.gameObject.SetActive(true);
            InfoEndGame.gameObject.SetActive(false);
            Distance.text = level.MinMeters.ToString();
            Gifts.text = level.Gifts.ToString();
            InfoOtherGame.gameObject.SetActive(true);
        }
        
    }

    private void OnClose()
    {
        // The popup is hidden before the game start is launched.
        GetComponent<ScreenBase>().Hide();
        this.hInGameScriptCS.LaunchGameStart();
    }
}
