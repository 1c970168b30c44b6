/*
 * Closes the button's parent popup, choosing one of three paths by LoginOpen or the parent's name;
 * the coupon-popup path also marks number entry closed and reactivates the visible coupon buttons.
 */
using UnityEngine;

public class CloseNameButtonHandler : MonoBehaviour
{
    /// <summary>
    /// Every path clears GetCoupon and hides the parent screen.
    /// </summary>
    private void OnClick()
    {
				// LoginOpen is checked first, so a coupon popup closed while it is true skips the
				// coupon-button reactivation.
				if (LoginManager.Instance.LoginOpen) {
						LoginManager.Instance.LoginOpen = false;
				
						NGUIMenuScript.Instance.GetCoupon = false;
						this.transform.parent.GetComponent<ScreenBase> ().Hide ();
				} else if (this.transform.parent.gameObject.name == "CouponPopup" || this.transform.parent.gameObject.name == "CouponPopupWrongNoConnect1" || this.transform.parent.gameObject.name == "CouponPopupWrongNumber") {
								
						NGUIMenuScript.Instance.GetCoupon = false;
						// A successful SendCoupon in EnterMailTelephoneButtonHundler sets this
						// back to 0.
						PlayerPrefs.SetInt ("CloseEnterNumber", 1);
						foreach (ButtonWithTwoStates button in LoginManager.Instance.ButtonsCoupon) {
								if (button.gameObject.activeSelf) {
										button.ActivateButton ();
								}
						}
						// CouponeClosedWin runs only while lives remain.
						if (LifeManager.Lifes != 0) {

								LoginManager.Instance.CouponeClosedWin ();
						}
						this.transform.parent.GetComponent<ScreenBase> ().Hide ();

				} else {
						NGUIMenuScript.Instance.GetCoupon = false;


						this.transform.parent.GetComponent<ScreenBase> ().Hide ();
				}

    }

}
