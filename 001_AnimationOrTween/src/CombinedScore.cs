/// <summary>
/// A score of the combined leaderboard: the global window plus the user's friends.
/// </summary>
public class CombinedScore
{
	public int id;

	public string userId;

	public int leaderboardId;

	public int value;

	public string name;

	public int rank;

	/// <summary>
	/// True for the user and the user's friends.
	/// </summary>
	public bool isFriend;
}
