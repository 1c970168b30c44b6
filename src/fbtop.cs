using UnityEngine;

/// <summary>
/// Publishes the player's totals to the leaderboard. It sits on "fbTOP100".
/// </summary>
public class fbtop : MonoBehaviour
{
	/// <summary>
	/// Reports distance + 3 per gift + word points for this device, and keeps Finances.BestScore at
	/// the best. Example: 120 m, 5 gifts and 10 word points report 145. A new best is reported
	/// through the BestScore setter (UILeaderBoard.SummitScore), any other score here, so each
	/// call reports once.
	/// </summary>
	public void AddScore(int distance, int gifts, int wordPoints)
	{
		int score = distance + gifts * 3 + wordPoints;
		if (score > Finances.BestScore)
		{
			Finances.BestScore = score;
			return;
		}
		UILeaderBoard.SummitScore(score);
	}
}
