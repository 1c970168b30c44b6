using UnityEngine;

/// <summary>
/// Counts the checkpoints passed in a run. It sits on "Player".
/// </summary>
public class CheckPointsMainCS : MonoBehaviour
{
	/// <summary>
	/// Checkpoints passed in this run; PlayerControllerLevels sets it back to 0.
	/// </summary>
	public int PatchNumber;
}
