/*
 * Decides whether the instructions screen leads into a first game or back to the main menu, using
 * a FirstPlay flag stored in PlayerPrefs. Start looks up the menu and in-game scripts by object
 * name, so those objects must exist when it runs.
 */
using UnityEngine;

public class InstructionsHomeButtonHandler : MonoBehaviour
{
	public static bool FirstPlay
	{
		get
		{
			if (GameObject.Find("InfinitelyTraining"))
			{
				return true;
			}
			// With no saved key this returns false, so only a saved 1 or an active
			// "InfinitelyTraining" object counts as first play.
			return PlayerPrefs.HasKey("FirstPlay") && PlayerPrefs.GetInt("FirstPlay", 1) == 1;
		}
		set
		{
			PlayerPrefs.SetInt("FirstPlay", (!value) ? 0 : 1);
			PlayerPrefs.Save();
		}
	}

	private void Start()
	{
		this.hNGUIMenuScript = (NGUIMenuScript)GameObject.Find("UI Root (2D)").GetComponent(typeof(NGUIMenuScript));
		this.hInGameScriptCS = (InGameScriptCS)GameObject.Find("Player").GetComponent(typeof(InGameScriptCS));
	}

	private void Update()
	{
		this.Backgroung.gameObject.SetActive(!InstructionsHomeButtonHandler.FirstPlay);
	}

	private void OnClick()
	{
		if (!InstructionsHomeButtonHandler.FirstPlay)
		{
			this.hNGUIMenuScript.ShowMenu(NGUIMenuScript.NGUIMenus.MainMenuNew);
			NGUITools.SetActive(base.transform.parent.gameObject, false);
			Debug.LogWarning("HERE");
		}
		else
		{
			Debug.LogWarning("HERE");
			InstructionsHomeButtonHandler.FirstPlay = false;
			this.hInGameScriptCS.launchGame();
			this.hNGUIMenuScript.NGUIMenuScriptEnabled(false);
			NGUITools.SetActive(base.transform.parent.gameObject, false);
		}
	}

	private NGUIMenuScript hNGUIMenuScript;

	private InGameScriptCS hInGameScriptCS;

	public UISprite Backgroung;
}
