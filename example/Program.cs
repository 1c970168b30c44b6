// The start: starts the GameServer stand-in (unless GAME_SERVER_URL is set), loads the scene, and plays it
// by typed commands. `serve` starts only the server, for a second device's run to share.
using System;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		GameServer server = null;
		if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("GAME_SERVER_URL")))
		{
			server = GameServer.Start();
			Environment.SetEnvironmentVariable("GAME_SERVER_URL", server.BaseUrl);
		}
		if (args.Length > 0 && args[0] == "serve")
		{
			Console.WriteLine("GAME_SERVER_URL=" + server.BaseUrl);
			Console.WriteLine("Press Enter to stop.");
			Console.ReadLine();
			server.Dispose();
			return 0;
		}
		SystemInfo.deviceUniqueIdentifier = Environment.GetEnvironmentVariable("SANTA_DEVICE") ?? "device-1";
		PlayerPrefs.FilePath = Environment.GetEnvironmentVariable("SANTA_PREFS") ?? "santa.prefs";
		Scene.Build();
		EngineLoop.Run(2.5f);
		Console.WriteLine(Host.Screen());
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			Console.WriteLine("> " + line);
			if (!Host.Execute(line))
				break;
			Console.WriteLine(Host.Screen());
		}
		PlayerPrefs.Save();
		if (server != null)
			server.Dispose();
		return 0;
	}
}
