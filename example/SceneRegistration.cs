// The host's part: the age check shown at the first start, and the registration screens after it.
using UnityEngine;

public static partial class Scene
{
	private static void BuildRegistration()
	{
		RegistrationManager registration = _registration;

		ScreenBase agePopup = Popup(Popups, "AgePopup");
		agePopup.showOnStart = true;
		registration.PopupAge = agePopup;
		Label(agePopup.gameObject, "AgeText", "Är du över 13 år och godkänner villkoren?");
		AgHandler age = agePopup.gameObject.AddComponent<AgHandler>();
		age.BaseAgePopup = agePopup;
		age.UIWarning = Label(agePopup.gameObject, "AgeWarning", "Kryssa i båda rutorna").gameObject;
		age.CheckBoxConditionsHandler = CheckBox(agePopup.gameObject, "ConditionsCheckBox", "Jag godkänner villkoren");
		age.CheckBoxAgeHandler = CheckBox(agePopup.gameObject, "AgeCheckBox", "Jag är över 13 år");
		age.ButtonAgree = Button<UIButton>(agePopup.gameObject, "AgreeButton");

		registration.Registration = Child(Popups, "Registration");
		registration.Registration.SetActive(false);
	}

	/// <summary>A tick box: its label shows ticked or unticked.</summary>
	private static CheckBoxConditionsHandler CheckBox(GameObject parent, string name, string text)
	{
		CheckBoxConditionsHandler box = Button<CheckBoxConditionsHandler>(parent, name);
		box.LabelLogin = Label(box.gameObject, name + "Ticked", "[x] " + text).gameObject;
		box.LabelLogout = Label(box.gameObject, name + "Unticked", "[ ] " + text).gameObject;
		return box;
	}
}
