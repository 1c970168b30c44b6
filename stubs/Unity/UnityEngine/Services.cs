// Stand-in for the Unity engine's static services: Time, Input, PlayerPrefs, Debug, Application, Screen,
// SystemInfo, Random, RenderSettings, GUILayout and the small enums and attributes the scripts name.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public enum SendMessageOptions
	{
		RequireReceiver,
		DontRequireReceiver
	}

	public enum KeyCode
	{
		None,
		Return,
		Escape
	}

	public enum NetworkReachability
	{
		NotReachable,
		ReachableViaCarrierDataNetwork,
		ReachableViaLocalAreaNetwork
	}

	public enum FogMode
	{
		Linear = 1,
		Exponential,
		ExponentialSquared
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute
	{
	}

	public class UnityException : Exception
	{
		public UnityException(string message) : base(message)
		{
		}
	}

	public static class Time
	{
		public static float timeScale = 1f;
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float time { get; private set; }
		/// <summary>
		/// Always equals time in this stub, so it does not restart when a scene loads, as Unity's
		/// does.
		/// </summary>
		public static float timeSinceLevelLoad { get { return time; } }
		public static int frameCount { get; private set; }

		internal static void Advance(float step)
		{
			frameCount++;
			unscaledDeltaTime = step;
			deltaTime = step * timeScale;
			time += deltaTime;
		}

		internal static void Reset()
		{
			timeScale = 1f;
			deltaTime = unscaledDeltaTime = time = 0f;
			frameCount = 0;
		}
	}

	/// <summary>Mouse button 0, its position and keys, fed by the host: a press or release shows in the next frame.</summary>
	public static class Input
	{
		private static bool _down, _up, _nextDown, _nextUp;
		private static KeyCode _key, _nextKey;

		public static Vector3 mousePosition { get; private set; }

		public static void PressMouse(Vector3 position)
		{
			mousePosition = position;
			_nextDown = true;
		}

		public static void ReleaseMouse(Vector3 position)
		{
			mousePosition = position;
			_nextUp = true;
		}

		public static void PressKey(KeyCode key)
		{
			_nextKey = key;
		}

		public static bool GetMouseButtonDown(int button)
		{
			// Only button 0 is ever reported in this stub; Unity also reports the right and middle
			// buttons.
			return button == 0 && _down;
		}

		public static bool GetMouseButtonUp(int button)
		{
			return button == 0 && _up;
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return key != KeyCode.None && _key == key;
		}

		internal static void BeginFrame()
		{
			_down = _nextDown;
			_up = _nextUp && !_nextDown;
			_nextUp = _nextUp && _nextDown;
			_nextDown = false;
			_key = _nextKey;
			_nextKey = KeyCode.None;
		}

		internal static void EndFrame()
		{
			_down = _up = false;
			_key = KeyCode.None;
		}

		internal static void Reset()
		{
			_down = _up = _nextDown = _nextUp = false;
			_key = _nextKey = KeyCode.None;
			mousePosition = Vector3.zero;
		}
	}

	/// <summary>Prefs in memory; when the host names a file, Save writes them there and Load reads them back.</summary>
	public static class PlayerPrefs
	{
		private static Dictionary<string, string> _values = new Dictionary<string, string>();

		public static string FilePath;

		public static int GetInt(string key)
		{
			return GetInt(key, 0);
		}

		public static int GetInt(string key, int defaultValue)
		{
			return _values.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			_values[key] = value.ToString(CultureInfo.InvariantCulture);
		}

		public static string GetString(string key)
		{
			return GetString(key, "");
		}

		public static string GetString(string key, string defaultValue)
		{
			return _values.TryGetValue(key, out string v) ? v : defaultValue;
		}

		public static void SetString(string key, string value)
		{
			_values[key] = value ?? "";
		}

		public static bool HasKey(string key)
		{
			return _values.ContainsKey(key);
		}

		public static void DeleteAll()
		{
			_values.Clear();
		}

		public static void Save()
		{
			if (string.IsNullOrEmpty(FilePath))
				return;
			File.WriteAllLines(FilePath, _values.Select(p => Uri.EscapeDataString(p.Key) + "=" + Uri.EscapeDataString(p.Value)));
		}

		public static void Load()
		{
			_values.Clear();
			if (string.IsNullOrEmpty(FilePath) || !File.Exists(FilePath))
				return;
			foreach (string line in File.ReadAllLines(FilePath))
			{
				int eq = line.IndexOf('=');
				if (eq > 0)
					_values[Uri.UnescapeDataString(line.Substring(0, eq))] = Uri.UnescapeDataString(line.Substring(eq + 1));
			}
		}
	}

	public static class Debug
	{
		/// <summary>Where the log goes; the host points it at a file or stderr.</summary>
		public static TextWriter Output = Console.Error;

		public static void Log(object message)
		{
			Output.WriteLine(message);
		}

		public static void LogWarning(object message)
		{
			Output.WriteLine("Warning: " + message);
		}

		public static void LogError(object message)
		{
			Output.WriteLine("Error: " + message);
		}

		public static void LogException(Exception exception)
		{
			Output.WriteLine("Exception: " + exception);
		}
	}

	public static class Application
	{
		/// <summary>Where OpenURL prints the address it would open.</summary>
		public static TextWriter Output = Console.Out;

		public static int targetFrameRate;
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

		public static void OpenURL(string url)
		{
			Output.WriteLine("Opening " + url);
		}
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed, settable sizes in this stub, while Unity's Screen gives the real window size and
		/// is read-only.
		/// </summary>
		public static int width = 1280;
		public static int height = 720;
	}

	public static class SystemInfo
	{
		/// <summary>
		/// A fixed, settable id in this stub; Unity's is read-only and differs per device.
		/// </summary>
		public static string deviceUniqueIdentifier = "device-1";
	}

	public static class TouchScreenKeyboard
	{
		public static bool hideInput;
	}

	public static class RenderSettings
	{
		public static Color fogColor;
		public static Material skybox;
		public static FogMode fogMode;
		public static float fogStartDistance;
		public static float fogEndDistance;
	}

	public static class Random
	{
		private static System.Random _random = new System.Random();

		public static int Range(int min, int max)
		{
			return max <= min ? min : _random.Next(min, max);
		}

		public static float Range(float min, float max)
		{
			// This stub never returns max, because NextDouble stays below 1; Unity's float Range
			// can return max.
			return min + (float)_random.NextDouble() * (max - min);
		}
	}

	public sealed class GUILayoutOption
	{
	}

	/// <summary>Immediate-mode buttons: Button(caption) is true in the frame after the host clicked that caption.</summary>
	public static class GUILayout
	{
		private static string _clicked, _nextClick;
		private static List<string> _drawing = new List<string>();

		/// <summary>The captions drawn in the last frame.</summary>
		public static List<string> Captions = new List<string>();

		public static void Click(string caption)
		{
			_nextClick = caption;
		}

		public static GUILayoutOption Width(float width)
		{
			return new GUILayoutOption();
		}

		public static GUILayoutOption Height(float height)
		{
			return new GUILayoutOption();
		}

		/// <summary>
		/// Does nothing in this stub, and Button ignores its layout options; Unity lays the
		/// controls out inside the area.
		/// </summary>
		public static void BeginArea(Rect area)
		{
		}

		public static void EndArea()
		{
		}

		public static bool Button(string text, params GUILayoutOption[] options)
		{
			_drawing.Add(text);
			return text == _clicked;
		}

		internal static void BeginFrame()
		{
			if (_drawing.Count > 0 || _clicked != null)
				Captions = _drawing;
			_drawing = new List<string>();
			_clicked = _nextClick;
			_nextClick = null;
		}

		internal static void Reset()
		{
			_clicked = _nextClick = null;
			_drawing = new List<string>();
			Captions = new List<string>();
		}
	}
}
