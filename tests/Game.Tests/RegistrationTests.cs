/*
 * Tests of the age gate and name registration against the shared server. They cover the
 * first-start dialog, renaming in settings, taken names and the offline error. NameRequests counts
 * this device's register calls that carry a name, which shows when the client sent nothing. Fresh
 * device ids or Guid-based names keep runs apart on the shared server.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class RegistrationTests
{
	/// <summary>
	/// The message text the name dialog shows for a name already held by another device.
	/// </summary>
	private const string Taken = "Tyvärr är namnet redan upptaget";

	private static string NewName()
	{
		// Eight hex characters from a new Guid make each name unique, so tests never collide on
		// the shared server.
		return "Tomte" + Guid.NewGuid().ToString("N").Substring(0, 8);
	}

	/// <summary>Passes the age check and registers the name in the name dialog.</summary>
	private static string Register(string name)
	{
		Play.PassAge();
		return Play.Do("type NameInput " + name, "click StartRegistrationButton");
	}

	private static int NameRequests()
	{
		// The identifier is URL-escaped so it matches the form it takes in the request URL.
		string device = WWW.EscapeURL(SystemInfo.deviceUniqueIdentifier);
		return Play.Server.RequestLog.Count(r => r.Contains("Register.php?identificator=" + device) && r.Contains("&name="));
	}

	[Fact]
	public void BothBoxesAndAgreeOpenTheNameDialogAndTheAgeIsAskedOnce()
	{
		string device = "device-" + Guid.NewGuid().ToString("N");
		Play.Start(device);
		// Only one box ticked: Agree keeps the age popup and opens no name dialog.
		string screen = Play.Do("click ConditionsCheckBox", "click AgreeButton");
		Assert.Contains("[AgePopup]", screen);
		Assert.DoesNotContain("[EnterName]", screen);

		screen = Play.Do("click AgeCheckBox", "click AgreeButton");
		Assert.Contains("[EnterName] Välj ditt tomtenamn | Namn...", screen);
		Assert.DoesNotContain("[AgePopup]", screen);

		// The server now holds the age: the next start of this device asks no more.
		Assert.DoesNotContain("[AgePopup]", Play.Start(device));
	}

	[Theory]
	[InlineData("")]
	[InlineData("Namn...")]
	public void EmptyOrPlaceholderNameWarnsAndSendsNothing(string typed)
	{
		Play.Start();
		string screen = Register(typed);
		Assert.Contains("[EnterName] Välj ditt tomtenamn | Namn... | Skriv ett namn", screen);
		// Zero requests means the warning came from the client, without a server call.
		Assert.Equal(0, NameRequests());
	}

	[Fact]
	public void NewNameIsRegisteredShownInSettingsAndKeptForTheDevice()
	{
		string device = "device-" + Guid.NewGuid().ToString("N");
		string name = NewName();
		Play.Start(device);
		string screen = Register(name);
		Assert.DoesNotContain("[EnterName]", screen);
		Assert.Contains("[Settings] " + name + " | Nytt namm...", Play.Do("click SettingsButton"));

		// A later start takes the name from the device's base registration.
		Play.Start(device);
		Assert.Contains("[Settings] " + name, Play.Do("click SettingsButton"));
	}

	[Fact]
	public void NameOfAnotherDeviceIsTakenAndTheDialogStays()
	{
		string name = NewName();
		Play.Start();
		Register(name);

		Play.Start("other-device-" + Guid.NewGuid().ToString("N"));
		// The upper-cased copy of the first device's name is still reported as taken.
		string screen = Register(name.ToUpperInvariant());
		Assert.Contains("[NameMessage] " + Taken, screen);
		Assert.Contains("[EnterName]", screen);

		// Appending "x" gives a free name, and the dialog closes on success.
		screen = Play.Do("click NameMessageClose", "type NameInput " + name + "x", "click StartRegistrationButton");
		Assert.DoesNotContain("[EnterName]", screen);
		Assert.Contains("[Settings] " + name + "x", Play.Do("click SettingsButton"));
	}

	[Fact]
	public void RenameInSettingsUpdatesTheNameOrSaysItIsTaken()
	{
		string other = NewName();
		Play.Start();
		Register(other);

		string name = NewName();
		string renamed = NewName();
		Play.Start();
		Register(name);
		Play.Do("click SettingsButton");
		// A successful rename returns straight to the menu.
		Assert.StartsWith("[Menu]", Play.Do("type NewNameInput " + renamed, "click RenameButton"));
		Assert.Contains("[Settings] " + renamed + " | Nytt namm...", Play.Do("click BackButton", "click SettingsButton"));

		// "other" belongs to the first device, so the field keeps showing the current name.
		string screen = Play.Do("type NewNameInput " + other, "click RenameButton");
		Assert.Contains("[Settings] " + renamed + " | Nytt namm...", screen);
		Assert.Contains("[NameMessage] " + Taken, screen);

		// The placeholder left in the field goes back to the menu without asking the server.
		int before = NameRequests();
		Assert.StartsWith("[Menu]", Play.Do("click NameMessageClose", "click RenameButton"));
		Assert.Equal(before, NameRequests());
	}

	[Fact]
	public void UnreachableServerSaysUnknownError()
	{
		Play.Start();
		Play.PassAge();
		// Offline before the request, so the server's answer is replaced by the generic error.
		string screen = Play.Do("offline", "type NameInput " + NewName(), "click StartRegistrationButton");
		Assert.Contains("[NameMessage] Okänt fel", screen);
		Assert.Contains("[EnterName]", screen);

		Play.Do("click NameMessageClose", "click CloseNameButton", "click SettingsButton");
		screen = Play.Do("type NewNameInput " + NewName(), "click RenameButton");
		Assert.Contains("[NameMessage] Okänt fel", screen);
		// The settings name field shows only its placeholder here.
		Assert.Contains("[Settings] Nytt namm...", screen);
	}
}
