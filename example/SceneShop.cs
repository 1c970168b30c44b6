// The host's part: the Christmas tree and cap codes, the shop, the settings and links, and the helpers.
using System.Collections.Generic;
using UnityEngine;

public static partial class Scene
{
	private static void BuildShop()
	{
		// Runs the tree, shop buttons, settings, instructions and helper builders in that order.
		BuildTree();
		BuildShopButtons();
		BuildSettings();
		BuildInstructions();
		BuildHelpers();
	}

	/// <summary>The tree with its meal count and fill, and the code entry that hands its text to CodeColaHelper.</summary>
	private static void BuildTree()
	{
		GameObject tree = Menu(NGUIMenuScript.NGUIMenus.CreastmasTree);
		CreastmasTree meals = tree.AddComponent<CreastmasTree>();
		meals.Label = Label(tree, "Meals");
		meals.Current = Child(tree, "TreeFill").AddComponent<UISprite>();
		meals.CurrentStar = Child(tree, "CurrentStar").AddComponent<UITexture>();
		meals.WhiteStar = Child(tree, "WhiteStar").AddComponent<UITexture>();
		// Only the white star is hidden when it is built; the current star and the fill stay
		// active.
		meals.WhiteStar.gameObject.SetActive(false);

		GameObject enterCode = Menu(NGUIMenuScript.NGUIMenus.EnterCode);
		// The helper sits on its own root object and gets the EnterCode menu as its _scrollRoot,
		// with "CodeAnswer" as its _spriteName.
		CodeColaHelper helper = Root("CodeColaHelper").AddComponent<CodeColaHelper>();
		helper._scrollRoot = enterCode;
		helper._spriteName = "CodeAnswer";
		Root("CodeColaCaptchaManager").AddComponent<CodeColaCaptchaManager>();
		// Button<T> here yields a UIInput, so the code field is made by the same helper as the
		// buttons.
		UIInput code = Button<UIInput>(enterCode, "CodeInput");
		// The lambda reads code.value when Send is clicked, not when it is built, so it sends
		// whatever has been typed by then.
		Button<UIButton>(enterCode, "SendButton").onClick.Add(new EventDelegate(() => helper.StartCheckCode(code.value)));
	}

	/// <summary>The costume and power-up buttons, wired as the inspector would; the costumes the player wears.</summary>
	private static void BuildShopButtons()
	{
		Costumes costumes = Player.AddComponent<Costumes>();
		List<Costumes.CostumeObject> items = new List<Costumes.CostumeObject>();
		GameObject shopCostumes = Menu(NGUIMenuScript.NGUIMenus.ShopCostumes);
		foreach (Finances.Costumes costume in new[] { Finances.Costumes.Knight, Finances.Costumes.Underpants })
		{
			// Each costume's object is a child of Player named from the enum value, so Knight
			// gives "KnightCostume".
			items.Add(new Costumes.CostumeObject { Costume = costume, Object = Child(Player, costume + "Costume") });
			// A costume with a cost of 0 or less gets no Buy button, only Equip.
			if (Finances.GetCostumeCost(costume) > 0)
				Button<UIButton>(shopCostumes, "Buy" + costume).onClick.Add(new EventDelegate(() => Finances.BuyCostume(costume)));
			Button<UIButton>(shopCostumes, "Equip" + costume).onClick.Add(new EventDelegate(() => Costumes.Equip(costume)));
		}
		// Items holds Knight first, then Underpants, in the loop's order.
		costumes.Items = items.ToArray();

		GameObject shopPowerups = Menu(NGUIMenuScript.NGUIMenus.ShopPowerups);
		foreach (PowerupsMainControllerCS.PowerUps powerUp in new[] { PowerupsMainControllerCS.PowerUps.Magnetism, PowerupsMainControllerCS.PowerUps.Rage, PowerupsMainControllerCS.PowerUps.SuperSledge })
			Button<UIButton>(shopPowerups, "Upgrade" + powerUp).onClick.Add(new EventDelegate(() => Finances.Upgrade(powerUp)));
	}

	/// <summary>Sound and music toggles, the Facebook toggle, the links and the greetings mail.</summary>
	private static void BuildSettings()
	{
		GameObject settings = Menu(NGUIMenuScript.NGUIMenus.Settings);
		// Both toggles are the same ToggleButton type; activeSound is the only field set
		// differently, true here and false for music.
		Toggle<ToggleButton>(settings, "SoundToggle", "Ljud på", "Ljud av").activeSound = true;
		Toggle<ToggleButton>(settings, "MusicToggle", "Musik på", "Musik av").activeSound = false;
		FacebookToggle facebook = Toggle<FacebookToggle>(settings, "FacebookToggle", "Logga ut", "Logga in");
		// Toggle made enabledSprite from its "on" text, "Logga ut", so the enabled label becomes
		// LabelLogout and the disabled "Logga in" label becomes LabelLogin.
		facebook.LabelLogout = facebook.enabledSprite.GetComponent<UILabel>();
		facebook.LabelLogin = facebook.disabledSprite.GetComponent<UILabel>();
		Button<UrlButtonHandler>(settings, "TermsLink").pageURL = "http://game.example/villkor";
		UrlButtonHandler support = Button<UrlButtonHandler>(settings, "SupportLink");
		// This link holds a mail address rather than a page, and Mail is set alongside it.
		support.pageURL = "support@game.example";
		support.Mail = true;
		Button<MoreGamesHandler>(settings, "MoreGamesButton");

		// Active at load, so its Start wires the buttons and hides it until the open button shows it.
		GameObject greetings = Panel(UIRoot, "Greetings");
		UISendGreetings send = greetings.AddComponent<UISendGreetings>();
		// The open button lives in the Settings menu, while the rest of the greetings panel lives
		// under UIRoot.
		send.open = Button<UIButton>(settings, "GreetingsButton");
		send.label = Label(greetings, "GreetingsText", "Skriv en julhälsning");
		send.input = Button<UIInput>(greetings, "GreetingsInput");
		send.mail = Button<UIButton>(greetings, "GreetingsSend");
		send.cancel = Button<UIButton>(greetings, "GreetingsCancel");
	}

	/// <summary>A toggle whose two states are labels, shown one at a time.</summary>
	private static T Toggle<T>(GameObject parent, string name, string on, string off) where T : ToggleButton
	{
		T toggle = Button<T>(parent, name);
		// The children are named from the toggle's name, so "SoundToggle" gives "SoundToggleOn"
		// showing "Ljud på" and "SoundToggleOff" showing "Ljud av".
		toggle.enabledSprite = Label(toggle.gameObject, name + "On", on).gameObject;
		toggle.disabledSprite = Label(toggle.gameObject, name + "Off", off).gameObject;
		return toggle;
	}

	/// <summary>The instruction pages, whose prev and next buttons send PagingDialog its messages.</summary>
	private static void BuildInstructions()
	{
		GameObject instructions = Menu(NGUIMenuScript.NGUIMenus.InstructionsMenu);
		PagingDialog dialog = instructions.AddComponent<PagingDialog>();
		// The pages stay in this order, with Page1 first and Page3 last.
		dialog.pages = new[] { Label(instructions, "Page1", "Svep för att styra").gameObject, Label(instructions, "Page2", "Tryck två gånger för att anfalla").gameObject, Label(instructions, "Page3", "Samla bokstäverna").gameObject };
		dialog.LabelPages = Label(instructions, "PageCounter");
		UIButton prev = Button<UIButton>(instructions, "PrevButton");
		// The message is named by a string, so the compiler does not check it, and SendMessage
		// with its default options logs an error if no method of that name receives it.
		prev.onClick.Add(new EventDelegate(() => dialog.SendMessage("OnPrevPageButtonMsg")));
		dialog.prevButton = prev.gameObject;
		UIButton next = Button<UIButton>(instructions, "NextButton");
		next.onClick.Add(new EventDelegate(() => dialog.SendMessage("OnNextPageButtonMsg")));
		dialog.nextButton = next.gameObject;

		UISwitchImageTutor tutor = Button<UISwitchImageTutor>(Menu(NGUIMenuScript.NGUIMenus.HowToPlayPage), "TutorImage");
		tutor.Texture = tutor.gameObject.AddComponent<UITexture>();
		// Two textures named Tutor1 and Tutor2, in that order; Texture holds the UITexture on the
		// same object.
		tutor.Textures = new List<Texture> { new Texture { name = "Tutor1" }, new Texture { name = "Tutor2" } };
	}

	private static void BuildHelpers()
	{
		GameObject fps = Root("HUDFPS");
		fps.AddComponent<GUIText>();
		fps.AddComponent<HUDFPS>();
		// FullScreenUITexture is added to the same object as the background's UITexture.
		Child(Menu(NGUIMenuScript.NGUIMenus.MainMenuNew), "Background").AddComponent<UITexture>().gameObject.AddComponent<FullScreenUITexture>();
		Child(Menu(NGUIMenuScript.NGUIMenus.ShopHome), "Header").AddComponent<UISprite>().gameObject.AddComponent<WidthUITexture>();

		GameObject board = Root("AdBoard");
		SwitchAd ad = board.AddComponent<SwitchAd>();
		ad.Renderer = board.AddComponent<MeshRenderer>();
		ad.Materials = new Material[6];
		for (int i = 0; i < ad.Materials.Length; i++)
			ad.Materials[i] = new Material { name = "Ad" + (i + 1) };

		GameObject trailer = Root("Trailer");
		// The three tracks are children of the trailer object, in order Track1 to Track3.
		trailer.AddComponent<TrailerController>().Tracks = new List<GameObject> { Child(trailer, "Track1"), Child(trailer, "Track2"), Child(trailer, "Track3") };
		Root("GC").AddComponent<AppNextTest>();
	}
}
