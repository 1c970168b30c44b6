/*
 * Clicking opens an external web page in the system browser.
 */
using UnityEngine;

public class MoreGamesHandler : MonoBehaviour
{
	public void OnClick()
	{
		Application.OpenURL("http://moregames.example/links/kr/kr001");
	}
}
