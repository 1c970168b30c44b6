using System;
using System.Collections;
using Prime31;
using UnityEngine;

/// <summary>
/// Activates a revive code with the promotion server and answers how it went.
/// </summary>
public class RegisterCodeMIX : MonoBehaviour
{
	public enum ActivateStates
	{
		Done,
		CouponAlreadyReedemed,
		BadInput,
		RequestOrNetworkError,
		OtherError
	}

	public static RegisterCodeMIX Instance;

	private void Awake()
	{
		RegisterCodeMIX.Instance = this;
	}

	/// <summary>
	/// Sends the code for this device; onDone gets the state and the server's answer text.
	/// </summary>
	public void Activate(string code, Action<ActivateStates, string> onDone)
	{
		base.StartCoroutine(this.ActivateRoutine(code, onDone));
	}

	/// <summary>
	/// The answer is {"response":"done"|"used"|"badinput"}; any other answer is OtherError.
	/// </summary>
	private IEnumerator ActivateRoutine(string code, Action<ActivateStates, string> onDone)
	{
		WWW www = new WWW(string.Format("https://game.example/CapsPromo/MIX/ActivateCode.php?identificator={0}&code={1}",
		                                WWW.EscapeURL(SystemInfo.deviceUniqueIdentifier), WWW.EscapeURL(code ?? string.Empty)));
		yield return www;
		if (!string.IsNullOrEmpty(www.error))
		{
			onDone(ActivateStates.RequestOrNetworkError, www.error);
			yield break;
		}
		JsonObject answer = Json.decode(www.text) as JsonObject;
		string response = (answer == null || answer["response"] == null) ? string.Empty : answer["response"].ToString().ToLower();
		switch (response)
		{
		case "done":
			onDone(ActivateStates.Done, www.text);
			break;
		case "used":
			onDone(ActivateStates.CouponAlreadyReedemed, www.text);
			break;
		case "badinput":
			onDone(ActivateStates.BadInput, www.text);
			break;
		default:
			onDone(ActivateStates.OtherError, www.text);
			break;
		}
	}
}
