using UnityEngine;

/// <summary>
/// Places the day's prize in a run. It sits on "Player".
/// </summary>
public class ElementsGeneratorCS : MonoBehaviour
{
	/// <summary>
	/// The server gave today's gift token for this run.
	/// </summary>
	public bool GetGift;

	/// <summary>
	/// A prize lies in the run and can be met; meeting it clears this.
	/// </summary>
	public bool Spawnprize;

	/// <summary>
	/// Clears the run's elements, so the next run starts without a prize until the token is
	/// asked for again.
	/// </summary>
	public void ResetElemensForScene()
	{
		this.GetGift = false;
		this.Spawnprize = false;
	}
}
