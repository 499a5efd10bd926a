// Stand-in for UnityEngine's static services (not Unity's code): Time, Input, Screen,
// Application, Debug, GUI, Resources, KeyCode, Touch. The host (Host.cs) sets their state.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; private set; }
		public static float time { get; private set; }
		public static float timeScale = 1f;
		public static float realtimeSinceStartup { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static int frameCount { get; private set; }

		internal static void Advance(float step)
		{
			unscaledDeltaTime = step;
			deltaTime = step * timeScale;
			time += deltaTime;
			realtimeSinceStartup += step;
			frameCount++;
		}
		internal static void Reset() { deltaTime = time = realtimeSinceStartup = unscaledDeltaTime = 0f; frameCount = 0; }
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	public static class Input
	{
		internal static HashSet<KeyCode> s_PendingKeys = new HashSet<KeyCode>();
		static HashSet<KeyCode> s_Keys = new HashSet<KeyCode>();
		internal static Touch? s_PendingTouch;
		static Touch? s_Touch;

		public static Vector3 mousePosition { get; private set; }
		public static bool GetKeyDown(KeyCode key) { return s_Keys.Contains(key); }
		/// <summary>
		/// At most one touch exists in this stub, unlike Unity, which reports every finger on the
		/// screen.
		/// </summary>
		public static int touchCount { get { return s_Touch.HasValue ? 1 : 0; } }
		public static Touch GetTouch(int index)
		{
			if (!s_Touch.HasValue || index != 0) throw new ArgumentException("Index out of bounds.");
			return s_Touch.Value;
		}

		internal static void BeginFrame()
		{
			HashSet<KeyCode> k = s_Keys; s_Keys = s_PendingKeys; s_PendingKeys = k; s_PendingKeys.Clear();
			s_Touch = s_PendingTouch;
			s_PendingTouch = null;
			if (s_Touch.HasValue) mousePosition = s_Touch.Value.position;
		}
		internal static void Reset() { s_Keys.Clear(); s_PendingKeys.Clear(); s_Touch = s_PendingTouch = null; mousePosition = Vector3.zero; }
	}

	public static class Screen
	{
		/// <summary>
		/// These are fixed, writable sizes in this stub; in Unity, Screen.width and height are
		/// read-only and report the actual window.
		/// </summary>
		public static int width = 1280;
		public static int height = 720;
	}

	public static class Application
	{
		internal static string s_LoadedLevelName = "";
		public static string loadedLevelName { get { return s_LoadedLevelName; } }
		public static void LoadLevel(string name) { Host.RequestLevel(name); }

		// A setting names the profile folder: UNITY_PERSISTENT_DATA_PATH, else ./persistent.
		public static string persistentDataPath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
				if (string.IsNullOrEmpty(path)) path = System.IO.Path.Combine(Environment.CurrentDirectory, "persistent");
				System.IO.Directory.CreateDirectory(path);
				return path;
			}
		}
		/// <summary>
		/// Both only print a line in this stub; Unity opens the link in a browser and quits the
		/// player.
		/// </summary>
		public static void OpenURL(string url) { Host.Print("[Application.OpenURL] " + url); }
		public static void Quit() { Host.Print("[Application.Quit]"); }
	}

	public static class Debug
	{
		public static void Log(object message) { Host.Print(message == null ? "Null" : message.ToString()); }
		public static void LogError(object message) { Host.Print("[Error] " + message); }
	}

	public static class GUI
	{
		internal static HashSet<string> s_Pending = new HashSet<string>();
		internal static HashSet<string> s_Clicked = new HashSet<string>();

		// True in the OnGUI after the host clicked the button with this text.
		public static bool Button(Rect position, string text) { return s_Clicked.Remove(text); }

		internal static void BeginFrame()
		{
			s_Clicked = new HashSet<string>(s_Pending);
			s_Pending.Clear();
		}
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> s_Loaded = new Dictionary<string, Object>();

		// The art is missing: every path gives a blank placeholder clip named by the path, 1 s long.
		public static Object Load(string path)
		{
			Object o;
			// Unlike Unity, which returns null when no asset lies at the path, this stub always
			// returns a clip.
			if (!s_Loaded.TryGetValue(path, out o)) s_Loaded[path] = o = new AudioClip { name = path };
			return o;
		}
	}
}
