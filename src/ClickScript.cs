using UnityEngine;

/// <summary>
/// Added by CodeColaHelper to its answer window: a click ("Tap to close") closes the window.
/// </summary>
public class ClickScript : MonoBehaviour
{
	private void OnClick()
	{
		UnityEngine.Object.Destroy(base.gameObject);
	}
}
