/*
 * A two-background button whose clickable state follows the GetCoupon player pref. OnEnable makes
 * it active or inactive, and OnPress swaps the backgrounds while it is held. The inactive look
 * reuses the pressed background and turns the collider off, so the button cannot be clicked.
 */
using UnityEngine;

public class ButtonWithTwoStates : MonoBehaviour
{
		GameObject normal;
		GameObject pressed;
		BoxCollider _colider;
		public bool  Toggle = false;
		public bool StartMenu = false;
	
		void Awake(){
				_colider = GetComponent<BoxCollider>();
				normal = transform.Find ("BackgroundNormal").gameObject;
				pressed = transform.Find ("BackgroundPressed").gameObject;
				DeactivateButton();
		}
	
		void  OnPress (bool isPressed)
		{
				normal.SetActive (!isPressed);
				pressed.SetActive (isPressed);
		}

		public void OnEnable(){
		if (StartMenu) {
						// On the start menu the button also stays off once LoginManager reports
						// OverCoupone, even with GetCoupon at 1.
						if ((PlayerPrefs.GetInt ("GetCoupon") == 1) && !LoginManager.Instance.OverCoupone()) {
								ActivateButton ();
						} else
								DeactivateButton ();
				} else if (PlayerPrefs.GetInt ("GetCoupon") == 1) {
						ActivateButton ();
				} else
						DeactivateButton ();
		}
	public void DeactivateButton(){
		// This guard covers calls made before Awake has found the child backgrounds.
		if(normal==null)return;
		normal.SetActive(false);
		pressed.SetActive(true);
		_colider.enabled=false;
	}
	public void ActivateButton(){
		if(normal==null)return;
		normal.SetActive(true);
		pressed.SetActive(false);
		_colider.enabled=true;
	}
	
}
