using UnityEngine;

public class CodeColaCaptchaManager : MonoBehaviour {
	
	public static CodeColaCaptchaManager Instance;
	
	public bool DoneCaptcha = false;
	public bool DoneCode    = false;

	// Use this for initialization
	void Start () 
	{
		Instance = this;
	}
	
	private void onDoneCaptcha()
	{
        Debug.Log("onDoneCaptcha");
		PlayerPrefs.SetInt("Captcha", 1);
		DoneCaptcha = true; 
	}
	
	private void onDoneCode()
	{
        Debug.Log("onDoneCode");
		PlayerPrefs.SetInt("Code", 1);
		DoneCode = true; 
	}
	
	public bool CheckingCode(string mail)
	{
		if (!IsValidCode(mail))
			return false; 
		
		return true;
	}
	
	public bool IsValidCode(string mail)
	{
		return true;
	}
	
	public bool CheckingCaptcha(string mail)
	{
		if (!IsValidCaptcha(mail))
			return false; 
		
		return true;
	}
	
	public bool IsValidCaptcha(string mail)
	{
		return true;
	}
}
