using System.Collections;
using UnityEngine;

/// <summary>
/// The player's registration: the age popup, the Santa name, and the mail and phone that the
/// coupon form sends to the server.
/// </summary>
public class RegistrationManager : MonoBehaviour
{
	public static RegistrationManager Instance;

	/// <summary>
	/// The registration screen, holding the name dialog; AgHandler turns it on.
	/// </summary>
	public GameObject Registration;

	/// <summary>
	/// The age popup, active at load so that it shows itself (showOnStart).
	/// </summary>
	public ScreenBase PopupAge;

	/// <summary>
	/// The Santa name registered for this device, or empty.
	/// </summary>
	public string CurName = string.Empty;

	private bool _ageActive;

	/// <summary>
	/// True once the server holds the player's age; the age popup then goes at once, even if its
	/// own Start has not shown it yet.
	/// </summary>
	public bool AgeActive
	{
		get
		{
			return this._ageActive;
		}
		set
		{
			this._ageActive = value;
			if (value && this.PopupAge != null)
			{
				this.PopupAge.gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Sent to the server as this device's mail.
	/// </summary>
	public string Mail
	{
		set
		{
			ServerGiftManager.Instance.RegisterMail(value, delegate(ServerGiftManager.RegistrationStates state)
			{
				Debug.Log("RegisterMail: " + state);
			});
		}
	}

	/// <summary>
	/// Sent to the server as this device's phone.
	/// </summary>
	public string Number
	{
		set
		{
			ServerGiftManager.Instance.RegisterPhone(value, delegate(ServerGiftManager.RegistrationStates state)
			{
				Debug.Log("RegisterPhone: " + state);
			});
		}
	}

	private void Awake()
	{
		RegistrationManager.Instance = this;
	}

	/// <summary>
	/// Registers the device and takes the Santa name the server holds for it.
	/// </summary>
	private void Start()
	{
		ServerGiftManager.Instance.BaseRegistration(delegate(ServerGiftManager.RegistrationStates state, string santaName)
		{
			if (state != ServerGiftManager.RegistrationStates.Error)
			{
				this.CurName = santaName;
			}
		});
	}

	/// <summary>
	/// Opens the name dialog (NotificationName) in the next frame, once the dialog woken with
	/// Registration has started; it runs on the age popup, which goes inactive when its hide ends.
	/// </summary>
	public IEnumerator EnterNameDialog()
	{
		yield return null;
		NotificationCenter.Post(NotificationType.ShowEnterNameDialog);
	}

	/// <summary>
	/// Opens a mail to the address.
	/// </summary>
	public void OnMail(string address)
	{
		Application.OpenURL("mailto:" + address);
	}
}
