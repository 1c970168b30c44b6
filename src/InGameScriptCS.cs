using System;
using UnityEngine;

/// <summary>
/// Runs a level: its intro, the run, pause and resume, energy, death and revival, and the level's
/// end. It sits on "Player" with ControllerScriptCS, PowerupsMainControllerCS, PatchesRandomizerCS,
/// ElementsGeneratorCS and CheckPointsMainCS.
/// </summary>
public class InGameScriptCS : MonoBehaviour
{
	public const float MaxEnergy = 100f;

	public static InGameScriptCS Instance;

	/// <summary>
	/// The targets of each level; the same object as StartLevelMessage's.
	/// </summary>
	public AchivmentController AchivmentController;

	/// <summary>
	/// Energy lost each second of running; at 0 the player dies as on an obstacle.
	/// </summary>
	public float EnergyDrain = 0.5f;

	/// <summary>
	/// Stops the run while true; TooltipLastterController and LoginManager also set it.
	/// </summary>
	public bool bGamePaused;

	/// <summary>
	/// True from a revival until the resume count ends; meanwhile contacts do not kill.
	/// </summary>
	public bool Resurected;

	public float Energy { get; private set; }

	/// <summary>
	/// True from the start of a run until its level is done or the player leaves it.
	/// </summary>
	public bool bGameRunning { get; private set; }

	public bool bPlayerDead { get; private set; }

	/// <summary>
	/// True while the player moves on: the run is on, not paused, and the player alive.
	/// </summary>
	public bool IsRunning
	{
		get
		{
			return this.bGameRunning && !this.bGamePaused && !this.bPlayerDead;
		}
	}

	/// <summary>
	/// The level being played, kept in the "Level" pref that StartLevelMessage and
	/// TooltipLastterController read.
	/// </summary>
	public int Level
	{
		get
		{
			return PlayerPrefs.GetInt("Level", 1);
		}
		set
		{
			PlayerPrefs.SetInt("Level", value);
			PlayerPrefs.Save();
		}
	}

	private bool _pausedByPlayer;

	private PlayerSidesColliderScriptCS hPlayerSidesColliderScriptCS;

	private PlayerFrontColliderScriptCS hPlayerFrontColliderScriptCS;

	private void Awake()
	{
		InGameScriptCS.Instance = this;
		this.Energy = InGameScriptCS.MaxEnergy;
		this.bGamePaused = true;
		// A fresh install starts at level 1, and its first run shows the instructions first.
		if (!PlayerPrefs.HasKey("Level"))
		{
			this.Level = 1;
		}
		if (!PlayerPrefs.HasKey("FirstPlay"))
		{
			InstructionsHomeButtonHandler.FirstPlay = true;
		}
	}

	private void Start()
	{
		this.hPlayerSidesColliderScriptCS = (PlayerSidesColliderScriptCS)GameObject.Find("PlayerSidesCollider").GetComponent(typeof(PlayerSidesColliderScriptCS));
		this.hPlayerFrontColliderScriptCS = (PlayerFrontColliderScriptCS)GameObject.Find("PlayerFrontCollider").GetComponent(typeof(PlayerFrontColliderScriptCS));
	}

	/// <summary>
	/// While running, drains energy and ends the level once its distance and gift targets are met.
	/// </summary>
	private void Update()
	{
		if (!this.IsRunning)
		{
			return;
		}
		this.EnergyAdd(-this.EnergyDrain * Time.deltaTime);
		if (this.Energy <= 0f)
		{
			this.collidedWithObstacle();
			return;
		}
		if (this.AchivmentController == null || this.AchivmentController.Levels.Length == 0)
		{
			return;
		}
		int index = Math.Min(this.Level, this.AchivmentController.Levels.Length) - 1;
		AchivmentController.Level target = this.AchivmentController.Levels[index];
		if (ControllerScriptCS.Instance.getCurrentMileage() >= target.MinMeters && PowerupsMainControllerCS.Instance.getCurrencyUnits() >= target.Gifts)
		{
			this.LevelDone();
		}
	}

	/// <summary>
	/// The level's targets are met: the run stops, the level notice shows, and the next level is
	/// stored (3 is the last).
	/// </summary>
	private void LevelDone()
	{
		this.bGameRunning = false;
		int level = this.Level;
		TooltipLastterController.Instance.LevelNotificaion(level);
		if (level < 3)
		{
			this.Level = level + 1;
		}
	}

	/// <summary>
	/// Readies the chosen level and shows its intro; closing the intro calls LaunchGameStart.
	/// Called again by UIRaceStart right after ChangeLevelButtonHandler, which changes nothing.
	/// </summary>
	public void launchGame()
	{
		this.bGameRunning = false;
		this.bGamePaused = true;
		this.bPlayerDead = false;
		this.Resurected = false;
		this.Energy = InGameScriptCS.MaxEnergy;
		ControllerScriptCS.Instance.ResetMileage();
		PowerupsMainControllerCS.Instance.ResetCurrencyUnits();
		PlayerController.Instance.Alive();
		PlayerControllerSledge.Instance.Alive();
		LoginManager.Instance.StartLevelMessages.Show();
	}

	/// <summary>
	/// The run begins: colliders, controls and HUD on, the runner running, the speed-up started,
	/// and today's gift token asked for, which places the prize.
	/// </summary>
	public void LaunchGameStart()
	{
		this.bGameRunning = true;
		this.bGamePaused = false;
		this._pausedByPlayer = false;
		this.hPlayerSidesColliderScriptCS.InvokeResurrection();
		this.hPlayerFrontColliderScriptCS.InvokeResurrection();
		ControllerScriptCS.Instance.bControlsEnabled = true;
		NGUIMenuScript.Instance.toggleHUDGroupState(true, true);
		PlayerController.Instance.Run();
		PlayerControllerSledge.Instance.Run();
		SpeedUp.StartRace();
		ElementsGeneratorCS elements = base.GetComponent<ElementsGeneratorCS>();
		ServerGiftManager.Instance.GetGiftToken(delegate(ServerGiftManager.GiftInfo info)
		{
			elements.GetGift = info.HasToken;
			elements.Spawnprize = info.HasToken;
		});
	}

	/// <summary>
	/// Back to the start menu with the run and the totals reset, as a new game.
	/// </summary>
	public void LoadStartSanta()
	{
		this.bGameRunning = false;
		this.bGamePaused = true;
		this.bPlayerDead = false;
		this.Resurected = false;
		ControllerScriptCS.Instance.ResetMileage();
		PowerupsMainControllerCS.Instance.ResetCurrencyUnits();
		PlayerController.Instance.Alive();
		PlayerControllerSledge.Instance.Alive();
		PlayerControllerLevels.Instance.UpdatePlayerPosition();
		PlayerControllerLevels.Instance.AllDistance = 0;
		PlayerControllerLevels.Instance.AllGifts = 0;
		PlayerControllerLevels.Instance.AllPoint = 0;
		TooltipLastterController.Instance.PontWords = 0;
		foreach (NGUIMenuScript.NGUIMenus menu in Enum.GetValues(typeof(NGUIMenuScript.NGUIMenus)))
		{
			NGUIMenuScript.Instance.CloseMenu(menu);
		}
		NGUIMenuScript.Instance.toggleHUDGroupState(false, false);
		NGUIMenuScript.Instance.CurStatePopup = NGUIMenuScript.StatesMenuForPopup.StartMenu;
		NGUIMenuScript.Instance.ShowMenu(NGUIMenuScript.NGUIMenus.MainMenuNew);
	}

	/// <summary>
	/// The pause button: pauses a run, and when pressed again starts the 3, 2, 1 count that
	/// resumes it. Ignored outside a run and during the count.
	/// </summary>
	public void pauseGame()
	{
		if (!this.bGameRunning || this.bPlayerDead)
		{
			return;
		}
		if (!this.bGamePaused)
		{
			this.Pause();
			this._pausedByPlayer = true;
		}
		else if (this._pausedByPlayer)
		{
			this._pausedByPlayer = false;
			NGUIMenuScript.Instance.startResumeGameCounter(true);
			Text_PauseCounter.Show();
		}
	}

	/// <summary>
	/// Stops the run; Text_PauseCounter calls it as its count begins.
	/// </summary>
	public void Pause()
	{
		this.bGamePaused = true;
		this._pausedByPlayer = false;
	}

	/// <summary>
	/// Text_PauseCounter calls it as its count ends: the run goes on.
	/// </summary>
	public void Resume()
	{
		this.bGamePaused = false;
		this.Resurected = false;
		ControllerScriptCS.Instance.bControlsEnabled = true;
	}

	/// <summary>
	/// Adds energy (a negative amount drains it), kept between 0 and MaxEnergy.
	/// </summary>
	public void EnergyAdd(float amount)
	{
		this.Energy = Mathf.Clamp(this.Energy + amount, 0f, InGameScriptCS.MaxEnergy);
	}

	/// <summary>
	/// The player dies: controls off, the run's gifts added to the coins by the sledge, a life used,
	/// and RaceEnd shows the totals. Only a running player dies, so a second report of the same
	/// death, as UIRaceEnd's Cancel sends, opens nothing.
	/// </summary>
	public void collidedWithObstacle()
	{
		if (!this.IsRunning || this.Resurected)
		{
			return;
		}
		this.bPlayerDead = true;
		ControllerScriptCS.Instance.bControlsEnabled = false;
		PlayerController.Instance.Death();
		PlayerControllerSledge.Instance.Death();
		LifeManager.UseLife();
		NGUIMenuScript.Instance.ShowMenu(NGUIMenuScript.NGUIMenus.RaceEnd);
	}

	/// <summary>
	/// The player gave up reviving on RaceEnd: the revive offer is posted (NotificationCodeEnter
	/// goes on to game over), then the run's distance and gifts join the totals that are published.
	/// </summary>
	public void setupDeathMenu()
	{
		NotificationCenter.Post(NotificationType.ShowEnterCode);
		int mileage = (int)ControllerScriptCS.Instance.getCurrentMileage();
		int gifts = PowerupsMainControllerCS.Instance.getCurrencyUnits();
		PlayerControllerLevels.Instance.AllDistance += mileage;
		PlayerControllerLevels.Instance.AllGifts += gifts;
		PlayerControllerLevels.Instance.AllPoint += mileage + gifts * 3 + TooltipLastterController.Instance.PontWords;
		ControllerScriptCS.Instance.ResetMileage();
		PowerupsMainControllerCS.Instance.ResetCurrencyUnits();
	}

	/// <summary>
	/// Brings the player back to the run: the death menus close, the HUD and controls come back.
	/// </summary>
	public void InvokeResurrection()
	{
		this.bPlayerDead = false;
		this.bGamePaused = false;
		this.Resurected = true;
		ControllerScriptCS.Instance.bControlsEnabled = true;
		NGUIMenuScript.Instance.CloseMenu(NGUIMenuScript.NGUIMenus.RaceEnd);
		NGUIMenuScript.Instance.CloseMenu(NGUIMenuScript.NGUIMenus.GameOver);
		NGUIMenuScript.Instance.toggleHUDGroupState(true, true);
	}
}
