/*
 * Shows tutorial hints through static calls on a single instance set in Start, which must run
 * first. Every hint call returns at once when the tutorial is passed and no active
 * "InfinitelyTraining" object exists. Arrows slide in with Show, text prompts grow briefly with
 * Scale, and Passed saves completion to PlayerPrefs.
 */
using System.Collections;
using UnityEngine;

public class Tutor : MonoBehaviour
{
	private bool InfinitelyTraining
	{
		get
		{
			// GameObject.Find only finds active objects, and the result converts to true when one
			// is found.
			return GameObject.Find("InfinitelyTraining");
		}
	}

	public static bool TutorPassed
	{
		get
		{
			return Tutor._instance._tutorPassed && !Tutor._instance.InfinitelyTraining;
		}
	}

	private void Start()
	{
		this._tutorPassed = (PlayerPrefs.GetInt("TutorPassed", 0) == 1);
		Tutor._instance = this;
		this.ArrowDown.SetActive(false);
		this.ArrowLeft.SetActive(false);
		this.ArrowRight.SetActive(false);
		this.ArrowUp.SetActive(false);
	}

	public static void ActivateColliders()
	{
		// Unlike the hint calls, this first checks for a missing instance or collider object.
		if (Tutor._instance && Tutor._instance.Colliders)
		{
			Tutor._instance.Colliders.SetActive(true);
		}
	}

	public static void Down()
	{
		if (Tutor._instance._tutorPassed && !Tutor._instance.InfinitelyTraining)
		{
			return;
		}
		Tutor._instance.StartCoroutine(Tutor._instance.Show(Tutor._instance.ArrowDown, new Vector3(0f, -1f, 0f), 10f));
	}

	public static void Left()
	{
		if (Tutor._instance._tutorPassed && !Tutor._instance.InfinitelyTraining)
		{
			return;
		}
		Tutor._instance.StartCoroutine(Tutor._instance.Show(Tutor._instance.ArrowLeft, new Vector3(-1f, 0f, 0f), 10f));
	}

	public static void Info()
	{
		if (Tutor._instance._tutorPassed && !Tutor._instance.InfinitelyTraining)
		{
			return;
		}
		Tutor._instance.StartCoroutine(Tutor._instance.Show(Tutor._instance.ImageInfo, new Vector3(0f, 1f, 0f), 1f));
	}

	public static void Right()
	{
		if (Tutor._instance._tutorPassed && !Tutor._instance.InfinitelyTraining)
		{
			return;
		}
		Tutor._instance.StartCoroutine(Tutor._instance.Show(Tutor._instance.ArrowRight, new Vector3(1f, 0f, 0f), 10f));
	}

	public static void Up()
	{
		if (Tutor._instance._tutorPassed && !Tutor._instance.InfinitelyTraining)
		{
			return;
		}
		Tutor._instance.StartCoroutine(Tutor._instance.Show(Tutor._instance.ArrowUp, new Vector3(0f, 1f, 0f), 10f));
	}

	public static void BreakChest()
	{
		if (Tutor._instance._tutorPassed && !Tutor._instance.InfinitelyTraining)
		{
			return;
		}
		Tutor._instance.StartCoroutine(Tutor._instance.Scale(Tutor._instance.ObjBreakTheChest, new Vector3(0.0001f, 0.0001f, 0f), 50f));
	}

	public static void KillAnOrc()
	{
		if (Tutor._instance._tutorPassed && !Tutor._instance.InfinitelyTraining)
		{
			return;
		}
		Tutor._instance.StartCoroutine(Tutor._instance.Scale(Tutor._instance.ObjKillAnOrc, new Vector3(0.0001f, 0.0001f, 0f), 50f));
	}

	public static void Enrage()
	{
		if (Tutor._instance._tutorPassed && !Tutor._instance.InfinitelyTraining)
		{
			return;
		}
		Tutor._instance.StartCoroutine(Tutor._instance.Scale(Tutor._instance.ObjEnrage, new Vector3(0.0001f, 0.0001f, 0f), 50f));
	}

	private IEnumerator Show(GameObject hint, Vector3 way, float dist)
	{
		// A hint named "TutorDone" instead shows the login manager's TutorDone object for 3.14
		// seconds.
		if (hint.name == "TutorDone")
		{
			Debug.Log("TutorDone");
			LoginManager.Instance.TutorDone.gameObject.SetActive(true);
			yield return new WaitForSeconds(3.14f);
			LoginManager.Instance.TutorDone.gameObject.SetActive(false);
		}
		else
		{
			// Starts 3*dist units back along way, then each 0.02-second step moves 3*(ci+1)
			// further. For dist 10 it starts at -30, moves 165 in total and ends at 135 before
			// hiding; Info's dist of 1 goes from -3 to 0.
			hint.transform.localPosition = way * 3f * -dist;
			hint.SetActive(true);
			int ci = 0;
			while (ci < dist)
			{
				yield return new WaitForSeconds(0.02f);
				hint.transform.localPosition += way * 3f * (ci + 1);
				ci++;
			}
			if (hint.name == "TutorDone")
			{
				LoginManager.Instance.TutorDone.gameObject.SetActive(false);
			}
			hint.SetActive(false);
		}
		yield break;
	}

	private IEnumerator Scale(GameObject hint, Vector3 way, float dist)
	{
		// Adds way every 0.03 seconds for dist steps, then hides the hint and restores its
		// starting scale. For example, 50 steps of 0.0001 grow x and y by 0.005 over about 1.5
		// seconds.
		Vector3 baseScale = hint.transform.localScale;
		hint.SetActive(true);
		int ci = 0;
		while (ci < dist)
		{
			yield return new WaitForSeconds(0.03f);
			hint.transform.localScale += way;
			ci++;
		}
		hint.SetActive(false);
		hint.transform.localScale = baseScale;
		yield break;
	}

	public static void Passed()
	{
		// Updates the in-memory flag as well as PlayerPrefs, so hints stop in the current session.
		Tutor._instance._tutorPassed = true;
		PlayerPrefs.SetInt("TutorPassed", 1);
		PlayerPrefs.Save();
	}

	private static Tutor _instance;

	public GameObject ArrowDown;

	public GameObject ArrowLeft;

	public GameObject ArrowRight;

	public GameObject ArrowUp;

	public GameObject ImageInfo;

	public GameObject ObjKillAnOrc;

	public GameObject ObjBreakTheChest;

	public GameObject ObjEnrage;

	public GameObject Colliders;

	private bool _tutorPassed;
}
