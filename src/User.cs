/// <summary>
/// A user of the web database, as GameDatabaseManager sends and loads it.
/// </summary>
public class User
{
	public string id;

	public string name;

	public string surname;

	public string username;
}
