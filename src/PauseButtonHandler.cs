/*
 * On click, pauses the game through the InGameScriptCS component found on the GameObject named
 * Player.
 */
using UnityEngine;

public class PauseButtonHandler : MonoBehaviour
{
	private InGameScriptCS hInGameScriptCS;

	// Use this for initialization
	void Start ()
	{
	    // Needs a GameObject named "Player" at Start.
	    hInGameScriptCS =
	        (InGameScriptCS) GameObject.Find("Player").GetComponent(typeof(InGameScriptCS));
	}
	
	private void OnClick()
	{
	    hInGameScriptCS.pauseGame();
	}
}
