/*
 * A phone-only entry popup. Ok validates the number with RegexUtilities and, when the conditions
 * box is ticked, registers the phone through ServerGiftManager and switches from GameOver to the
 * leaderboard.
 */
using UnityEngine;

public class EnterPhoneButton : MonoBehaviour
{
		public UIInput Telephone;
		public CheckBoxConditionsHandler CheckBoxConditionsHandler;
		public UIButton Ok;
		private bool DoneMail;
		private bool DonePhone;

		private void Start ()
		{
				Ok.onClick.Add (new EventDelegate (new EventDelegate.Callback (ClickOk)));
		}
	
		private void OnEnable ()
		{

				Telephone.text = "Telefonnummer...";

		}

	


		private void ClickOk ()
		{

				// An invalid number shows the wrong-number popup and hides this one. A valid
				// number with the box unchecked only logs and leaves the popup open.
				if (ChekingTelephone (Telephone.text)) {
						Debug.Log ("Telephone success");
				
				} else {
						LoginManager.Instance.WrongNumberPhone.Show ();
						this.GetComponent<ScreenBase> ().Hide ();
				}
				if (CheckBoxConditionsHandler.Check) {
						Debug.Log ("Check success");
				}
				if (ChekingTelephone (Telephone.text) && CheckBoxConditionsHandler.Check) {
						// The leaderboard opens at once. The Phone pref is set only when the
						// registration callback reports the update done.
						ServerGiftManager.Instance.RegisterPhone (Telephone.text, (ServerGiftManager.RegistrationStates states) => {
								if (states == ServerGiftManager.RegistrationStates.UpdateDone) {
										onDonePhone ();
								}

						});
						NGUIMenuScript.Instance.CurStatePopup = NGUIMenuScript.StatesMenuForPopup.Popup;
						NGUIMenuScript.Instance.ShowMenu (NGUIMenuScript.NGUIMenus.LeaderBoardNew);
						NGUIMenuScript.Instance.CloseMenu (NGUIMenuScript.NGUIMenus.GameOver); 
				}
		}

		private void onDonePhone ()
		{
				Debug.Log ("onDonePhone");
				// This runs only from the registration callback, so the pref is set only after
				// UpdateDone is reported.
				PlayerPrefs.SetInt ("Phone", 1);
				DonePhone = true;
		}

		private void onDoneMail ()
		{
				Debug.Log ("onDonePhone");
				PlayerPrefs.SetInt ("Mail", 1);
				DoneMail = true;
		}

		private bool ChekingTelephone (string telephone)
		{
				return new RegexUtilities ().IsValidPhone (telephone);
		}

}
