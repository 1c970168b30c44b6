/// <summary>
/// Settings of the web database that GameDatabaseManager calls.
/// </summary>
public static class DbVariables
{
	/// <summary>
	/// Appended to each signed request's fields before hashing; the server holds the same key.
	/// </summary>
	public const string DbHashKey = "RunnerDbHashKey";
}
