using UnityEngine;

/// <summary>
/// The player's lives, kept in the "Lifes" pref: 3 at first, one used at each death, more won
/// with cap codes and invites.
/// </summary>
public static class LifeManager
{
	private const int StartLifes = 3;

	public static int Lifes
	{
		get
		{
			return PlayerPrefs.GetInt("Lifes", LifeManager.StartLifes);
		}
		private set
		{
			PlayerPrefs.SetInt("Lifes", Mathf.Max(0, value));
			PlayerPrefs.Save();
		}
	}

	/// <summary>
	/// A death uses a life. When the last one goes, "LevelDone" is set to 1, so the coupon form
	/// shows the lives-ended popup once.
	/// </summary>
	public static void UseLife()
	{
		if (LifeManager.Lifes == 0)
		{
			return;
		}
		LifeManager.Lifes--;
		if (LifeManager.Lifes == 0)
		{
			PlayerPrefs.SetInt("LevelDone", 1);
			PlayerPrefs.Save();
		}
	}

	/// <summary>
	/// A valid cap code gives 2 lives.
	/// </summary>
	public static void BottleCap()
	{
		LifeManager.Lifes += 2;
	}

	/// <summary>
	/// A friend invited by mail gives 1 life.
	/// </summary>
	public static void AddlifeInviteFriends()
	{
		LifeManager.Lifes += 1;
	}
}
