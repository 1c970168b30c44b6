/*
 * Holds captcha and code completion flags on a scene instance that Start publishes as Instance.
 * The private done handlers store 1 in PlayerPrefs and set the matching flag. The checking methods
 * return whatever the matching IsValid check returns.
 */
using UnityEngine;

public class CodeColaCaptchaManager : MonoBehaviour {
	
	public static CodeColaCaptchaManager Instance;
	
	public bool DoneCaptcha = false;
	public bool DoneCode    = false;

	// Use this for initialization
	void Start () 
	{
		// Instance stays null until this component's Start has run, and a later instance
		// overwrites it.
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
	
	public bool CheckingCode(string code)
	{
		if (!IsValidCode(code))
			return false; 
		
		return true;
	}
	
	public bool IsValidCode(string code)
	{
		return true;
	}
	
	public bool CheckingCaptcha(string captcha)
	{
		if (!IsValidCaptcha(captcha))
			return false; 
		
		return true;
	}
	
	public bool IsValidCaptcha(string captcha)
	{
		return true;
	}
}
