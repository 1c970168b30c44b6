/// <summary>
/// How a user did in a challenge: the user's score and place among the players.
/// </summary>
public class ChallengeResult
{
	public int challengeId;

	public string ownerId;

	public int ownerScore;

	public string userId;

	public string name;

	public int score;

	public int rank;

	public int players;
}
