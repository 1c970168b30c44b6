// The host's part: the buttons inside popups and pages that route by the popup state.
using UnityEngine;

public static partial class Scene
{
	private static void BuildPopupButtons()
	{
		Button<HidePopupHandler>(Login.Login.gameObject, "LoginPopupClose");
		Button<MessageLogin>(Login.GreatingMessages.gameObject, "GreetingClose");
		Button<CompetitionCloseButtonHandler>(Child(Login.CouponBase.gameObject, "Buttons"), "CouponPopupClose");
		Button<TransactionButtonHandler>(Login.CouponBase.gameObject, "CouponPopupOk").MenuTransaction = NGUIMenuScript.NGUIMenus.CompetitionPage;
		Button<TransactionButtonHandler>(Login.WrongLoginConnect.gameObject, "CouponPopupRetry").MenuTransaction = NGUIMenuScript.NGUIMenus.CompetitionPage;

		GameObject gameOver = Menu(NGUIMenuScript.NGUIMenus.GameOver);
		gameOver.AddComponent<UIThanks>();
		Button<TransactionButtonHandler>(gameOver, "Button_Competition").MenuTransaction = NGUIMenuScript.NGUIMenus.CompetitionPage;
		AgeGAmeOver lifeEnd = Button<AgeGAmeOver>(Login.PopupLifeEndMessages.gameObject, "LifeEndClose");
		lifeEnd.ButtonStart = Button<UIButton>(gameOver, "GameOverStartButton");
		lifeEnd.ButtonMenu = Button<UIButton>(gameOver, "GameOverMenuButton");

		GameObject competition = Menu(NGUIMenuScript.NGUIMenus.CompetitionPage);
		Button<CompetitionButtonHandler>(competition, "CompetitionButton");
		Button<AgeCompetitionHandler>(competition, "AgeButton").MenuTransaction = NGUIMenuScript.NGUIMenus.MainMenuNew;

		GameObject campaign = Menu(NGUIMenuScript.NGUIMenus.CompaingPage);
		ScreenBase company = Screen(campaign, "CompanyInfo");
		Label(company.gameObject, "CompanyText", "Om kampanjen");
		ScreenBase trees = Screen(campaign, "TreesInfo");
		Label(trees.gameObject, "TreesText", "Om granarna");
		SwitcherMoveCompaingHandler toCompany = Button<SwitcherMoveCompaingHandler>(campaign, "CompanyTab");
		toCompany.UICompany = company;
		toCompany.UICreastmasTrees = trees;
		SwitcherMoveTreeHandler toTrees = Button<SwitcherMoveTreeHandler>(campaign, "TreesTab");
		toTrees.UICompany = company;
		toTrees.UICreastmasTrees = trees;
	}
}
