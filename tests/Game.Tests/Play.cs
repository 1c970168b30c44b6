using System;
using System.IO;
using UnityEngine;

/// <summary>Plays the example's scene as a player would: one GameServer stand-in for the run, a new scene a test.</summary>
public static class Play
{
	public static readonly GameServer Server = StartServer();
	public static StringWriter Log;

	private static GameServer StartServer()
	{
		GameServer server = GameServer.Start();
		Environment.SetEnvironmentVariable("GAME_SERVER_URL", server.BaseUrl);
		return server;
	}

	/// <summary>A fresh install on the given device (a new one by default): no prefs, the start menu after 2.5 s.</summary>
	public static string Start(string device = null)
	{
		Server.ToString();
		Log = new StringWriter();
		Debug.Output = Log;
		Application.Output = Log;
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		SystemInfo.deviceUniqueIdentifier = device ?? "device-" + Guid.NewGuid().ToString("N");
		PlayerPrefs.FilePath = null;
		Scene.Build();
		EngineLoop.Run(2.5f);
		return Host.Screen();
	}

	/// <summary>Runs the commands and returns what the screen shows after the last.</summary>
	public static string Do(params string[] commands)
	{
		foreach (string command in commands)
			Host.Execute(command);
		return Host.Screen();
	}

	/// <summary>Ticks both boxes and agrees, which the first start asks for.</summary>
	public static string PassAge()
	{
		return Do("click ConditionsCheckBox", "click AgeCheckBox", "click AgreeButton");
	}
}
