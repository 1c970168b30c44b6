/// <summary>
/// A score of the combined leaderboard: the global window plus the user's friends.
/// </summary>
public class CombinedScore : Score
{
	/// <summary>
	/// True for the user and the user's friends.
	/// </summary>
	public bool isFriend;
}
