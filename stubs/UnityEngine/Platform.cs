// Stands in for the Unity engine (Application, Time, Screen, Input, PlayerPrefs, WWW, Debug, AudioListener), written from the callers in this project.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		/// <summary>
		/// The platform is fixed to a Linux player, and isPlaying and isEditor are fixed too,
		/// whatever machine runs the code, unlike Unity, which reports the real ones.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static bool isPlaying { get { return true; } }
		public static bool isEditor { get { return false; } }
		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static string loadedLevelName { get; internal set; } = "";
		public static int loadedLevel { get; internal set; } = -1;
		public static void LoadLevel(string name) { Host.sPendingLevel = name; }
		public static AsyncOperation LoadLevelAsync(string name)
		{
			LoadLevel(name);
			return Host.sPendingOp = new AsyncOperation();
		}
		public static void Quit()
		{
			Host.QuitRequested = true;
			Debug.Log("Application.Quit");
		}
		/// <summary>
		/// Only logs the address; Unity opens it in the system browser.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("Application.OpenURL " + url); }
	}

	public static class Time
	{
		internal static double sTime, sReal;
		public static float time { get { return (float)sTime; } }
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float realtimeSinceStartup { get { return (float)sReal; } }
		public static int frameCount { get; internal set; }
		public static float timeScale { get; set; } = 1f;
	}

	public static class Screen
	{
		/// <summary>
		/// Width and height are plain settable values, unlike Unity's read-only Screen.width and
		/// Screen.height, which report the real window.
		/// </summary>
		public static int width { get; set; } = 640;
		public static int height { get; set; } = 960;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position, deltaPosition;
		public TouchPhase phase;
		public int fingerId;
	}

	public enum KeyCode { None = 0, Escape = 27 }

	public static class Input
	{
		internal static bool sPressed, sDown, sUp;
		static readonly Touch[] sNoTouches = new Touch[0];
		public static Vector3 mousePosition { get; internal set; }
		/// <summary>
		/// Only mouse button 0 can ever be pressed, and touches, keys and axes never report any
		/// input, unlike Unity, which reads the real devices.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && sPressed; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && sDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && sUp; }
		public static Touch[] touches { get { return sNoTouches; } }
		public static int touchCount { get { return 0; } }
		public static bool anyKey { get { return false; } }
		public static bool anyKeyDown { get { return false; } }
		public static float GetAxis(string axisName) { return 0f; }
		public static float GetAxisRaw(string axisName) { return 0f; }
		public static bool GetKey(KeyCode key) { return false; }
		public static bool GetKeyDown(KeyCode key) { return false; }
	}

	// kept in memory; loaded from and saved to the JSON file named by $PLAYERPREFS when set
	public static class PlayerPrefs
	{
		static Dictionary<string, object> sData;
		static string File { get { return Environment.GetEnvironmentVariable("PLAYERPREFS"); } }
		static Dictionary<string, object> Data
		{
			get
			{
				if (sData != null) return sData;
				sData = new Dictionary<string, object>();
				if (string.IsNullOrEmpty(File) || !System.IO.File.Exists(File)) return sData;
				foreach (JsonProperty p in JsonDocument.Parse(System.IO.File.ReadAllText(File)).RootElement.EnumerateObject())
				{
					int i;
					sData[p.Name] = p.Value.ValueKind == JsonValueKind.String ? p.Value.GetString() : p.Value.TryGetInt32(out i) ? i : (object)p.Value.GetSingle();
				}
				return sData;
			}
		}
		static void Set(string key, object value)
		{
			Data[key] = value;
			// Each change is written to the file at once, whereas Unity keeps changes in memory
			// until Save is called or the application quits.
			Save();
		}
		public static void Save() { if (!string.IsNullOrEmpty(File)) System.IO.File.WriteAllText(File, JsonSerializer.Serialize(Data)); }
		static object Get(string key) { object v; Data.TryGetValue(key, out v); return v; }
		public static int GetInt(string key, int defaultValue = 0) { return Get(key) is int ? (int)Get(key) : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0f) { object v = Get(key); return v is float ? (float)v : v is int ? (int)v : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { return Get(key) as string ?? defaultValue; }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }
		public static bool HasKey(string key) { return Data.ContainsKey(key); }
		public static void DeleteKey(string key) { if (Data.Remove(key)) Save(); }
		public static void DeleteAll()
		{
			Data.Clear();
			Save();
		}
	}

	// a real HTTP GET, done at construction
	public class WWW : IDisposable
	{
		static readonly HttpClient sClient = new HttpClient { Timeout = TimeSpan.FromSeconds(3) };

		public WWW(string url)
		{
			this.url = url;
			bytes = new byte[0];
			try
			{
				HttpResponseMessage r = sClient.GetAsync(url).GetAwaiter().GetResult();
				bytes = r.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
				if (!r.IsSuccessStatusCode) error = (int)r.StatusCode + " " + r.ReasonPhrase;
			}
			catch (Exception e)
			{
				error = e.Message;
			}
		}

		public string url { get; private set; }
		public byte[] bytes { get; private set; }
		public string error { get; private set; }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }
		/// <summary>
		/// Always true because the request already finished in the constructor, whereas Unity's WWW
		/// downloads in the background and only later becomes done.
		/// </summary>
		public bool isDone { get { return true; } }
		public void Dispose() { }

		public static string EscapeURL(string s)
		{
			StringBuilder sb = new StringBuilder();
			foreach (byte b in Encoding.UTF8.GetBytes(s))
			{
				if (b == ' ') sb.Append('+');
				else if (char.IsAsciiLetterOrDigit((char)b) || b == '-' || b == '_' || b == '.') sb.Append((char)b);
				else sb.Append('%').Append(b.ToString("x2"));
			}
			return sb.ToString();
		}
		public static string UnEscapeURL(string s)
		{
			List<byte> bytes = new List<byte>();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] == '+') bytes.Add((byte)' ');
				else if (s[i] == '%' && i + 2 < s.Length && Uri.IsHexDigit(s[i + 1]) && Uri.IsHexDigit(s[i + 2])) { bytes.Add(System.Convert.ToByte(s.Substring(i + 1, 2), 16)); i += 2; }
				else bytes.AddRange(Encoding.UTF8.GetBytes(char.IsSurrogatePair(s, i) ? s.Substring(i++, 2) : s[i].ToString()));
			}
			return Encoding.UTF8.GetString(bytes.ToArray());
		}
	}

	public static class Debug
	{
		static string Text(object message) { return message == null ? "Null" : message.ToString(); }
		public static void Log(object message) { Host.Log.Add(Text(message)); }
		public static void Log(object message, Object context) { Log(message); }
		public static void LogWarning(object message) { Host.Log.Add(Text(message)); }
		public static void LogWarning(object message, Object context) { LogWarning(message); }
		public static void LogError(object message) { Host.Log.Add("ERROR: " + Text(message)); }
		public static void LogError(object message, Object context) { LogError(message); }
		public static void LogException(Exception exception) { LogError(exception); }
	}

	public sealed class AudioListener : Behaviour
	{
		public static bool pause { get; set; }
	}
}
