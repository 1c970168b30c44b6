/*
 * Clicking opens the how-to-play page and hides this button's parent object.
 */
using UnityEngine;

public class TutorButtonHandler : MonoBehaviour
{
	void OnClick ()
	{
		NGUIMenuScript.Instance.ShowMenu (NGUIMenuScript.NGUIMenus.HowToPlayPage);
		NGUITools.SetActive (transform.parent.gameObject, false);
	}
}
