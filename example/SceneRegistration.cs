// The host's part: the age check shown at the first start, and the registration screens after it.
using UnityEngine;

public static partial class Scene
{
	/// <summary>
	/// Builds the shared message popup before the handlers that take it, so AgHandler,
	/// StartRegistrationButtonHandler and RenameButtonHandler all hold the same MessageCodeCap
	/// instance.
	/// </summary>
	private static void BuildRegistration()
	{
		RegistrationManager registration = _registration;

		ScreenBase agePopup = Popup(Popups, "AgePopup");
		// Only this popup is marked to show on start in this method, so the age check comes before
		// every other popup built here.
		agePopup.showOnStart = true;
		registration.PopupAge = agePopup;
		Label(agePopup.gameObject, "AgeText", "Är du över 13 år och godkänner villkoren?");
		AgHandler age = agePopup.gameObject.AddComponent<AgHandler>();
		age.BaseAgePopup = agePopup;
		// Handlers take the warning as a GameObject, not as a UILabel, so the label's gameObject
		// is passed.
		age.UIWarning = Label(agePopup.gameObject, "AgeWarning", "Kryssa i båda rutorna").gameObject;
		// Both boxes come from the CheckBox helper and so share the CheckBoxConditionsHandler
		// type; only the field they land in tells them apart.
		age.CheckBoxConditionsHandler = CheckBox(agePopup.gameObject, "ConditionsCheckBox", "Jag godkänner villkoren");
		age.CheckBoxAgeHandler = CheckBox(agePopup.gameObject, "AgeCheckBox", "Jag är över 13 år");
		age.ButtonAgree = Button<UIButton>(agePopup.gameObject, "AgreeButton");

		registration.Registration = Child(Popups, "Registration");
		// Registration is switched off as soon as it is made, so the name dialog under it stays
		// hidden until Registration is activated.
		registration.Registration.SetActive(false);

		ScreenBase messagePopup = Popup(Popups, "NameMessage");
		MessageCodeCap message = messagePopup.gameObject.AddComponent<MessageCodeCap>();
		message.LabelMessage = Label(messagePopup.gameObject, "NameMessageText");
		message.CloseButton = Button<UIButton>(messagePopup.gameObject, "NameMessageClose");
		age.UIMessage = message;

		// The name dialog wakes with Registration, so NotificationName hears the notice AgHandler posts.
		ScreenBase dialog = Popup(registration.Registration, "EnterName");
		dialog.gameObject.AddComponent<NotificationName>();
		// The same dialog goes into age.RegScreen here and start.RegScreen below.
		age.RegScreen = dialog;
		Label(dialog.gameObject, "EnterNameText", "Välj ditt tomtenamn");
		StartRegistrationButtonHandler start = Button<StartRegistrationButtonHandler>(dialog.gameObject, "StartRegistrationButton");
		// The handler gets the UILabel that Input returns, not the UIInput on it.
		start.Label = Input(dialog.gameObject, "NameInput", "Namn...");
		start.UIWarning = Label(dialog.gameObject, "NameWarning", "Skriv ett namn").gameObject;
		start.UIMessage = message;
		start.RegScreen = dialog;
		Button<CloseNameButtonHandler>(dialog.gameObject, "CloseNameButton");

		GameObject settings = Menu(NGUIMenuScript.NGUIMenus.Settings);
		RenameButtonHandler rename = Button<RenameButtonHandler>(settings, "RenameButton");
		rename.Label = Input(settings, "NewNameInput", "Nytt namm...");
		rename.UIMessage = message;

		// Transform.Find returns null when no child has that name, so LoginPopup must already
		// exist under Popups when this runs, or reading gameObject throws.
		GameObject login = Popups.transform.Find("LoginPopup").gameObject;
		RegisterNameButtonHandler register = Button<RegisterNameButtonHandler>(login, "RegisterNameButton");
		register.Label = Input(login, "LoginNameInput", "Namn...");
		register.UIWarning = Label(login, "LoginNameWarning", "Skriv ett namn").gameObject;
		Button<CloseNameButtonHandler>(login, "CloseLoginButton");
	}

	/// <summary>A text field whose label shows what is typed, or the placeholder while empty.</summary>
	private static UILabel Input(GameObject parent, string name, string placeholder)
	{
		// The label starts with the placeholder as its text; the UIInput on the same object then
		// uses that label as its display and the same placeholder as defaultText.
		UILabel label = Label(parent, name, placeholder);
		UIInput input = label.gameObject.AddComponent<UIInput>();
		input.label = label;
		input.defaultText = placeholder;
		return label;
	}

	/// <summary>A tick box: its label shows ticked or unticked.</summary>
	private static CheckBoxConditionsHandler CheckBox(GameObject parent, string name, string text)
	{
		CheckBoxConditionsHandler box = Button<CheckBoxConditionsHandler>(parent, name);
		// The children are named from the box's name, so "AgeCheckBox" gives "AgeCheckBoxTicked"
		// showing "[x] Jag är över 13 år" and "AgeCheckBoxUnticked" showing "[ ] Jag är över 13
		// år".
		box.LabelLogin = Label(box.gameObject, name + "Ticked", "[x] " + text).gameObject;
		box.LabelLogout = Label(box.gameObject, name + "Unticked", "[ ] " + text).gameObject;
		return box;
	}
}
