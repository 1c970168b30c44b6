/*
 * Opens the CompaingPage menu and hides this button's parent panel.
 */
using UnityEngine;

public class CompaingButtonHandler : MonoBehaviour
{
	private void OnClick()
	{
		NGUIMenuScript.Instance.ShowMenu (NGUIMenuScript.NGUIMenus.CompaingPage);
		NGUITools.SetActive (this.transform.parent.gameObject, false);
	}
}
