// Plain stand-in of the game's web server, part two: the web database scripts that
// GameDatabaseManager posts to (https://game.example/NewSantaRunner/DbScripts/*.php).
// All requests are POST forms except LoadLeaderboards (GET). The writing scripts carry a "hash" field:
// the lowercase hex SHA1 of the UTF-8 concatenation of the listed fields and DbHashKey, as in
// GameDatabaseManager.ComputeHash. A missing or wrong hash is refused with the text "Error: bad hash".
// The client then fails, because it expects a number. Other refusals are also "Error: ..." texts.
//
//   RegisterUser.php    userId,name,surname,username,hash(userId+name+surname+username)
//                       -> "1" for a new user, "0" when the user was updated.
//   LoadUser.php        userId -> User {"id","name","surname","username"}, or "null" if unknown.
//   RegisterChallenge.php  userId,score,gameData,hash(userId+score+gameData) -> the new challenge id
//                       (1, 2, ...). The owner takes part in the challenge with that score.
//   RegisterChallengeParticipants.php  users (JSON array of User),challengeId,hash(users+challengeId)
//                       -> the number of users added to the challenge (unknown users are also
//                       registered as users), or "-1" for an unknown challenge.
//   ReportChallengeScore.php  challengeId,userId,score,hash(challengeId+userId+score) -> "1"; the last
//                       report counts. An unknown challenge or a user not in it gives an error text.
//   LoadChallenge.php   challengeId -> Challenge {"id","userId","score","gameData","participants":[User]},
//                       or "null" if unknown.
//   LoadChallengeResults.php  userId,limit -> ChallengeResult[] for the user's newest challenges where
//                       the user has a score (at most limit; no limit when it is missing or below 1):
//                       {"challengeId","ownerId","ownerScore","userId","name","score","rank","players"}.
//                       rank is the user's place (1 = best) among the "players" with a score.
//   ReportScore.php     userId,score,leaderboardName,replayData,version,hash(userId+score+leaderboardName+
//                       replayData); for "<EmptyReplayData>" the hash may be over an empty replayData, as
//                       the client hashes the empty value. An unknown leaderboard is created. Each user
//                       keeps their best score -> "1" when it became the user's best, else "0".
//   LoadScore.php       userId,leaderboardName -> Score, or "null" when there is none.
//   LoadScores.php      userId,leaderboardName,topRanksLimit,topFlankingRanksLimit,bottomFlankingRanksLimit
//                       -> Score[], best first: the top topRanksLimit ranks (10 when missing), plus the
//                       user's own score with topFlankingRanksLimit ranks above it and
//                       bottomFlankingRanksLimit ranks below it (0 when missing).
//   LoadFriendsScores.php  the same fields plus friendsIds (comma-separated) -> Score[] of the user and
//                       those friends, ranked among themselves with the same window. The server remembers
//                       the friends for LoadCombinedScores.
//   LoadCombinedScores.php  the same fields as LoadScores -> CombinedScore[], best first: the LoadScores
//                       window plus every score of the user's remembered friends, each with its global
//                       rank and "isFriend" (true for the user and the user's friends).
//   LoadLeaderboards.php   (GET) -> Leaderboard[] {"id","name","count"}; count is the number of scores.
//
//   Score         {"id","userId","leaderboardId","value","name","rank"}
//   CombinedScore {"id","userId","leaderboardId","value","name","rank","isFriend"}
//   "name" is the user's "name surname" from RegisterUser. Otherwise it is the Santa name that
//   Register.php holds for a device with that id, or "". Equal values rank by which came first.

using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;

public partial class GameServer
{
	/// <summary>The key that DbVariables.DbHashKey holds in the game.</summary>
	public const string DbHashKey = "RunnerDbHashKey";

	private const string DbPrefix = "NewSantaRunner/DbScripts/";
	private const string EmptyReplayData = "<EmptyReplayData>";

	private readonly Dictionary<string, DbUser> _users = new Dictionary<string, DbUser>();
	private readonly List<DbBoard> _boards = new List<DbBoard>();
	private readonly List<DbChallenge> _challenges = new List<DbChallenge>();
	private readonly Dictionary<string, HashSet<string>> _friends = new Dictionary<string, HashSet<string>>();
	private int _scoreIds;
	private long _sequence;

	private void SeedDb()
	{
		BoardNamed("Endless Mode Leaderboard", true);
	}

	private Answer Db(string script, Req r)
	{
		switch (script)
		{
			case "RegisterUser.php":
				return RegisterUser(r);
			case "LoadUser.php":
				return Answer.Json(UserJson(Field(r, "userId")));
			case "RegisterChallenge.php":
				return RegisterChallenge(r);
			case "RegisterChallengeParticipants.php":
				return RegisterChallengeParticipants(r);
			case "ReportChallengeScore.php":
				return ReportChallengeScore(r);
			case "LoadChallenge.php":
				return LoadChallenge(r);
			case "LoadChallengeResults.php":
				return LoadChallengeResults(r);
			case "ReportScore.php":
				return ReportScore(r);
			case "LoadScore.php":
				return LoadScore(r);
			case "LoadScores.php":
				return LoadScores(r, false);
			case "LoadFriendsScores.php":
				return LoadScores(r, true);
			case "LoadCombinedScores.php":
				return LoadCombinedScores(r);
			case "LoadLeaderboards.php":
				return Answer.Json(_boards.Select(board => new { id = board.Id, name = board.Name, count = board.Scores.Count }).ToArray());
		}
		return Answer.Text("Not found", 404);
	}

	#region Users and challenges

	private Answer RegisterUser(Req r)
	{
		string userId = Field(r, "userId");
		string name = Field(r, "name");
		string surname = Field(r, "surname");
		string username = Field(r, "username");
		if (!HashOk(r, userId, name, surname, username))
		{
			return BadHash();
		}
		if (userId.Length == 0)
		{
			return Answer.Text("Error: no userId");
		}
		bool added = !_users.ContainsKey(userId);
		_users[userId] = new DbUser { Id = userId, Name = name, Surname = surname, Username = username };
		return Answer.Text(added ? "1" : "0");
	}

	private Answer RegisterChallenge(Req r)
	{
		string userId = Field(r, "userId");
		string score = Field(r, "score");
		string gameData = Field(r, "gameData");
		if (!HashOk(r, userId, score, gameData))
		{
			return BadHash();
		}
		int value;
		if (userId.Length == 0 || !TryInt(score, out value))
		{
			return Answer.Text("-1");
		}
		DbChallenge challenge = new DbChallenge { Id = _challenges.Count + 1, UserId = userId, Score = value, GameData = gameData };
		challenge.Results[userId] = new DbResult { Value = value, Order = ++_sequence };
		_challenges.Add(challenge);
		return Answer.Text(challenge.Id.ToString(CultureInfo.InvariantCulture));
	}

	private Answer RegisterChallengeParticipants(Req r)
	{
		string users = Field(r, "users");
		string challengeId = Field(r, "challengeId");
		if (!HashOk(r, users, challengeId))
		{
			return BadHash();
		}
		DbChallenge challenge = ChallengeOf(challengeId);
		if (challenge == null)
		{
			return Answer.Text("-1");
		}
		List<DbUser> list = new List<DbUser>();
		try
		{
			using (JsonDocument document = JsonDocument.Parse(users))
			{
				foreach (JsonElement item in document.RootElement.EnumerateArray())
				{
					list.Add(new DbUser
					{
						Id = Member(item, "id"),
						Name = Member(item, "name"),
						Surname = Member(item, "surname"),
						Username = Member(item, "username")
					});
				}
			}
		}
		catch (Exception)
		{
			return Answer.Text("Error: users is not a JSON array of users");
		}
		int added = 0;
		foreach (DbUser user in list.Where(user => user.Id.Length > 0))
		{
			if (!_users.ContainsKey(user.Id))
			{
				_users[user.Id] = user;
			}
			if (user.Id != challenge.UserId && !challenge.Participants.Contains(user.Id))
			{
				challenge.Participants.Add(user.Id);
				added++;
			}
		}
		return Answer.Text(added.ToString(CultureInfo.InvariantCulture));
	}

	private Answer ReportChallengeScore(Req r)
	{
		string challengeId = Field(r, "challengeId");
		string userId = Field(r, "userId");
		string score = Field(r, "score");
		if (!HashOk(r, challengeId, userId, score))
		{
			return BadHash();
		}
		DbChallenge challenge = ChallengeOf(challengeId);
		int value;
		if (challenge == null)
		{
			return Answer.Text("Error: unknown challenge");
		}
		if (userId != challenge.UserId && !challenge.Participants.Contains(userId))
		{
			return Answer.Text("Error: not a participant");
		}
		if (!TryInt(score, out value))
		{
			return Answer.Text("Error: bad score");
		}
		challenge.Results[userId] = new DbResult { Value = value, Order = ++_sequence };
		return Answer.Text("1");
	}

	private Answer LoadChallenge(Req r)
	{
		DbChallenge challenge = ChallengeOf(Field(r, "challengeId"));
		if (challenge == null)
		{
			return Answer.Json(null);
		}
		return Answer.Json(new
		{
			id = challenge.Id,
			userId = challenge.UserId,
			score = challenge.Score,
			gameData = challenge.GameData,
			participants = challenge.Participants.Select(UserJson).ToArray()
		});
	}

	private Answer LoadChallengeResults(Req r)
	{
		string userId = Field(r, "userId");
		int limit;
		if (!TryInt(Field(r, "limit"), out limit) || limit < 1)
		{
			limit = int.MaxValue;
		}
		var results = _challenges
			.Where(challenge => challenge.Results.ContainsKey(userId))
			.OrderByDescending(challenge => challenge.Id)
			.Take(limit)
			.Select(challenge =>
			{
				List<string> ranked = challenge.Results
					.OrderByDescending(pair => pair.Value.Value)
					.ThenBy(pair => pair.Value.Order)
					.Select(pair => pair.Key)
					.ToList();
				return new
				{
					challengeId = challenge.Id,
					ownerId = challenge.UserId,
					ownerScore = challenge.Score,
					userId = userId,
					name = NameOf(userId),
					score = challenge.Results[userId].Value,
					rank = ranked.IndexOf(userId) + 1,
					players = ranked.Count
				};
			})
			.ToArray();
		return Answer.Json(results);
	}

	#endregion

	#region Scores

	private Answer ReportScore(Req r)
	{
		string userId = Field(r, "userId");
		string score = Field(r, "score");
		string board = Field(r, "leaderboardName");
		string replayData = Field(r, "replayData");
		bool hashOk = HashOk(r, userId, score, board, replayData)
			|| (replayData == EmptyReplayData && HashOk(r, userId, score, board, string.Empty));
		if (!hashOk)
		{
			return BadHash();
		}
		int value;
		if (userId.Length == 0 || board.Length == 0 || !TryInt(score, out value))
		{
			return Answer.Text("Error: userId, score and leaderboardName are needed");
		}
		DbBoard leaderboard = BoardNamed(board, true);
		DbScore row;
		if (!leaderboard.Scores.TryGetValue(userId, out row))
		{
			row = new DbScore { Id = ++_scoreIds, UserId = userId, Value = int.MinValue };
			leaderboard.Scores[userId] = row;
		}
		if (value <= row.Value)
		{
			return Answer.Text("0");
		}
		row.Value = value;
		row.Order = ++_sequence;
		row.ReplayData = replayData;
		row.Version = Field(r, "version");
		return Answer.Text("1");
	}

	private Answer LoadScore(Req r)
	{
		string userId = Field(r, "userId");
		DbBoard board = BoardNamed(Field(r, "leaderboardName"), false);
		if (board == null || !board.Scores.ContainsKey(userId))
		{
			return Answer.Json(null);
		}
		List<DbScore> ranked = Ranked(board.Scores.Values);
		int index = ranked.FindIndex(row => row.UserId == userId);
		return Answer.Json(ScoreJson(board, ranked[index], index + 1));
	}

	private Answer LoadScores(Req r, bool friendsOnly)
	{
		string userId = Field(r, "userId");
		DbBoard board = BoardNamed(Field(r, "leaderboardName"), false);
		IEnumerable<DbScore> rows = board == null ? Enumerable.Empty<DbScore>() : board.Scores.Values;
		if (friendsOnly)
		{
			HashSet<string> friends = FriendsOf(userId);
			foreach (string id in Field(r, "friendsIds").Split(',').Select(id => id.Trim()).Where(id => id.Length > 0))
			{
				friends.Add(id);
			}
			rows = rows.Where(row => row.UserId == userId || friends.Contains(row.UserId));
		}
		List<DbScore> ranked = Ranked(rows);
		return Answer.Json(Window(r, ranked, userId).Select(index => ScoreJson(board, ranked[index], index + 1)).ToArray());
	}

	private Answer LoadCombinedScores(Req r)
	{
		string userId = Field(r, "userId");
		DbBoard board = BoardNamed(Field(r, "leaderboardName"), false);
		List<DbScore> ranked = Ranked(board == null ? Enumerable.Empty<DbScore>() : board.Scores.Values);
		HashSet<string> friends = FriendsOf(userId);
		SortedSet<int> shown = new SortedSet<int>(Window(r, ranked, userId));
		for (int index = 0; index < ranked.Count; index++)
		{
			if (friends.Contains(ranked[index].UserId))
			{
				shown.Add(index);
			}
		}
		return Answer.Json(shown.Select(index => new
		{
			id = ranked[index].Id,
			userId = ranked[index].UserId,
			leaderboardId = board.Id,
			value = ranked[index].Value,
			name = NameOf(ranked[index].UserId),
			rank = index + 1,
			isFriend = ranked[index].UserId == userId || friends.Contains(ranked[index].UserId)
		}).ToArray());
	}

	/// <summary>Indexes into ranked: the top ranks, then the user's score with its flanking ranks.</summary>
	private static IEnumerable<int> Window(Req r, List<DbScore> ranked, string userId)
	{
		int top = Limit(r, "topRanksLimit", 10);
		int above = Limit(r, "topFlankingRanksLimit", 0);
		int below = Limit(r, "bottomFlankingRanksLimit", 0);
		SortedSet<int> shown = new SortedSet<int>();
		for (int index = 0; index < Math.Min(top, ranked.Count); index++)
		{
			shown.Add(index);
		}
		int own = ranked.FindIndex(row => row.UserId == userId);
		if (own >= 0)
		{
			for (int index = Math.Max(0, own - above); index <= Math.Min(ranked.Count - 1, own + below); index++)
			{
				shown.Add(index);
			}
		}
		return shown;
	}

	private object ScoreJson(DbBoard board, DbScore row, int rank)
	{
		return new { id = row.Id, userId = row.UserId, leaderboardId = board.Id, value = row.Value, name = NameOf(row.UserId), rank = rank };
	}

	private static List<DbScore> Ranked(IEnumerable<DbScore> rows)
	{
		return rows.OrderByDescending(row => row.Value).ThenBy(row => row.Order).ToList();
	}

	#endregion

	#region Helpers

	private sealed class DbUser
	{
		public string Id = string.Empty;
		public string Name = string.Empty;
		public string Surname = string.Empty;
		public string Username = string.Empty;
	}

	private sealed class DbBoard
	{
		public int Id;
		public string Name;
		public Dictionary<string, DbScore> Scores = new Dictionary<string, DbScore>();
	}

	private sealed class DbScore
	{
		public int Id;
		public string UserId;
		public int Value;
		public long Order;
		public string ReplayData;
		public string Version;
	}

	private sealed class DbResult
	{
		public int Value;
		public long Order;
	}

	private sealed class DbChallenge
	{
		public int Id;
		public string UserId;
		public int Score;
		public string GameData;
		public List<string> Participants = new List<string>();
		public Dictionary<string, DbResult> Results = new Dictionary<string, DbResult>();
	}

	private object UserJson(string userId)
	{
		DbUser user;
		if (!_users.TryGetValue(userId, out user))
		{
			return null;
		}
		return new { id = user.Id, name = user.Name, surname = user.Surname, username = user.Username };
	}

	private string NameOf(string userId)
	{
		DbUser user;
		if (_users.TryGetValue(userId, out user))
		{
			return (user.Name + " " + user.Surname).Trim();
		}
		Device device;
		return _devices.TryGetValue(userId, out device) ? device.Name : string.Empty;
	}

	private DbBoard BoardNamed(string name, bool create)
	{
		DbBoard board = _boards.FirstOrDefault(b => b.Name == name);
		if (board == null && create)
		{
			board = new DbBoard { Id = _boards.Count + 1, Name = name };
			_boards.Add(board);
		}
		return board;
	}

	private DbChallenge ChallengeOf(string challengeId)
	{
		int id;
		return TryInt(challengeId, out id) ? _challenges.FirstOrDefault(challenge => challenge.Id == id) : null;
	}

	private HashSet<string> FriendsOf(string userId)
	{
		HashSet<string> friends;
		if (!_friends.TryGetValue(userId, out friends))
		{
			friends = new HashSet<string>();
			_friends[userId] = friends;
		}
		return friends;
	}

	private static string Field(Req r, string name)
	{
		return r.Get(name) ?? string.Empty;
	}

	private static string Member(JsonElement item, string name)
	{
		foreach (JsonProperty property in item.EnumerateObject())
		{
			if (string.Equals(property.Name, name, StringComparison.OrdinalIgnoreCase))
			{
				return property.Value.ValueKind == JsonValueKind.String ? property.Value.GetString() : property.Value.ToString();
			}
		}
		return string.Empty;
	}

	private static bool TryInt(string text, out int value)
	{
		return int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out value);
	}

	private static int Limit(Req r, string name, int fallback)
	{
		int value;
		return TryInt(r.Get(name), out value) ? Math.Max(0, value) : fallback;
	}

	private static bool HashOk(Req r, params string[] fields)
	{
		string sent = (r.Get("hash") ?? string.Empty).Trim();
		string expected = Convert.ToHexStringLower(SHA1.HashData(Encoding.UTF8.GetBytes(string.Concat(fields) + DbHashKey)));
		return string.Equals(sent, expected, StringComparison.OrdinalIgnoreCase);
	}

	private static Answer BadHash()
	{
		return Answer.Text("Error: bad hash");
	}

	#endregion
}
