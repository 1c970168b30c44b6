/*
 * Gameplay tests of level 1 and the run mechanics through the Play harness. Each test starts from
 * a fresh install, passes the age gate and opens level 1. Screens, component state and prefs are
 * then checked after swipes, taps, waits and "meet" commands. Covered are movement, attacks and
 * rage, chests, word letters, gift targets, pause, prizes, tutorial hints and sound settings.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RunTests
{
	/// <summary>A fresh install's first run of level 1: the instructions closed, then the intro.</summary>
	private static string Run()
	{
		Play.Start();
		Play.PassAge();
		Play.Do("click PlayButton", "click Level1", "click HomeButton");
		return Play.Do("click StartLevelClose");
	}

	private static string AttackAndMeet(string what)
	{
		// A double tap starts an attack, so the object is met while attacking.
		return Play.Do("tap", "tap", "meet " + what);
	}

	[Fact]
	public void LevelOneShowsItsTargetsThenRunsAndTheMileageGrows()
	{
		Play.Start();
		Play.PassAge();
		Assert.StartsWith("[ChangeLevel]", Play.Do("click PlayButton"));
		string screen = Play.Do("click Level1");
		// Level 1's targets: 300 metres and 3 gifts.
		Assert.Contains("[StartLevelMessages] 300 | 3 | Spring meter och samla paket:", screen);
		// The first play shows the instructions; home clears the flag and readies the level again.
		Assert.Contains("[InstructionsMenu]", screen);
		screen = Play.Do("click HomeButton");
		Assert.DoesNotContain("[InstructionsMenu]", screen);
		Assert.Equal(0, PlayerPrefs.GetInt("FirstPlay"));
		Assert.Contains("[StartLevelMessages]", screen);
		Assert.False(InGameScriptCS.Instance.bGameRunning);

		screen = Play.Do("click StartLevelClose");
		Assert.DoesNotContain("[StartLevelMessages]", screen);
		Assert.Contains("[HUDGroup]", screen);
		float start = ControllerScriptCS.Instance.getCurrentMileage();
		screen = Play.Do("wait 2");
		// Two seconds give 19–22 m, about 10 m/s.
		Assert.InRange(ControllerScriptCS.Instance.getCurrentMileage() - start, 19f, 22f);
		Assert.Contains("Run: level 1, ", screen);
		Assert.True(InGameScriptCS.Instance.Energy < InGameScriptCS.MaxEnergy);
		Assert.True(Time.timeScale >= 1f);
	}

	[Fact]
	public void SwipesJumpSlideAndStrafeThenSwitchBack()
	{
		Run();
		foreach (string[] move in new[] { new[] { "up", "Jump" }, new[] { "down", "Slide" }, new[] { "left", "StrafeLeft" }, new[] { "right", "StrafeRight" } })
		{
			// The screen shows the player's state with the move's name while the move lasts.
			Assert.Contains(" Run " + move[1] + "]", Play.Do("swipe " + move[0]));
			Assert.Contains("[Alive Run]", Play.Do("wait 1"));
		}
		// In the air the player neither jumps again nor slides.
		Play.Do("swipe up", "swipe down");
		Assert.DoesNotContain("Slide", Play.Do("wait 0.3"));
	}

	[Fact]
	public void DoubleTapAttacksAndFiveTrollsBringRageThatDrains()
	{
		Run();
		// A single tap doesn't attack.
		Assert.DoesNotContain("attacking", Play.Do("tap"));
		// The wait keeps these two taps apart from the single tap above.
		Assert.Contains("attacking [Alive Run Attack]", Play.Do("wait 1", "tap", "tap"));
		Assert.DoesNotContain("Attack", Play.Do("wait 1"));

		PlayerController player = PlayerController.Instance;
		for (int troll = 1; troll <= 4; troll++)
		{
			AttackAndMeet("troll");
			// Each troll met while attacking adds 0.2 to the rage meter, so the fifth fills it.
			Assert.Equal(0.2f * troll, player.Rage.value, 3);
		}
		Assert.False(player.InRage);
		AttackAndMeet("troll");
		Assert.True(player.InRage);
		Play.Do("wait 3");
		// In rage the player's scale is close to 2.
		Assert.InRange(player.transform.localScale.x, 1.9f, 2f);
		// RageLevel 1: the meter empties over 10 s.
		Assert.InRange(player.Rage.value, 0.6f, 0.8f);
		// 10.5 s after the rage began it has ended. The troll count is reset and the scale is
		// shrinking back.
		Play.Do("wait 7.5");
		Assert.False(player.InRage);
		Assert.Equal(0, player.Trolls);
		Assert.True(player.Rage.value < 0.01f);
		Assert.InRange(player.transform.localScale.x, 1f, 1.5f);
	}

	[Fact]
	public void TrollOrChestMetWithoutAttackStopsThePlayer()
	{
		Run();
		// Met without an attack, either object ends the run.
		Assert.Contains(", dead", Play.Do("meet troll"));
		Run();
		Assert.Contains(", dead", Play.Do("meet chest"));
	}

	[Fact]
	public void ChestMetWhileAttackingIsBlownUp()
	{
		Run();
		AttackAndMeet("chest");
		Assert.False(InGameScriptCS.Instance.bPlayerDead);
		// The chest object is removed while its particle copy remains.
		Assert.Null(Host.Find("Chest"));
		// The particle's copy stays where the chest was, for 5 s.
		Assert.NotNull(Host.Find("ChestParticle"));
		Play.Do("wait 5");
		Assert.Null(Host.Find("ChestParticle"));
	}

	[Fact]
	public void LettersAreMarkedAndTheWholeWordGivesAThousand()
	{
		Run();
		TooltipLastterController word = TooltipLastterController.Instance;
		Assert.Contains("[WordInfo] Samla ordets bokstäver!", Play.Do("meet letter C"));
		// C is the word's first letter: it is marked found and its label turns red, and R comes
		// next.
		Assert.True(word.AllLettersForWord[0].Find);
		Assert.Equal(Color.red, word.AllLettersForWord[0].Label.color);
		Assert.Equal("R", word.GetNextLetter());
		// A letter not in the word marks nothing; each S of CRISTMAS needs its own pickup.
		Play.Do("meet letter X", "meet letter S");
		Assert.Equal(2, word.AllLettersForWord.Count(l => l.Find));
		string screen = Play.Do("meet letter R", "meet letter I", "meet letter T", "meet letter M", "meet letter A");
		// No points until every letter of the word is found.
		Assert.Equal(0, word.PontWords);
		Assert.DoesNotContain("[WordComplete]", screen);
		screen = Play.Do("meet letter S");
		Assert.Contains("[WordComplete] Ordet är klart: +1000 poäng!", screen);
		Assert.Contains("word points 1000", screen);
		// The completion message is gone within 6 s.
		Assert.DoesNotContain("[WordComplete]", Play.Do("wait 6"));
		Assert.Equal(1000, word.PontWords);
	}

	[Fact]
	public void GiftsCountAndTheTargetsReachedEndTheLevel()
	{
		Run();
		// The HUD shows the gift count right after the distance.
		Assert.Contains("m | 2 | ", Play.Do("meet gift", "meet gift"));
		// The distance alone does not end the level.
		Play.Do("wait 31");
		Assert.True(InGameScriptCS.Instance.bGameRunning);
		// Two gifts counted so far.
		Assert.Equal(2, PowerupsMainControllerCS.Instance.getCurrencyUnits());
		string screen = Play.Do("meet gift");
		// The third gift meets the gift target after the distance target (31 s at about 10 m/s
		// passes 300 m), which ends the level.
		Assert.Contains("[LevelInfo] Nivå 1 är klar | Grattis (LevelDoneOk)", screen);
		Assert.False(InGameScriptCS.Instance.bGameRunning);
		// The saved level moves on to 2.
		Assert.Equal(2, PlayerPrefs.GetInt("Level"));

		Assert.StartsWith("[ChangeLevel]", Play.Do("click LevelDoneOk"));
		Assert.Equal(3, PlayerControllerLevels.Instance.AllGifts);
		// Level 2 doubles the targets: 600 and 6.
		Assert.Contains("[StartLevelMessages] 600 | 6", Play.Do("click Level2"));
		Play.Do("click StartLevelClose");
		Assert.Contains("Run: level 2, ", Play.Do("wait 1"));
		// The gift count starts again at zero for the new level.
		Assert.Equal(0, PowerupsMainControllerCS.Instance.getCurrencyUnits());
	}

	[Fact]
	public void PauseStopsTheRunAndResumeCountsThreeTwoOne()
	{
		Run();
		string screen = Play.Do("click PauseButton");
		Assert.Contains(", paused", screen);
		float mileage = ControllerScriptCS.Instance.getCurrentMileage();
		float energy = InGameScriptCS.Instance.Energy;
		Play.Do("wait 2");
		// While paused, neither mileage nor energy changes.
		Assert.Equal(mileage, ControllerScriptCS.Instance.getCurrentMileage());
		Assert.Equal(energy, InGameScriptCS.Instance.Energy);
		// Swipes do nothing while paused.
		Assert.DoesNotContain("Jump", Play.Do("swipe up"));

		// The second press starts a 3-2-1 countdown instead of resuming at once.
		Assert.Contains("[PauseCounter] 3", Play.Do("click PauseButton"));
		Assert.Contains("[PauseCounter] 2", Play.Do("wait 1"));
		// A press during the count is ignored.
		Assert.Contains("[PauseCounter] 1", Play.Do("click PauseButton", "wait 0.45"));
		screen = Play.Do("wait 1");
		Assert.DoesNotContain("[PauseCounter]", screen);
		Assert.DoesNotContain("paused", screen);
		Assert.True(ControllerScriptCS.Instance.getCurrentMileage() > mileage);
	}

	[Fact]
	public void PrizeCountsOnlyWherePlacedAndTutorialTriggersShowHints()
	{
		Run();
		ElementsGeneratorCS elements = InGameScriptCS.Instance.GetComponent<ElementsGeneratorCS>();
		// A prize is placed on this run. Meeting it sets GetCoupon to 1 and stops further placing.
		Assert.True(elements.Spawnprize);
		Play.Do("meet prize");
		Assert.Equal(1, PlayerPrefs.GetInt("GetCoupon"));
		Assert.False(elements.Spawnprize);
		PlayerPrefs.SetInt("GetCoupon", 0);
		// With no prize placed, meeting one counts nothing.
		Play.Do("meet prize");
		Assert.Equal(0, PlayerPrefs.GetInt("GetCoupon"));

		// A hint slides 3×(1+…+10) = 165 along its way from 30 back.
		Play.Do("meet tutorial Left");
		// 30 - 165 = -135.
		Assert.Equal(-135f, Host.Find("ArrowLeft").transform.localPosition.x, 3);
		Play.Do("meet tutorial Passed");
		// The "Passed" trigger records the tutorial as done in the prefs.
		Assert.Equal(1, PlayerPrefs.GetInt("TutorPassed"));
		Play.Do("swipe up", "wait 1");
		// After the swipe the up arrow is back at 0.
		Assert.Equal(0f, Host.Find("ArrowUp").transform.localPosition.y);
	}

	[Fact]
	public void SoundSwitchedOffIsKeptAndSilencesTheRun()
	{
		Run();
		SoundManagerCS.Instance.toggleSoundEnabled(false);
		SoundManagerCS.Instance.toggleMusicEnabled(false);
		// The default of 1 in GetInt shows that a 0 was actually written.
		Assert.Equal(0, PlayerPrefs.GetInt("FX", 1));
		Assert.Equal(0, PlayerPrefs.GetInt("Music", 1));
		Play.Do("swipe down", "wait 1");
		// With effects off, no slide sound is logged. After switching them back on it is.
		Assert.DoesNotContain("Sound: Slide", Play.Log.ToString());
		SoundManagerCS.Instance.toggleSoundEnabled(true);
		Play.Do("swipe down", "wait 1");
		Assert.Contains("Sound: Slide", Play.Log.ToString());
	}
}
