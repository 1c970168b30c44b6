using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows and closes the game's menus and keeps the popup and coupon routing states. It sits on
/// "UI Root (2D)".
/// </summary>
public class NGUIMenuScript : MonoBehaviour
{
	public enum NGUIMenus
	{
		MainMenuNew,
		Menu,
		ChangeLevel,
		RaceStart,
		RaceEnd,
		GameOver,
		InstructionsMenu,
		HowToPlayPage,
		MovementInfo,
		AboutPage,
		CompaingPage,
		CompetitionPage,
		Congratulations,
		CreastmasTree,
		EnterCode,
		EnterCodeInfo,
		LeaderBoardNew,
		LiderboardInfo,
		LoadingIndicator,
		LoginFacebook,
		FBShare,
		MissionsMenu,
		SendSms,
		Settings,
		Banner,
		ShopHome,
		ShopCostumes,
		ShopIAPs,
		ShopPowerups,
		ShopUtilities
	}

	/// <summary>
	/// Where the player came from, which the back, menu and competition buttons route by.
	/// </summary>
	public enum StatesMenuForPopup
	{
		None,
		Menu,
		StartMenu,
		AboutPage,
		ChangeLevel,
		Popup,
		GameOver,
		Tavling
	}

	/// <summary>
	/// Which phone popup the competition button reopens at game over.
	/// </summary>
	public enum StatePopupGetCouponeGameOver
	{
		None,
		EnterNumber,
		WrongNumber,
		EnterNumberNoConnet
	}

	public static NGUIMenuScript Instance;

	public StatesMenuForPopup CurStatePopup = StatesMenuForPopup.StartMenu;

	public StatePopupGetCouponeGameOver CurState;

	public bool GetCoupon;

	public bool WrongCodeCap;

	public bool GameOverURL;

	/// <summary>
	/// The menu panels: the children of this object named after the NGUIMenus members, such as
	/// "MainMenuNew" or "RaceEnd". A member without such a child is only logged when shown.
	/// </summary>
	private readonly Dictionary<NGUIMenus, GameObject> _menus = new Dictionary<NGUIMenus, GameObject>();

	/// <summary>
	/// The in-run HUD: the child of this object named "HUDGroup".
	/// </summary>
	private GameObject _hudGroup;

	private NGUIMenus _currentMenu = NGUIMenus.MainMenuNew;

	private void Awake()
	{
		NGUIMenuScript.Instance = this;
		foreach (NGUIMenus menu in Enum.GetValues(typeof(NGUIMenus)))
		{
			Transform panel = base.transform.Find(menu.ToString());
			if (panel != null)
			{
				this._menus[menu] = panel.gameObject;
			}
		}
		Transform hud = base.transform.Find("HUDGroup");
		if (hud != null)
		{
			this._hudGroup = hud.gameObject;
		}
	}

	/// <summary>
	/// The game opens on the start menu, with every other menu and the HUD closed.
	/// </summary>
	private void Start()
	{
		foreach (GameObject panel in this._menus.Values)
		{
			panel.SetActive(false);
		}
		this.toggleHUDGroupState(false, false);
		this.ShowMenu(NGUIMenus.MainMenuNew);
	}

	/// <summary>
	/// Activates the menu's panel and sends it OnShow, which UIRaceStart and UIThanks answer. The
	/// menu shown before stays open; the buttons close their own panel.
	/// </summary>
	public void ShowMenu(NGUIMenus menu)
	{
		this._currentMenu = menu;
		GameObject panel;
		if (!this._menus.TryGetValue(menu, out panel))
		{
			Debug.LogWarning("NGUIMenuScript: no panel named " + menu);
			return;
		}
		panel.SetActive(true);
		panel.SendMessage("OnShow", null, SendMessageOptions.DontRequireReceiver);
	}

	public void CloseMenu(NGUIMenus menu)
	{
		GameObject panel;
		if (this._menus.TryGetValue(menu, out panel))
		{
			panel.SetActive(false);
		}
	}

	/// <summary>
	/// The menu shown last, even if its panel was closed since.
	/// </summary>
	public NGUIMenus getCurrentMenu()
	{
		return this._currentMenu;
	}

	/// <summary>
	/// Writes the coin balance into the UILabel named "Coins" under the menu's panel.
	/// </summary>
	public void updateCurrencyOnHeader(NGUIMenus menu)
	{
		GameObject panel;
		if (!this._menus.TryGetValue(menu, out panel))
		{
			return;
		}
		foreach (UILabel label in panel.GetComponentsInChildren<UILabel>(true))
		{
			if (label.name == "Coins")
			{
				label.text = Finances.Coins.ToString();
			}
		}
	}

	/// <summary>
	/// Shows or hides the HUD. The callers pass the same value twice; the second, an NGUI
	/// animation flag, is not needed since the HUD switches at once.
	/// </summary>
	public void toggleHUDGroupState(bool show, bool animate)
	{
		if (this._hudGroup != null)
		{
			this._hudGroup.SetActive(show);
		}
	}

	/// <summary>
	/// Readies the screen for the 3, 2, 1 resume count: true brings the HUD back. The count itself
	/// is Text_PauseCounter.Show, which the callers start next and which ends in
	/// InGameScriptCS.Resume.
	/// </summary>
	public void startResumeGameCounter(bool show)
	{
		this.toggleHUDGroupState(show, show);
	}

	public void NGUIMenuScriptEnabled(bool state)
	{
		base.enabled = state;
	}
}
