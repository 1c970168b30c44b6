using System;
using UnityEngine;

/// <summary>
/// Lays the track of a level as patches: the one the player is on, the next, and the one just
/// left. It sits on "Player".
/// </summary>
public class PatchesRandomizerCS : MonoBehaviour
{
	/// <summary>
	/// Patch prefabs, one per level: level N uses Patches[N-1], later levels the last one. With
	/// none set, no patch is laid.
	/// </summary>
	public GameObject[] Patches = new GameObject[0];

	public GameObject goCurrentPatch;

	public GameObject goNextPatch;

	public GameObject goPreviousPatch;

	private GameObject _levelPatch;

	/// <summary>
	/// Lays a fresh track for the level: its current and next patches, none behind.
	/// </summary>
	public void GetCurLevelState(int level)
	{
		this._levelPatch = (this.Patches.Length == 0) ? null : this.Patches[Math.Max(1, Math.Min(level, this.Patches.Length)) - 1];
		PatchesRandomizerCS.DestroyPatch(this.goPreviousPatch);
		PatchesRandomizerCS.DestroyPatch(this.goCurrentPatch);
		PatchesRandomizerCS.DestroyPatch(this.goNextPatch);
		this.goPreviousPatch = null;
		this.goCurrentPatch = this.NewPatch();
		this.goNextPatch = this.NewPatch();
	}

	private GameObject NewPatch()
	{
		if (this._levelPatch == null)
		{
			return null;
		}
		GameObject patch = UnityEngine.Object.Instantiate<GameObject>(this._levelPatch);
		patch.SetActive(true);
		return patch;
	}

	private static void DestroyPatch(GameObject patch)
	{
		if (patch != null)
		{
			UnityEngine.Object.Destroy(patch);
		}
	}
}
