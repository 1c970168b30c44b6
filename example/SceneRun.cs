// The host's part: the run's popups, the word of letters, the tutorial hints, and the contacts that the
// physics engine would deliver to the player's front collider.
using System.Collections.Generic;
using UnityEngine;

public static partial class Scene
{
	private static int _met;

	private static void BuildRun()
	{
		ScreenBase intro = Popup(Popups, "StartLevelMessages");
		StartLevelMessage introMessage = intro.gameObject.AddComponent<StartLevelMessage>();
		introMessage.AchivmentController = Player.GetComponent<AchivmentController>();
		introMessage.DistanceGroup = Child(intro.gameObject, "DistanceTarget").transform;
		introMessage.Distance = Label(introMessage.DistanceGroup.gameObject, "TargetDistance");
		introMessage.GiftsGroup = Child(intro.gameObject, "GiftsTarget").transform;
		introMessage.Gifts = Label(introMessage.GiftsGroup.gameObject, "TargetGifts");
		introMessage.InfoEndGame = Label(intro.gameObject, "InfoEndGame", "Sista nivån: spring så långt du kan!");
		introMessage.InfoOtherGame = Label(intro.gameObject, "InfoOtherGame", "Spring meter och samla paket:");
		introMessage.CloseButton = Button<UIButton>(intro.gameObject, "StartLevelClose");
		Login.StartLevelMessages = intro;

		GameObject word = Child(UIRoot, "Word");
		word.AddComponent<UIPanel>();
		TooltipLastterController letters = word.AddComponent<TooltipLastterController>();
		letters.AllLettersForWord = new List<TooltipLastterController.Letter>();
		letters.PrefabLeter = Child(word, "LetterPrefab");
		letters.PrefabLeter.AddComponent<UISprite>();
		Label(letters.PrefabLeter, "Letter");
		letters.PrefabLeter.SetActive(false);
		letters.ParentForLetters = Child(word, "Letters").transform;
		letters.ActivateInfoScreen = Screen(Popups, "WordInfo");
		Label(letters.ActivateInfoScreen.gameObject, "WordInfoText", "Samla ordets bokstäver!");
		letters.CouponeGetScreen = Screen(Popups, "CouponeGet");
		letters.CompliteWordScreen = Screen(Popups, "WordComplete");
		Label(letters.CompliteWordScreen.gameObject, "WordCompleteText", "Ordet är klart: +1000 poäng!");
		letters.LevelInfoScreen = Screen(Popups, "LevelInfo");
		letters.Label = Label(letters.LevelInfoScreen.gameObject, "LevelInfoText");
		letters.LabelTextCongratulations = Label(letters.LevelInfoScreen.gameObject, "LevelInfoCongratulations");
		Button<UIButton>(letters.LevelInfoScreen.gameObject, "LevelDoneOk").onClick.Add(new EventDelegate(Login.OnClickOkLevelDone));

		// The ad banner before a run; nothing in the game's code opens it.
		GameObject banner = Menu(NGUIMenuScript.NGUIMenus.Banner);
		banner.AddComponent<UIElementTransition>().hiddenPosition = HiddenPosition;
		TimerAd timerAd = banner.AddComponent<TimerAd>();
		timerAd.timer = Label(banner, "BannerTimer");
		timerAd.text = Label(banner, "BannerText");
		timerAd.textFact = Label(banner, "BannerFact");

		GameObject hints = Child(Player, "Tutor");
		Tutor tutor = hints.AddComponent<Tutor>();
		foreach (string hint in new[] { "ArrowDown", "ArrowLeft", "ArrowRight", "ArrowUp", "ImageInfo", "ObjKillAnOrc", "ObjBreakTheChest", "ObjEnrage", "Colliders" })
			Set(tutor, hint, Child(hints, hint));
	}

	/// <summary>
	/// A contact in the run: the host makes the object met (its kind in its tag and name) and delivers
	/// OnTriggerEnter to the player's front collider, as the physics engine would.
	/// </summary>
	public static void Meet(string what)
	{
		string[] parts = what.Split(new[] { ' ' }, 2);
		string kind = parts[0].ToLowerInvariant();
		string arg = parts.Length > 1 ? parts[1].Trim() : "";
		GameObject met;
		switch (kind)
		{
			case "obstacle": met = Met("Obstacle", "Obstacle"); break;
			case "gift": met = Met("Gift", "Gift"); break;
			case "prize": met = Met("Prize", "Prize"); break;
			case "letter": met = Met("Letter", arg.ToUpperInvariant()); break;
			case "tutorial": met = Met("Tutorial", arg); break;
			case "troll":
				met = Met("Enemy", "Troll");
				met.AddComponent<Animation>();
				met.AddComponent<TrollController>();
				break;
			case "chest":
				met = Met("Obstacle", "Chest");
				met.AddComponent<ObstacleDestoyer>().Particle = Child(met, "ChestParticle");
				break;
			default:
				System.Console.WriteLine("meet obstacle|gift|letter X|troll|chest|tutorial NAME|prize");
				return;
		}
		FrontCollider.SendMessage("OnTriggerEnter", met.GetComponent<Collider>(), SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>Each object met stands further along the track, as the run goes on.</summary>
	private static GameObject Met(string tag, string name)
	{
		GameObject met = new GameObject(name);
		met.tag = tag;
		met.transform.position = new Vector3(0f, 0f, 10f * ++_met);
		met.AddComponent<BoxCollider>();
		return met;
	}
}
