/*
 * Unit tests of the Finances rules for coins, power-up upgrades, costume purchases and the daily
 * gift token. Each test starts from a reset engine loop and prefs seeded with a coin count.
 * Finances, PlayerPrefs and EngineLoop are reached through statics, so the assembly attribute runs
 * the tests one at a time.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class FinancesTests
{
	private static void StartFinances(int coins)
	{
		// The coins go into the prefs before the component is created, and one engine step then
		// lets it start before any test reads Finances.
		EngineLoop.Reset();
		PlayerPrefs.SetInt("Coins", coins);
		new GameObject("Finances").AddComponent<Finances>();
		EngineLoop.Step();
	}

	[Fact]
	public void UpgradeTakesTheLevelPriceAndStopsAtFive()
	{
		StartFinances(100000);
		Assert.Equal(5000, Finances.GetUpgradePrice(PowerupsMainControllerCS.PowerUps.Rage));
		// Only four of these six calls charge coins. From level 1 each upgrade costs 5000 times
		// the current level (5000 + 10000 + 15000 + 20000 = 50000), and the calls made at level 5
		// change nothing.
		for (int i = 0; i < 6; i++)
			Finances.Upgrade(PowerupsMainControllerCS.PowerUps.Rage);
		Assert.Equal(5, Finances.RageLevel);
		Assert.Equal(100000 - 5000 - 10000 - 15000 - 20000, Finances.Coins);
		Assert.Equal(5, PlayerPrefs.GetInt("Rage"));
		// SuperSledge shares Magnetism's level.
		Finances.Upgrade(PowerupsMainControllerCS.PowerUps.SuperSledge);
		Assert.Equal(2, Finances.GetUpgradeLevel(PowerupsMainControllerCS.PowerUps.Magnetism));
	}

	[Fact]
	public void PurchaseThatWouldLeaveCoinsNegativeIsDropped()
	{
		StartFinances(4000);
		// 4000 coins are below the 5000 price, so the level stays at 1 and the coins stay at 4000.
		Finances.Upgrade(PowerupsMainControllerCS.PowerUps.Magnetism);
		Assert.Equal(1, Finances.MagnetismLevel);
		Assert.Equal(4000, Finances.Coins);
		// The Coins setter refuses any result below zero, so 4000 - 5000 leaves 4000 in place.
		Finances.Coins -= 5000;
		Assert.Equal(4000, Finances.Coins);
	}

	[Fact]
	public void CostumeIsBoughtOnce()
	{
		StartFinances(50000);
		// The Knight costume is owned from the start without a purchase.
		Assert.True(Finances.HasCostume(Finances.Costumes.Knight));
		// The second buy charges nothing: 50000 - 20000 = 30000 after one purchase.
		Finances.BuyCostume(Finances.Costumes.Underpants);
		Finances.BuyCostume(Finances.Costumes.Underpants);
		Assert.True(Finances.HasCostume(Finances.Costumes.Underpants));
		Assert.Equal(30000, Finances.Coins);
		Assert.Equal(1, PlayerPrefs.GetInt("Underpants"));
	}

	[Fact]
	public void GiftTokenHoldsOnlyOnItsDayAndSavesThatWay()
	{
		EngineLoop.Reset();
		// A token of 3 stamped with today's date, saved and read back through the prefs.
		ServerGiftManager.GiftInfo today = new ServerGiftManager.GiftInfo(3);
		ServerGiftManager.GiftInfo.Save(today);
		ServerGiftManager.GiftInfo loaded = ServerGiftManager.GiftInfo.GetInfo();
		Assert.True(loaded.HasToken);
		Assert.Equal(3, loaded.Token);
		// The string form is the date's binary value, a colon, then the token.
		string yesterday = System.DateTime.Today.AddDays(-1).ToBinary() + ":3";
		ServerGiftManager.GiftInfo old = new ServerGiftManager.GiftInfo(yesterday);
		Assert.False(old.HasToken);
		Assert.Equal(0, old.Token);
		// An out-of-date info serializes to an empty string, so saving it stores no token.
		Assert.Equal("", old.ToString());
		ServerGiftManager.GiftInfo.Consume();
		Assert.False(ServerGiftManager.GiftInfo.GetInfo().HasToken);
	}
}
