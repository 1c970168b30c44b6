/*
 * Drives the game one scripted step at a time through Play.Do (clicks, typing, waits, meeting
 * gifts, obstacles and the prize, going online) and checks the screen text each call returns,
 * along with game state and Play.Server's request log. Run starts a new game with Play.Start and
 * Play.PassAge and enters level 1. FinishLevel, WrongCodeScreen and Captcha build on Run to reach
 * the level-done screen and the wrong-code screen, and to read the four-digit captcha a panel
 * shows. The tests cover race-end totals, lives and LevelDone, revival by code online and offline,
 * and the once-a-day prize with its coupon form.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class DeathTests
{
	private static string Run()
	{
		Play.Start();
		Play.PassAge();
		// Returns the screen after the last step; the 2-second wait comes after the level's start
		// popup is closed.
		return Play.Do("click PlayButton", "click Level1", "click StartLevelClose", "wait 2");
	}

	/// <summary>Level 1's targets (300 m, 3 gifts) met, with the day's prize taken or not.</summary>
	private static string FinishLevel(bool prize)
	{
		Run();
		// With the prize, LevelDoneOk leads on to the coupon form, which the coupon tests rely on.
		if (prize)
			Play.Do("meet prize");
		return Play.Do("meet gift", "meet gift", "meet gift", "wait 30");
	}

	/// <summary>
	/// The screen after a rejected code. The first commit posts ShowEnterWrong only from the revive
	/// offer, which its forced step closes at once, so the test posts it as that screen would.
	/// </summary>
	private static string WrongCodeScreen()
	{
		Run();
		Play.Do("meet obstacle", "click RaceEndCancel");
		NotificationCenter.Post(NotificationType.ShowEnterWrong);
		// The one-second wait lets the posted screen show before its text is read.
		return Play.Do("wait 1");
	}

	private static string Captcha(string screen, string panel)
	{
		// Takes the four digits after the bracketed panel name, so "[WrongCaptchaCode] 4821" gives
		// "4821". With no match the group value is empty, so a missing panel shows up as a
		// rejected captcha, not an exception.
		return Regex.Match(screen, @"\[" + panel + @"\] (\d{4})").Groups[1].Value;
	}

	[Fact]
	public void ObstacleShowsTheTotalsAndOkRunsAgainAfterACount()
	{
		Run();
		Play.Do("meet gift");
		string screen = Play.Do("meet obstacle");
		// The fields are distance in metres, the run's gift count (1 after one gift) and a third
		// number, followed by the OK and cancel buttons.
		Assert.Matches(@"\[RaceEnd\] \d+m \| 1 \| \d+ \(RaceEndOk, RaceEndCancel\)", screen);
		// One obstacle takes lives from three to two; TheLastLifeSetsLevelDone counts them down to
		// zero.
		Assert.Contains("lives 2, dead", screen);
		Assert.Contains("[PauseCounter] 3", Play.Do("click RaceEndOk"));
		Assert.DoesNotContain("[RaceEnd]", Play.Do("wait 1"));
		// The count starts at 3 on OK and shows 1 two seconds later. At 3.5 seconds it is gone and
		// the run is back with lives still at 2.
		Assert.Contains("[PauseCounter] 1", Play.Do("wait 1"));
		screen = Play.Do("wait 1.5");
		Assert.DoesNotContain("[PauseCounter]", screen);
		Assert.Matches(@"energy \d+, lives 2 \[", screen);
	}

	[Fact]
	public void CancelGoesToGameOverWithTheRunInTheTotals()
	{
		Run();
		Play.Do("meet gift", "meet obstacle");
		string screen = Play.Do("click RaceEndCancel");
		Assert.StartsWith("[GameOver] Spelet är slut (StartMenuButton", screen);
		Assert.Equal(NGUIMenuScript.StatesMenuForPopup.GameOver, NGUIMenuScript.Instance.CurStatePopup);
		// AllGifts and AllDistance still hold the run's totals after the game is over.
		Assert.Equal(1, PlayerControllerLevels.Instance.AllGifts);
		Assert.True(PlayerControllerLevels.Instance.AllDistance > 0);
		// The death is not reported twice: no second RaceEnd and no second life used.
		Assert.DoesNotContain("[RaceEnd]", screen);
		Assert.Equal(2, LifeManager.Lifes);
		Assert.StartsWith("[MainMenuNew]", Play.Do("click StartMenuButton"));
	}

	[Fact]
	public void DeathAddsTheRunsGiftsToTheCoins()
	{
		Run();
		int coins = Finances.Coins;
		Play.Do("meet gift", "meet gift", "meet obstacle", "click RaceEndCancel");
		// Two gifts add exactly two coins, and the shop header shows the same sum.
		Assert.Equal(coins + 2, Finances.Coins);
		Play.Do("click StartMenuButton");
		Assert.StartsWith("[ShopHome] " + (coins + 2) + " (", Play.Do("click ShopButton"));
	}

	[Fact]
	public void TheLastLifeSetsLevelDone()
	{
		Run();
		// Trace: obstacles one to three leave 2, 1 and 0 lives, and LevelDone turns 1 only on the
		// third. The 3-second wait covers the count before the next obstacle.
		for (int life = 2; life >= 0; life--)
		{
			Play.Do("meet obstacle");
			Assert.Equal(life, LifeManager.Lifes);
			Assert.Equal(life == 0 ? 1 : 0, PlayerPrefs.GetInt("LevelDone", 0));
			Play.Do("click RaceEndOk", "wait 3");
		}
		// A further obstacle with no lives left keeps the count at 0.
		Play.Do("meet obstacle");
		Assert.Equal(0, LifeManager.Lifes);
	}

	[Fact]
	public void WrongCodeScreenRevivesWithAValidCodeAndTheCaptcha()
	{
		string screen = WrongCodeScreen();
		Assert.Contains("[CodeEnterWrong] Fel kod. Försök igen:", screen);
		string captcha = Captcha(screen, "WrongCaptchaCode");
		Play.Server.AddReviveCode("REVIVE-T1");
		// A wrong captcha sends nothing.
		int requests = Play.Server.RequestLog.Count(r => r.Contains("ActivateCode"));
		Play.Do("type WrongCode REVIVE-T1", "type WrongCaptcha 1", "click WrongCodeOk");
		Assert.Equal(requests, Play.Server.RequestLog.Count(r => r.Contains("ActivateCode")));
		screen = Play.Do("type WrongCaptcha " + captcha, "click WrongCodeOk");
		Assert.DoesNotContain("[CodeEnterWrong]", screen);
		Assert.DoesNotContain("[GameOver]", screen);
		// A valid code raises lives from 2 to 4 and the run resumes.
		Assert.Matches(@"lives 4 \[", screen);
		Assert.Contains("[HUDGroup]", screen);
		Assert.True(InGameScriptCS.Instance.IsRunning);
	}

	[Theory]
	[InlineData("NOSUCHCODE")]
	[InlineData("USED")]
	public void UsedOrBadCodeShowsTheMessageAndKeepsTheScreen(string code)
	{
		if (code == "USED")
		{
			// For USED, a code unique to this run is redeemed in a first game, so the second
			// game's attempt meets a code that is already used.
			code = "REVIVE-" + Guid.NewGuid().ToString("N");
			Play.Server.AddReviveCode(code);
			WrongCodeScreen();
			Play.Do("type WrongCode " + code, "type WrongCaptcha " + Captcha(Host.Screen(), "WrongCaptchaCode"), "click WrongCodeOk");
		}
		string screen = WrongCodeScreen();
		screen = Play.Do("type WrongCode " + code, "type WrongCaptcha " + Captcha(screen, "WrongCaptchaCode"), "click WrongCodeOk");
		Assert.Contains("[CodeMessage] Ogiltig kod (CodeMessageClose)", screen);
		Assert.Contains("[CodeEnterWrong]", screen);
		// A rejected code leaves lives at 2.
		Assert.Equal(2, LifeManager.Lifes);
		Assert.DoesNotContain("[CodeMessage]", Play.Do("click CodeMessageClose"));
	}

	[Fact]
	public void OfflineTheCodeGoesToTheNoConnectionScreenWhichRevivesOnceOnline()
	{
		string screen = WrongCodeScreen();
		Play.Server.AddReviveCode("REVIVE-T2");
		Play.Do("type WrongCode REVIVE-T2", "type WrongCaptcha " + Captcha(screen, "WrongCaptchaCode"));
		// The connection goes as OK is pressed, before a ping notices: the request fails.
		Application.internetReachability = NetworkReachability.NotReachable;
		screen = Play.Do("click WrongCodeOk");
		Assert.Contains("[CodeEnterWrongNoConnect] Ingen anslutning. Försök igen:", screen);
		Assert.DoesNotContain("[CodeEnterWrong]", screen);
		// The test reuses this captcha for both tries below, so it expects the value to stay the
		// same while the no-connect screen is open.
		string captcha = Captcha(Play.Do("online", "wait 3.5"), "NoConnectCaptchaCode");
		// Failing again keeps this screen for another try.
		Play.Do("type NoConnectCode REVIVE-T2", "type NoConnectCaptcha " + captcha);
		Application.internetReachability = NetworkReachability.NotReachable;
		Assert.Contains("[CodeEnterWrongNoConnect]", Play.Do("click NoConnectOk"));
		Play.Do("online", "wait 3.5");
		screen = Play.Do("type NoConnectCode REVIVE-T2", "type NoConnectCaptcha " + captcha, "click NoConnectOk");
		Assert.DoesNotContain("[CodeEnterWrongNoConnect]", screen);
		Assert.Matches(@"lives 4 \[", screen);
	}

	[Fact]
	public void ReviveScreenSendsTheCodeWithItsCaptcha()
	{
		Run();
		Play.Do("meet obstacle", "click RaceEndCancel");
		// Its notice closes it at once (the step is forced), so the test opens it.
		Host.Find("CodeEnter").GetComponent<ScreenBase>().Show();
		string screen = Play.Do("wait 1");
		Play.Server.AddReviveCode("REVIVE-T3");
		screen = Play.Do("type ReviveCodeInput REVIVE-T3", "type ReviveCaptcha " + Captcha(screen, "ReviveCaptchaCode"), "click ReviveOk");
		Assert.Contains(Play.Server.RequestLog, r => r.Contains("ActivateCode") && r.Contains("REVIVE-T3"));
		Assert.DoesNotContain("[CodeEnter]", screen);
		// A valid code here leads to the pause count, just as OK after a death does.
		Assert.Contains("[PauseCounter]", screen);
	}

	[Fact]
	public void CloseOnTheCodeScreenGoesToGameOver()
	{
		WrongCodeScreen();
		string screen = Play.Do("click WrongCodeClose");
		Assert.StartsWith("[GameOver]", screen);
		Assert.DoesNotContain("[CodeEnterWrong]", screen);
	}

	[Fact]
	public void LevelDoneWithThePrizeSendsTheCouponOnceForANumber()
	{
		// Ten digits starting with 07; the request is expected to carry 46 followed by the whole
		// number, such as 4607 and the eight random digits.
		string phone = "07" + new System.Random().Next(10000000, 99999999);
		Assert.Contains("[LevelInfo] Nivå 1 är klar | Grattis (LevelDoneOk)", FinishLevel(true));
		string screen = Play.Do("click LevelDoneOk");
		Assert.Contains("[CouponPopup] Du har vunnit en kupong!", screen);
		// The form gives way to the wrong-number popup.
		screen = Play.Do("type CouponTelephone 123", "click CouponOk");
		Assert.Contains("[CouponPopupWrongNumber] Ogiltigt telefonnummer", screen);
		Assert.DoesNotContain("[CouponPopup]", screen);
		Play.Do("click WrongNumberClose", "click CouponButton");
		// Unticked, OK sends nothing.
		screen = Play.Do("type CouponTelephone " + phone, "click CouponOk");
		Assert.Contains("[CouponPopup]", screen);
		screen = Play.Do("type CouponTelephone " + phone, "click CouponConditionsCheckBox", "click CouponOk");
		Assert.Contains(Play.Server.RequestLog, r => r.Contains("couponToken_V3b.php") && r.Contains("phone=46" + phone));
		Assert.StartsWith("[ChangeLevel] (BackButton, Level1, Level2, Level3)", screen);
		Assert.Equal(0, PlayerPrefs.GetInt("GetCoupon"));

		// Another device, the same number: the "issued" popup.
		FinishLevel(true);
		Play.Do("click LevelDoneOk");
		screen = Play.Do("type CouponTelephone " + phone, "click CouponConditionsCheckBox", "click CouponOk");
		Assert.Contains("[CouponNumberWronge] Numret har redan fått en kupong (IssuedClose)", screen);
		screen = Play.Do("click IssuedClose");
		Assert.StartsWith("[ChangeLevel] (BackButton, Level1, Level2, Level3)", screen);
		Assert.Equal(0, PlayerPrefs.GetInt("GetCoupon"));
	}

	[Fact]
	public void ClosedFormsLeaveTheCouponButtonThatOpensThemAgain()
	{
		FinishLevel(true);
		Play.Do("click LevelDoneOk");
		// The form closes to the levels, its coupon button on.
		string screen = Play.Do("click CouponClose");
		Assert.StartsWith("[ChangeLevel] (BackButton, Level1, Level2, Level3, CouponButton)", screen);
		Assert.DoesNotContain("[CouponPopup]", screen);
		// Closing sets CloseEnterNumber to 1, and the levels list then includes CouponButton.
		Assert.Equal(1, PlayerPrefs.GetInt("CloseEnterNumber"));
		// OK on the placeholder fails as a wrong number; that popup closes the same way.
		Assert.Contains("[CouponPopupWrongNumber]", Play.Do("click CouponButton", "click CouponOk"));
		screen = Play.Do("click WrongNumberClose");
		Assert.StartsWith("[ChangeLevel] (BackButton, Level1, Level2, Level3, CouponButton)", screen);
	}

	[Fact]
	public void TheGiftTokenComesOnceADaySoTheSecondLevelHasNoPrize()
	{
		// A device id unique to this run, so its first start is not affected by earlier runs on
		// other ids.
		string device = "device-" + Guid.NewGuid().ToString("N");
		Play.Start(device);
		Play.PassAge();
		Play.Do("click PlayButton", "click Level1", "click StartLevelClose", "wait 2");
		Assert.True(Scene.Player.GetComponent<ElementsGeneratorCS>().Spawnprize);
		// The second start reuses the device and skips PassAge. Spawnprize is now false, and the
		// prize met below does not lead to the coupon form.
		Play.Start(device);
		Play.Do("click PlayButton", "click Level1", "click StartLevelClose", "wait 2");
		Assert.False(Scene.Player.GetComponent<ElementsGeneratorCS>().Spawnprize);
		Play.Do("meet prize", "meet gift", "meet gift", "meet gift", "wait 30");
		// No prize taken: OK goes straight to the levels.
		Assert.StartsWith("[ChangeLevel] (BackButton, Level1, Level2, Level3)", Play.Do("click LevelDoneOk"));
	}
}
