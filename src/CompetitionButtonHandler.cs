/*
 * Routes a competition button click by the shared popup state in NGUIMenuScript. Each recognised
 * state shows its own menu or coupon popup and returns, and any state not matched falls through to
 * CompetitionPage. Every path hides the button's parent panel. In the GameOver state, the login
 * and coupon flags set by the phone entry screens choose which popup appears.
 */
using UnityEngine;

public class CompetitionButtonHandler : MonoBehaviour
{
	

	public bool GameOverURL{get; private set;}
	
	private void OnClick()
	{
	// With no popup state, a code-entry panel is revealed by setting its UIPanel alpha to 1 rather
	// than by calling Show. WrongCodeCap picks the wrong-code variant.
	if (NGUIMenuScript.Instance.CurStatePopup == NGUIMenuScript.StatesMenuForPopup.None){
						if (NGUIMenuScript.Instance.WrongCodeCap) {
								LoginManager.Instance.EnterCodeWrong.GetComponent<UIPanel> ().alpha = 1;
								NGUITools.SetActive (this.transform.parent.gameObject, false); 
						} else {
								LoginManager.Instance.EnterCode.GetComponent<UIPanel> ().alpha = 1;
								NGUITools.SetActive (this.transform.parent.gameObject, false);
						}
						return;
				}
				
		if(NGUIMenuScript.Instance.CurStatePopup == NGUIMenuScript.StatesMenuForPopup.AboutPage)
		{
			NGUIMenuScript.Instance.ShowMenu (NGUIMenuScript.NGUIMenus.AboutPage);
			NGUITools.SetActive(this.transform.parent.gameObject, false);
			
			return;
		}

		// From the menu, a pending coupon opens the phone-entry popup over Menu; without one, the
		// competition page opens.
		if(NGUIMenuScript.Instance.CurStatePopup == NGUIMenuScript.StatesMenuForPopup.Menu){
						if (NGUIMenuScript.Instance.GetCoupon) {
								NGUIMenuScript.Instance.ShowMenu (NGUIMenuScript.NGUIMenus.Menu);
								LoginManager.Instance.CouponGetEnterNumber.Show ();
								NGUITools.SetActive (this.transform.parent.gameObject, false);
						} else {
								Debug.Log ("CompetitionPage");
								NGUIMenuScript.Instance.ShowMenu (NGUIMenuScript.NGUIMenus.CompetitionPage);
								NGUITools.SetActive (this.transform.parent.gameObject, false);
						}
						return;

		}
				// The checks run in this order: GameOverURL, then an open login, then GetCoupon.
				// After those, CurState picks the plain, wrong-number or no-connection phone
				// popup, and any other CurState just shows GameOver.
				if(NGUIMenuScript.Instance.CurStatePopup == NGUIMenuScript.StatesMenuForPopup.GameOver){
						// This reads NGUIMenuScript.Instance.GameOverURL, not the GameOverURL
						// property declared on this class.
						if(NGUIMenuScript.Instance.GameOverURL){
							NGUIMenuScript.Instance.ShowMenu (NGUIMenuScript.NGUIMenus.CompetitionPage);
								NGUITools.SetActive(this.transform.parent.gameObject, false);
						}
						else if(LoginManager.Instance.LoginOpen)	{
								NGUIMenuScript.Instance.ShowMenu (NGUIMenuScript.NGUIMenus.GameOver);
								LoginManager.Instance.Login.Show();
								NGUITools.SetActive(this.transform.parent.gameObject, false);
						}
						else if (NGUIMenuScript.Instance.GetCoupon) {
								NGUIMenuScript.Instance.ShowMenu (NGUIMenuScript.NGUIMenus.GameOver);
								LoginManager.Instance.CouponGetEnterNumber.Show ();
								NGUITools.SetActive (this.transform.parent.gameObject, false);
						} else if (NGUIMenuScript.Instance.CurState == NGUIMenuScript.StatePopupGetCouponeGameOver.None) {
								LoginManager.Instance.CouponGetEnterNumber.Show ();
								NGUIMenuScript.Instance.ShowMenu (NGUIMenuScript.NGUIMenus.GameOver);
								NGUITools.SetActive (this.transform.parent.gameObject, false);
						} else if (NGUIMenuScript.Instance.CurState == NGUIMenuScript.StatePopupGetCouponeGameOver.WrongNumber) {
								LoginManager.Instance.CouponGetEnterNumberWrong.Show ();
								NGUIMenuScript.Instance.ShowMenu (NGUIMenuScript.NGUIMenus.GameOver);
								NGUITools.SetActive (this.transform.parent.gameObject, false);
						}
						else if (NGUIMenuScript.Instance.CurState == NGUIMenuScript.StatePopupGetCouponeGameOver.EnterNumberNoConnet) {
								LoginManager.Instance.CouponGetEnterNumberNoConnect.Show ();
								NGUIMenuScript.Instance.ShowMenu (NGUIMenuScript.NGUIMenus.GameOver);
								NGUITools.SetActive (this.transform.parent.gameObject, false);
						} else {
								NGUIMenuScript.Instance.ShowMenu (NGUIMenuScript.NGUIMenus.GameOver);
								NGUITools.SetActive (this.transform.parent.gameObject, false);
						}
						return;
		}
		if(NGUIMenuScript.Instance.CurStatePopup == NGUIMenuScript.StatesMenuForPopup.StartMenu){

						// EnterMailTelephoneButtonHundler sets StartNoNumberCompetitions when an
						// invalid phone is entered from the start menu. The wrong-number popup is
						// shown once and the flag is cleared here.
						if (LoginManager.Instance.StartNoNumberCompetitions) {
								LoginManager.Instance.CouponGetEnterNumberWrong.Show ();
								LoginManager.Instance.StartNoNumberCompetitions = false;
						}
				NGUIMenuScript.Instance.ShowMenu (NGUIMenuScript.NGUIMenus.MainMenuNew);
				NGUITools.SetActive(this.transform.parent.gameObject, false);
				return;
		}
		NGUIMenuScript.Instance.ShowMenu (NGUIMenuScript.NGUIMenus.CompetitionPage);
		NGUITools.SetActive(this.transform.parent.gameObject, false);
	}
}
