using UnityEngine;

/// <summary>
/// The player's front: routes what the player meets in a run. Trolls carry TrollController and
/// chests ObstacleDestoyer; the rest go by tag: "Obstacle", "Gift", "Letter" (named after its
/// letter), "Tutorial" (named after its Tutor hint) and "Prize". It must be one of
/// PlayerController's AttackReceivers, which tell it when an attack is on.
/// </summary>
public class PlayerFrontColliderScriptCS : MonoBehaviour
{
	private bool _active = true;

	private bool _attack;

	private void OnTriggerEnter(Collider other)
	{
		if (!this._active || !InGameScriptCS.Instance.IsRunning)
		{
			return;
		}
		GameObject met = other.gameObject;
		// A troll or a chest met while attacking is beaten; met otherwise it stops the player.
		if (met.GetComponent<TrollController>() != null)
		{
			if (this._attack)
			{
				PlayerController.Instance.Kill(met);
				UnityEngine.Object.Destroy(met);
			}
			else
			{
				InGameScriptCS.Instance.collidedWithObstacle();
			}
			return;
		}
		if (met.GetComponent<ObstacleDestoyer>() != null)
		{
			if (this._attack)
			{
				met.GetComponent<ObstacleDestoyer>().BlowUp();
			}
			else
			{
				InGameScriptCS.Instance.collidedWithObstacle();
			}
			return;
		}
		switch (met.tag)
		{
		case "Obstacle":
			InGameScriptCS.Instance.collidedWithObstacle();
			break;
		case "Gift":
			PowerupsMainControllerCS.Instance.collectedCurrency();
			UnityEngine.Object.Destroy(met);
			break;
		case "Letter":
			TooltipLastterController.Instance.UpdateLattersinInfo(met.name);
			UnityEngine.Object.Destroy(met);
			break;
		case "Tutorial":
			PlayerFrontColliderScriptCS.ShowTutorHint(met.name);
			break;
		case "Prize":
			this.TakePrize(met);
			break;
		}
	}

	/// <summary>
	/// The trigger's name picks the hint; "Passed" ends the tutorial.
	/// </summary>
	private static void ShowTutorHint(string hint)
	{
		switch (hint)
		{
		case "Up":
			Tutor.Up();
			break;
		case "Down":
			Tutor.Down();
			break;
		case "Left":
			Tutor.Left();
			break;
		case "Right":
			Tutor.Right();
			break;
		case "Info":
			Tutor.Info();
			break;
		case "BreakChest":
			Tutor.BreakChest();
			break;
		case "KillAnOrc":
			Tutor.KillAnOrc();
			break;
		case "Passed":
			Tutor.Passed();
			break;
		}
	}

	/// <summary>
	/// Only a prize that ElementsGeneratorCS placed counts: it owes the player a coupon.
	/// </summary>
	private void TakePrize(GameObject prize)
	{
		ElementsGeneratorCS elements = InGameScriptCS.Instance.GetComponent<ElementsGeneratorCS>();
		if (!elements.Spawnprize)
		{
			return;
		}
		elements.Spawnprize = false;
		PlayerPrefs.SetInt("GetCoupon", 1);
		PlayerPrefs.Save();
		UnityEngine.Object.Destroy(prize);
	}

	/// <summary>
	/// Sent by PlayerController as an attack starts and ends.
	/// </summary>
	private void SetAtack(bool attack)
	{
		this._attack = attack;
	}

	/// <summary>
	/// PlayerController broadcasts this when a slide ends. The collider keeps one height here, so
	/// there is nothing to restore; answering keeps the broadcast from failing for want of a
	/// receiver.
	/// </summary>
	private void RestoreNoSlide()
	{
	}

	public void InvokeResurrection()
	{
		this._active = true;
	}

	public void deactivateCollider()
	{
		this._active = false;
	}
}
