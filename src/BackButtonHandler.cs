/*
 * Returns from a popup to the new main menu and hides the button's parent panel. When the shared
 * popup state is Menu, it is first moved to StartMenu; every other state is left unchanged.
 */
using UnityEngine;

public class BackButtonHandler : MonoBehaviour
{
	private NGUIMenuScript hNGUIMenuScript;
	private void Start()
	{
		// The menu script is looked up once by object name. If no "UI Root (2D)" object exists,
		// Find returns null and Start throws.
		hNGUIMenuScript = (NGUIMenuScript)GameObject.Find("UI Root (2D)").GetComponent(typeof(NGUIMenuScript));
	}

	private void OnClick()
	{
	if (NGUIMenuScript.Instance.CurStatePopup == NGUIMenuScript.StatesMenuForPopup.Menu) {
						NGUIMenuScript.Instance.CurStatePopup = NGUIMenuScript.StatesMenuForPopup.StartMenu;
				hNGUIMenuScript.ShowMenu (NGUIMenuScript.NGUIMenus.MainMenuNew);
								NGUITools.SetActive (this.transform.parent.gameObject, false);
				
		}else if( NGUIMenuScript.Instance.CurStatePopup == NGUIMenuScript.StatesMenuForPopup.ChangeLevel){
		hNGUIMenuScript.ShowMenu (NGUIMenuScript.NGUIMenus.MainMenuNew);
		NGUITools.SetActive (this.transform.parent.gameObject, false);
	}
		else  {
				hNGUIMenuScript.ShowMenu (NGUIMenuScript.NGUIMenus.MainMenuNew);
				NGUITools.SetActive(this.transform.parent.gameObject, false);
		}
	}
}
