/*
 * Screen whose Home button closes the SMS menu and returns to the new main menu.
 */
using UnityEngine;

public class UISendSMS : MonoBehaviour {
	[SerializeField]
	UIButton Home;
	void Start ()
	{	
        Home.onClick.Add(new EventDelegate(OnHome));
	}
	private void OnHome()
	{
        NGUIMenuScript.Instance.CloseMenu(NGUIMenuScript.NGUIMenus.SendSms);
        NGUIMenuScript.Instance.ShowMenu(NGUIMenuScript.NGUIMenus.MainMenuNew);
	}
}
