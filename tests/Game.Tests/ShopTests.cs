/*
 * Shop, tree, code and settings tests through the Play harness. Restart saves the prefs to a
 * temporary file and clears Finances' static costume table as a new process would. It then
 * rebuilds the scene from those prefs, so purchases and toggles are checked as they come back.
 * Dispose clears the same table after each test. Tests that change the server's meal count or
 * codes act on the shared static GameServer.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

public class ShopTests : IDisposable
{
	/// <summary>Leaves no owned costume behind for the next test.</summary>
	public void Dispose()
	{
		// Finances keeps owned costumes in a static table that would otherwise outlive the test.
		NewProcess();
	}

	/// <summary>
	/// Quits and starts the game again on the same device, keeping the prefs. A new process has empty
	/// statics, and Finances keeps the owned costumes in one.
	/// </summary>
	private static string Restart()
	{
		// The prefs go through a temporary file so the rebuilt scene can read them back, and the
		// file is removed afterwards.
		string path = Path.GetTempFileName();
		PlayerPrefs.FilePath = path;
		PlayerPrefs.Save();
		NewProcess();
		Scene.Build();
		EngineLoop.Run(2.5f);
		PlayerPrefs.FilePath = null;
		File.Delete(path);
		return Host.Screen();
	}

	/// <summary>
	/// Uses reflection to clear Finances' private static CostumesInfo table. If that field is
	/// renamed, GetField returns null and the call throws.
	/// </summary>
	private static void NewProcess()
	{
		((IDictionary)typeof(Finances).GetField("CostumesInfo", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
	}

	private static string NewCode()
	{
		// "T" plus eight hex characters makes a nine-character code, registered on the server
		// before use.
		string code = "T" + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpperInvariant();
		Play.Server.AddCapCode(code);
		return code;
	}

	[Fact]
	public void TreeShowsTheServersMealsWithTheFill()
	{
		// 12345 meals fill the tree image to 1 - 12345/100000 = 0.87655.
		Play.Server.Meals = 12345;
		Play.Start();
		Play.PassAge();
		string screen = Play.Do("click TreeButton");
		Assert.Contains("Just nu har vi tillsammans", screen);
		// The count is grouped in threes with spaces.
		Assert.Contains("donerat 12 345 måltider", screen);
		CreastmasTree tree = Scene.Menu(NGUIMenuScript.NGUIMenus.CreastmasTree).GetComponent<CreastmasTree>();
		Assert.Equal(0.87655f, tree.Current.fillAmount, 5);
		Assert.True(tree.CurrentStar.gameObject.activeSelf);
	}

	[Fact]
	public void MealsAreSpacedByTheirLengthAndTheFullTreeSwapsTheStar()
	{
		Play.Start();
		Play.PassAge();
		Play.Server.Meals = 1234;
		Assert.Contains("donerat 1 234 måltider", Play.Do("click TreeButton"));
		Play.Server.Meals = 123456;
		Assert.Contains("donerat 123 456 måltider", Play.Do("click BackButton", "click TreeButton"));
		Play.Server.Meals = 100000;
		Play.Do("click BackButton", "click TreeButton");
		CreastmasTree tree = Scene.Menu(NGUIMenuScript.NGUIMenus.CreastmasTree).GetComponent<CreastmasTree>();
		// At 100000 meals the fill is 0 and the white star replaces the current star.
		Assert.Equal(0f, tree.Current.fillAmount);
		Assert.False(tree.CurrentStar.gameObject.activeSelf);
		Assert.True(tree.WhiteStar.gameObject.activeSelf);
		// Puts back the count the first test expects, since Server is shared.
		Play.Server.Meals = 12345;
	}

	[Fact]
	public void CapCodeIsCheckedOnceAndGivesTwoLives()
	{
		string code = NewCode();
		Play.Start();
		Play.PassAge();
		Play.Do("click TreeButton", "click SendCodeButton", "type CodeInput " + code);
		Assert.Contains("[EnterCode] Good Job!  You got 2 lifes.  Tap to close.", Play.Do("click SendButton"));
		// Two lives are added to the 3 a fresh install has.
		Assert.Equal(5, LifeManager.Lifes);
		Assert.DoesNotContain("Good Job!", Play.Do("click UISprite"));
		Assert.Contains("This code is already used. Tap to close.", Play.Do("click SendButton"));
		Assert.Equal(5, LifeManager.Lifes);
	}

	[Fact]
	public void CodeOfWrongLengthOrUnknownGivesNoLives()
	{
		Play.Start();
		Play.PassAge();
		// Eight characters is the wrong length, since valid codes have nine. ZZZ999999 has nine
		// but is unknown.
		Play.Do("click TreeButton", "click SendCodeButton", "type CodeInput CAP12345");
		Assert.Contains("Wrong length! Tap to close.", Play.Do("click SendButton"));
		Play.Do("click UISprite", "type CodeInput ZZZ999999");
		Assert.Contains("Wrong code! Tap to close.", Play.Do("click SendButton"));
		Assert.Equal(3, LifeManager.Lifes);
	}

	[Fact]
	public void PurchaseAndUpgradeTakeCoinsAndLastAfterARestart()
	{
		NewProcess();
		Play.Start();
		Play.PassAge();
		// 30000 coins: the costume costs 20000 and the upgrade 5000, leaving 5000.
		Finances.Coins = 30000;
		Assert.Contains("[ShopCostumes] 30000", Play.Do("click ShopButton", "click CostumesButton"));
		Assert.Contains("[ShopCostumes] 10000", Play.Do("click BuyUnderpants", "click EquipUnderpants"));
		Assert.True(Finances.HasCostume(Finances.Costumes.Underpants));
		Assert.True(Scene.Player.transform.Find("UnderpantsCostume").gameObject.activeSelf);
		Assert.Contains("[ShopPowerups] 5000", Play.Do("click BackButton", "click ShopButton", "click PowerupsButton", "click UpgradeRage"));
		Assert.Equal(2, Finances.RageLevel);

		// Coins, costume and upgrade level come back from the saved prefs after the restart.
		Assert.Contains("[ShopHome] 5000", Restart() + Play.Do("click ShopButton"));
		Assert.True(Finances.HasCostume(Finances.Costumes.Underpants));
		Assert.Equal(Finances.Costumes.Underpants, Costumes.CurrentCostume);
		Assert.False(Scene.Player.transform.Find("KnightCostume").gameObject.activeSelf);
		Assert.Equal(2, Finances.RageLevel);
	}

	[Fact]
	public void TooFewCoinsLeaveCoinsAndLevelsUnchanged()
	{
		NewProcess();
		Play.Start();
		Play.PassAge();
		// A fresh install has 1000 coins, below the 5000 price, so neither upgrade is made.
		Play.Do("click ShopButton", "click PowerupsButton", "click UpgradeMagnetism", "click UpgradeSuperSledge");
		Assert.Equal(1, Finances.MagnetismLevel);
		Assert.Contains("[ShopCostumes] 1000", Play.Do("click BackButton", "click ShopButton", "click CostumesButton", "click BuyUnderpants"));
		Assert.False(Finances.HasCostume(Finances.Costumes.Underpants));
	}

	[Fact]
	public void SoundAndMusicToggleAndStaySoAfterARestart()
	{
		Play.Start();
		Play.PassAge();
		Assert.Contains("Ljud på | Musik på", Play.Do("click SettingsButton"));
		Assert.Contains("Ljud av | Musik av", Play.Do("click SoundToggle", "click MusicToggle"));
		Assert.False(SoundManagerCS.Instance.SoundEnabled);
		Assert.False(SoundManagerCS.Instance.MusicEnabled);

		Restart();
		Assert.False(SoundManagerCS.Instance.SoundEnabled);
		Assert.False(SoundManagerCS.Instance.MusicEnabled);
		Assert.Contains("Ljud av | Musik av", Play.Do("click SettingsButton"));
		// One click turns a saved "off" back on.
		Assert.Contains("Ljud på | Musik av", Play.Do("click SoundToggle"));
		Assert.True(SoundManagerCS.Instance.SoundEnabled);
		Assert.False(SoundManagerCS.Instance.MusicEnabled);
	}

	[Fact]
	public void LinksPrintTheAddressOpened()
	{
		Play.Start();
		Play.PassAge();
		Play.Do("click SettingsButton", "click TermsLink", "click SupportLink", "click MoreGamesButton");
		Assert.Contains("[Greetings]", Play.Do("click GreetingsButton", "type GreetingsInput God Jul"));
		// Sending closes the greetings screen.
		Assert.DoesNotContain("[Greetings]", Play.Do("click GreetingsSend"));
		string log = Play.Log.ToString();
		Assert.Contains("Opening http://game.example/villkor", log);
		Assert.Contains("Opening mailto:support@game.example", log);
		Assert.Contains("Opening http://moregames.example/links/kr/kr001", log);
		// The subject and body are percent-encoded in the mail address.
		Assert.Contains("Opening mailto:greetings@shop.example?subject=J%c3%b3lakve%c3%b0ja%20fyrir%20pakkaleikinn&body=God%20Jul", log);
	}

	[Fact]
	public void InstructionPagesStepWithinTheirEnds()
	{
		Play.Start();
		Play.PassAge();
		string first = Play.Do("click InstructionsButton");
		// The first page has no Prev button and the last has no Next.
		Assert.Contains("[InstructionsMenu] Svep för att styra | 1/3 (HomeButton, NextButton)", first);
		Assert.Contains("Tryck två gånger för att anfalla | 2/3 (HomeButton, PrevButton, NextButton)", Play.Do("click NextButton"));
		Assert.Contains("Samla bokstäverna | 3/3 (HomeButton, PrevButton)", Play.Do("click NextButton"));
		Assert.Contains("| 2/3", Play.Do("click PrevButton"));
	}

	[Fact]
	public void HelpersDoTheirPartInTheScene()
	{
		Play.Start();
		// At the engine's 60 fps the counter reads 60.00 and shows green.
		Assert.Equal("60.00 FPS", HUDFPS.Instance.GetComponent<GUIText>().text);
		Assert.Equal(Color.green, HUDFPS.Instance.GetComponent<GUIText>().material.color);
		UITexture background = Scene.Menu(NGUIMenuScript.NGUIMenus.MainMenuNew).transform.Find("Background").GetComponent<UITexture>();
		Assert.Equal(1280, background.width);
		Assert.Equal(720, background.height);
		// The GC object is inactive in the built scene.
		Assert.False(Host.Find("GC").activeSelf);
		Assert.Contains(Host.Find("Trailer").GetComponent<TrailerController>().Tracks, t => t.activeSelf);
		XMLPrefs.Save("Tomte", "Rudolf Åström");
		Assert.Equal("Rudolf Åström", XMLPrefs.Load<string>("Tomte"));

		GameObject board = Host.Find("AdBoard");
		int shown = Array.IndexOf(board.GetComponent<SwitchAd>().Materials, board.GetComponent<MeshRenderer>().sharedMaterial);
		board.SetActive(false);
		board.SetActive(true);
		// Re-enabling the board moves it to the next of six materials named Ad1 to Ad6. Index i
		// has the name Ad(i+1), so the next one is Ad((shown+1)%6 + 1).
		Assert.Equal("Ad" + ((shown + 1) % 6 + 1), board.GetComponent<MeshRenderer>().sharedMaterial.name);

		Play.PassAge();
		Play.Do("click MenuButton", "click HowToPlayButton", "click TutorImage");
		Assert.Equal("Tutor1", Host.Find("TutorImage").GetComponent<UITexture>().mainTexture.name);
		// Two more clicks bring the image back to Tutor1.
		Play.Do("click TutorImage", "click TutorImage");
		Assert.Equal("Tutor1", Host.Find("TutorImage").GetComponent<UITexture>().mainTexture.name);
	}
}
