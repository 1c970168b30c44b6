/*
 * Debug panel with one button for each GameDatabaseManager request, filled from inspector fields
 * and fixed sample users. OnGUI draws a column of buttons at the right screen edge and shows one
 * of two pages, switched by "Show More". Callbacks mostly discard their results. Only Register
 * Challenge writes back: it stores the returned id in _challengeId, which every page-two challenge
 * button sends. Press it first, or those calls send -1.
 */
using UnityEngine;

public class GameDatabaseManagerStub : MonoBehaviour
{
	/// <summary>
	/// Chooses which button page OnGUI draws; the Show More button flips it.
	/// </summary>
	private bool _isPartOne = true;
	
	public string _userId = string.Empty;
	public string _firstName = string.Empty;
	public string _lastName = string.Empty;
	public string _username = string.Empty;

	/// <summary>
	/// Every page-one score button sends this leaderboard name.
	/// </summary>
	public string _leaderboardName = "Endless Mode Leaderboard";

	/// <summary>
	/// Stays -1 until a successful Register Challenge callback stores the server's id.
	/// </summary>
	public int _challengeId = -1;
	/// <summary>
	/// Sent as the limit argument by Load Challenge Results.
	/// </summary>
	public int _challengeResultsLimit = 5;

	/// <summary>
	/// Four fixed users. Register Participants registers each one as a user, and Load Friends
	/// Scores sends the first three ids. The page-two buttons register all four for the challenge
	/// and report a score for each.
	/// </summary>
	public User[] _challengeParticipants = new User[] { new User() {
			id = "999981",
			name = "User1",
			surname = "Surname1",
			username = "Username1",
		}, new User() {
			id = "999982",
			name = "User2",
			surname = "Surname2",
			username = "Username2",
		}, new User() {
			id = "999983",
			name = "User3",
			surname = "Surname3",
			username = "Username3",
		}, new User() {
			id = "999984",
			name = "User4",
			surname = "Surname4",
			username = "Username4",
		}
	};

	private void OnGUI()
	{
		// The 200-pixel area starts at Screen.width - 200 and runs the full screen height. For
		// example, on a 1280-wide screen it spans x 1080 to 1280.
		GUILayout.BeginArea(new Rect(Screen.width - 200, 0, 200, Screen.height));

		if (_isPartOne)
		{
			GameDatabaseManagerUIPartOne();
		}
		else
		{
			GameDatabaseManagerUIPartTwo();
		}

		// Drawn after the page's buttons, so it sits below them. The page switch takes effect on
		// the next OnGUI pass.
		if (GUILayout.Button("Show More", GUILayout.Width(200), GUILayout.Height(80)))
		{
			_isPartOne = !_isPartOne;
		}
		
		GUILayout.EndArea();
	}

	private void GameDatabaseManagerUIPartOne()
	{
		if (GUILayout.Button("Register User", GUILayout.Width(200), GUILayout.Height(80)))
		{
			GameDatabaseManager.Instance.RegisterUser(_userId, _firstName, _lastName, _username, delegate(bool success, string errorReason)
			{
			});
		}
		if (GUILayout.Button("Register Participants", GUILayout.Width(200), GUILayout.Height(80)))
		{
			foreach (User participant in _challengeParticipants)
			{
				// Each participant starts its own coroutine, so their completions can arrive in
				// any order.
				GameDatabaseManager.Instance.RegisterUser(participant.id, participant.name, participant.surname, participant.username, delegate(bool success, string errorReason)
				{
				});
			}
		}
		if (GUILayout.Button("Load User", GUILayout.Width(200), GUILayout.Height(80)))
		{
			GameDatabaseManager.Instance.LoadUser(_userId, delegate(bool success, User user)
			{
				if (success)
				{
				}
			});
		}
		if (GUILayout.Button("Report Score W Replay Data", GUILayout.Width(200), GUILayout.Height(80)))
		{
			// Integer Random.Range excludes its maximum, so scores fall between 100 and 4999.
			GameDatabaseManager.Instance.ReportScore(_userId, Random.Range(100, 5000), _leaderboardName, "<ReplayData>", delegate(bool success)
			{
			});
		}
		if (GUILayout.Button("Report Score W/O Replay Data", GUILayout.Width(200), GUILayout.Height(80)))
		{
			// With an empty replay string, ReportScore posts a placeholder replay field.
			GameDatabaseManager.Instance.ReportScore(_userId, Random.Range(100, 5000), _leaderboardName, string.Empty, delegate(bool success)
			{
			});
		}
		if (GUILayout.Button("Load Score", GUILayout.Width(200), GUILayout.Height(80)))
		{
			GameDatabaseManager.Instance.LoadScore(_userId, _leaderboardName, delegate(bool success, Score score)
			{
				if (success)
				{
				}
			});
		}
		if (GUILayout.Button("Load Scores", GUILayout.Width(200), GUILayout.Height(80)))
		{
			// The arguments are 5 top ranks, 2 top flanking ranks and 2 bottom flanking ranks. No
			// friend ids are passed, so the request goes to LoadScores.php.
			GameDatabaseManager.Instance.LoadScores(_userId, _leaderboardName, 5, 2, 2, delegate(bool success, Score[] scores)
			{
				if (success)
				{
					foreach (Score score in scores)
					{
					}
				}
			});
		}
		if (GUILayout.Button("Load Friends Scores", GUILayout.Width(200), GUILayout.Height(80)))
		{
			// A non-empty id array sends the request to LoadFriendsScores.php, with the ids joined
			// by commas.
			GameDatabaseManager.Instance.LoadScores(_userId, new string[] { _challengeParticipants[0].id, _challengeParticipants[1].id, _challengeParticipants[2].id }, _leaderboardName, 5, 2, 2, delegate(bool success, Score[] scores)
			{
				if (success)
				{
					foreach (Score score in scores)
					{
					}
				}
			});
		}
	}

	private void GameDatabaseManagerUIPartTwo()
	{
		if (GUILayout.Button("Register Challenge", GUILayout.Width(200), GUILayout.Height(80)))
		{
			GameDatabaseManager.Instance.RegisterChallenge(_userId, Random.Range(100, 5000), "<GameData>", delegate(bool success, int challengeId)
			{
				if (success)
				{
					_challengeId = challengeId;
				}
			});
		}
		if (GUILayout.Button("Register Challenge Participant", GUILayout.Width(200), GUILayout.Height(80)))
		{
			GameDatabaseManager.Instance.RegisterChallengeParticipant(_userId, _firstName, _lastName, _username, _challengeId, delegate(bool success)
			{
			});
		}
		if (GUILayout.Button("Register Challenge Participants", GUILayout.Width(200), GUILayout.Height(80)))
		{
			GameDatabaseManager.Instance.RegisterChallengeParticipants(_challengeParticipants, _challengeId, delegate(bool success)
			{
			});
		}
		if (GUILayout.Button("Load Challenge", GUILayout.Width(200), GUILayout.Height(80)))
		{
			GameDatabaseManager.Instance.LoadChallenge(_challengeId, delegate(bool success, Challenge challenge)
			{
				if (success)
				{
				}
			});
		}
		if (GUILayout.Button("Report Challenge Scores", GUILayout.Width(200), GUILayout.Height(80)))
		{
			foreach (User user in _challengeParticipants)
			{
				// Scores fall between 100 and 5999. Each user is reported by a separate request.
				GameDatabaseManager.Instance.ReportChallengeScore(user.id, _challengeId, Random.Range(100, 6000), delegate(bool success)
				{
				});
			}
		}
		if (GUILayout.Button("Load Challenge Results", GUILayout.Width(200), GUILayout.Height(80)))
		{
			GameDatabaseManager.Instance.LoadChallengeResults(_userId, _challengeResultsLimit, delegate(bool success, ChallengeResult[] challengeResults)
			{
				if (success)
				{
					foreach (ChallengeResult challengeResult in challengeResults)
					{
					}
				}
			});
		}
		if (GUILayout.Button("Load Leaderboards", GUILayout.Width(200), GUILayout.Height(80)))
		{
			GameDatabaseManager.Instance.LoadLeaderboards(delegate(bool success, Leaderboard[] leaderboards)
			{
				if (success)
				{
					foreach(Leaderboard leaderboard in leaderboards)
					{					
					}
				}
			});
		}
	}
}
