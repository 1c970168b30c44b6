/*
 * Holds the player's persistent economy in static fields: coin balance, best score, two upgrade
 * levels and costume ownership. Each value is written to PlayerPrefs as soon as it changes. Start
 * loads these values and must run before HasCostume, which reads a dictionary that only Start
 * fills. Upgrade and BuyCostume check the balance, then spend through the Coins setter. Update
 * refreshes the shop header each frame while a shop menu is open.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Finances : MonoBehaviour
{
	public static int MagnetismLevel
	{
		get
		{
			return Finances._magn;
		}
		set
		{
			// Same pattern as the other saved values: negatives are dropped and only a real change
			// is saved.
			if (value < 0)
			{
				return;
			}
			if (Finances._magn != value)
			{
				Finances._magn = value;
				PlayerPrefs.SetInt("Magnetism", Finances._magn);
				PlayerPrefs.Save();
			}
		}
	}

	public static int RageLevel
	{
		get
		{
			return Finances._rage;
		}
		set
		{
			if (value < 0)
			{
				return;
			}
			if (Finances._rage != value)
			{
				Finances._rage = value;
				PlayerPrefs.SetInt("Rage", Finances._rage);
				PlayerPrefs.Save();
			}
		}
	}

	/// <summary>
	/// The price depends on the current level, not the power-up: levels 1 to 4 cost 5000, 10000,
	/// 15000 and 20000, and any other level or power-up costs 0. Magnetism and SuperSledge both
	/// read MagnetismLevel, so they share one level and one price.
	/// </summary>
	public static int GetUpgradePrice(PowerupsMainControllerCS.PowerUps powerUp)
	{
		int level;
		switch (powerUp)
		{
		case PowerupsMainControllerCS.PowerUps.Magnetism:
		case PowerupsMainControllerCS.PowerUps.SuperSledge:
			level = Finances.MagnetismLevel;
			break;
		case PowerupsMainControllerCS.PowerUps.Rage:
			level = Finances.RageLevel;
			break;
		default:
			return 0;
		}
		switch (level)
		{
		case 1:
			return 5000;
		case 2:
			return 10000;
		case 3:
			return 15000;
		case 4:
			return 20000;
		default:
			return 0;
		}
	}

	public static void Upgrade(PowerupsMainControllerCS.PowerUps powerUp)
	{
		int upgradePrice = Finances.GetUpgradePrice(powerUp);
		// Example: at MagnetismLevel 2 with 12000 coins, the price is 10000, so Coins drops to
		// 2000 and the level becomes 3. The level-5 check stops upgrades at the cap, where the
		// price would be 0.
		if (Finances.Coins < upgradePrice)
		{
			return;
		}
		if (Finances.GetUpgradeLevel(powerUp) >= 5)
		{
			return;
		}
		// The balance check above keeps this from going negative, which the Coins setter would
		// silently ignore.
		Finances.Coins -= upgradePrice;
		switch (powerUp)
		{
		case PowerupsMainControllerCS.PowerUps.Rage:
			Finances.RageLevel++;
			break;
		case PowerupsMainControllerCS.PowerUps.Magnetism:
			Finances.MagnetismLevel++;
			break;
		case PowerupsMainControllerCS.PowerUps.SuperSledge:
			Finances.MagnetismLevel++;
			break;
		}
	}

	public static int GetUpgradeLevel(PowerupsMainControllerCS.PowerUps powerUp)
	{
		switch (powerUp)
		{
		case PowerupsMainControllerCS.PowerUps.Rage:
			return Finances.RageLevel;
		case PowerupsMainControllerCS.PowerUps.Magnetism:
			return Finances.MagnetismLevel;
		case PowerupsMainControllerCS.PowerUps.SuperSledge:
			return Finances.MagnetismLevel;
		default:
			return 0;
		}
	}

	public static string CurrencySymbol { get; private set; }

	public static int Coins
	{
		get
		{
			return Finances._coins;
		}
		set
		{
			if (value < 0)
			{
				return;
			}
			if (Finances._coins != value)
			{
				Finances._coins = value;
				PlayerPrefs.SetInt("Coins", Finances._coins);
				PlayerPrefs.Save();
			}
		}
	}

	public static int BestScore
	{
		get
		{
			return Finances._bestScore;
		}
		set
		{
			if (value < 0)
			{
				return;
			}
			if (Finances._bestScore != value)
			{
				Finances._bestScore = value;
				PlayerPrefs.SetInt("BestScore", Finances._bestScore);
				PlayerPrefs.Save();
				// A new best score goes to the leaderboard only when it differs from the stored
				// one; callers decide whether it is higher.
				UILeaderBoard.SummitScore(Finances._bestScore);
			}
		}
	}

	/// <summary>
	/// Uses the enum member name, and the overload below parses it back; Enum.Parse throws on a
	/// name that is not a Lots member.
	/// </summary>
	public static string GetLotID(Finances.Lots lot)
	{
		return string.Format("{0}", lot);
	}

	public static Finances.Lots GetLotID(string lot)
	{
		return (Finances.Lots)Enum.Parse(typeof(Finances.Lots), lot);
	}

	public static string GetPrice(Finances.Lots lot)
	{
		// Returns an empty string when no price is recorded for the lot.
		return (!Finances.Prices.ContainsKey(lot)) ? string.Empty : Finances.Prices[lot];
	}

	public static int GetReward(Finances.Lots lot)
	{
		switch (lot)
		{
		case Finances.Lots.ut_kr_iap_001:
			return 5000;
		case Finances.Lots.ut_kr_iap_002:
			return 10000;
		case Finances.Lots.ut_kr_iap_003:
			return 20000;
		default:
			return 0;
		}
	}

	private void Start()
	{
		// First-launch defaults are 1000 coins, both levels at 1 and a best score of 0. A stored
		// level of 0 is raised to 1 so prices start at the first tier.
		Finances._coins = PlayerPrefs.GetInt("Coins", 1000);
		Finances._magn = PlayerPrefs.GetInt("Magnetism", 1);
		Finances._rage = PlayerPrefs.GetInt("Rage", 1);
		Finances._bestScore = PlayerPrefs.GetInt("BestScore", 0);
		if (Finances._magn == 0)
		{
			Finances._magn = 1;
		}
		if (Finances._rage == 0)
		{
			Finances._rage = 1;
		}
		// Knight is marked as owned on every start, so the free default costume is always
		// available.
		PlayerPrefs.SetInt(Finances.Costumes.Knight.ToString(), 1);
		PlayerPrefs.Save();
		foreach (Finances.Costumes costume in Enum.GetValues(typeof(Finances.Costumes)))
		{
			// The dictionary is static and outlives this component, so only missing keys are added
			// and existing ownership entries are kept.
			if (!Finances.CostumesInfo.ContainsKey(costume))
			{
				Finances.CostumesInfo.Add(costume, PlayerPrefs.GetInt(costume.ToString(), 0) == 1);
			}
		}
	}

	private void Reset()
	{
	}

	private void Update()
	{
		if (this.hNGUIMenuScript)
		{
			NGUIMenuScript.NGUIMenus currentMenu = this.hNGUIMenuScript.getCurrentMenu();
			if (currentMenu == NGUIMenuScript.NGUIMenus.ShopHome || currentMenu == NGUIMenuScript.NGUIMenus.ShopCostumes || currentMenu == NGUIMenuScript.NGUIMenus.ShopIAPs || currentMenu == NGUIMenuScript.NGUIMenus.ShopPowerups || currentMenu == NGUIMenuScript.NGUIMenus.ShopUtilities)
			{
				this.hNGUIMenuScript.updateCurrencyOnHeader(this.hNGUIMenuScript.getCurrentMenu());
			}
		}
		if (Input.GetKeyDown(KeyCode.Return))
		{
			this.Reset();
		}
	}

	public static int GetCostumeCost(Finances.Costumes costume)
	{
		switch (costume)
		{
		case Finances.Costumes.Knight:
			return 0;
		case Finances.Costumes.Underpants:
			return 20000;
		default:
			return 0;
		}
	}

	public static bool HasCostume(Finances.Costumes costume)
	{
		// Throws KeyNotFoundException if Start has not yet filled CostumesInfo.
		return Finances.CostumesInfo[costume];
	}

	public static void BuyCostume(Finances.Costumes costume)
	{
		if (Finances.HasCostume(costume))
		{
			return;
		}
		if (Finances.Coins >= Finances.GetCostumeCost(costume))
		{
			// Ownership is saved before the coins are taken. Knight costs 0 but is already owned,
			// so it returns early above.
			PlayerPrefs.SetInt(costume.ToString(), 1);
			PlayerPrefs.Save();
			Finances.Coins -= Finances.GetCostumeCost(costume);
			Finances.CostumesInfo[costume] = true;
		}
	}

	public NGUIMenuScript hNGUIMenuScript;

	private static int _magn;

	private static int _rage;

	private static readonly Dictionary<Finances.Lots, string> Prices = new Dictionary<Finances.Lots, string>();

	private static int _coins;

	private static int _bestScore;

	private static readonly Dictionary<Finances.Costumes, bool> CostumesInfo = new Dictionary<Finances.Costumes, bool>();

	public enum Costumes
	{
		Knight,
		Underpants
	}

	public enum Lots
	{
		ut_kr_iap_001,
		ut_kr_iap_002,
		ut_kr_iap_003
	}
}
