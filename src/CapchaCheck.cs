using UnityEngine;

/// <summary>
/// A captcha on its own panel: shows a 4-digit code in the panel's UILabel, and Check tells
/// whether the input matches it. A new code is drawn each time the panel is shown.
/// </summary>
public class CapchaCheck : MonoBehaviour
{
	private string _code = string.Empty;

	private void OnEnable()
	{
		this._code = UnityEngine.Random.Range(1000, 10000).ToString();
		this.ShowCode();
	}

	/// <summary>
	/// Shown again here in case the label was added after the panel came on.
	/// </summary>
	private void Start()
	{
		this.ShowCode();
	}

	private void ShowCode()
	{
		UILabel label = base.GetComponentInChildren<UILabel>();
		if (label != null)
		{
			label.text = this._code;
		}
	}

	public bool Check(string input)
	{
		return input != null && input.Trim() == this._code;
	}
}
