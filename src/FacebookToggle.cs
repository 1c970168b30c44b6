/*
 * On start, shows the logout label and hides the login label.
 */
using UnityEngine;

public class FacebookToggle : ToggleButton {

	public UILabel LabelLogin;
	public UILabel LabelLogout;

	void Start () {
		LabelLogin.gameObject.SetActive (false);
		LabelLogout.gameObject.SetActive (true);
	}
}
