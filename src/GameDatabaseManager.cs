using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

using UnityEngine;

using JsonFx.Json;

/// <summary>
/// Calls WWW integrations with our web database to retrieve JSON results
/// </summary>
public class GameDatabaseManager : MonoBehaviour
{
	#region Consts

	// Config
	private const string URL = "https://game.example/NewSantaRunner/DbScripts/";

	#endregion

	#region Singleton Instantiation
	
	/// <summary>
	/// Set either by the first Instance lookup or by Start on the first manager to run; later
	/// duplicates destroy themselves.
	/// </summary>
	private static GameDatabaseManager _instance = null;
	public static GameDatabaseManager Instance
	{
		get
		{
			// Reuses a manager already in the scene, else creates a GameObject to host one.
			// Unity's overloaded null check also treats a destroyed instance as missing, so it
			// gets found or recreated.
			if (_instance == null)
			{
				_instance = (GameDatabaseManager)FindObjectOfType(typeof(GameDatabaseManager));
					
				if (_instance == null)
				{
					GameObject listener = new GameObject("GameDatabaseManager");
					_instance = listener.AddComponent<GameDatabaseManager>();
				}	
			}
			
			return _instance;
		}
	}
	
	void Start()
	{
		// A second manager, for example one placed in a scene loaded later, destroys its whole
		// GameObject, so nothing else should live on that object.
		if (_instance != null && _instance != this)
		{
			Debug.LogWarning(string.Format("{0} Instance already exists on another gameObject. Destroying this gameObject {1}", GetType().Name, gameObject.name));
			Destroy(gameObject);
		}
		else
		{
			_instance = this;

			// Keeps the manager and the coroutines it runs alive across scene loads. Without it a
			// load would end pending requests, and their callbacks would never fire.
			DontDestroyOnLoad(gameObject);
		}
	}

	#endregion

	#region External Interfaces

	/// <summary>
	/// User registration based on fields cached from Facebook
	///
	/// Returns whether the call was successful and an error reason if otherwise
	/// </summary>
	/// <param name="userId">Facebook User Identifier</param>
	/// <param name="name">First name </param>
	/// <param name="surname">Last name</param>
	/// <param name="username">Username</param>
	public void RegisterUser(string userId, string name, string surname, string username, Action<bool, string> onComplete)
	{
		// Every public call runs its request as a coroutine on this component. Callbacks arrive on
		// the main thread a frame or more later, and are lost if this object is destroyed first.
		StartCoroutine(RegisterUserCoroutine(userId, name, surname, username, onComplete));
	}
	
	IEnumerator RegisterUserCoroutine(string userId, string name, string surname, string username, Action<bool, string> onComplete)
	{
		string registerUserUrl = URL + "RegisterUser.php";

		WWWForm form = new WWWForm();
		form.AddField("userId", userId);
		form.AddField("name", name);
		form.AddField("surname", surname);
		form.AddField("username", username);
		// The hash covers these fields in exactly this order, followed by the shared key.
		// Reordering or dropping any part changes the hash.
		form.AddField("hash", ComputeHash(string.Concat(userId, name, surname, username, DbVariables.DbHashKey)));

		WWW w = new WWW(registerUserUrl, form);
		yield return w;
		Debug.Log(w.text);
		if (w.error != null)
		{
			Debug.LogError(w.error);
			
			onComplete(false, w.error);
		}
		else
		{
			int outcome = -1;
			// Any integer body counts as success here, including -1; only a non-numeric body
			// fails.
			if (Int32.TryParse(w.text, out outcome))
			{
				onComplete(true, null);
			}
			else
			{
				onComplete(false, "Did not receive a number when registering user in GameDatabaseManager");
			}
		}
	}

	/// <summary>
	/// Loads a user from the user id
	///
	/// Returns whether the call was successful and an user if otherwise
	/// </summary>
	/// <param name="userId">Facebook User Identifier</param>
	public void LoadUser(string userId, Action<bool, User> onComplete)
	{
		StartCoroutine(LoadUserCoroutine(userId, onComplete));
	}

	IEnumerator LoadUserCoroutine(string userId, Action<bool, User> onComplete)
	{
		string loadUserUrl = URL + "LoadUser.php";
		
		WWWForm form = new WWWForm();
		form.AddField("userId", userId);
		
		WWW w = new WWW(loadUserUrl, form);
		yield return w;
		Debug.Log(w.text);
		if (w.error != null)
		{
			Debug.LogError(w.error);
			
			onComplete(false, null);
		}
		else
		{
			try
			{
				// Only JsonDeserializationException is handled. Any other exception ends the
				// coroutine without calling onComplete.
				User user = JsonReader.Deserialize<User>(w.text);
				
				onComplete(true, user);
			}
			catch (JsonDeserializationException ex)
			{
				Debug.LogError(ex.Message);
				
				onComplete(false, null);
			}
		}
	}

	/// <summary>
	/// Registers a challenge with an owner so the challengeId can be used to tie the results of the challenge back to it
	///
	/// Returns whether the call was successful and the challengeId if otherwise
	/// </summary>
	/// <param name="userId">Facebook User Identifier</param>
	/// <param name="score">Score achieved by user that is associated with challenge</param>
	/// <param name="gameData">Serialized form of associated data with challenge</param>
	public void RegisterChallenge(string userId, int score, string gameData, Action<bool, int> onComplete)
	{
		StartCoroutine(RegisterChallengeCoroutine(userId, score, gameData, onComplete));
	}

	IEnumerator RegisterChallengeCoroutine(string userId, int score, string gameData, Action<bool, int> onComplete)
	{
		string registerChallengeUrl = URL + "RegisterChallenge.php";
		
		WWWForm form = new WWWForm();
		form.AddField("userId", userId);
		form.AddField("score", score);
		form.AddField("gameData", gameData);
		// The score is hashed as its decimal text, e.g. 1234 contributes "1234".
		form.AddField("hash", ComputeHash(string.Concat(userId, score.ToString(), gameData, DbVariables.DbHashKey)));
		
		WWW w = new WWW(registerChallengeUrl, form);
		yield return w;
		Debug.Log(w.text);
		if (w.error != null)
		{
			Debug.LogError(w.error);
			
			onComplete(false, -1);
		}
		else
		{
			int outcome = -1;
			// Unlike RegisterUser, -1 is read as a failure value. Success never carries -1, and
			// failure always passes -1.
			if (Int32.TryParse(w.text, out outcome) && outcome != -1)
			{
				onComplete(true, outcome);
			}
			else
			{
				onComplete(false, -1);
			}
		}
	}

	/// <summary>
	/// Registers a user as a participant to a challenge. This is a setup call before users actually play and results are reported
	///
	/// Returns whether the call was successful
	/// 
	/// Overloads:
	/// * RegisterChallengeParticipant can be called with only a userId and challengeId and we'll run a query to look these users up in the database
	/// * RegisterChallengeParticipant can be called with a User and challengeId and we'll fetch the data from user
	/// * RegisterChallengeParticipants can be called to bulk add participants
	/// </summary>
	/// <param name="userId">Facebook User Identifier</param>
	/// <param name="challengeId">Challenge we're registering to</param>
	public void RegisterChallengeParticipant(string userId, string name, string surname, string username, int challengeId, Action<bool> onComplete)
	{
		// Wraps the fields in a one-element array so every overload shares one request format and
		// one hash.
		RegisterChallengeParticipants(new User[] { new User() {
				id = userId,
				name = name,
				surname = surname,
				username = username,
		} }, challengeId, onComplete);
	}

	public void RegisterChallengeParticipant(User user, int challengeId, Action<bool> onComplete)
	{
		RegisterChallengeParticipants(new User[]{ user }, challengeId, onComplete);
	}
	
	public void RegisterChallengeParticipants(User[] users, int challengeId, Action<bool> onComplete)
	{
		StartCoroutine(RegisterChallengeParticipantsCoroutine(users, challengeId, onComplete));
	}
	
	IEnumerator RegisterChallengeParticipantsCoroutine(User[] users, int challengeId, Action<bool> onComplete)
	{
		string registerChallengeParticipantsUrl = URL + "RegisterChallengeParticipants.php";
		
		// The hash covers this exact JSON text, so the sent field and the hashed text must come
		// from the same serialization.
		string json = JsonWriter.Serialize(users);
		Debug.Log("Registering the following users - " + json);

		WWWForm form = new WWWForm();
		form.AddField("users", json);
		form.AddField("challengeId", challengeId);
		// Hash order here is the users JSON, then challengeId, then the key.
		form.AddField("hash", ComputeHash(string.Concat(json, challengeId.ToString(), DbVariables.DbHashKey)));

		WWW w = new WWW(registerChallengeParticipantsUrl, form);
		yield return w;
		Debug.Log(w.text);
		if (w.error != null)
		{
			Debug.LogError(w.error);
			
			onComplete(false);
		}
		else
		{
			int outcome = -1;
			// As in RegisterChallenge, -1 is treated as failure even though it parses.
			if (Int32.TryParse(w.text, out outcome) && outcome != -1)
			{
				onComplete(true);
			}
			else
			{
				onComplete(false);
			}
		}
	}

	/// <summary>
	/// Registers a score for a particular participant in a challenge
	///
	/// Returns whether the call was successful
	/// </summary>
	/// <param name="userId">User playing in the challenge</param>
	/// <param name="challengeId">Id of the challenge</param>
	/// <param name="score">Score achieved by the user on the challenge</param>
	public void ReportChallengeScore(string userId, int challengeId, int score, Action<bool> onComplete)
	{
		StartCoroutine(ReportChallengeScoreCoroutine(userId, challengeId, score, onComplete));
	}
	
	IEnumerator ReportChallengeScoreCoroutine(string userId, int challengeId, int score, Action<bool> onComplete)
	{
		string reportChallengeScoreUrl = URL + "ReportChallengeScore.php";

		WWWForm form = new WWWForm();
		form.AddField("challengeId", challengeId);
		form.AddField("userId", userId);
		form.AddField("score", score);
		// This hash starts with challengeId, unlike the other score calls, which start with
		// userId.
		form.AddField("hash", ComputeHash(string.Concat(challengeId.ToString(), userId, score.ToString(), DbVariables.DbHashKey)));
		
		WWW w = new WWW(reportChallengeScoreUrl, form);
		yield return w;
		Debug.Log(w.text);
		if (w.error != null)
		{
			Debug.LogError(w.error);
			
			onComplete(false);
		}
		else
		{
			int outcome = -1;
			// Any integer body counts as success.
			if (Int32.TryParse(w.text, out outcome))
			{
				onComplete(true);
			}
			else
			{
				onComplete(false);
			}
		}
	}

	/// <summary>
	/// Loads a challenge by its id
	///
	/// Returns whether the call was successful and the challenge object if otherwise
	/// </summary>
	/// <param name="challengeId">Id of the challenge</param>
	public void LoadChallenge(int challengeId, Action<bool, Challenge> onComplete)
	{
		StartCoroutine(LoadChallengeCoroutine(challengeId, onComplete));
	}
	
	IEnumerator LoadChallengeCoroutine(int challengeId, Action<bool, Challenge> onComplete)
	{
		string loadChallengeUrl = URL + "LoadChallenge.php";

		WWWForm form = new WWWForm();
		form.AddField("challengeId", challengeId);
		
		WWW w = new WWW(loadChallengeUrl, form);
		yield return w;
		Debug.Log(w.text);
		if (w.error != null)
		{
			Debug.LogError(w.error);
			
			onComplete(false, null);
		}
		else
		{
			try
			{
				Challenge challenge = JsonReader.Deserialize<Challenge>(w.text);
				
				onComplete(true, challenge);
			}
			catch (JsonDeserializationException ex)
			{
				Debug.LogError(ex.Message);
				
				onComplete(false, null);
			}
		}
	}

	/// <summary>
	/// Loads a user's challenge results
	///
	/// Returns whether the call was successful and the challenge results array if otherwise
	/// </summary>
	/// <param name="userId">User we're trying to retrieve recent challenge results</param>
	/// <param name="limit">Maximum number of challenge results to return</param>
	public void LoadChallengeResults(string userId, int limit, Action<bool, ChallengeResult[]> onComplete)
	{
		StartCoroutine(LoadChallengeResultsCoroutine(userId, limit, onComplete));
	}
	
	IEnumerator LoadChallengeResultsCoroutine(string userId, int limit, Action<bool, ChallengeResult[]> onComplete)
	{
		string loadChallengeResultUrl = URL + "LoadChallengeResults.php";
		
		WWWForm form = new WWWForm();
		form.AddField("userId", userId);
		form.AddField("limit", limit);
		
		WWW w = new WWW(loadChallengeResultUrl, form);
		yield return w;
		Debug.Log(w.text);
		if (w.error != null)
		{
			Debug.LogError(w.error);
			
			onComplete(false, null);
		}
		else
		{
			try
			{
				ChallengeResult[] challengeResults = JsonReader.Deserialize<ChallengeResult[]>(w.text);
				
				onComplete(true, challengeResults);
			}
			catch (JsonDeserializationException ex)
			{
				Debug.LogError(ex.Message);
				
				onComplete(false, null);
			}
		}
	}
	
	/// <summary>
	/// Reports a score on a particular leaderboard for a user
	///
	/// Overloads:
	/// * ReportScore can be called w/ a replayData which will serialize replay information associated with the score
	/// * ReportScore can be called w/o a replayData which will only serialize the score
	/// </summary>
	/// <param name="userId">Facebook User Identifier</param>
	/// <param name="score">Highest score achieved by user</param>
	/// <param name="leaderboardName">Leaderboard name you're trying to add the score to</param>
	/// <param name="replayData">Information related to replay that would allow us to recreate the current run conditions</param>
	public void ReportScore(string userId, int score, string leaderboardName, string replayData, Action<bool> onComplete)
	{
		StartCoroutine(ReportScoreCoroutine(userId, score, leaderboardName, replayData, onComplete));
	}

	IEnumerator ReportScoreCoroutine(string userId, int score, string leaderboardName, string replayData, Action<bool> onComplete)
	{
		string reportScoreUrl = URL + "ReportScore.php";

		Debug.Log(reportScoreUrl);

		WWWForm form = new WWWForm();
		form.AddField("userId", userId);
		form.AddField("score", score);
		form.AddField("leaderboardName", leaderboardName);
		// An empty or null replayData is sent as the "<EmptyReplayData>" placeholder.
		form.AddField("replayData", (!string.IsNullOrEmpty(replayData) ? replayData.ToString() : "<EmptyReplayData>"));
		// The version field is sent but is not part of the hash.
		form.AddField("version", "1.0");
		// The hash takes replayData as passed, not the placeholder. string.Concat treats null as
		// empty, so null or empty adds nothing to the hashed text.
		form.AddField("hash", ComputeHash(string.Concat(userId, score.ToString(), leaderboardName, replayData, DbVariables.DbHashKey)));

		WWW w = new WWW(reportScoreUrl, form);
		yield return w;
		Debug.Log(w.text);
		if (w.error != null)
		{
			Debug.LogError(w.error);
			
			onComplete(false);	
		}
		else
		{
			int outcome = -1;
			if (Int32.TryParse(w.text, out outcome))
			{
				onComplete(true);
			}
			else
			{
				onComplete(false);
			}
		}
	}

	/// <summary>
	/// Loads a score based on a userId and leaderboard
	/// 
	/// Returns whether the call was successful and the score if returned
	/// </summary>
	/// <param name="userId">Facebook User Identifier</param>
	/// <param name="leaderboardName">Leaderboard name</param>
	public void LoadScore(string userId, string leaderboardName, Action<bool, Score> onComplete)
	{
		StartCoroutine(LoadScoreCoroutine(userId, leaderboardName, onComplete));
	}

	IEnumerator LoadScoreCoroutine(string userId, string leaderboardName, Action<bool, Score> onComplete)
	{
		string loadScoreUrl = URL + "LoadScore.php";

		WWWForm form = new WWWForm();
		form.AddField("userId", userId);
		form.AddField("leaderboardName", leaderboardName);

		WWW w = new WWW(loadScoreUrl, form);
		yield return w;
		Debug.Log(w.text);
		if (w.error != null)
		{
			Debug.LogError(w.error);
			
			onComplete(false, null);
		}
		else
		{
			try
			{
				Score score = JsonReader.Deserialize<Score>(w.text);
				
				onComplete(true, score);
			}
			catch (JsonDeserializationException ex)
			{
				Debug.LogError(ex.Message);
				
				onComplete(false, null);
			}
		}
	}

	/// <summary>
	/// Fetches scores for a userId's friends
	/// 
	/// Overloads:
	/// * LoadScores can be called with only an array of friend Ids
	/// * LoadScores can be called without the friendIds array and it'll treat the call as a Global leaderboard fetch
	/// </summary>
	/// <param name="userId">Facebook User identifier</param>
	/// <param name="friendsIds">Array of friend Ids</param>
	/// <param name="leaderboardName">Leaderboard name</param>
	/// <param name="topRanksLimit">Maximum number of ranks to return for the top rank section</param>
	/// <param name="topFlankingRanksLimit">Maximum number of flanking ranks to return for the top rank section</param>
	/// <param name="bottomFlankingRanksLimit">Maximum number of flanking ranks to return for the bottom rank section</param>
	public void LoadScores(string userId, string leaderboardName, int topRanksLimit, int topFlankingRanksLimit, int bottomFlankingRanksLimit, Action<bool, Score[]> onComplete)
	{
		// Passing null friendsIds selects the global LoadScores.php endpoint.
		StartCoroutine(LoadScoresCoroutine(userId, null, leaderboardName, topRanksLimit, topFlankingRanksLimit, bottomFlankingRanksLimit, onComplete));
	}

	public void LoadScores(string userId, string[] friendsIds, string leaderboardName, int topRanksLimit, int topFlankingRanksLimit, int bottomFlankingRanksLimit, Action<bool, Score[]> onComplete)
	{
		StartCoroutine(LoadScoresCoroutine(userId, friendsIds, leaderboardName, topRanksLimit, topFlankingRanksLimit, bottomFlankingRanksLimit, onComplete));
	}
	
	IEnumerator LoadScoresCoroutine(string userId, string[] friendsIds, string leaderboardName, int topRanksLimit, int topFlankingRanksLimit, int bottomFlankingRanksLimit, Action<bool, Score[]> onComplete)
	{
		WWWForm form = new WWWForm();
		form.AddField("userId", userId);
		form.AddField("leaderboardName", leaderboardName);
		form.AddField("topRanksLimit", topRanksLimit);
		form.AddField("topFlankingRanksLimit", topFlankingRanksLimit);
		form.AddField("bottomFlankingRanksLimit", bottomFlankingRanksLimit);
		
		string loadScoresUrl = URL + "LoadScores.php";
		// An empty friends array behaves like null and fetches the global leaderboard.
		if (friendsIds != null && friendsIds.Length > 0)
		{
			// Called w/ friendsIds to get Friends leaderboard fetches
			// Must call LoadFriendsScores.php in the case that it was called w/ friendIds and load only the friends
			loadScoresUrl = URL + "LoadFriendsScores.php";

			// Ids are sent as one comma-separated string, e.g. {"1","2","3"} becomes "1,2,3".
			form.AddField("friendsIds", string.Join(",", friendsIds));
			
			Debug.Log(string.Format("Loading scores of {0} friends - {1}", friendsIds.Length, string.Join(",", friendsIds)));
		}

		WWW w = new WWW(loadScoresUrl, form);
		yield return w;
		Debug.Log(w.text);
		if (w.error != null)
		{
			Debug.LogError(w.error);
			
			// Only this call tolerates a null onComplete. When it is null, the response is not
			// even deserialized.
			if (onComplete != null)
			{
				onComplete(false, null);
			}
		}
		else
		{
			try
			{
				if (onComplete != null)
				{
					Score[] scores = JsonReader.Deserialize<Score[]>(w.text);
				
					onComplete(true, scores);
				}
			}
			catch (JsonDeserializationException ex)
			{
				Debug.LogError(ex.Message);
				
				if (onComplete != null)
				{
					onComplete(false, null);
				}
			}
		}
	}

	/// <summary>
	/// Fetches combined scores for userId's and their friends
	/// </summary>
	/// <param name="userId">Facebook User identifier</param>
	/// <param name="leaderboardName">Leaderboard name</param>
	/// <param name="topRanksLimit">Maximum number of ranks to return for the top rank section</param>
	/// <param name="topFlankingRanksLimit">Maximum number of flanking ranks to return for the top rank section</param>
	/// <param name="bottomFlankingRanksLimit">Maximum number of flanking ranks to return for the bottom rank section</param>
	public void LoadCombinedScores(string userId, string leaderboardName, int topRanksLimit, int topFlankingRanksLimit, int bottomFlankingRanksLimit, Action<bool, CombinedScore[]> onComplete)
	{
		StartCoroutine(LoadCombinedScoresCoroutine(userId, leaderboardName, topRanksLimit, topFlankingRanksLimit, bottomFlankingRanksLimit, onComplete));
	}
	
	IEnumerator LoadCombinedScoresCoroutine(string userId, string leaderboardName, int topRanksLimit, int topFlankingRanksLimit, int bottomFlankingRanksLimit, Action<bool, CombinedScore[]> onComplete)
	{
		WWWForm form = new WWWForm();
		form.AddField("userId", userId);
		form.AddField("leaderboardName", leaderboardName);
		form.AddField("topRanksLimit", topRanksLimit);
		form.AddField("topFlankingRanksLimit", topFlankingRanksLimit);
		form.AddField("bottomFlankingRanksLimit", bottomFlankingRanksLimit);
		
		string loadScoresUrl = URL + "LoadCombinedScores.php";
		
		WWW w = new WWW(loadScoresUrl, form);
		yield return w;
		Debug.Log(w.text);
		// A blank or whitespace-only body is also treated as failure, before deserialization is
		// tried.
		if (w.error != null || string.IsNullOrEmpty(w.text.Trim()))
		{
			Debug.LogError(w.error);
			
			onComplete(false, null);
		}
		else
		{
			try
			{
				Debug.Log("Combined scores JSON - " + w.text);

				CombinedScore[] combinedScores = JsonReader.Deserialize<CombinedScore[]>(w.text);
				
				onComplete(true, combinedScores);
			}
			catch (JsonDeserializationException ex)
			{
				Debug.LogError(ex.Message);
				
				onComplete(false, null);
			}
		}
	}
	
	/// <summary>
	/// Retrieves all the leaderboards
	/// </summary>
	public void LoadLeaderboards(Action<bool, Leaderboard[]> onComplete)
	{
		StartCoroutine(LoadLeaderboardsCoroutine(onComplete));
	}

	IEnumerator LoadLeaderboardsCoroutine(Action<bool, Leaderboard[]> onComplete)
	{
		string loadLeaderboardsUrl = URL + "LoadLeaderboards.php";

		// No form is given, so this is a plain GET; the other calls POST their fields.
		WWW w = new WWW(loadLeaderboardsUrl);
		yield return w;
		Debug.Log(w.text);
		if (w.error != null)
		{
			Debug.LogError(w.error);
			
			onComplete(false, null);
		}
		else
		{
			try
			{
				Leaderboard[] leaderboard = JsonReader.Deserialize<Leaderboard[]>(w.text);
				
				onComplete(true, leaderboard);
			}
			catch (JsonDeserializationException ex)
			{
				Debug.LogError(ex.Message);
				
				onComplete(false, null);
			}
		}
	}

	#endregion
	
	#region Helper Methods

	/// <summary>
	/// Computes a SHA1 Hash for the webservice
	/// </summary>
	/// <returns>The hash.</returns>
	/// <param name="message">Message.</param>
	private string ComputeHash(string message)
	{        
		// The whole message is hashed as UTF-8 bytes, so non-ASCII names hash by their UTF-8
		// encoding.
		byte[] messageBytes = new UTF8Encoding().GetBytes(message);
		byte[] hashBytes = new SHA1CryptoServiceProvider().ComputeHash(messageBytes);
		
		string hashString = string.Empty;

		// Each byte becomes two lowercase hex digits, e.g. 10 becomes "0a". SHA-1's 20 bytes give
		// 40 characters.
		for(int i = 0; i < hashBytes.Length; i++)
		{
			hashString += Convert.ToString(hashBytes[i], 16).PadLeft(2, '0');
		}
	
		return hashString.PadLeft(32, '0');
	}
	
	#endregion
}
