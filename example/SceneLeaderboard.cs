// The host's part: the leaderboard with its scroll buttons, the publish button on game over, and the web
// database with its debug panel.
using UnityEngine;

public static partial class Scene
{
	private static void BuildLeaderboard()
	{
		GameObject database = Root("GameDatabaseManager");
		database.AddComponent<GameDatabaseManager>();
		GameDatabaseManagerStub panel = database.AddComponent<GameDatabaseManagerStub>();
		panel._userId = "999980";
		panel._firstName = "Test";
		panel._lastName = "Tomte";
		panel._username = "testtomte";

		GameObject leaderboard = Menu(NGUIMenuScript.NGUIMenus.LeaderBoardNew);
		UILeaderBoard board = leaderboard.AddComponent<UILeaderBoard>();
		UIPanel scroll = Panel(leaderboard, "PanelScroll").GetComponent<UIPanel>();
		board.RowPrefab = Label(scroll.gameObject, "Row").gameObject;
		board.RowPrefab.SetActive(false);
		LeaderboardScrollButtonHandler up = Button<LeaderboardScrollButtonHandler>(leaderboard, "Up");
		up.Up = true;
		up.PanelScroll = scroll;
		board.Up = up.gameObject;
		LeaderboardScrollButtonHandler down = Button<LeaderboardScrollButtonHandler>(leaderboard, "Down");
		down.PanelScroll = scroll;
		board.Down = down.gameObject;

		PublicButtonHandler publish = Button<PublicButtonHandler>(Menu(NGUIMenuScript.NGUIMenus.GameOver), "PublicButton");
		publish.CouponPopup = Login.CouponBase;
		publish.LoginPopup = Login.Login;
		publish.CouponPopupWrongNoConnect = Login.WrongLoginConnect;
		publish.CouponPopupWrongNumber = Login.WrongNumberPhone;
	}
}
