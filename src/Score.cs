/// <summary>
/// A user's best score on a leaderboard; rank 1 is the best.
/// </summary>
public class Score
{
	public int id;

	public string userId;

	public int leaderboardId;

	public int value;

	public string name;

	public int rank;
}
