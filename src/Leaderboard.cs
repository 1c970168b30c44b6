/// <summary>
/// A leaderboard of the web database and how many scores it holds.
/// </summary>
public class Leaderboard
{
	public int id;

	public string name;

	public int count;
}
