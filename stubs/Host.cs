// Stand-in for the Unity engine (UnityEngine): the host (player loop), typed commands and the renderer stand-in.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	/// Implemented by components that show text (the screen command prints it).
	public interface ITextSource { string Text { get; } }

	public static class Host
	{
		internal static bool quitRequested;
		/// Raised at the end of Clear, for stand-ins that keep static state.
		public static event Action Cleared;

		/// Destroys every object; resets time, input, coroutines, triggers and PlayerPrefs.
		public static void Clear ()
		{
			Scene.Clear();
			Time.Reset();
			Input.Reset();
			PlayerPrefs.Reset();
			quitRequested = false;
			if (Cleared != null) Cleared();
		}

		/// Between BeginScene and EndScene no script wakes.
		public static void BeginScene () { Scene.loading = true; }
		/// Fills null serialized reference fields, then wakes the scripts as a loaded scene.
		public static void EndScene ()
		{
			Scene.WireAll();
			Scene.loading = false;
			Scene.WakeAll();
		}

		public static void Frame () { Scene.Frame(); }
		public static void Wait (float seconds)
		{
			int n = (int)Math.Round(seconds / Time.Step);
			for (int i = 0; i < n; i++) Frame();
		}

		/// The active object at PATH ("a/b/c"); null, with a message printed, if none.
		public static GameObject Find (string path)
		{
			string[] parts = path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
			if (parts.Length == 0) { Console.Out.WriteLine("no object at '" + path + "'"); return null; }
			Transform t = Walk(Scene.Roots(), parts, 0, true);
			if (t != null) return t.go;
			Console.Out.WriteLine(Walk(Scene.Roots(), parts, 0, false) != null ? "object '" + path + "' is not active" : "no object at '" + path + "'");
			return null;
		}
		static Transform Walk (IEnumerable<Transform> level, string[] parts, int i, bool activeOnly)
		{
			foreach (Transform t in level.Where(t => t.go.name == parts[i] && (!activeOnly || t.go.activeSelf))) {
				if (i == parts.Length - 1) return t;
				Transform r = Walk(t.children, parts, i + 1, activeOnly);
				if (r != null) return r;
			}
			return null;
		}
		static Vector3 ScreenSpot (GameObject g)
		{
			Camera c = Camera.main;
			Vector3 p = g.transform.position;
			return c != null ? c.WorldToScreenPoint(p) : new Vector3(p.x + Screen.width / 2f, p.y + Screen.height / 2f, 0);
		}
		static void Mouse (GameObject g, string msg)
		{
			if (g != null && !g.destroyed) Scene.Send(g, msg, null, false, SendMessageOptions.DontRequireReceiver);
		}

		public static bool Tap (string path) { return Press(path, 0, 0); }
		public static bool Swipe (string path, float dx) { return Press(path, dx, 10); }
		/// Finger down on PATH, moved DX pixels over the given frames, finger up.
		static bool Press (string path, float dx, int moves)
		{
			GameObject g = Find(path);
			if (g == null) return false;
			Vector3 p = ScreenSpot(g);
			Input.Press(p);
			Mouse(g, "OnMouseDown");
			Frame();
			for (int i = 1; i <= moves; i++) {
				Input.Move(p + new Vector3(dx * i / moves, 0, 0));
				Mouse(g, "OnMouseDrag");
				Frame();
			}
			Input.Release();
			Mouse(g, "OnMouseUp");
			Mouse(g, "OnMouseUpAsButton");
			Frame();
			return true;
		}
		public static void Back ()
		{
			Input.Back();
			Frame();
		}

		/// The renderer stand-in: every active object with text, or without active children, in tree order.
		public static string ScreenText ()
		{
			var b = new StringBuilder();
			foreach (Transform r in Scene.Roots()) Draw(r, b);
			return b.ToString();
		}
		static void Draw (Transform t, StringBuilder b)
		{
			if (!t.go.activeInHierarchy) return;
			Renderer rd = t.go.GetComponent<Renderer>();
			string text = TextOf(t.go);
			bool leaf = !t.children.Any(c => c.go.activeSelf);
			if ((text != null || leaf) && (rd == null || rd.enabled))
				b.Append(Scene.PathOf(t)).Append(text != null ? ": " + text : "").Append('\n');
			foreach (Transform c in t.children.ToList()) Draw(c, b);
		}
		static string TextOf (GameObject g)
		{
			foreach (Component c in g.components) {
				if (c.destroyed) continue;
				ITextSource s = c as ITextSource;
				if (s != null) return s.Text;
				if (!(c is MonoBehaviour)) continue;
				var p = c.GetType().GetProperty("text", typeof(string));
				if (p != null && p.GetMethod != null && p.GetMethod.IsPublic) return (string)p.GetValue(c);
				var f = c.GetType().GetField("text");
				if (f != null && f.FieldType == typeof(string)) return (string)f.GetValue(c);
			}
			return null;
		}

		const string Usage = "commands: tap PATH | swipe PATH DX | back | wait SECONDS | screen | quit";

		/// Runs one typed command; returns what it printed (also echoed to the console).
		public static string Command (string line)
		{
			TextWriter orig = Console.Out;
			var sw = new StringWriter();
			Console.SetOut(new Tee(orig, sw));
			try { Exec((line ?? "").Trim()); }
			catch (Exception e) { Debug.LogException(e); }
			finally { Console.SetOut(orig); }
			return sw.ToString();
		}
		static void Exec (string line)
		{
			string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0) return;
			float f;
			switch (w[0]) {
			case "tap":
				if (w.Length == 2) { Tap(w[1]); return; }
				break;
			case "swipe":
				if (w.Length == 3 && float.TryParse(w[2], NumberStyles.Float, CultureInfo.InvariantCulture, out f)) { Swipe(w[1], f); return; }
				break;
			case "back":
				Back(); return;
			case "wait":
				if (w.Length == 2 && float.TryParse(w[1], NumberStyles.Float, CultureInfo.InvariantCulture, out f)) { Wait(f); return; }
				break;
			case "screen":
				Console.Out.Write(ScreenText()); return;
			case "quit":
				quitRequested = true; return;
			}
			Console.Out.WriteLine(Usage);
		}

		/// The host loop: reads typed commands, one a line, until quit or the end of the input.
		public static void Run (TextReader input)
		{
			quitRequested = false;
			string line;
			while (!quitRequested && (line = input.ReadLine()) != null) {
				line = line.Trim();
				if (line.Length == 0 || line.StartsWith("#")) continue;
				Command(line);
			}
		}

		class Tee : TextWriter
		{
			TextWriter a, b;
			public Tee (TextWriter a, TextWriter b) { this.a = a; this.b = b; }
			public override Encoding Encoding { get { return a.Encoding; } }
			public override void Write (char c) { a.Write(c); b.Write(c); }
			public override void Write (string s) { a.Write(s); b.Write(s); }
			public override void WriteLine (string s) { a.WriteLine(s); b.WriteLine(s); }
			public override void Flush () { a.Flush(); b.Flush(); }
		}
	}
}
