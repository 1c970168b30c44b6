/*
 * Hides the ScreenBase found two levels above this button.
 */
using UnityEngine;

public class CompetitionCloseButtonHandler : MonoBehaviour
{
	private void OnClick()
	{
	this.transform.parent.parent.gameObject.GetComponent<ScreenBase>().Hide();
	}
}
