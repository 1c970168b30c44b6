/*
 * UI tests of the start menu, menu routing, the offline warning and posted notices, all run
 * through the Play harness. Each test starts a fresh scene and reads back the screen text. The
 * connectivity test listens on the generic notification center around the offline wait.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void StartShowsTheStartMenuAndThePingFindsTheServer()
	{
		// Start returns the screen after the 2.5 s start-up. The age popup shows over the main
		// menu on a fresh install.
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
		// The menu button records the Menu popup state, which Back then uses to return to the main
		// menu.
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
		object posted = null;
		// The listener keeps the data of the last connectivity-change notice. It is removed again
		// after the wait so later tests don't hold it.
		System.Action<CoreNotification> listener = note => posted = note.data;
		GenericNotificationCenter<CoreNotificationType, CoreNotification>.AddListener(listener, CoreNotificationType.ConnectivityChange);
		// The poll needs up to 3.5 s to notice the lost connection.
		Play.Do("offline", "wait 3.5");
		GenericNotificationCenter<CoreNotificationType, CoreNotification>.RemoveListener(listener, CoreNotificationType.ConnectivityChange);
		Assert.False(ConnectivityPollManager.HasInternet);
		// The notice carries a boxed false for "no internet".
		Assert.Equal(false, posted);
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
		// A plain notice is gone 4 s after posting, so it shows for about three seconds.
		Assert.DoesNotContain("Hej tomten", Play.Do("wait 3"));
		// A dialog shows its buttons and stays until closed.
		GenericUINotification notice = Host.Find("GenericNotification").GetComponent<GenericUINotification>();
		NotificationCenter.Post(NotificationType.ShowDialogNotification, "Vill du fortsätta?");
		// Still shown after 4 s, unlike the plain notice above.
		Assert.Contains("[GenericNotification] Vill du fortsätta?", Play.Do("wait 4"));
		Assert.True(notice.SectionDialogButton.activeSelf);
		Assert.False(notice.SectionErrorButton.activeSelf);
	}
}
