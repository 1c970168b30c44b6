// The host's part of the engine: reads a player's typed commands, feeds them to the scene as touches,
// swipes and contacts, runs frames, and prints what the screen shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

public static class Host
{
	/// <summary>Frames run after a command, long enough for a screen's 0.5 s transition.</summary>
	public const float SettleSeconds = 0.55f;

	private static readonly Vector3 Center = new Vector3(640f, 360f, 0f);

	/// <summary>Runs one command line; false for quit.</summary>
	public static bool Execute(string line)
	{
		string[] parts = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
		if (parts.Length == 0)
			return true;
		string arg = parts.Length > 1 ? parts[1].Trim() : "";
		switch (parts[0].ToLowerInvariant())
		{
			case "quit":
				return false;
			case "click":
				Click(arg);
				break;
			case "type":
				Type(arg);
				break;
			// A touch prints at once, so that a move as short as a jump (0.5 s) shows.
			case "tap":
				Touch(Center);
				return true;
			case "swipe":
				Swipe(arg);
				return true;
			case "meet":
				Scene.Meet(arg);
				break;
			case "wait":
				EngineLoop.Run(float.Parse(arg, CultureInfo.InvariantCulture));
				return true;
			case "offline":
				Application.internetReachability = NetworkReachability.NotReachable;
				break;
			case "online":
				Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
				break;
			default:
				Console.WriteLine("Commands: click NAME, type NAME TEXT, tap, swipe up|down|left|right, meet WHAT, wait SECONDS, offline, online, quit");
				return true;
		}
		EngineLoop.Run(SettleSeconds);
		return true;
	}

	/// <summary>The object of that name; where two share it, the shown one.</summary>
	public static GameObject Find(string name)
	{
		List<GameObject> named = EngineLoop.AllObjects.Where(g => g.name == name).ToList();
		return named.FirstOrDefault(g => g.activeInHierarchy) ?? named.FirstOrDefault();
	}

	private static void Click(string name)
	{
		GameObject go = Find(name);
		if (go != null && go.activeInHierarchy)
			UICamera.Click(go);
		else if (GUILayout.Captions.Contains(name))
			GUILayout.Click(name);
		else
			Console.WriteLine("Nothing shown is named " + name);
	}

	private static void Type(string arg)
	{
		string[] parts = arg.Split(new[] { ' ' }, 2);
		GameObject go = Find(parts[0]);
		UIInput input = go != null ? go.GetComponent<UIInput>() : null;
		if (input == null)
		{
			Console.WriteLine("No text field is named " + parts[0]);
			return;
		}
		input.value = parts.Length > 1 ? parts[1] : "";
	}

	private static void Touch(Vector3 release)
	{
		Input.PressMouse(Center);
		EngineLoop.Step();
		Input.ReleaseMouse(release);
		EngineLoop.Step();
	}

	private static void Swipe(string direction)
	{
		Vector3 offset;
		switch (direction)
		{
			case "up": offset = new Vector3(0f, 200f, 0f); break;
			case "down": offset = new Vector3(0f, -200f, 0f); break;
			case "left": offset = new Vector3(-200f, 0f, 0f); break;
			case "right": offset = new Vector3(200f, 0f, 0f); break;
			default:
				Console.WriteLine("swipe up|down|left|right");
				return;
		}
		Touch(Center + offset);
	}

	/// <summary>The active menus and popups (objects with a UIPanel), each with the text of its active labels.</summary>
	public static string Screen()
	{
		StringBuilder sb = new StringBuilder();
		foreach (GameObject go in EngineLoop.AllObjects)
		{
			UIPanel panel = go.GetComponent<UIPanel>();
			if (!go.activeInHierarchy || panel == null || panel.alpha <= 0f || !OnScreen(go.transform.position))
				continue;
			List<string> texts = new List<string>();
			List<string> buttons = new List<string>();
			Contents(go.transform, texts, buttons, true);
			if (texts.Count == 0 && buttons.Count == 0)
				continue;
			sb.Append('[').Append(go.name).Append(']');
			if (texts.Count > 0)
				sb.Append(' ').Append(string.Join(" | ", texts));
			if (buttons.Count > 0)
				sb.Append(" (").Append(string.Join(", ", buttons)).Append(')');
			sb.AppendLine();
		}
		if (GUILayout.Captions.Count > 0)
			sb.AppendLine("GUI: " + string.Join(" | ", GUILayout.Captions));
		string status = Scene.Status();
		if (!string.IsNullOrEmpty(status))
			sb.AppendLine(status);
		return sb.ToString().TrimEnd();
	}

	/// <summary>A hidden popup waits far below the screen (Scene.HiddenPosition).</summary>
	private static bool OnScreen(Vector3 position)
	{
		return Mathf.Abs(position.x) < 1000f && Mathf.Abs(position.y) < 1000f;
	}

	/// <summary>The texts of the panel's active labels and the names of its touchable objects, nested panels left out.</summary>
	private static void Contents(Transform t, List<string> texts, List<string> buttons, bool top)
	{
		if (!t.gameObject.activeInHierarchy || (!top && t.GetComponent<UIPanel>() != null))
			return;
		UILabel label = t.GetComponent<UILabel>();
		if (label != null && !string.IsNullOrEmpty(label.text))
			texts.Add(label.text.Replace("\n", " "));
		Collider collider = t.GetComponent<Collider>();
		if (!top && collider != null && collider.enabled)
			buttons.Add(t.name);
		for (int i = 0; i < t.childCount; i++)
			Contents(t.GetChild(i), texts, buttons, false);
	}
}
