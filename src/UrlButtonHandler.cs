/*
 * Clicking either passes the address to the registration manager's mail handler or opens it as a
 * URL.
 */
using UnityEngine;

public class UrlButtonHandler : MonoBehaviour
{
	public string pageURL;
	
	public bool Mail = false;

	void OnClick ()
	{
		if(Mail)
			RegistrationManager.Instance.OnMail (pageURL);
		else
			Application.OpenURL (pageURL);
	}

}
