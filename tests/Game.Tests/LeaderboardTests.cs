using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class LeaderboardTests
{
	/// <summary>
	/// A run to its end: RaceEnd's score is returned, then game over shows.
	/// </summary>
	private static string RunToGameOver(int gifts, float seconds)
	{
		Play.Do("click PlayButton", "click Level1", "click HomeButton", "click StartLevelClose", "wait " + seconds);
		for (int i = 0; i < gifts; i++)
			Play.Do("meet gift");
		// Meeting an obstacle ends the run, and only the screen line tagged [RaceEnd] is kept.
		string raceEnd = Play.Do("meet obstacle").Split('\n').First(l => l.StartsWith("[RaceEnd]"));
		Assert.Contains("PublicButton", Play.Do("click RaceEndCancel"));
		// The score is the first word of the last " | " field on the race-end line.
		return raceEnd.Split(" | ").Last().Split(' ')[0];
	}

	private static int Errors()
	{
		// Counts the log lines that start with "Error:". Tests compare the count before and after
		// an action, so errors from earlier steps don't matter.
		return Play.Log.ToString().Split('\n').Count(l => l.StartsWith("Error:"));
	}

	private static Score Own()
	{
		// Single throws unless exactly one row carries this player's id, so a missing or
		// duplicated entry fails the test.
		return UILeaderBoard.Instance.scores.Single(s => s.userId == UILeaderBoard.UserId);
	}

	[Fact]
	public void PublishShowsTheLeaderboardBestFirstWithThisRun()
	{
		Play.Start();
		Play.PassAge();
		// A score of 5 from another user, so the board holds more rows than this player's own.
		GameDatabaseManager.Instance.ReportScore("other-" + Guid.NewGuid(), 5, UILeaderBoard.LeaderboardName, "", ok => { });
		string score = RunToGameOver(2, 3f);
		string screen = Play.Do("click PublicButton");
		Assert.StartsWith("[LeaderBoardNew]", screen);
		Assert.DoesNotContain("[GameOver]", screen);
		// RaceEnd's score: distance + 3 per gift + word points.
		Assert.Equal(score, Finances.BestScore.ToString());
		Score own = Own();
		Assert.Equal(Finances.BestScore, own.value);
		Assert.Contains(own.rank + ". " + UILeaderBoard.UserId + " " + score, screen);
		// The list must already be in descending order of value.
		Assert.Equal(UILeaderBoard.Instance.scores.OrderByDescending(s => s.value), UILeaderBoard.Instance.scores);
		Assert.Equal(1, UILeaderBoard.Instance.scores[0].rank);
		// Each rank is strictly below the next one down the list.
		Assert.True(UILeaderBoard.Instance.scores.Zip(UILeaderBoard.Instance.scores.Skip(1), (a, b) => a.rank < b.rank).All(x => x));
	}

	[Fact]
	public void ALowerRunIsReportedButTheBestStays()
	{
		Play.Start();
		Play.PassAge();
		// A best from an earlier game; the setter reports it.
		Finances.BestScore = 100000;
		string score = RunToGameOver(0, 2f);
		Play.Do("click PublicButton");
		Assert.Contains("Score " + score + " reported: True", Play.Log.ToString());
		Assert.Equal(100000, Finances.BestScore);
		Assert.Equal(100000, Own().value);
	}

	[Fact]
	public void UpAndDownMoveThePanelByAStepAndSwapTheLiveButton()
	{
		Play.Start();
		Play.PassAge();
		// Twenty high scores give the board enough rows to scroll.
		for (int i = 0; i < 20; i++)
			GameDatabaseManager.Instance.ReportScore("top-" + Guid.NewGuid(), 900000 + i, UILeaderBoard.LeaderboardName, "", ok => { });
		Transform panel = Host.Find("PanelScroll").transform;
		Assert.Contains("(BackButton, LeaderboardInfoButton, Up, Down)", Play.Do("click TopButton", "wait 1"));
		Assert.Equal(20, UILeaderBoard.Instance.scores.Count);
		// The panel starts at y 55. Each Up or Down click moves it by 350 (55, 405, 755).
		Assert.Equal(55f, panel.localPosition.y, 0);
		// Twenty rows reach 20 * 40 - 300 = 500: down moves from within it and hands over to up once past it.
		Assert.Contains("(BackButton, LeaderboardInfoButton, Up, Down)", Play.Do("click Down", "wait 1"));
		Assert.Equal(405f, panel.localPosition.y, 0);
		Assert.Contains("(BackButton, LeaderboardInfoButton, Up)", Play.Do("click Down", "wait 1"));
		Assert.Equal(755f, panel.localPosition.y, 0);
		Assert.Contains("(BackButton, LeaderboardInfoButton, Up)", Play.Do("click Up", "wait 1"));
		Assert.Equal(405f, panel.localPosition.y, 0);
		Assert.Contains("(BackButton, LeaderboardInfoButton, Down)", Play.Do("click Up", "wait 1"));
		Assert.Equal(55f, panel.localPosition.y, 0);
	}

	[Fact]
	public void EachDatabasePanelButtonReachesTheServerAndItsAnswerIsParsed()
	{
		Play.Start();
		int errors = Errors();
		// The panel's first page of buttons. "Show More" switches to the second list.
		string[] one = { "Register User", "Register Participants", "Load User", "Report Score W Replay Data", "Report Score W/O Replay Data", "Load Score", "Load Scores", "Load Friends Scores" };
		string[] two = { "Register Challenge", "Register Challenge Participant", "Register Challenge Participants", "Load Challenge", "Report Challenge Scores", "Load Challenge Results", "Load Leaderboards" };
		Assert.Contains("GUI: " + string.Join(" | ", one) + " | Show More", Play.Do(one.Select(c => "click " + c).ToArray()));
		Assert.Contains("GUI: " + string.Join(" | ", two) + " | Show More", Play.Do("click Show More"));
		Play.Do(two.Select(c => "click " + c).ToArray());
		// Each script must appear in the server's request log. Several buttons share a script, so
		// there are fewer scripts than buttons.
		string[] scripts = { "RegisterUser", "LoadUser", "ReportScore", "LoadScore", "LoadScores", "LoadFriendsScores", "RegisterChallenge", "RegisterChallengeParticipants", "LoadChallenge", "ReportChallengeScore", "LoadChallengeResults", "LoadLeaderboards" };
		foreach (string script in scripts)
			Assert.Contains(Play.Server.RequestLog, r => r.EndsWith("DbScripts/" + script + ".php"));
		// No new errors while online.
		Assert.Equal(errors, Errors());
		// The parsed user record from the server's answer shows up in the log.
		Assert.Contains("{\"id\":\"999980\",\"name\":\"Test\",\"surname\":\"Tomte\",\"username\":\"testtomte\"}", Play.Log.ToString());
		// The challenge id came back as a number and was taken.
		GameDatabaseManagerStub panel = Host.Find("GameDatabaseManager").GetComponent<GameDatabaseManagerStub>();
		Assert.True(panel._challengeId > 0);
	}

	[Fact]
	public void OfflineADatabaseCallTakesTheLoggedErrorPath()
	{
		Play.Start();
		string last = Play.Server.RequestLog.Last();
		int errors = Errors();
		// Offline, each of the two clicks logs exactly one error.
		Play.Do("offline", "click Load User", "click Report Score W/O Replay Data");
		Assert.Equal(errors + 2, Errors());
		Assert.Contains("Error: Could not resolve host", Play.Log.ToString());
		// Nothing reaches the server while offline: the last request is unchanged.
		Assert.Equal(last, Play.Server.RequestLog.Last());
	}
}
