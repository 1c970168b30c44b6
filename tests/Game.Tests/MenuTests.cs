using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void StartShowsTheStartMenuAndThePingFindsTheServer()
	{
		string screen = Play.Start();
		Assert.StartsWith("[MainMenuNew]", screen);
		Assert.Contains("[AgePopup]", screen);
		Assert.True(ConnectivityPollManager.HasInternet);
		Assert.DoesNotContain("[WrongConnectMessages]", screen);
	}

	[Fact]
	public void MenuButtonRoutesByThePopupState()
	{
		Play.Start();
		Play.PassAge();
		Assert.StartsWith("[Menu]", Play.Do("click MenuButton"));
		Assert.Equal(NGUIMenuScript.StatesMenuForPopup.Menu, NGUIMenuScript.Instance.CurStatePopup);
		Assert.StartsWith("[MainMenuNew]", Play.Do("click BackButton"));
		// With no popup state, the menu button goes to game over instead.
		NGUIMenuScript.Instance.CurStatePopup = NGUIMenuScript.StatesMenuForPopup.None;
		Assert.StartsWith("[GameOver]", Play.Do("click MenuButton"));
	}

	[Fact]
	public void OfflineTheConnectionWarningShowsInsteadOfTheMenu()
	{
		Play.Start();
		Play.PassAge();
		Play.Do("offline", "wait 3.5");
		Assert.False(ConnectivityPollManager.HasInternet);
		string screen = Play.Do("click TopButton");
		Assert.Contains("[WrongConnectMessages]", screen);
		Assert.DoesNotContain("[LeaderBoardNew]", screen);
	}

	[Fact]
	public void PostedNoticeShowsItsTextForThreeSeconds()
	{
		Play.Start();
		NotificationCenter.Post(NotificationType.ShowGenericNotification, "Hej tomten");
		Assert.Contains("[GenericNotification] Hej tomten", Play.Do("wait 1"));
		Assert.DoesNotContain("Hej tomten", Play.Do("wait 3"));
	}
}
