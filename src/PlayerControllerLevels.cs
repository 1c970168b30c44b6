/*
 * Returns the level run to its start. Start records the starting position, and
 * UpdatePlayerPosition stops prize spawning, zeroes the patch counter and moves back to that
 * position. It also resets generated elements and destroys the current, next and previous patches.
 * It expects ElementsGeneratorCS, CheckPointsMainCS and PatchesRandomizerCS on the same
 * GameObject.
 */
using System;
using UnityEngine;

public class PlayerControllerLevels : MonoBehaviour
{
	private void Start()
	{
		PlayerControllerLevels.Instance = this;
		this.StartPosition = base.transform.position;
		this.PatchesRandomizerCs = base.GetComponent<PatchesRandomizerCS>();
	}

	public void UpdatePlayerPosition()
	{
		base.GetComponent<ElementsGeneratorCS>().Spawnprize = false;
		base.GetComponent<CheckPointsMainCS>().PatchNumber = 0;
		base.transform.position = this.StartPosition;
		base.GetComponent<ElementsGeneratorCS>().ResetElemensForScene();
		if (this.PatchesRandomizerCs.goCurrentPatch != null)
		{
			UnityEngine.Object.Destroy(this.PatchesRandomizerCs.goCurrentPatch.gameObject);
		}
		if (this.PatchesRandomizerCs.goNextPatch != null)
		{
			UnityEngine.Object.Destroy(this.PatchesRandomizerCs.goNextPatch.gameObject);
		}
		if (this.PatchesRandomizerCs.goPreviousPatch != null)
		{
			UnityEngine.Object.Destroy(this.PatchesRandomizerCs.goPreviousPatch.gameObject);
		}
	}

	public static PlayerControllerLevels Instance;

	public Vector3 StartPosition;

	public int AllDistance;

	public int AllGifts;

	public int AllPoint;

	public PatchesRandomizerCS PatchesRandomizerCs;
}
