/// <summary>
/// A challenge set by a user with a score, and the users taking part.
/// </summary>
public class Challenge
{
	public int id;

	public string userId;

	public int score;

	public string gameData;

	public User[] participants;
}
