/*
 * Collects a phone number, and in mail mode also an email address, validating both with
 * RegexUtilities. ClickOk, wired to Ok in Start, branches on NoConnect and TelephoneEnter. In
 * phone mode, a valid number with the conditions box ticked gets a country prefix and is sent as a
 * coupon request through onDonePhone. In mail mode, both values go to RegistrationManager and,
 * outside the start menu, the score is submitted and the leaderboard opened. Invalid input resets
 * the field to its placeholder and shows an error, and sets flags that CompetitionButtonHandler
 * reads later.
 */
using UnityEngine;

public class EnterMailTelephoneButtonHundler : MonoBehaviour
{
		public UIInput Telephone;
		public UIInput MailAdress;
		public UILabel ErrorMail;
		public CheckBoxConditionsHandler CheckBoxConditionsHandler;
		public ScreenBase ScreenError;
		public UILabel MessasageError;
		public UIButton Ok;
		private bool DoneMail;
		private bool DonePhone;
		public bool TelephoneEnter;
		public bool NoConnect;
		/// <summary>
		/// These are country dialing prefixes, chosen by LoginManager's CurStateCountryCodePhone
		/// and prepended just before the number is sent.
		/// </summary>
		private string PhoneCodeCountrySweden = "46";
		private string PhoneCodeCountryUkraine = "38";
		private string PhoneCodeCountryIceland = "354";

		private void Start ()
		{
				Ok.onClick.Add (new EventDelegate (new EventDelegate.Callback (ClickOk)));
				// Clicking the phone field's button validates the mail field, and clicking the
				// mail field's button validates the phone field. Each binding is added only if the
				// field and its UIButton exist.
				if (Telephone != null) {
						if (Telephone.GetComponent<UIButton> ()) {
								Telephone.GetComponent<UIButton> ().onClick.Add (new EventDelegate (new EventDelegate.Callback (CheckMail)));
						}
				}
				if (MailAdress != null) {
						if (MailAdress.GetComponent<UIButton> ()) {
								MailAdress.GetComponent<UIButton> ().onClick.Add (new EventDelegate (new EventDelegate.Callback (CheckTelephone)));
						}
				}		
		}


		private void CheckTelephone ()
		{
				// The placeholder and empty text are skipped, so an untouched field raises no
				// error.
				if (Telephone.text == "Telefonnummer..." || Telephone.text == string.Empty) {
						return;
				}
				Debug.Log ("CheckTelephone");
					
				if (!ChekingTelephone (Telephone.text)) {
						Telephone.text = "Telefonnummer...";
						MessasageError.text = "Ogiltigt telefonnummer";
						ScreenError.Show ();

				}
					



		}

		private void CheckMail ()
		{
				if (MailAdress.text == "Mailadress..." || MailAdress.text == string.Empty) {
						return;
				}
				
				if (!CheckingMail (MailAdress.text)) {
						MailAdress.text = "Mailadress...";
						MessasageError.text = "Ogiltig e-post";
						ScreenError.Show ();
				}
				


		}
	
		private void OnEnable ()
		{

				// The phone field is reset to its placeholder each time the popup opens. Outside
				// phone mode, the mail error label is also hidden.
				Telephone.text = "Telefonnummer...";
				if(!TelephoneEnter) {
						ErrorMail.gameObject.SetActive (false);
				}
		}

	


		private void ClickOk ()
		{
				if (NoConnect) {
						
						return;
				} else if (TelephoneEnter) {
						if (ChekingTelephone (Telephone.text)) {
							

						} else {
								// An object named CouponPopupWrongNumber stops here on an invalid
								// number and changes no state.
								if(this.transform.name == "CouponPopupWrongNumber")
										{return;}
								
								// These flags mark the error for CompetitionButtonHandler. The
								// start-menu flag shows the wrong-number popup once on its next
								// click, and CurState WrongNumber selects that popup in the
								// GameOver route.
								if (NGUIMenuScript.Instance.CurStatePopup == NGUIMenuScript.StatesMenuForPopup.StartMenu) {
										LoginManager.Instance.StartNoNumberCompetitions = true;
								}
								LoginManager.Instance.WrongNumberPhone.Show ();
								NGUIMenuScript.Instance.CurState = NGUIMenuScript.StatePopupGetCouponeGameOver.WrongNumber;
								// Only the popup whose Ok sits under CouponPopup closes itself.
								// Other variants stay open and show the shared error message
								// instead.
								if(Ok.transform.parent.name == "CouponPopup"){
										this.GetComponent<ScreenBase> ().Hide ();
								}
								else{
										LoginManager.Instance.WrongMessages.GetComponent<MessageCodeCap>().LabelMessage.text = "Ogiltigt telefonnummer";
										LoginManager.Instance.WrongMessages.Show();
								}
								return;
						}
						// A valid number with the checkbox unchecked falls through, and nothing
						// happens.
						if (ChekingTelephone (Telephone.text) && CheckBoxConditionsHandler.Check) {
		
								// For example, with Sweden selected, 701234567 becomes
								// 46701234567, while a country state not listed leaves the number
								// as typed. onDonePhone sends this prefixed text.
								switch (LoginManager.Instance.CurStateCountryCodePhone) {
										case LoginManager.StateCountryTelephoneCode.Sweden : 
												Telephone.text = (PhoneCodeCountrySweden + Telephone.text).ToString ();
												break;
										case LoginManager.StateCountryTelephoneCode.Ukraine : 
										Telephone.text = (PhoneCodeCountryUkraine + Telephone.text).ToString ();
										break;
										case LoginManager.StateCountryTelephoneCode.Iceland : 
										Telephone.text = (PhoneCodeCountryIceland + Telephone.text).ToString ();
										break;
								}
								onDonePhone ();
								Debug.LogWarning ("Phone " + Telephone.text);
								this.GetComponent<ScreenBase> ().Hide ();
								// When LevelDone is 1, the life-end popup is shown once; setting
								// the pref to 2 keeps it from showing again.
								if(PlayerPrefs.GetInt("LevelDone",0) == 1){
										LoginManager.Instance.PopupLifeEndMessages.Show();
										PlayerPrefs.SetInt("LevelDone",2);
								}
						}
				} else {
						if (CheckingMail (MailAdress.text)) {
			                
								// The mail is stored before the phone is checked, so it is kept
								// even when the phone check below fails.
								RegistrationManager.Instance.Mail = MailAdress.text;
							
						} else {
								MailAdress.text = "Mailadress...";
								MessasageError.text = "Ogiltig e-post";
								ScreenError.Show ();
								return;

						}
						if (ChekingTelephone (Telephone.text)) {
						
								RegistrationManager.Instance.Number = Telephone.text;
						} else {
								if (NGUIMenuScript.Instance.CurStatePopup == NGUIMenuScript.StatesMenuForPopup.StartMenu) {
										LoginManager.Instance.StartNoNumberCompetitions = true;
								}
								NGUIMenuScript.Instance.CurState = NGUIMenuScript.StatePopupGetCouponeGameOver.WrongNumber;
								this.GetComponent<ScreenBase> ().Hide ();
								Telephone.text = "Telefonnummer...";
								MessasageError.text = "Ogiltigt telefonnummer";
								ScreenError.Show ();
				
								

						}
						if (CheckBoxConditionsHandler.Check) {
							 Debug.Log ("Check success");
						}
						if (CheckingMail (MailAdress.text) && ChekingTelephone (Telephone.text) && CheckBoxConditionsHandler.Check) {
						if(NGUIMenuScript.Instance.CurStatePopup == NGUIMenuScript.StatesMenuForPopup.StartMenu)
						{
							this.GetComponent<ScreenBase>().Hide();
						}
						else{
							// Outside the start menu, a complete entry closes the login state and
							// submits distance, gifts and word points to the fbTOP100 object's
							// fbtop. It then sets the popup state to Popup and swaps GameOver for
							// the leaderboard.
							LoginManager.Instance.LoginOpen = false;
							var fb = GameObject.Find("fbTOP100").GetComponent<fbtop>();
							int score = PlayerControllerLevels.Instance.AllDistance;
							int gifts = PlayerControllerLevels.Instance.AllGifts;
							fb.AddScore(score, gifts, TooltipLastterController.Instance.PontWords);
							NGUIMenuScript.Instance.CurStatePopup = NGUIMenuScript.StatesMenuForPopup.Popup;
							NGUIMenuScript.Instance.ShowMenu (NGUIMenuScript.NGUIMenus.LeaderBoardNew);
							NGUIMenuScript.Instance.CloseMenu (NGUIMenuScript.NGUIMenus.GameOver); 
						}
						}
				}
		}

		private void onDonePhone ()
		{
				
				// The token is consumed before SendCoupon. The Phone pref and DonePhone are set
				// right away, without waiting for the server reply.
				if (TelephoneEnter) {
						ServerGiftManager.Instance.ConsumeToken ();
		
						ServerGiftManager.Instance.SendCoupon (Telephone.text, (bool done, string message, int errorCode) => {
								if (done ) {
										// On success, every active coupon button is turned off and
										// GetCoupon is cleared, so ButtonWithTwoStates stays
										// inactive on its next OnEnable.
										foreach (var button in LoginManager.Instance.ButtonsCoupon) {
												if (button.gameObject.activeSelf)
														button.DeactivateButton ();
										}
										PlayerPrefs.SetInt ("CloseEnterNumber", 0);
										PlayerPrefs.SetInt ("GetCoupon", 0);
										if (NGUIMenuScript.Instance.CurStatePopup != NGUIMenuScript.StatesMenuForPopup.GameOver && NGUIMenuScript.Instance.CurStatePopup != NGUIMenuScript.StatesMenuForPopup.Menu){
												LoginManager.Instance.OnClickOkLevelDone();	
										}
										Debug.LogWarning ("SendCoupon");
										// Every listed level logs the same analytics event. Level
										// 0 falls back to the server's level, and levels outside 0
										// to 3 log nothing.
										switch (InGameScriptCS.Instance.Level) {
												case 1:
														Analitics.Instance.SubCoupone1 ();
														break;
												case 2:
														Analitics.Instance.SubCoupone1 ();
														break;
												case 3:
														Analitics.Instance.SubCoupone1 ();
														break;
												case 0:
														switch (ServerGiftManager.Instance.LevelServer) {
												
																case 1:
																		Analitics.Instance.SubCoupone1 ();
																		break;
																case 2:
																		Analitics.Instance.SubCoupone1 ();
																		break;
																case 3:
																		Analitics.Instance.SubCoupone1 ();
																		break;
														}
														break;
										}
								} else {
										// A coupon already activated on the server clears
										// GetCoupon and runs the level-done step, as success does.
										// Other failure messages change nothing, and error codes
										// 56 to 59 are only logged.
										switch (message) {
												case "coupon is activated already":
					
														PlayerPrefs.SetInt ("GetCoupon", 0);
														LoginManager.Instance.OnClickOkLevelDone();
														Debug.Log (message);
														break;

												default:
														break;
										}
										Debug.Log (errorCode);
										switch (errorCode) {
												case 56:

														Debug.LogError ("//TODO handle error: deviceID is not registered");

														break;
												case 57:
														Debug.LogError ("//TODO handle error: no deviceID");

														break;
												case 58:
														Debug.LogError ("//TODO handle error: phone number does not provided");
														break;
												case 59:

														Debug.LogError ("//TODO handle error: no deviceID");

														break;

										};
								
								}
						});
						Debug.Log ("onDonePhone");
						PlayerPrefs.SetInt ("Phone", 1);
						DonePhone = true;
				} else {
						Debug.Log ("onDonePhone");
						PlayerPrefs.SetInt ("Phone", 1);
						DonePhone = true;
				}
				

		}

		private void onDoneMail ()
		{
				Debug.Log ("onDonePhone");
				PlayerPrefs.SetInt ("Mail", 1);
				DoneMail = true;
		}

		private bool CheckingMail (string mail)
		{
				return new RegexUtilities ().IsValidEmail (mail);

		}

		private bool ChekingTelephone (string telephone)
		{
				return new RegexUtilities ().IsValidPhone (telephone);
		}

}
