/*
 * Sledge version of the player controller with no Animator. Jumps and strafes only run timers that
 * clear InAir or InSlide, and taps are recorded without triggering an attack. Death credits the
 * current run's currency units to Coins.
 */
using System;
using System.Collections;
using UnityEngine;

public class PlayerControllerSledge : MonoBehaviour
{
	public static PlayerControllerSledge Instance;

	public GameObject AttackParticle;

	public GameObject Berserk;

	public int Trolls;

	public bool InRage { get; private set; }

	internal void Start()
	{
		PlayerControllerSledge.Instance = this;
	}

	internal void Update()
	{
		PlayerControllerSledge.Instance = this;
		if (!this.InAir)
		{
			if (Input.GetMouseButtonDown(0))
			{
				this.mouseDownPosition = Input.mousePosition;
			}
			if (Input.GetMouseButtonUp(0) && Vector3.Distance(this.mouseDownPosition, Input.mousePosition) < 40f)
			{
				this.lastTap = Time.time;
			}
		}
		base.transform.localScale = Vector3.Lerp(base.transform.localScale, Vector3.one * ((!this.InRage) ? 1 : 2), Time.deltaTime);
	}

	public void Jump()
	{
		if (this.InAir)
		{
			return;
		}
		if (this.InSlide)
		{
			base.transform.root.BroadcastMessage("RestoreNoSlide");
			this.InSlide = false;
		}
		this.SwitchState("Jump", 0.5f, true);
		this.InAir = true;
	}

	public void StrafeLeft()
	{
		this.SwitchState("StrafeLeft", 0.2f, true);
	}

	public void StrafeRight()
	{
		this.SwitchState("StrafeRight", 0.2f, true);
	}

	public void Death()
	{
		base.StartCoroutine(this.ShowMoreGames());
		// Nothing guards against repeat calls, so each call to Death adds the units again.
		Finances.Coins += NGUIHUDScript.Instance.hPowerupsMainControllerCS.getCurrencyUnits();
	}

	private IEnumerator ShowMoreGames()
	{
		yield return new WaitForSeconds(1.5f);
		if (UnityEngine.Random.Range(0, 5) == 1)
		{
		}
		yield break;
	}

	public void Alive()
	{
	}

	public void Run()
	{
	}

	private void SwitchState(string state, float time, bool value)
	{
		// Only the reset timer matters here; the value is inverted and passed along, but
		// SwitchBack does not use it.
		base.StartCoroutine(this.SwitchBack(state, time, !value));
	}

	private IEnumerator SwitchBack(string state, float time, bool value)
	{
		yield return new WaitForSeconds(time);
		// After the delay, a slide broadcasts RestoreNoSlide and a jump clears InAir, which allows
		// the next jump.
		if (state == "Slide")
		{
			base.transform.root.BroadcastMessage("RestoreNoSlide");
			this.InSlide = false;
		}
		if (state == "Jump")
		{
			this.InAir = false;
		}
		yield break;
	}

	private static readonly object LOCKER = new object();

	private Vector3 _lastTrollPosition;

	private bool InAir;

	private bool InSlide;

	private Vector3 mouseDownPosition;

	private float lastTap;
}
