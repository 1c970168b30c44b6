/*
 * A checkbox that flips Check on each click, showing LabelLogin when checked and LabelLogout when
 * not. Start matches the labels to Check's default of false.
 */
using UnityEngine;

public class CheckBoxConditionsHandler : ToggleButton
{
	public GameObject LabelLogin;
	public GameObject LabelLogout;
	public bool Check;

	private void Start()
	{
		LabelLogin.gameObject.SetActive(false);
		LabelLogout.gameObject.SetActive(true);
	}

	private void OnClick()
	{
		Toggle();
	}

	private void Toggle()
	{
		Check = !Check;

		if (Check) {
			LabelLogin.gameObject.SetActive(true);
			LabelLogout.gameObject.SetActive(false);
		} else if (!Check) {
			LabelLogin.gameObject.SetActive(false);
			LabelLogout.gameObject.SetActive(true);
		}
	}
}
