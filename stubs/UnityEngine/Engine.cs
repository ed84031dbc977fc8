// Stand-in for the Unity engine (UnityEngine), a host that is not rebuilt here: the frame loop that a
// host drives, and the engine's services (time, input, screen, application, log, prefs, resources).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;

namespace UnityEngine
{
	/// <summary>
	/// The host's handle on the one static world: reset it, then step it frame by frame.
	/// </summary>
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Object> toDestroy = new List<Object>();
		internal static readonly List<KeyValuePair<int, Action>> later = new List<KeyValuePair<int, Action>>();

		/// <summary>Every line that Debug wrote, in order.</summary>
		public static readonly List<string> log = new List<string>();

		/// <summary>Set once Application.Quit has run: the host stops.</summary>
		public static bool quitRequested { get; internal set; }

		public static void Reset()
		{
			foreach (GameObject go in objects)
			{
				go.destroyed = true;
				foreach (Component c in go.components) c.destroyed = true;
			}
			objects.Clear();
			behaviours.Clear();
			toDestroy.Clear();
			later.Clear();
			log.Clear();
			quitRequested = false;
			Time.Reset();
			Input.Reset();
			Screen.width = 720;
			Screen.height = 1280;
			Screen.orientation = ScreenOrientation.Portrait;
			Application.Reset();
			SystemInfo.supportsGyroscope = false;
			PlayerPrefs.Reset();
			GUI.color = Color.white;
			GUI.drawn.Clear();
			GUILayout.labels.Clear();
			GUILayout.clicked = null;
			Random.InitState(0);
			FingerGestures.Reset();
			AdMobPluginAndroid.Reset();
			AudioController.Reset();
		}

		// Runs an action in the next frame, after Update.
		internal static void NextFrame(Action action) { later.Add(new KeyValuePair<int, Action>(Time.frameCount, action)); }

		public static void Step(float deltaTime)
		{
			Time.Advance(deltaTime);
			MonoBehaviour[] all = behaviours.ToArray();
			foreach (MonoBehaviour b in all)
				if (b.live && !b.started)
				{
					b.started = true;
					b.Call("Start");
				}
			foreach (MonoBehaviour b in all)
				if (b.live && b.started) b.Call("Update");
			foreach (var action in later.Where(a => a.Key < Time.frameCount).ToArray())
			{
				later.Remove(action);
				action.Value();
			}
			foreach (MonoBehaviour b in all) ResumeCoroutines(b, false);
			foreach (MonoBehaviour b in all)
				if (b.live && b.started) b.Call("LateUpdate");
			GUI.drawn.Clear();
			GUILayout.labels.Clear();
			foreach (MonoBehaviour b in all)
				if (b.live) b.Call("OnGUI");
			foreach (MonoBehaviour b in all) ResumeCoroutines(b, true);
			DestroyPending();
			Input.EndFrame();
			GUILayout.clicked = null;
		}

		static void ResumeCoroutines(MonoBehaviour b, bool endOfFrame)
		{
			if (b.destroyed || !b.gameObject.activeInHierarchy) return;
			foreach (Coroutine c in b.coroutines.ToArray())
			{
				if (c.done) continue;
				object wait = c.waitingOn;
				bool due;
				if (wait is WaitForEndOfFrame) due = endOfFrame;
				else if (endOfFrame) due = false;
				else if (wait is Coroutine) due = ((Coroutine)wait).done;
				else due = c.frame < Time.frameCount && (!(wait is WaitForSeconds) || Time.time >= c.until);
				if (due) b.Resume(c);
			}
			if (endOfFrame || !b.live) return;
			foreach (var invoke in b.invokes.Where(i => Time.time >= i.Value).ToArray())
			{
				b.invokes.Remove(invoke);
				b.Call(invoke.Key);
			}
		}

		static void DestroyPending()
		{
			foreach (Object obj in toDestroy.ToArray())
			{
				var go = obj as GameObject;
				if (go != null)
				{
					if (go.activeInHierarchy) go.Deactivate();
					if (go.transform.parent != null) go.transform.SetParentRaw(null);
					MarkDestroyed(go);
					continue;
				}
				var behaviour = obj as MonoBehaviour;
				if (behaviour != null)
				{
					behaviour.Sleep();
					behaviour.StopAllCoroutines();
					if (behaviour.awoken) behaviour.Call("OnDestroy");
				}
				obj.destroyed = true;
				var component = obj as Component;
				if (component != null) component.gameObject.components.Remove(component);
			}
			toDestroy.Clear();
			behaviours.RemoveAll(b => b.destroyed);
		}

		static void MarkDestroyed(GameObject go)
		{
			go.destroyed = true;
			objects.Remove(go);
			foreach (Component c in go.components)
			{
				var behaviour = c as MonoBehaviour;
				if (behaviour != null)
				{
					behaviour.StopAllCoroutines();
					if (behaviour.awoken) behaviour.Call("OnDestroy");
				}
				c.destroyed = true;
			}
			foreach (Transform child in go.transform.children) MarkDestroyed(child.gameObject);
		}

		internal static void Quit()
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (b.live) b.Call("OnApplicationQuit");
			foreach (MonoBehaviour b in behaviours.ToArray()) b.Sleep();
			quitRequested = true;
		}
	}

	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static int frameCount { get; private set; }

		internal static void Advance(float step)
		{
			frameCount++;
			deltaTime = step;
			time += step;
			// realtimeSinceStartup moves with game time in this stub, unlike Unity, where it
			// follows the wall clock.
			realtimeSinceStartup += step;
		}

		internal static void Reset() { time = deltaTime = realtimeSinceStartup = 0; frameCount = 0; }
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public class Gyroscope
	{
		public bool enabled { get; set; }
		public Quaternion attitude { get; set; } = Quaternion.identity;
	}

	public class Compass
	{
		public bool enabled { get; set; }
		public float magneticHeading { get; set; }
	}

	/// <summary>
	/// The host sets the frame's touches, buttons and keys, which are cleared after the frame;
	/// the gyro, compass, acceleration and axes stay as set.
	/// </summary>
	public static class Input
	{
		static readonly HashSet<int> mouseDown = new HashSet<int>();
		static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		public static Touch[] touches { get; set; } = new Touch[0];
		public static int touchCount { get { return touches.Length; } }
		public static Gyroscope gyro { get; private set; } = new Gyroscope();
		public static Compass compass { get; private set; } = new Compass();
		public static Vector3 acceleration { get; set; }

		public static bool GetMouseButtonDown(int button) { return mouseDown.Contains(button); }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		public static float GetAxis(string axisName) { float v; return axes.TryGetValue(axisName, out v) ? v : 0; }

		public static void PressMouseButton(int button) { mouseDown.Add(button); }
		public static void PressKey(KeyCode key) { keysDown.Add(key); }
		public static void SetAxis(string axisName, float value) { axes[axisName] = value; }

		internal static void EndFrame()
		{
			// In this stub a touch lasts one frame unless the host sets it again, unlike Unity,
			// where a held finger stays in touches across frames.
			touches = new Touch[0];
			mouseDown.Clear();
			keysDown.Clear();
		}

		internal static void Reset()
		{
			EndFrame();
			axes.Clear();
			gyro = new Gyroscope();
			compass = new Compass();
			acceleration = Vector3.zero;
		}
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z
	}

	public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	/// <summary>The host sets the size; a portrait phone by default.</summary>
	public static class Screen
	{
		public static int width { get; set; } = 720;
		public static int height { get; set; } = 1280;
		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;
		public static int sleepTimeout { get; set; }
	}

	public enum SystemLanguage { English, French, German, Italian, Serbian, SerboCroatian, Spanish, Unknown }
	public enum LogType { Error, Assert, Warning, Log, Exception }

	public delegate void LogCallback(string condition, string stackTrace, LogType type);

	public static class Application
	{
		static LogCallback callbacks;

		public static int targetFrameRate { get; set; }
		public static SystemLanguage systemLanguage { get; set; }

		public static bool isEditor { get; set; }

		// One handler at a time; null removes it.
		public static void RegisterLogCallback(LogCallback handler) { callbacks = handler; }
		public static void OpenURL(string url) { Debug.Log("Application: open " + url); }

		// OnApplicationQuit, then OnDisable everywhere; the host then stops.
		public static void Quit() { Engine.Quit(); }

		internal static void Log(string message, LogType type)
		{
			// The stack trace is always empty in this stub, unlike Unity, which passes one to the
			// log callback.
			if (callbacks != null) callbacks(message, string.Empty, type);
		}

		internal static void Reset()
		{
			callbacks = null;
			isEditor = false;
			targetFrameRate = 0;
			systemLanguage = SystemLanguage.English;
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Write(Convert.ToString(message), LogType.Log); }
		/// <summary>
		/// In this stub the Warning: and Error: prefixes also reach the log callback, unlike Unity,
		/// which passes the message as written.
		/// </summary>
		public static void LogWarning(object message) { Write("Warning: " + message, LogType.Warning); }
		public static void LogError(object message) { Write("Error: " + message, LogType.Error); }

		static void Write(string line, LogType type)
		{
			Engine.log.Add(line);
			Console.WriteLine(line);
			Application.Log(line, type);
		}
	}

	public static class Handheld
	{
		public static void Vibrate() { Debug.Log("Handheld: vibrate"); }
	}

	public static class SystemInfo
	{
		public static bool supportsGyroscope { get; set; }
	}

	/// <summary>
	/// Kept in the file whose path the host sets: Save writes every key, and the file is read back
	/// at first use.
	/// </summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;

		public static string path { get; set; }

		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null)
					values = path != null && File.Exists(path)
						? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(path))
						: new Dictionary<string, string>();
				return values;
			}
		}

		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static string GetString(string key, string defaultValue = "") { string v; return Values.TryGetValue(key, out v) ? v : defaultValue; }
		public static void SetString(string key, string value) { Values[key] = value; }
		public static void DeleteKey(string key) { Values.Remove(key); }

		/// <summary>
		/// Prefs reach the file only through Save in this stub, unlike Unity, which also writes
		/// them when the application quits.
		/// </summary>
		public static void Save()
		{
			if (path == null) return;
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
			File.WriteAllText(path, JsonConvert.SerializeObject(Values));
		}

		internal static void Reset()
		{
			values = null;
			path = null;
		}
	}

	public class TextAsset : Object
	{
		public TextAsset(string text) { this.text = text; }
		public string text { get; private set; }
	}

	public static class Resources
	{
		// A TextAsset from Resources/NAME.txt beside the program.
		public static Object Load(string path)
		{
			// Only text files load in this stub and any other asset gives null, unlike Unity,
			// which loads every kind of asset under Resources.
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
			return File.Exists(file) ? new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) } : null;
		}

		// Inactive objects included; destroyed ones have already left the lists.
		public static Object[] FindObjectsOfTypeAll(Type type)
		{
			IEnumerable<Object> found = type == typeof(GameObject)
				? Engine.objects
				: Engine.objects.SelectMany(go => go.components).Where(type.IsInstanceOfType);
			Object[] list = found.ToArray();
			var typed = (Object[])Array.CreateInstance(type, list.Length);
			Array.Copy(list, typed, list.Length);
			return typed;
		}

		public static T[] FindObjectsOfTypeAll<T>() where T : Object { return (T[])FindObjectsOfTypeAll(typeof(T)); }
	}
}
