/*
 * The back button for the competition page. From the Popup or GameOver popup states it returns to
 * the GameOver menu, and from any other state to LeaderBoardNew. The parent panel is hidden in
 * every case.
 */
using UnityEngine;

public class CompetitionBackButtonHandler : MonoBehaviour
{
	private NGUIMenuScript hNGUIMenuScript;
	private void Start()
	{
		hNGUIMenuScript = (NGUIMenuScript)GameObject.Find("UI Root (2D)").GetComponent(typeof(NGUIMenuScript));
	}

	private void OnClick()
	{
		// The popup state is read through the found reference rather than NGUIMenuScript.Instance.
		if (hNGUIMenuScript.CurStatePopup == NGUIMenuScript.StatesMenuForPopup.Popup) {
						hNGUIMenuScript.ShowMenu (NGUIMenuScript.NGUIMenus.GameOver);
						NGUITools.SetActive (this.transform.parent.gameObject, false);
	
				} else if (hNGUIMenuScript.CurStatePopup == NGUIMenuScript.StatesMenuForPopup.GameOver) {
						hNGUIMenuScript.ShowMenu (NGUIMenuScript.NGUIMenus.GameOver);
						NGUITools.SetActive (this.transform.parent.gameObject, false);
		
				} else {
		hNGUIMenuScript.ShowMenu (NGUIMenuScript.NGUIMenus.LeaderBoardNew);
		NGUITools.SetActive (this.transform.parent.gameObject, false);
	}
	}
}
