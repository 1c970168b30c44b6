// The host's part: the revive-code screens after a death, the game over's buttons, and the phone forms of
// the coupon won in a level.
using UnityEngine;

public static partial class Scene
{
	private static void BuildDeath()
	{

		// The message popup of the code screens.
		ScreenBase codeMessage = Popup(Popups, "CodeMessage");
		MessageCodeCap message = codeMessage.gameObject.AddComponent<MessageCodeCap>();
		message.LabelMessage = Label(codeMessage.gameObject, "CodeMessageText");
		message.CloseButton = Button<UIButton>(codeMessage.gameObject, "CodeMessageClose");

		// Retry after a rejected code; its close goes on to game over.
		ScreenBase wrong = Popup(Popups, "CodeEnterWrong");
		Label(wrong.gameObject, "CodeEnterWrongText", "Fel kod. Försök igen:");
		NotificationCodeEnterWrong codeWrong = wrong.gameObject.AddComponent<NotificationCodeEnterWrong>();
		codeWrong.ScreenMessageBase = codeMessage;
		codeWrong.CodeEnter = TextField(wrong.gameObject, "WrongCode");
		codeWrong.Captcha = TextField(wrong.gameObject, "WrongCaptcha");
		codeWrong.Check = Captcha(wrong.gameObject, "WrongCaptchaCode");
		codeWrong.Ok = Button<UIButton>(wrong.gameObject, "WrongCodeOk");
		GameOverClose(wrong.gameObject, "WrongCodeClose");
		Login.EnterCodeWrong = wrong;

		// Retry after the server could not be reached.
		ScreenBase noConnect = Popup(Popups, "CodeEnterWrongNoConnect");
		Label(noConnect.gameObject, "NoConnectText", "Ingen anslutning. Försök igen:");
		NotificationCodeEnterNoConnect codeNoConnect = noConnect.gameObject.AddComponent<NotificationCodeEnterNoConnect>();
		codeNoConnect.CodeEnter = TextField(noConnect.gameObject, "NoConnectCode");
		codeNoConnect.Captcha = TextField(noConnect.gameObject, "NoConnectCaptcha");
		codeNoConnect.Check = Captcha(noConnect.gameObject, "NoConnectCaptchaCode");
		codeNoConnect.Ok = Button<UIButton>(noConnect.gameObject, "NoConnectOk");
		GameOverClose(noConnect.gameObject, "NoConnectClose");
		Login.EnterCodeInternetError = noConnect;

		// The revive offer that setupDeathMenu's ShowEnterCode opens: a code, a friend invited, or an ad.
		ScreenBase revive = Popup(Popups, "CodeEnter");
		Label(revive.gameObject, "ReviveCodeText", "Fyll i en kod för att fortsätta");
		NotificationCodeEnter codeEnter = revive.gameObject.AddComponent<NotificationCodeEnter>();
		codeEnter.WrongCode = wrong;
		codeEnter.UIMessage = message;
		codeEnter.CodeEnter = TextField(revive.gameObject, "ReviveCodeInput");
		codeEnter.Captcha = TextField(revive.gameObject, "ReviveCaptcha");
		codeEnter.Check = Captcha(revive.gameObject, "ReviveCaptchaCode");
		codeEnter.Ok = Button<UIButton>(revive.gameObject, "ReviveOk");
		codeEnter.Close = Button<UIButton>(revive.gameObject, "ReviveClose");
		codeEnter.GoInvite = Child(revive.gameObject, "Invite");
		codeEnter.emailFriend = TextField(codeEnter.GoInvite, "InviteMail");
		codeEnter.SendInvite = Button<UIButton>(codeEnter.GoInvite, "InviteSend");
		codeEnter.GoShowAd = Child(revive.gameObject, "Ad");
		codeEnter.ShowAd = Button<UIButton>(codeEnter.GoShowAd, "AdShow");
		Login.EnterCode = revive;

		GameObject gameOver = Menu(NGUIMenuScript.NGUIMenus.GameOver);
		Label(gameOver, "GameOverText", "Spelet är slut");
		CouponButton(gameOver, "GameOverCouponButton");
		CouponButton(Menu(NGUIMenuScript.NGUIMenus.ChangeLevel), "CouponButton");

		// The coupon's phone forms; the same number twice is answered by the "issued" popup.
		PhoneForm<CloseNameButtonHandler>(Login.CouponGetEnterNumber, "Coupon", "Du har vunnit en kupong! Ange ditt telefonnummer:", false);
		PhoneForm<CloseNameButtonHandler>(Login.WrongNumberPhone, "WrongNumber", "Ogiltigt telefonnummer. Försök igen:", false);
		PhoneForm<CloseNameButtonHandler>(Login.CouponGetEnterNumberWrong, "CouponWrong", "Ogiltigt telefonnummer. Försök igen:", false);
		PhoneForm<CloseNameButtonHandler>(Login.CouponGetEnterNumberNoConnect, "CouponNoConnect", "Ingen anslutning", true);
		ScreenBase issued = Login.CouponNumberWronge;
		CouponUsed used = issued.gameObject.AddComponent<CouponUsed>();
		used.LabelMessage = Label(issued.gameObject, "IssuedText", "Numret har redan fått en kupong");
		used.CloseButton = Button<UIButton>(issued.gameObject, "IssuedClose");
		// CouponUsed hides its popup a second after load, so the popup is on at load.
		issued.showOnStart = false;
		issued.gameObject.SetActive(true);
	}

	private static UIInput TextField(GameObject parent, string name)
	{
		return Child(parent, name).AddComponent<UIInput>();
	}

	/// <summary>A captcha on its own panel, its code in a label.</summary>
	private static CapchaCheck Captcha(GameObject parent, string name)
	{
		GameObject panel = Panel(parent, name);
		Label(panel, name + "Text");
		return panel.AddComponent<CapchaCheck>();
	}

	/// <summary>GameOverButtonHandler hides the screen four levels above the button.</summary>
	private static void GameOverClose(GameObject screen, string name)
	{
		Button<GameOverButtonHandler>(Child(Child(Child(screen, "Window"), "Buttons"), "Group"), name);
	}

	/// <summary>A button on while a coupon is owed; it opens the phone form.</summary>
	private static void CouponButton(GameObject parent, string name)
	{
		GameObject button = Child(parent, name);
		button.AddComponent<BoxCollider>();
		button.AddComponent<GetCouponButtonHandler>();
		Child(button, "BackgroundNormal");
		Child(button, "BackgroundPressed");
		Login.ButtonsCoupon.Add(button.AddComponent<ButtonWithTwoStates>());
	}

	private static void PhoneForm<TClose>(ScreenBase screen, string prefix, string text, bool noConnect) where TClose : Component
	{
		GameObject form = screen.gameObject;
		Label(form, prefix + "Text", text);
		EnterMailTelephoneButtonHundler handler = form.AddComponent<EnterMailTelephoneButtonHundler>();
		handler.TelephoneEnter = true;
		handler.NoConnect = noConnect;
		handler.Telephone = TextField(form, prefix + "Telephone");
		handler.CheckBoxConditionsHandler = CheckBox(form, prefix + "ConditionsCheckBox", "Jag godkänner villkoren");
		handler.Ok = Button<UIButton>(form, prefix + "Ok");
		handler.ScreenError = Login.WrongMessages;
		handler.MessasageError = Login.WrongMessages.GetComponent<MessageCodeCap>().LabelMessage;
		Button<TClose>(form, prefix + "Close");
	}
}
