// Stand-in for NGUI's UIInput: a typed-into text field; the host types into value, and text is the same value.
using UnityEngine;

public class UIInput : MonoBehaviour
{
	public string value = "";

	public string text
	{
		get { return value; }
		set { this.value = value; }
	}
}
