// Stand-in for the Unity engine (UnityEngine): Time, Input, Debug, Application, PlayerPrefs, Resources and the plain component state holders.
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
		internal static double timeD, unscaledTimeD;
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float smoothDeltaTime { get { return deltaTime; } }
		public static float fixedDeltaTime { get; set; }
		public static float time { get { return (float)timeD; } }
		public static float unscaledTime { get { return (float)unscaledTimeD; } }
		public static float realtimeSinceStartup { get { return (float)unscaledTimeD; } }
		public static float timeSinceLevelLoad { get { return (float)timeD; } }
		public static float timeScale { get; set; }
		public static int frameCount { get; internal set; }
		static Time () { Reset(); }
		internal static void Reset ()
		{
			timeD = unscaledTimeD = 0; timeScale = 1; frameCount = 0;
			deltaTime = Step; unscaledDeltaTime = Step; fixedDeltaTime = 0.02f;
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public float deltaTime { get; set; }
		public int tapCount { get; set; }
		public TouchPhase phase { get; set; }
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Pause = 19, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Delete = 127, UpArrow = 273, DownArrow, RightArrow, LeftArrow, Insert, Home, End, PageUp, PageDown,
		F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
		LeftShift = 304, RightShift = 303, LeftControl = 306, RightControl = 305, Menu = 319,
		Mouse0 = 323, Mouse1, Mouse2
	}

	/// Pointer, buttons and keys, set by the Host's commands; per-frame flags clear at the frame's end.
	public static class Input
	{
		static Vector3 mouse = new Vector3(Screen.width / 2, Screen.height / 2, 0);
		static bool[] held = new bool[3], down = new bool[3], up = new bool[3];
		static HashSet<KeyCode> keysHeld = new HashSet<KeyCode>(), keysDown = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();

		public static Vector3 mousePosition { get { return mouse; } }
		public static bool GetMouseButton (int b) { return b >= 0 && b < 3 && held[b]; }
		public static bool GetMouseButtonDown (int b) { return b >= 0 && b < 3 && down[b]; }
		public static bool GetMouseButtonUp (int b) { return b >= 0 && b < 3 && up[b]; }
		public static int touchCount { get { return 0; } }
		public static Touch[] touches { get { return new Touch[0]; } }
		public static Touch GetTouch (int i) { return new Touch(); }
		public static bool multiTouchEnabled { get; set; }
		public static bool simulateMouseWithTouches { get; set; }
		public static Vector3 acceleration { get { return Vector3.zero; } }
		public static bool GetKey (KeyCode k) { return keysHeld.Contains(k) || keysDown.Contains(k); }
		public static bool GetKeyDown (KeyCode k) { return keysDown.Contains(k); }
		public static bool GetKeyUp (KeyCode k) { return keysUp.Contains(k); }
		public static bool GetKey (string k) { return GetKey(KeyFor(k)); }
		public static bool GetKeyDown (string k) { return GetKeyDown(KeyFor(k)); }
		public static bool GetKeyUp (string k) { return GetKeyUp(KeyFor(k)); }
		public static bool anyKey { get { return keysHeld.Count > 0 || keysDown.Count > 0 || held.Any(b => b); } }
		public static bool anyKeyDown { get { return keysDown.Count > 0 || down.Any(b => b); } }
		public static float GetAxis (string name) { return 0; }
		public static float GetAxisRaw (string name) { return 0; }
		public static bool GetButton (string name) { return false; }
		public static bool GetButtonDown (string name) { return false; }
		public static bool GetButtonUp (string name) { return false; }
		static KeyCode KeyFor (string k)
		{
			if (k == "escape") return KeyCode.Escape;
			KeyCode c;
			return Enum.TryParse(k, true, out c) ? c : KeyCode.None;
		}

		internal static void Press (Vector3 p) { mouse = p; held[0] = true; down[0] = true; }
		internal static void Move (Vector3 p) { mouse = p; }
		internal static void Release () { held[0] = false; up[0] = true; }
		internal static void KeyPress (KeyCode k) { keysDown.Add(k); }
		internal static void EndFrame ()
		{
			for (int i = 0; i < 3; i++) down[i] = up[i] = false;
			keysDown.Clear(); keysUp.Clear();
		}
		internal static void Reset ()
		{
			EndFrame(); keysHeld.Clear();
			for (int i = 0; i < 3; i++) held[i] = false;
			mouse = new Vector3(Screen.width / 2, Screen.height / 2, 0);
		}
	}

	public static class Screen
	{
		public static int width { get { return 960; } }
		public static int height { get { return 640; } }
		public static float dpi { get { return 160; } }
		public static int sleepTimeout { get; set; }
		public static bool fullScreen { get; set; }
		public static ScreenOrientation orientation { get; set; }
		public static void SetResolution (int w, int h, bool full) {}
	}
	public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation, Landscape = 3 }
	public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

	public static class Debug
	{
		public static bool isDebugBuild { get { return true; } }
		static string Str (object m) { return m == null ? "Null" : m.ToString(); }
		public static void Log (object message) { Console.Out.WriteLine(Str(message)); }
		public static void Log (object message, Object context) { Log(message); }
		public static void LogFormat (string format, params object[] args) { Log(string.Format(format, args)); }
		public static void LogWarning (object message) { Console.Out.WriteLine("Warning: " + Str(message)); }
		public static void LogWarning (object message, Object context) { LogWarning(message); }
		public static void LogWarningFormat (string format, params object[] args) { LogWarning(string.Format(format, args)); }
		public static void LogError (object message) { Console.Out.WriteLine("Error: " + Str(message)); }
		public static void LogError (object message, Object context) { LogError(message); }
		public static void LogErrorFormat (string format, params object[] args) { LogError(string.Format(format, args)); }
		public static void LogException (Exception e) { Console.Out.WriteLine("Exception: " + e); }
		public static void LogException (Exception e, Object context) { LogException(e); }
		public static void Assert (bool condition) { if (!condition) LogError("Assertion failed"); }
		public static void Assert (bool condition, object message) { if (!condition) LogError("Assertion failed: " + Str(message)); }
		public static void DrawLine (Vector3 a, Vector3 b) {}
		public static void DrawLine (Vector3 a, Vector3 b, Color c) {}
		public static void DrawRay (Vector3 a, Vector3 d) {}
		public static void Break () {}
	}

	public enum RuntimePlatform
	{
		OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, OSXWebPlayer = 3, OSXDashboardPlayer = 4, WindowsWebPlayer = 5,
		WindowsEditor = 7, IPhonePlayer = 8, XBOX360 = 10, PS3 = 9, Android = 11, NaCl = 12, LinuxPlayer = 13,
		FlashPlayer = 15, LinuxEditor = 16, WebGLPlayer = 17, MetroPlayerX86 = 18, WP8Player = 21, BlackBerryPlayer = 22
	}
	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese,
		Finnish, French, German, Greek, Hebrew, Hugarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian,
		Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish,
		Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown, Hungarian = 18
	}
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static bool isEditor { get { return false; } }
		public static bool isMobilePlatform { get { return false; } }
		public static bool isPlaying { get { return true; } }
		/// The folder named by GAME_DATA_DIR, else save/ beside the program.
		public static string persistentDataPath {
			get {
				string d = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
				d = string.IsNullOrEmpty(d) ? Path.Combine(AppContext.BaseDirectory, "save") : d;
				Directory.CreateDirectory(d);
				return d;
			}
		}
		public static string dataPath { get { return AppContext.BaseDirectory; } }
		public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }
		public static string temporaryCachePath { get { return Path.GetTempPath(); } }
		public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }
		public static NetworkReachability internetReachability { get { return NetworkReachability.NotReachable; } }
		public static string version { get { return "1.0"; } }
		public static string bundleIdentifier { get { return "com.game.cats"; } }
		public static int targetFrameRate { get; set; }
		public static bool runInBackground { get; set; }
		public static int loadedLevel { get { return 0; } }
		public static string loadedLevelName { get { return "Main"; } }
		public static void OpenURL (string url) { Console.Out.WriteLine("OpenURL: " + url); }
		public static void Quit () { Console.Out.WriteLine("Application.Quit"); Host.quitRequested = true; }
		public static void LoadLevel (string name) { Console.Out.WriteLine("LoadLevel: " + name); }
		public static void LoadLevel (int index) { Console.Out.WriteLine("LoadLevel: " + index); }
	}

	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier { get { return "standin-" + ((uint)Environment.MachineName.GetHashCode()).ToString("x8"); } }
		public static string deviceModel { get { return "Stand-in Phone"; } }
		public static string deviceName { get { return Environment.MachineName; } }
		public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
		public static int systemMemorySize { get { return 2048; } }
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
		public static void DeleteKey (string key) { if (Values.Remove(key)) Save(); }
		public static void DeleteAll () { Values.Clear(); Save(); }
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
		public TextAsset () { content = ""; }
		public TextAsset (string text) { content = text; }
		public string text { get { return content; } }
		public byte[] bytes { get { return Encoding.UTF8.GetBytes(content); } }
		public override string ToString () { return content; }
	}

	/// Reads text assets from the program's Resources/ folder.
	public static class Resources
	{
		static readonly string[] exts = { "", ".xml", ".txt", ".json", ".csv", ".bytes" };
		public static Object Load (string path) { return Load(path, typeof(Object)); }
		public static T Load<T> (string path) where T : Object { return Load(path, typeof(T)) as T; }
		public static Object Load (string path, Type type)
		{
			if (!type.IsAssignableFrom(typeof(TextAsset))) return null;
			string b = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			foreach (string e in exts)
				if (File.Exists(b + e)) return new TextAsset(File.ReadAllText(b + e)) { name = Path.GetFileName(path) };
			return null;
		}
		public static void UnloadUnusedAssets () {}
	}

	public class AudioClip : Object
	{
		public float length = 1;
		public AudioClip () {}
		public AudioClip (string name) { this.name = name; }
		public static AudioClip Create (string name, int lengthSamples, int channels, int frequency, bool stream) { return new AudioClip(name) { length = (float)lengthSamples / frequency }; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1, pitch = 1;
		public bool loop, mute, playOnAwake = true;
		bool playing;
		double playStart;
		public AudioClip lastPlayed;
		public bool isPlaying { get { return playing && (loop || clip == null || Time.timeD - playStart < clip.length); } }
		public float time { get { return isPlaying ? (float)(Time.timeD - playStart) : 0; } set {} }
		public void Play () { playing = true; playStart = Time.timeD; lastPlayed = clip; }
		public void Play (ulong delay) { Play(); }
		public void PlayDelayed (float delay) { Play(); }
		public void PlayOneShot (AudioClip c) { lastPlayed = c; }
		public void PlayOneShot (AudioClip c, float volumeScale) { lastPlayed = c; }
		public void Stop () { playing = false; }
		public void Pause () { playing = false; }
		public void UnPause () { playing = true; }
		public static void PlayClipAtPoint (AudioClip c, Vector3 p) {}
		public static void PlayClipAtPoint (AudioClip c, Vector3 p, float volume) {}
	}
	public class AudioListener : Behaviour
	{
		public static float volume = 1;
		public static bool pause;
	}

	/// Remembers the state it was told to play and the triggers it was sent.
	public class Animator : Behaviour
	{
		public string state = "";
		public string lastTrigger;
		public float speed = 1;
		Dictionary<string, object> parameters = new Dictionary<string, object>();
		public void Play (string stateName) { state = stateName; }
		public void Play (string stateName, int layer) { state = stateName; }
		public void Play (string stateName, int layer, float normalizedTime) { state = stateName; }
		public void CrossFade (string stateName, float t) { state = stateName; }
		public void SetTrigger (string name) { lastTrigger = name; parameters[name] = true; }
		public void ResetTrigger (string name) { parameters.Remove(name); }
		public void SetBool (string name, bool v) { parameters[name] = v; }
		public bool GetBool (string name) { object v; return parameters.TryGetValue(name, out v) && v is bool && (bool)v; }
		public void SetInteger (string name, int v) { parameters[name] = v; }
		public int GetInteger (string name) { object v; return parameters.TryGetValue(name, out v) && v is int ? (int)v : 0; }
		public void SetFloat (string name, float v) { parameters[name] = v; }
		public float GetFloat (string name) { object v; return parameters.TryGetValue(name, out v) && v is float ? (float)v : 0; }
	}
	/// Legacy animation component: remembers the clip it plays.
	public class Animation : Behaviour
	{
		public string playing;
		public bool isPlaying { get { return playing != null; } }
		public bool Play () { playing = "default"; return true; }
		public bool Play (string name) { playing = name; return true; }
		public void CrossFade (string name) { playing = name; }
		public void Stop () { playing = null; }
		public bool IsPlaying (string name) { return playing == name; }
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Vector2 mainTextureOffset, mainTextureScale = Vector2.one;
		public Material () {}
		public Material (Material m) { if (m != null) { color = m.color; name = m.name; } }
	}
	public class Renderer : Component
	{
		public bool enabled = true;
		Material mat;
		public Material material { get { return mat ?? (mat = new Material()); } set { mat = value; } }
		public Material sharedMaterial { get { return material; } set { mat = value; } }
		public Material[] materials { get { return new[] { material }; } set { mat = value.Length > 0 ? value[0] : null; } }
		public int sortingOrder;
		public string sortingLayerName = "Default";
		public bool isVisible { get { return enabled && go != null && go.activeInHierarchy; } }
		public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
	}
	public class MeshRenderer : Renderer {}

	/// Legacy particles: each particle lives one second; while emit is on there is always one.
	public class ParticleEmitter : Component
	{
		public bool enabled = true;
		public float minEmission = 1, maxEmission = 1, minEnergy = 1, maxEnergy = 1;
		bool emitting;
		double stoppedAt = double.NegativeInfinity;
		List<double> born = new List<double>();
		public bool emit {
			get { return emitting; }
			set { if (emitting && !value) stoppedAt = Time.timeD; emitting = value; }
		}
		public void Emit () { Emit(Math.Max(1, (int)minEmission)); }
		public void Emit (int count) { for (int i = 0; i < count; i++) born.Add(Time.timeD); }
		public void ClearParticles () { born.Clear(); stoppedAt = double.NegativeInfinity; }
		public int particleCount {
			get {
				born.RemoveAll(t => Time.timeD - t >= 1);
				return born.Count + (emitting || Time.timeD - stoppedAt < 1 ? Math.Max(1, (int)minEmission) : 0);
			}
		}
	}

	/// The physics stand-in: overlaps in x/y world space send OnTriggerEnter/Stay/Exit (see Scene.Triggers).
	public abstract class Collider : Component
	{
		bool on = true;
		public bool enabled { get { return on; } set { on = value; } }
		public bool isTrigger;
		public Material material;
		public abstract Bounds bounds { get; }
		internal Vector3 Scale { get { Vector3 s = transform.localScale; return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)); } }
		public Rigidbody attachedRigidbody { get { return GetComponent<Rigidbody>(); } }
	}
	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one, center;
		public override Bounds bounds { get { return new Bounds(transform.position + center, Vector3.Scale(size, Scale)); } }
	}
	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		public Vector3 center;
		internal float WorldRadius { get { Vector3 s = Scale; return radius * Math.Max(s.x, s.y); } }
		public override Bounds bounds { get { float r = WorldRadius; return new Bounds(transform.position + center, new Vector3(r, r, r) * 2); } }
	}
	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public bool isKinematic, useGravity = true;
		public float mass = 1, drag;
	}
	public struct RaycastHit
	{
		public Collider collider { get; set; }
		public Vector3 point { get; set; }
		public float distance { get; set; }
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}
	public static class Physics
	{
		/// Hits the collider under the ray's x/y point that is nearest the ray's origin in z.
		public static bool Raycast (Ray ray, out RaycastHit hit) { return Raycast(ray, out hit, float.PositiveInfinity); }
		public static bool Raycast (Ray ray, out RaycastHit hit, float distance)
		{
			hit = new RaycastHit();
			Collider best = null;
			foreach (Collider c in Scene.ActiveColliders()) {
				Bounds b = c.bounds;
				Vector3 p = ray.origin;
				if (p.x < b.min.x || p.x > b.max.x || p.y < b.min.y || p.y > b.max.y) continue;
				if (best == null || Math.Abs(b.center.z - p.z) < Math.Abs(best.bounds.center.z - p.z)) best = c;
			}
			if (best == null) return false;
			hit = new RaycastHit { collider = best, point = new Vector3(ray.origin.x, ray.origin.y, best.bounds.center.z), distance = Math.Abs(best.bounds.center.z - ray.origin.z) };
			return true;
		}
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hit) { return Raycast(new Ray(origin, direction), out hit); }
	}

	/// An orthographic camera over a 960x640 screen; 1 pixel = 1 world unit at orthographicSize 320.
	public class Camera : Behaviour
	{
		public float orthographicSize = 320, nearClipPlane = 0.3f, farClipPlane = 1000, depth, fieldOfView = 60;
		public bool orthographic = true;
		public Color backgroundColor = Color.black;
		public int cullingMask = -1;
		public static Camera main {
			get {
				return Scene.objects.Where(g => g.activeInHierarchy && g.tag == "MainCamera")
					.Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
			}
		}
		public static Camera current { get { return main; } }
		public static Camera[] allCameras { get { return Object.FindObjectsOfType<Camera>(); } }
		float Unit { get { return orthographicSize * 2 / Screen.height; } }
		public Vector3 ScreenToWorldPoint (Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x - Screen.width / 2f) * Unit, c.y + (p.y - Screen.height / 2f) * Unit, c.z + p.z);
		}
		public Vector3 WorldToScreenPoint (Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3((p.x - c.x) / Unit + Screen.width / 2f, (p.y - c.y) / Unit + Screen.height / 2f, p.z - c.z);
		}
		public Vector3 ScreenToViewportPoint (Vector3 p) { return new Vector3(p.x / Screen.width, p.y / Screen.height, p.z); }
		public Vector3 ViewportToWorldPoint (Vector3 p) { return ScreenToWorldPoint(new Vector3(p.x * Screen.width, p.y * Screen.height, p.z)); }
		public Vector3 WorldToViewportPoint (Vector3 p) { Vector3 s = WorldToScreenPoint(p); return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z); }
		public Ray ScreenPointToRay (Vector3 p) { Vector3 w = ScreenToWorldPoint(new Vector3(p.x, p.y, nearClipPlane)); return new Ray(w, Vector3.forward); }
		public float pixelWidth { get { return Screen.width; } }
		public float pixelHeight { get { return Screen.height; } }
		public float aspect { get { return (float)Screen.width / Screen.height; } }
	}

	/// No Android here: calls that would go to Java are printed; a runnable passed along is run.
	public delegate void AndroidJavaRunnable ();
	public class AndroidJavaObject : IDisposable
	{
		protected string className;
		public AndroidJavaObject (string className, params object[] args)
		{
			this.className = className;
			if (!(this is AndroidJavaClass)) Print("new " + className, args);
		}
		protected static void Print (string what, object[] args)
		{
			Console.Out.WriteLine("Java: " + what + "(" + string.Join(", ", (args ?? new object[0]).Select(a => a == null ? "null" : a is AndroidJavaRunnable ? "runnable" : a.ToString())) + ")");
			foreach (object a in args ?? new object[0]) { var r = a as AndroidJavaRunnable; if (r != null) r(); }
		}
		public void Call (string method, params object[] args) { Print(className + "." + method, args); }
		public T Call<T> (string method, params object[] args) { Print(className + "." + method, args); return Default<T>(className + "." + method); }
		public void CallStatic (string method, params object[] args) { Print(className + "." + method, args); }
		public T CallStatic<T> (string method, params object[] args) { Print(className + "." + method, args); return Default<T>(className + "." + method); }
		public T Get<T> (string field) { return Default<T>(className + "." + field); }
		public T GetStatic<T> (string field) { return Default<T>(className + "." + field); }
		public void Set<T> (string field, T value) { Print(className + "." + field + " =", new object[] { value }); }
		public void SetStatic<T> (string field, T value) { Print(className + "." + field + " =", new object[] { value }); }
		static T Default<T> (string name)
		{
			if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(name);
			if (typeof(T) == typeof(string)) return (T)(object)"";
			return default(T);
		}
		public IntPtr GetRawObject () { return IntPtr.Zero; }
		public void Dispose () {}
	}
	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass (string className) : base(className) {}
	}
}
