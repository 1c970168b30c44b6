using UnityEngine;

/// <summary>
/// Counts the gifts met in a run and holds the power-up kinds that Finances upgrades. It sits on
/// "Player".
/// </summary>
public class PowerupsMainControllerCS : MonoBehaviour
{
	public enum PowerUps
	{
		Magnetism,
		SuperSledge,
		Rage
	}

	public static PowerupsMainControllerCS Instance;

	/// <summary>
	/// True while a super sledge makes the player unkillable. No super sledge can be picked up in
	/// this game, so it stays false.
	/// </summary>
	public bool SuperSledgeActive { get; private set; }

	private int _currencyUnits;

	private void Awake()
	{
		PowerupsMainControllerCS.Instance = this;
	}

	/// <summary>
	/// The gifts met since the level was launched.
	/// </summary>
	public int getCurrencyUnits()
	{
		return this._currencyUnits;
	}

	public void collectedCurrency()
	{
		this._currencyUnits++;
	}

	public void ResetCurrencyUnits()
	{
		this._currencyUnits = 0;
	}
}
