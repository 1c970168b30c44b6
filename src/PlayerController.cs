/*
 * Drives the runner character's Animator from taps and gameplay calls. A double tap within 0.7
 * seconds attacks, and kills fill a rage slider that triggers a timed berserk mode. Slide, Jump
 * and the strafes set an Animator bool that a delayed coroutine resets. InAir and InSlide limit
 * which moves are allowed while a timed state runs, and Update ends an attack once its time window
 * has passed.
 */
using System;
using System.Collections;
using UnityEngine;

public partial class PlayerController : MonoBehaviour
{
	public static PlayerController Instance;
	private Animator _animator;
	public GameObject[] AttackReceiver;
	public GameObject BloodTint;
	public GameObject AttackParticle;
	public UISlider Rage;
	public GameObject Berserk;
	public int Trolls;

	public bool InRage { get; private set; }

	public bool InAttack
	{
		get
		{
			// An attack lasts while _attackFinish is in the future; the setter extends it by 0.7
			// seconds per call, capped at one second ahead. Example: an attack at t=10 ends at
			// 10.7, and another at 10.2 would give 11.4 but is capped to 11.2.
			return this._attackFinish > Time.time;
		}
		private set
		{
			if (value)
			{
				if (this.InAttack)
				{
					this._attackFinish += 0.7f;
					if (this._attackFinish > Time.time + 1f)
					{
						this._attackFinish = Time.time + 1f;
					}
				}
				else
				{
					this._attackFinish = Time.time + 0.7f;
					this._animator.SetBool("Attack", true);
				}
			}
			else
			{
				this._attackFinish = 0f;
			}
		}
	}

	internal void Start()
	{
		this._animator = base.GetComponent<Animator>();
		PlayerController.Instance = this;
		this.AttackParticle.SetActive(false);
	}

	internal void Update()
	{
		PlayerController.Instance = this;
		if (!this.InAir)
		{
			if (Input.GetMouseButtonDown(0))
			{
				this.mouseDownPosition = Input.mousePosition;
			}
			// A release within 40 pixels of the press counts as a tap, and a second tap within 0.7
			// seconds of the previous one attacks. Taps are ignored while airborne.
			if (Input.GetMouseButtonUp(0) && Vector3.Distance(this.mouseDownPosition, Input.mousePosition) < 40f)
			{
				if (this.lastTap + 0.7f > Time.time)
				{
					this.Attack();
				}
				this.lastTap = Time.time;
			}
		}
		base.transform.localScale = Vector3.Lerp(base.transform.localScale, Vector3.one * ((!this.InRage) ? 1 : 2), Time.deltaTime);
		// Once the attack window has expired, the Attack bool, the receivers and the particle are
		// reset here, once per attack.
		if (!this.InAttack && this._animator.GetBool("Attack"))
		{
			this._animator.SetBool("Attack", false);
			GameObject[] attackReceiver = this.AttackReceiver;
			for (int i = 0; i < attackReceiver.Length; i++)
			{
				attackReceiver[i].SendMessage("SetAtack", false, SendMessageOptions.DontRequireReceiver);
			}
			this.AttackParticle.SetActive(false);
		}
	}

	public void Kill(GameObject victim)
	{
		lock (PlayerController.LOCKER)
		{
			float distance = Vector3.Distance(this._lastTrollPosition, victim.transform.position);
			// A victim within one unit of the last counted one is treated as the same kill and
			// ignored.
			if (distance < 1f)
			{
				return;
			}
			if (this.InRage)
			{
				SoundManagerCS.Instance.playSound(SoundManagerCS.EnemySounds.Blood);
				return;
			}
			this._lastTrollPosition = victim.transform.position;
			this.Trolls++;
			SoundManagerCS.Instance.playSound(SoundManagerCS.EnemySounds.Blood);
			// Each kill adds 0.2, so the fifth kill fills the slider and starts rage; kills during
			// rage only play the sound.
			this.Rage.value = 0.2f * this.Trolls;
			if (this.Trolls >= 5)
			{
				this.InRage = true;
				Tutor.Enrage();
				SoundManagerCS.Instance.playSound(SoundManagerCS.CharacterSounds.OhYeah);
				base.StartCoroutine(this.RemoveRage());
				GameObject berserk = (GameObject)UnityEngine.Object.Instantiate(this.Berserk, this.Berserk.transform.position, this.Berserk.transform.rotation);
				berserk.transform.parent = this.Berserk.transform.parent;
				berserk.transform.localScale = this.Berserk.transform.localScale;
				berserk.SetActive(true);
				UnityEngine.Object.Destroy(berserk, 1f);
			}
		}
	}

	private IEnumerator RemoveRage()
	{
		// Drains the slider in RageLevel*100 steps of 0.1 seconds, so rage lasts RageLevel*10
		// seconds. At level 2 that is 200 steps of 0.005 over 20 seconds.
		int max = Finances.RageLevel * 100;
		for (int i = 0; i < max; i++)
		{
			yield return new WaitForSeconds(0.1f);
			this.Rage.value -= 1f / max;
		}
		this.Trolls = 0;
		this.InRage = false;
		yield break;
	}

	public void Slide()
	{
		if (this.InAir)
		{
			return;
		}
		SoundManagerCS.Instance.playSound(SoundManagerCS.CharacterSounds.Slide);
		this._animator.SetBool("Attack", false);
		GameObject[] attackReceiver = this.AttackReceiver;
		for (int i = 0; i < attackReceiver.Length; i++)
		{
			attackReceiver[i].SendMessage("SetAtack", false, SendMessageOptions.DontRequireReceiver);
		}
		this.AttackParticle.SetActive(false);
		// Each slide increases this counter, so an older slide's pending timer can tell that a
		// newer slide has started.
		this._slides++;
		this.SwitchState("Slide", 0.7f, true);
		this.InSlide = true;
	}

	public void Jump()
	{
		if (this.InAir)
		{
			return;
		}
		// Jumping cuts a slide short, but that slide's pending timer still runs later and
		// broadcasts RestoreNoSlide again.
		if (this.InSlide)
		{
			this._animator.SetBool("Slide", false);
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
		if (PowerupsMainControllerCS.Instance.SuperSledgeActive)
		{
			return;
		}
		this._animator.SetBool("Alive", false);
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
		this._animator.SetBool("Alive", true);
	}

	public void Run()
	{
		this._animator.SetBool("Run", true);
	}

	private void SwitchState(string state, float time, bool value)
	{
		this._animator.SetBool(state, value);
		// The reset timer runs on ServerGiftManager.Instance, not on this component, so that
		// object must stay alive and active.
		ServerGiftManager.Instance.StartCoroutine(this.SwitchBack(state, time, !value));
	}

	private IEnumerator SwitchBack(string state, float time, bool value)
	{
		int slide = this._slides;
		yield return new WaitForSeconds(time);
		// A newer slide's own timer ends it.
		if (state == "Slide" && slide != this._slides)
		{
			yield break;
		}
		this._animator.SetBool(state, value);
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

	private float _attackFinish;

	private bool InAir;

	private bool InSlide;

	private int _slides;

	private Vector3 mouseDownPosition;

	private float lastTap;
}
