/*
 * Moves from a results panel to the GameOver menu and sets the popup state to GameOver. What else
 * happens depends on whether LoginManager reports the coupons are over, or on whether the
 * GetCoupon pref is 1.
 */
using UnityEngine;

public class GameOverButtonHandler : MonoBehaviour
{
	private NGUIMenuScript hNGUIMenuScript;
	private void Start()
	{
		hNGUIMenuScript = (NGUIMenuScript)GameObject.Find("UI Root (2D)").GetComponent(typeof(NGUIMenuScript));
	}

	private void OnClick()
	{
				// With coupons over, the phone popup is destroyed, every coupon object is hidden
				// and the back anchor moves to offset (0, 0.08). A destroyed Unity object compares
				// equal to null, so later clicks skip the Destroy.
				if (LoginManager.Instance.OverCoupone ()) {
						if(LoginManager.Instance.CouponGetEnterNumber != null)
						{
								Destroy(LoginManager.Instance.CouponGetEnterNumber.gameObject);
						}
						NGUIMenuScript.Instance.CurStatePopup = NGUIMenuScript.StatesMenuForPopup.GameOver;
						hNGUIMenuScript.ShowMenu (NGUIMenuScript.NGUIMenus.GameOver);
						this.transform.parent.parent.gameObject.GetComponent<ScreenBase> ().Hide ();
								
								foreach(var couponObject in LoginManager.Instance.CouponeObjects)
								{
										couponObject.gameObject.SetActive(false);
								}
								LoginManager.Instance.AnchorGameOverBack.relativeOffset = new Vector2(0,0.08f);
								
						} else if (PlayerPrefs.GetInt ("GetCoupon") == 1) {
								LoginManager.Instance.CouponGetEnterNumber.Show ();
								NGUIMenuScript.Instance.CurStatePopup = NGUIMenuScript.StatesMenuForPopup.GameOver;
								hNGUIMenuScript.ShowMenu (NGUIMenuScript.NGUIMenus.GameOver);
								// These two branches hide the ScreenBase four levels up, while the
								// first branch hides the one two levels up.
								this.transform.parent.parent.parent.parent.gameObject.GetComponent<ScreenBase> ().Hide ();
	
						} else {
								NGUIMenuScript.Instance.CurStatePopup = NGUIMenuScript.StatesMenuForPopup.GameOver;
								hNGUIMenuScript.ShowMenu (NGUIMenuScript.NGUIMenus.GameOver);
								this.transform.parent.parent.parent.parent.gameObject.GetComponent<ScreenBase> ().Hide ();
						}
				
	}
}
