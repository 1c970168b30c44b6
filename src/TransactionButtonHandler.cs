/*
 * Routes a button click to the menu named in MenuTransaction and hides part of the button's own
 * object hierarchy. The branch is chosen first by the menu script's current popup state, then by
 * the public flags in a fixed order, then by the parent's or the button's object name. Start must
 * run before any click, because it caches the menu script that supplies that state.
 */
using UnityEngine;

public class TransactionButtonHandler : MonoBehaviour
{

	public NGUIMenuScript.NGUIMenus MenuTransaction;
	private NGUIMenuScript hNGUIMenuScript;
	/// <summary>
	/// Each button sets these flags on itself. If more than one is true, the first check in OnClick
	/// wins: in the popup state, TermsButton beats TermsButtonCodeEnter, which beats WrongNumber.
	/// </summary>
	public bool TermsButton = false;
	public bool TermsButtonCodeEnter = false;
	public bool TermsButtonNumberMailEnter = false;
	public bool WrongNumber = false;
	public bool AgeButton = false;


	void Start ()
	{
		// Finds the menu script by scene object name, once. This reference is only read for
		// CurStatePopup; every action goes through NGUIMenuScript.Instance.
		hNGUIMenuScript = (NGUIMenuScript)GameObject.Find ("UI Root (2D)").GetComponent (typeof(NGUIMenuScript));
	}

	void OnClick ()
	{
		if (hNGUIMenuScript.CurStatePopup == NGUIMenuScript.StatesMenuForPopup.Popup) {
			if (TermsButton){
				NGUIMenuScript.Instance.ShowMenu (MenuTransaction);
				NGUITools.SetActive (transform.parent.gameObject, false);
			}
			else if(TermsButtonCodeEnter){
				NGUIMenuScript.Instance.ShowMenu (MenuTransaction);
				// Hides the great-grandparent, not the parent, so the button must sit at least
				// three levels below the object it closes.
				NGUITools.SetActive (transform.parent.parent.parent.gameObject, false);
			}
			else if(WrongNumber){
				// Each coupon branch records a coupon state before showing the target, then closes
				// the game-over menu.
				NGUIMenuScript.Instance.CurState = NGUIMenuScript.StatePopupGetCouponeGameOver.WrongNumber;
				NGUIMenuScript.Instance.ShowMenu (MenuTransaction);
				NGUITools.SetActive (transform.parent.gameObject, false);
				NGUIMenuScript.Instance.CloseMenu(NGUIMenuScript.NGUIMenus.GameOver);			}
			else if(transform.parent.gameObject.name == "CouponPopup"){
				NGUIMenuScript.Instance.CurState = NGUIMenuScript.StatePopupGetCouponeGameOver.EnterNumber;
				NGUIMenuScript.Instance.ShowMenu (MenuTransaction);
				NGUITools.SetActive (transform.parent.gameObject, false);
				NGUIMenuScript.Instance.CloseMenu(NGUIMenuScript.NGUIMenus.GameOver);
			}
			else if(transform.parent.gameObject.name == "CouponPopupWrongNumber"){

			}
			else if(transform.parent.gameObject.name == "CouponPopupWrongNoConnect1"){
				NGUIMenuScript.Instance.CurState = NGUIMenuScript.StatePopupGetCouponeGameOver.EnterNumberNoConnet;
				NGUIMenuScript.Instance.ShowMenu (MenuTransaction);
				NGUITools.SetActive (transform.parent.gameObject, false);
				NGUIMenuScript.Instance.CloseMenu(NGUIMenuScript.NGUIMenus.GameOver);
			}
			else if(transform.name == "Button_Competition"){
				NGUIMenuScript.Instance.ShowMenu (MenuTransaction);
				NGUITools.SetActive (transform.parent.gameObject, false);
				NGUIMenuScript.Instance.GameOverURL = true;
			}
			else {
				Debug.Log("NGUIMenuScript.Instance.GetCoupon");
				if (NGUIMenuScript.Instance.GetCoupon) {
					Debug.Log("NGUIMenuScript.Instance.GetCoupon");
					NGUIMenuScript.Instance.ShowMenu (MenuTransaction);
					NGUITools.SetActive (transform.parent.gameObject, false);
				} 
				else {
					NGUIMenuScript.Instance.ShowMenu (MenuTransaction);
					NGUITools.SetActive (transform.parent.gameObject, false);
				}
			}
		}	
		else if(hNGUIMenuScript.CurStatePopup == NGUIMenuScript.StatesMenuForPopup.None){
			if(TermsButtonCodeEnter){
				NGUIMenuScript.Instance.ShowMenu (MenuTransaction);
				LoginManager.Instance.EnterCode.GetComponent<UIPanel>().alpha = 0;
			}
			else if(TermsButton){
				NGUIMenuScript.Instance.ShowMenu (MenuTransaction);
				LoginManager.Instance.EnterCodeWrong.GetComponent<UIPanel>().alpha = 0;
			}
		}
		else if (hNGUIMenuScript.CurStatePopup == NGUIMenuScript.StatesMenuForPopup.Menu) {
			if (NGUIMenuScript.Instance.GetCoupon) {
				NGUIMenuScript.Instance.ShowMenu (MenuTransaction);
				NGUIMenuScript.Instance.CloseMenu(NGUIMenuScript.NGUIMenus.Menu);
				NGUITools.SetActive (transform.parent.gameObject, false);
			} 
			else {
				NGUIMenuScript.Instance.ShowMenu (MenuTransaction);
				NGUIMenuScript.Instance.CloseMenu(NGUIMenuScript.NGUIMenus.Menu);
				NGUITools.SetActive (transform.parent.gameObject, false);
			}
		}
		else if (hNGUIMenuScript.CurStatePopup == NGUIMenuScript.StatesMenuForPopup.StartMenu) {
			if(AgeButton){
				NGUIMenuScript.Instance.ShowMenu (MenuTransaction);
				NGUITools.SetActive (transform.parent.parent.parent.gameObject, false);
			}
			else if(WrongNumber){
				NGUIMenuScript.Instance.ShowMenu (MenuTransaction);
				// Here WrongNumber closes the new main menu instead of setting a coupon state.
				NGUIMenuScript.Instance.CloseMenu(NGUIMenuScript.NGUIMenus.MainMenuNew);
				NGUITools.SetActive (transform.parent.gameObject, false);
			}
			else {
				NGUIMenuScript.Instance.ShowMenu (MenuTransaction);
				// Other start-menu buttons hide their grandparent.
				NGUITools.SetActive (transform.parent.parent.gameObject, false);
			}
		}
		else {
			NGUIMenuScript.Instance.ShowMenu (MenuTransaction);
			NGUITools.SetActive (transform.parent.gameObject, false);
		}
	}

}
