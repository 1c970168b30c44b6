using UnityEngine;

/// <summary>
/// Set the target frame rate for the game
/// </summary>
public class FrameRateSetter : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// This is a request, not a guarantee: Unity ignores it while vSync is enabled.
		Application.targetFrameRate = 60;
	}
}
