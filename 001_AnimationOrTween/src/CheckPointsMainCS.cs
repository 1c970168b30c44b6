using UnityEngine;

/// <summary>
/// Marks a checkpoint at the end of every patch the player runs past, and moves the track on. It
/// sits on "Player".
/// </summary>
public class CheckPointsMainCS : MonoBehaviour
{
	/// <summary>
	/// Metres of one patch.
	/// </summary>
	public float PatchLength = 100f;

	/// <summary>
	/// Checkpoints passed in this run; PlayerControllerLevels sets it back to 0.
	/// </summary>
	public int PatchNumber;

	private float _lastMileage;

	private float _sincePatchStart;

	private PatchesRandomizerCS hPatchesRandomizerCS;

	private void Start()
	{
		this.hPatchesRandomizerCS = base.GetComponent<PatchesRandomizerCS>();
	}

	/// <summary>
	/// Follows the mileage; when it drops, as at a new run, a new patch starts from 0.
	/// </summary>
	private void Update()
	{
		float mileage = ControllerScriptCS.Instance.getCurrentMileage();
		if (mileage >= this._lastMileage)
		{
			this._sincePatchStart += mileage - this._lastMileage;
		}
		else
		{
			this._sincePatchStart = mileage;
		}
		this._lastMileage = mileage;
		while (this._sincePatchStart >= this.PatchLength)
		{
			this._sincePatchStart -= this.PatchLength;
			this.PatchNumber++;
			this.hPatchesRandomizerCS.NextPatch();
		}
	}
}
