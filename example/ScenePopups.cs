// The host's part: the scene's popups and LoginManager, which holds them in its inspector fields.
using System.Collections.Generic;
using UnityEngine;

public static partial class Scene
{
	private static void BuildPopups()
	{
		Popups = Child(UIRoot, "Popups");

		// Popups whose scripts hide them at load or show them on a notice.
		ScreenBase wrongConnect = Popup(Popups, "WrongConnectMessages");
		WrongConnectEnternet connectWarning = wrongConnect.gameObject.AddComponent<WrongConnectEnternet>();
		connectWarning.LabelMessage = Label(wrongConnect.gameObject, "WrongConnectText", "Ingen internetanslutning");
		connectWarning.CloseButton = Button<UIButton>(wrongConnect.gameObject, "WrongConnectClose");
		ScreenBase wrongMessages = Popup(Popups, "WrongMessages");
		MessageCodeCap message = wrongMessages.gameObject.AddComponent<MessageCodeCap>();
		message.LabelMessage = Label(wrongMessages.gameObject, "WrongMessagesText");
		message.CloseButton = Button<UIButton>(wrongMessages.gameObject, "WrongMessagesClose");

		ScreenBase notice = Popup(Popups, "GenericNotification");
		Label(notice.gameObject, "NotificationText");
		GenericUINotification genericNotification = notice.gameObject.AddComponent<GenericUINotification>();
		genericNotification.SectionDialogButton = Child(notice.gameObject, "DialogButtons");
		genericNotification.SectionErrorButton = Child(notice.gameObject, "ErrorButtons");

		Login = Root("LoginManager").AddComponent<LoginManager>();
		Login.Labels = new List<UILabel>();
		Login.LabelsAfter28 = new List<UILabel>();
		Login.CouponeObjects = new List<GameObject>();
		Login.ButtonsCoupon = new List<ButtonWithTwoStates>();
		Login.AnchorGameOverBack = Child(Menu(NGUIMenuScript.NGUIMenus.GameOver), "Anchor").AddComponent<UIAnchor>();
		Login.WrongConnectMessages = wrongConnect;
		Login.WrongMessages = wrongMessages;
		Login.WrongLoginConnect = Screen(Popups, "CouponPopupWrongNoConnect1");
		Login.WrongNumberPhone = Screen(Popups, "CouponPopupWrongNumber");
		Login.CouponBase = Screen(Popups, "CouponPopup");
		Login.Login = Screen(Popups, "LoginPopup");
		Login.GreatingMessages = Screen(Popups, "MessageGrearting");
		Login.CouponNumberWronge = Screen(Popups, "CouponNumberWronge");
		Login.BackMessageCoupone = Child(Popups, "BackMessageCoupone");
		Login.BackMessageCoupone.SetActive(false);
		Login.TutorDone = Screen(Popups, "TutorDone");
		Login.PopupLifeEndMessages = Screen(Popups, "PopupLifeEndMessages");
		Login.CouponGetEnterNumber = Login.CouponBase;
		Login.CouponGetEnterNumberWrong = Screen(Popups, "CodeEnterWrongNumber");
		Login.CouponGetEnterNumberNoConnect = Screen(Popups, "CodeEnterNoConnect");
	}

}
