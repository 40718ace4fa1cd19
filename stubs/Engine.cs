// Stand-in for the Unity engine (UnityEngine): Time, Input, Debug, Application, PlayerPrefs, Resources and plain state holders.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	public static class Time
	{
		internal const float Step = 1f / 60f;
		internal static double timeD;
		internal static int frameCount;
		public static float deltaTime { get; internal set; }
		/// <summary>
		/// Fixed at one 60th of a second here; in Unity it is the real time the last frame took.
		/// </summary>
		public static float unscaledDeltaTime { get { return Step; } }
		public static float time { get { return (float)timeD; } }
		public static float timeScale { get; set; }
		static Time () { Reset(); }
		internal static void Reset () { timeD = 0; timeScale = 1; frameCount = 0; deltaTime = Step; }
	}

	public struct Touch { public Vector2 deltaPosition { get; set; } }
	public enum KeyCode { Escape = 27 }

	/// Pointer, buttons and back key, set by the Host; per-frame flags clear at the frame's end.
	public static class Input
	{
		static Vector3 mouse = new Vector3(Screen.width / 2, Screen.height / 2, 0);
		static bool held, down, up, back;

		public static Vector3 mousePosition { get { return mouse; } }
		/// <summary>
		/// Only button 0 is ever reported here; Unity also reports the right and middle buttons.
		/// </summary>
		public static bool GetMouseButton (int b) { return b == 0 && held; }
		public static bool GetMouseButtonDown (int b) { return b == 0 && down; }
		public static bool GetMouseButtonUp (int b) { return b == 0 && up; }
		/// <summary>
		/// Always 0 in this stub, so touch code never runs; Unity counts the fingers on a touch
		/// screen.
		/// </summary>
		public static int touchCount { get { return 0; } }
		public static Touch GetTouch (int i) { return new Touch(); }
		/// <summary>
		/// Only Escape can read as pressed here; Unity reports every key.
		/// </summary>
		public static bool GetKeyDown (KeyCode k) { return k == KeyCode.Escape && back; }

		internal static void Press (Vector3 p) { mouse = p; held = down = true; }
		internal static void Move (Vector3 p) { mouse = p; }
		internal static void Release () { held = false; up = true; }
		internal static void Back () { back = true; }
		internal static void EndFrame () { down = up = back = false; }
		internal static void Reset ()
		{
			EndFrame();
			held = false;
			mouse = new Vector3(Screen.width / 2, Screen.height / 2, 0);
		}
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 960x640 here; Unity gives the real screen or window size.
		/// </summary>
		public static int width { get { return 960; } }
		public static int height { get { return 640; } }
	}

	public static class Debug
	{
		static string Str (object m) { return m == null ? "Null" : m.ToString(); }
		public static void Log (object message) { Console.Out.WriteLine(Str(message)); }
		public static void LogError (object message) { Console.Out.WriteLine("Error: " + Str(message)); }
		public static void LogException (Exception e) { Console.Out.WriteLine("Exception: " + e); }
	}

	public enum RuntimePlatform { OSXEditor = 0, LinuxPlayer = 13 }

	public static class Application
	{
		/// <summary>
		/// Always LinuxPlayer in this stub, whatever machine runs it.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		/// The folder named by GAME_DATA_DIR, else save/ beside the program.
		public static string persistentDataPath {
			get {
				string d = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
				d = string.IsNullOrEmpty(d) ? Path.Combine(AppContext.BaseDirectory, "save") : d;
				Directory.CreateDirectory(d);
				return d;
			}
		}
	}

	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier { get { return "standin-" + ((uint)Environment.MachineName.GetHashCode()).ToString("x8"); } }
	}

	/// Kept in prefs.txt under Application.persistentDataPath, one key=type:value a line, escaped.
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static string loadedFrom;
		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "prefs.txt"); } }
		static string Esc (string s) { return s.Replace("\\", "\\\\").Replace("\n", "\\n").Replace("\r", "\\r").Replace("=", "\\e"); }
		static string Unesc (string s)
		{
			var b = new StringBuilder();
			for (int i = 0; i < s.Length; i++) {
				if (s[i] != '\\' || i + 1 >= s.Length) { b.Append(s[i]); continue; }
				char c = s[++i];
				b.Append(c == 'n' ? '\n' : c == 'r' ? '\r' : c == 'e' ? '=' : c);
			}
			return b.ToString();
		}
		static Dictionary<string, string> Values {
			get {
				string f = FilePath;
				if (values != null && loadedFrom == f) return values;
				values = new Dictionary<string, string>(); loadedFrom = f;
				if (File.Exists(f))
					foreach (string line in File.ReadAllLines(f)) {
						int eq = line.IndexOf('=');
						if (eq > 0) values[Unesc(line.Substring(0, eq))] = Unesc(line.Substring(eq + 1));
					}
				return values;
			}
		}
		internal static void Reset () { values = null; loadedFrom = null; }
		static string Get (string key, char type)
		{
			string v;
			return Values.TryGetValue(key, out v) && v.Length >= 2 && v[0] == type ? v.Substring(2) : null;
		}
		/// <summary>
		/// Each set writes the whole file at once; Unity writes prefs to disk only on Save or on
		/// quit.
		/// </summary>
		static void Set (string key, char type, string v) { Values[key] = type + ":" + v; Save(); }
		public static int GetInt (string key) { return GetInt(key, 0); }
		public static int GetInt (string key, int defaultValue) { string v = Get(key, 'i'); return v == null ? defaultValue : int.Parse(v, CultureInfo.InvariantCulture); }
		public static float GetFloat (string key) { return GetFloat(key, 0); }
		public static float GetFloat (string key, float defaultValue) { string v = Get(key, 'f'); return v == null ? defaultValue : float.Parse(v, CultureInfo.InvariantCulture); }
		public static string GetString (string key) { return GetString(key, ""); }
		public static string GetString (string key, string defaultValue) { return Get(key, 's') ?? defaultValue; }
		public static void SetInt (string key, int value) { Set(key, 'i', value.ToString(CultureInfo.InvariantCulture)); }
		public static void SetFloat (string key, float value) { Set(key, 'f', value.ToString("R", CultureInfo.InvariantCulture)); }
		public static void SetString (string key, string value) { Set(key, 's', value ?? ""); }
		public static bool HasKey (string key) { return Values.ContainsKey(key); }
		public static void Save ()
		{
			var v = Values;
			Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
			File.WriteAllLines(FilePath, v.Select(p => Esc(p.Key) + "=" + Esc(p.Value)));
		}
	}

	public class TextAsset : Object
	{
		string content;
		public TextAsset (string text) { content = text; }
		public string text { get { return content; } }
		public override string ToString () { return content; }
	}

	/// Reads text assets from the program's Resources/ folder.
	public static class Resources
	{
		static readonly string[] exts = { "", ".xml", ".txt", ".json", ".csv", ".bytes" };
		/// <summary>
		/// Any path found on disk loads as a TextAsset here; Unity returns the asset's own type,
		/// from the built project's Resources folders.
		/// </summary>
		public static Object Load (string path)
		{
			string b = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			foreach (string e in exts)
				if (File.Exists(b + e)) return new TextAsset(File.ReadAllText(b + e)) { name = Path.GetFileName(path) };
			return null;
		}
	}

	public class AudioClip : Object
	{
		/// <summary>
		/// Every clip lasts one second here; Unity gives the clip's real length.
		/// </summary>
		public float length = 1;
		public AudioClip (string name) { this.name = name; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip, lastPlayed;
		public float volume = 1;
		public bool loop;
		bool playing;
		double playStart;
		public bool isPlaying { get { return playing && (loop || clip == null || Time.timeD - playStart < clip.length); } }
		public void Play () { playing = true; playStart = Time.timeD; lastPlayed = clip; }
		/// <summary>
		/// Only records the clip; nothing is heard, unlike Unity.
		/// </summary>
		public void PlayOneShot (AudioClip c, float volumeScale) { lastPlayed = c; }
		public void Stop () { playing = false; }
	}

	/// Remembers the state it was told to play and the last trigger it was sent.
	public class Animator : Behaviour
	{
		public string state = "", lastTrigger;
		public void Play (string stateName) { state = stateName; }
		public void Play (string stateName, int layer, float normalizedTime) { state = stateName; }
		public void SetTrigger (string name) { lastTrigger = name; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	/// Legacy particles: each lives one second; while emit is on there is always one.
	public class ParticleEmitter : Component
	{
		bool emitting;
		double stoppedAt = double.NegativeInfinity;
		List<double> born = new List<double>();
		public bool emit {
			get { return emitting; }
			set { if (emitting && !value) stoppedAt = Time.timeD; emitting = value; }
		}
		public void Emit () { born.Add(Time.timeD); }
		public int particleCount {
			get {
				born.RemoveAll(t => Time.timeD - t >= 1);
				return born.Count + (emitting || Time.timeD - stoppedAt < 1 ? 1 : 0);
			}
		}
	}

	/// The physics stand-in: x/y overlaps send OnTriggerEnter/Stay (see Scene.Triggers).
	public abstract class Collider : Component
	{
		public bool enabled = true, isTrigger;
		public abstract Bounds bounds { get; }
		internal Vector3 Scale { get { Vector3 s = transform.localScale; return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)); } }
	}
	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one, center;
		/// <summary>
		/// Rotation is ignored; Unity's bounds enclose the rotated box.
		/// </summary>
		public override Bounds bounds { get { return new Bounds(transform.position + center, Vector3.Scale(size, Scale)); } }
	}
	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		/// <summary>
		/// Takes the larger of the x and y scale only; Unity also counts z.
		/// </summary>
		internal float WorldRadius { get { Vector3 s = Scale; return radius * Math.Max(s.x, s.y); } }
		public override Bounds bounds { get { float r = WorldRadius; return new Bounds(transform.position, new Vector3(r, r, r) * 2); } }
	}

	/// An orthographic camera over the 960x640 screen: 1 pixel = 1 world unit.
	public class Camera : Behaviour
	{
		public float nearClipPlane = 0.3f;
		public static Camera main {
			get {
				return Scene.objects.Where(g => g.activeInHierarchy && g.tag == "MainCamera")
					.Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
			}
		}
		public Vector3 ScreenToWorldPoint (Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x - Screen.width / 2f), c.y + (p.y - Screen.height / 2f), c.z + p.z);
		}
		public Vector3 WorldToScreenPoint (Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(p.x - c.x + Screen.width / 2f, p.y - c.y + Screen.height / 2f, p.z - c.z);
		}
	}

	/// No Android here: Java calls are printed; a runnable passed along is run.
	public delegate void AndroidJavaRunnable ();
	public class AndroidJavaObject : IDisposable
	{
		protected string className;
		public AndroidJavaObject (string className)
		{
			this.className = className;
			if (!(this is AndroidJavaClass)) Print("new " + className, new object[0]);
		}
		protected static void Print (string what, object[] args)
		{
			Console.Out.WriteLine("Java: " + what + "(" + string.Join(", ", (args ?? new object[0]).Select(a => a == null ? "null" : a is AndroidJavaRunnable ? "runnable" : a.ToString())) + ")");
			foreach (object a in args ?? new object[0]) { var r = a as AndroidJavaRunnable; if (r != null) r(); }
		}
		public void Call (string method, params object[] args) { Print(className + "." + method, args); }
		public void CallStatic (string method, params object[] args) { Print(className + "." + method, args); }
		public T GetStatic<T> (string field)
		{
			return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(className + "." + field) : default(T);
		}
		public void Dispose () {}
	}
	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass (string className) : base(className) {}
	}
}
