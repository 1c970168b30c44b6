using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The leaderboard screen: each time it shows, it loads the scores, best first, and shows one row
/// for each.
/// </summary>
public class UILeaderBoard : MonoBehaviour
{
	public const string LeaderboardName = "Endless Mode Leaderboard";

	private const float RowHeight = 40f;

	public static UILeaderBoard Instance;

	/// <summary>
	/// The scores shown, best first.
	/// </summary>
	public List<Score> scores = new List<Score>();

	/// <summary>
	/// The scroll buttons; each needs a BoxCollider, which LeaderboardScrollButtonHandler switches.
	/// </summary>
	public GameObject Up;

	public GameObject Down;

	/// <summary>
	/// An inactive row holding a UILabel. Each score gets a copy under the same parent, a row
	/// height (40) below the one before.
	/// </summary>
	public GameObject RowPrefab;

	private readonly List<GameObject> _rows = new List<GameObject>();

	/// <summary>
	/// This device's id in the web database; it is the one the registration server knows, so the
	/// database can show the Santa name.
	/// </summary>
	public static string UserId
	{
		get
		{
			return SystemInfo.deviceUniqueIdentifier + ServerGiftManager.ID;
		}
	}

	private void Awake()
	{
		UILeaderBoard.Instance = this;
	}

	private void OnEnable()
	{
		GameDatabaseManager.Instance.LoadScores(UILeaderBoard.UserId, UILeaderBoard.LeaderboardName, 20, 2, 2, this.OnScoresLoaded);
	}

	/// <summary>
	/// Reports a score of this device.
	/// </summary>
	public static void SummitScore(int score)
	{
		GameDatabaseManager.Instance.ReportScore(UILeaderBoard.UserId, score, UILeaderBoard.LeaderboardName, string.Empty, delegate(bool success)
		{
			Debug.Log("Score " + score + " reported: " + success);
		});
	}

	/// <summary>
	/// On a failed load the rows shown stay as they were.
	/// </summary>
	private void OnScoresLoaded(bool success, Score[] loaded)
	{
		if (!success || loaded == null)
		{
			return;
		}
		this.scores = new List<Score>(loaded);
		foreach (GameObject row in this._rows)
		{
			UnityEngine.Object.Destroy(row);
		}
		this._rows.Clear();
		for (int i = 0; i < this.scores.Count; i++)
		{
			GameObject row = UnityEngine.Object.Instantiate<GameObject>(this.RowPrefab);
			row.transform.SetParent(this.RowPrefab.transform.parent);
			row.transform.localPosition = this.RowPrefab.transform.localPosition - new Vector3(0f, i * UILeaderBoard.RowHeight, 0f);
			row.transform.localScale = this.RowPrefab.transform.localScale;
			row.SetActive(true);
			Score score = this.scores[i];
			string name = string.IsNullOrEmpty(score.name) ? score.userId : score.name;
			row.GetComponentInChildren<UILabel>().text = string.Format("{0}. {1} {2}", score.rank, name, score.value);
			this._rows.Add(row);
		}
	}
}
