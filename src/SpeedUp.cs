/*
 * StartRace resets the time scale to 1, then raises it by 0.001 each scaled second while this
 * object exists; each call adds another such coroutine.
 */
using System.Collections;
using UnityEngine;

public class SpeedUp : MonoBehaviour
{
	private void Start()
	{
		SpeedUp.Instance = this;
	}

	public static void StartRace()
	{
		Time.timeScale = 1f;
		SpeedUp.Instance.StartCoroutine(SpeedUp.Instance.Up());
	}

	private IEnumerator Up()
	{
		while (base.transform)
		{
			yield return new WaitForSeconds(1f);
			Time.timeScale += 0.001f;
		}
		yield break;
	}

	private static SpeedUp Instance;
}
