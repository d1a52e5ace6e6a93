// Stand-in for the Unity player loop and its services: Time, Input, PlayerPrefs, Debug and the
// Android Java bridge. Engine is the host's handle: it runs frames, feeds keys and reports texts
// and log lines.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FrameTime = 0.02f;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> destroyQueue = new List<Object>();
		internal static int frame;
		static double fixedBacklog;

		public static Action<string> Log = Console.WriteLine;
		public static Action<UI.Text> TextChanged;
		public static readonly List<Exception> Exceptions = new List<Exception>();

		internal static List<GameObject> Live()
		{
			return objects.FindAll(g => g.activeInHierarchy);
		}

		// Every object in the scene, active or not.
		public static List<GameObject> Objects()
		{
			return objects.FindAll(g => !g.destroyed);
		}

		internal static void Fail(Exception e)
		{
			Exceptions.Add(e);
			Log("Exception: " + e);
		}

		public static void Run(float seconds)
		{
			for (int i = (int)Math.Round(seconds / FrameTime); i > 0; i--) Frame();
		}

		// A key is down for one frame and up the next.
		public static void PressKey(KeyCode key)
		{
			Input.down.Add(key);
			Frame();
			Input.down.Clear();
			Input.up.Add(key);
			Frame();
			Input.up.Clear();
		}

		public static void Frame()
		{
			frame++;
			Broadcast("Start");
			double dt = FrameTime * Time.timeScale;
			Time.now += dt;
			Time.frameDelta = (float)dt;
			for (fixedBacklog += dt; fixedBacklog >= FrameTime - 1e-7; fixedBacklog -= FrameTime)
			{
				Time.inFixed = true;
				Broadcast("FixedUpdate");
				Physics.Step(FrameTime);
				Time.inFixed = false;
			}
			Broadcast("Update");
			RunCoroutines(false);
			Broadcast("LateUpdate");
			RunCoroutines(true);
			DestroyQueued();
		}

		static void Broadcast(string message)
		{
			foreach (GameObject g in Live())
				foreach (MonoBehaviour m in g.Behaviours())
				{
					if (!m.Live) continue;
					if (message == "Start")
					{
						if (m.started) continue;
						m.started = true;
					}
					else if (!m.started) continue;
					m.Call(message);
				}
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (GameObject g in Live())
				foreach (MonoBehaviour m in g.Behaviours())
					foreach (Coroutine c in m.coroutines.ToArray())
						if (m.Live && c.Due(endOfFrame)) c.Step();
		}

		static void DestroyQueued()
		{
			while (destroyQueue.Count > 0)
			{
				Object o = destroyQueue[0];
				destroyQueue.RemoveAt(0);
				if (o.destroyed) continue;
				GameObject g = o as GameObject;
				if (g != null)
				{
					if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
					DestroyTree(g, g.activeInHierarchy);
				}
				else
				{
					Component c = (Component)o;
					DestroyComponent(c, c.gameObject.activeInHierarchy);
					c.gameObject.components.Remove(c);
				}
			}
		}

		static void DestroyTree(GameObject g, bool wasActive)
		{
			foreach (Transform child in g.transform.children.ToArray())
				DestroyTree(child.gameObject, wasActive && child.gameObject.activeSelf);
			foreach (Component c in g.components) DestroyComponent(c, wasActive);
			g.destroyed = true;
			objects.Remove(g);
		}

		static void DestroyComponent(Component c, bool wasActive)
		{
			MonoBehaviour m = c as MonoBehaviour;
			if (m != null)
			{
				m.StopAllCoroutines();
				if (wasActive && m.awoken && m.enabled) m.Call("OnDisable");
				if (m.awoken) m.Call("OnDestroy");
			}
			c.destroyed = true;
		}

		// A fresh start: no objects, time 0, the same random rolls each time, no keys, empty PlayerPrefs.
		public static void Reset()
		{
			objects = new List<GameObject>();
			destroyQueue = new List<Object>();
			frame = 0;
			fixedBacklog = 0;
			Time.now = 0;
			Random.source = new System.Random(0);
			Time.timeScale = 1f;
			Input.down.Clear();
			Input.up.Clear();
			PlayerPrefs.values.Clear();
			Physics.Reset();
			Exceptions.Clear();
		}

		public static void LoadPrefs(string path)
		{
			if (!File.Exists(path)) return;
			foreach (string line in File.ReadAllLines(path))
			{
				string[] part = line.Split('\t');
				if (part.Length != 3) continue;
				if (part[0] == "int") PlayerPrefs.values[part[1]] = int.Parse(part[2], CultureInfo.InvariantCulture);
				else if (part[0] == "float") PlayerPrefs.values[part[1]] = float.Parse(part[2], CultureInfo.InvariantCulture);
				else PlayerPrefs.values[part[1]] = part[2];
			}
		}

		public static void SavePrefs(string path)
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, object> pair in PlayerPrefs.values)
			{
				string kind = pair.Value is int ? "int" : pair.Value is float ? "float" : "string";
				lines.Add(kind + "\t" + pair.Key + "\t" + Convert.ToString(pair.Value, CultureInfo.InvariantCulture));
			}
			File.WriteAllLines(path, lines);
		}
	}

	public static class Time
	{
		internal static double now;
		internal static float frameDelta;
		internal static bool inFixed;

		public static float timeScale { get; set; } = 1f;
		public static float time { get { return (float)now; } }
		public static float deltaTime { get { return inFixed ? Engine.FrameTime : frameDelta; } }
		/// <summary>
		/// This is always one fixed frame length here; Unity gives the wall-clock time the last
		/// frame took.
		/// </summary>
		public static float unscaledDeltaTime { get { return Engine.FrameTime; } }
	}

	public enum KeyCode { S, RightArrow, RightShift, LeftCommand, RightCommand }

	public static class Input
	{
		internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
		internal static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();

		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live only in this dictionary and are lost on Reset; Unity keeps PlayerPrefs on
		/// the device between runs, which here only Engine.SavePrefs and LoadPrefs stand in for.
		/// </summary>
		internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		static T Get<T>(string key, T missing)
		{
			object v;
			return values.TryGetValue(key, out v) && v is T ? (T)v : missing;
		}

		public static string GetString(string key) { return Get(key, string.Empty); }
		public static int GetInt(string key) { return Get(key, 0); }
		public static float GetFloat(string key) { return Get(key, 0f); }
		public static void SetString(string key, string value) { values[key] = value; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
	}

	public enum LogType { Error, Assert, Warning, Log, Exception }

	public static class Debug
	{
		public static void Log(object message) { Engine.Log(message == null ? "Null" : message.ToString()); }
	}

	// The Android Java bridge: a plain object that records each call made on it.
	public class AndroidJavaObject
	{
		public readonly string className;
		public readonly List<KeyValuePair<string, object[]>> calls = new List<KeyValuePair<string, object[]>>();

		public AndroidJavaObject(string className) { this.className = className; }

		public void Call(string methodName, params object[] args)
		{
			calls.Add(new KeyValuePair<string, object[]>(methodName, args));
		}

		public T CallStatic<T>(string methodName, params object[] args)
		{
			Call(methodName, args);
			// An object result is a fresh bridge with the same class name, and any other result
			// type gets its default value; the real bridge returns what the Java method returns.
			return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(className) : default(T);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
