// Stand-in for NGUI's UIInput: a typed-into text field; the host types into value, and text is the same value.
// As in NGUI, its label shows the value, or defaultText while the value is empty.
using UnityEngine;

public class UIInput : MonoBehaviour
{
	public UILabel label;
	public string defaultText = "";
	private string _value = "";

	public string value
	{
		get { return _value; }
		set
		{
			_value = value;
			if (label != null)
				label.text = string.IsNullOrEmpty(value) ? defaultText : value;
		}
	}

	public string text
	{
		get { return value; }
		set { this.value = value; }
	}
}
