// Stand-in for the Unity engine (UnityEngine): the object registry, script lifecycle, coroutines, destroy, instantiate and triggers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	internal static class Scene
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<MonoBehaviour> scripts = new List<MonoBehaviour>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<Object> pending = new List<Object>();
		internal static Dictionary<(int, int), (Collider, Collider)> contacts = new Dictionary<(int, int), (Collider, Collider)>();
		internal static bool loading;

		// ---- tree ----
		internal static IEnumerable<Transform> Tree (Transform t)
		{
			yield return t;
			foreach (Transform c in t.children.ToList())
				foreach (Transform d in Tree(c)) yield return d;
		}
		internal static IEnumerable<Transform> Roots () { return objects.Where(g => g.tr.parentT == null).Select(g => g.tr).ToList(); }
		internal static void RemoveRef<T> (List<T> l, T x) where T : class { int i = l.FindIndex(e => ReferenceEquals(e, x)); if (i >= 0) l.RemoveAt(i); }
		internal static string PathOf (Transform t) { return t.parentT == null ? t.go.name : PathOf(t.parentT) + "/" + t.go.name; }

		internal static IEnumerable<Object> FindAll (Type type)
		{
			foreach (GameObject g in objects.ToList()) {
				if (!g.activeInHierarchy) continue;
				if (type.IsInstanceOfType(g)) yield return g;
				foreach (Component c in g.components.ToList()) if (!c.destroyed && type.IsInstanceOfType(c)) yield return c;
			}
		}
		internal static GameObject FindByName (string name)
		{
			if (name == null) return null;
			bool rooted = name.StartsWith("/");
			string[] parts = name.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
			if (parts.Length == 0) return null;
			foreach (GameObject g in objects) {
				if (!g.activeInHierarchy || g.name != parts[parts.Length - 1]) continue;
				Transform t = g.tr; int i = parts.Length - 1;
				while (i > 0 && t.parentT != null && t.parentT.go.name == parts[i - 1]) { t = t.parentT; i--; }
				if (i == 0 && (!rooted || t.parentT == null)) return g;
			}
			return null;
		}
		// ---- components and lifecycle ----
		internal static Component AddComponent (GameObject g, Type type)
		{
			if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract) {
				Debug.LogError("AddComponent: cannot add " + type); return null;
			}
			if (type == typeof(Transform)) return g.tr;
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (g.GetComponent(r.needed) == null) AddComponent(g, r.needed);
			var c = (Component)Activator.CreateInstance(type, true);
			c.go = g;
			g.components.Add(c);
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null) {
				scripts.Add(mb);
				if (!loading && g.activeInHierarchy) Wake(mb);
			}
			return c;
		}
		internal static void Wake (MonoBehaviour mb)
		{
			if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
			if (mb.enabled && !mb.destroyed && mb.go.activeInHierarchy) Call(mb, "OnEnable");
		}

		/// Runs a change of activeSelf or parent, then sends Awake/OnEnable/OnDisable to what changed.
		internal static void ChangeActivation (GameObject g, Action change)
		{
			if (g == null || g.destroyed) { change(); return; }
			var before = Tree(g.tr).ToDictionary(t => t, t => t.go.activeInHierarchy, ReferenceEqualityComparer.Instance);
			change();
			if (loading) return;
			foreach (Transform t in Tree(g.tr).ToList()) {
				bool was, now = t.go.activeInHierarchy;
				before.TryGetValue(t, out was);
				if (was == now) continue;
				foreach (MonoBehaviour mb in t.go.components.OfType<MonoBehaviour>().ToList()) {
					if (mb.destroyed) continue;
					if (now) Wake(mb);
					else {
						if (mb.awoken && mb.enabled) Call(mb, "OnDisable");
						StopCoroutines(mb);
					}
				}
			}
		}

		static Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		internal static MethodInfo FindMethod (Type type, string name, int args)
		{
			var key = (type, name, args);
			MethodInfo m;
			if (methods.TryGetValue(key, out m)) return m;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && m == null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && !x.IsGenericMethodDefinition && x.GetParameters().Length == args);
			return methods[key] = m;
		}
		internal static bool Call (MonoBehaviour mb, string name) { return Invoke(mb, name, null, false); }
		internal static bool Invoke (MonoBehaviour mb, string name, object arg, bool hasArg)
		{
			MethodInfo m = null;
			if (hasArg) {
				m = FindMethod(mb.GetType(), name, 1);
				if (m != null && arg != null && !m.GetParameters()[0].ParameterType.IsInstanceOfType(arg)) m = null;
			}
			if (m == null) m = FindMethod(mb.GetType(), name, 0);
			if (m == null) return false;
			try {
				object r = m.Invoke(mb, m.GetParameters().Length == 1 ? new[] { arg } : null);
				IEnumerator e = r as IEnumerator;
				if (e != null) StartCoroutine(mb, e);
			} catch (TargetInvocationException e) {
				Debug.LogException(e.InnerException ?? e);
			}
			return true;
		}
		internal static bool Send (GameObject g, string name, object arg, bool hasArg, SendMessageOptions options)
		{
			bool found = false;
			if (g.activeInHierarchy)
				foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToList())
					if (!mb.destroyed) found |= Invoke(mb, name, arg, hasArg);
			if (!found && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("No script on this object takes the message " + name);
			return found;
		}

		// ---- coroutines ----
		internal static Coroutine StartCoroutine (MonoBehaviour mb, IEnumerator routine)
		{
			if (routine == null) { Debug.LogError("StartCoroutine: routine is null"); return null; }
			if (mb.go == null || !mb.go.activeInHierarchy) {
				Debug.LogError("Can't run a coroutine on '" + mb.name + "': its object is not active");
				return null;
			}
			var c = new Coroutine { owner = mb, routine = routine, lastFrame = -1 };
			coroutines.Add(c);
			Step(c);
			return c;
		}
		internal static void StopCoroutines (MonoBehaviour mb)
		{
			foreach (Coroutine c in coroutines.Where(c => c.owner == (object)mb && !c.done).ToList()) c.done = true;
		}
		static bool Ready (Coroutine c)
		{
			if (!c.hasWait) return true;
			object w = c.wait;
			if (w is Coroutine) return ((Coroutine)w).done;
			// Any yield other than a coroutine, including null and WaitForEndOfFrame, waits at
			// least until the next frame here. Unity resumes a WaitForEndOfFrame at the end of the
			// same frame.
			if (Time.frameCount <= c.lastFrame) return false;
			return !(w is WaitForSeconds) || Time.timeD >= c.resumeAt;
		}
		static void Step (Coroutine c)
		{
			while (!c.done) {
				MonoBehaviour mb = c.owner;
				if (mb.destroyed || mb.go == null || !mb.go.activeInHierarchy) { c.done = true; return; }
				if (!Ready(c)) return;
				bool more;
				try { more = c.routine.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); more = false; }
				if (!more) { Finish(c); return; }
				object w = c.routine.Current;
				c.hasWait = true; c.wait = w; c.lastFrame = Time.frameCount;
				if (w is WaitForSeconds) c.resumeAt = Time.timeD + ((WaitForSeconds)w).seconds - 1e-4;
				if (w is IEnumerator) {
					var child = new Coroutine { owner = mb, routine = (IEnumerator)w, lastFrame = -1 };
					coroutines.Add(child);
					c.wait = w = child;
					Step(child);
				}
				Coroutine wc = w as Coroutine;
				if (wc != null) { if (!wc.done) { wc.parent = c; return; } c.hasWait = false; continue; }
				return;
			}
		}
		static void Finish (Coroutine c)
		{
			c.done = true;
			if (c.parent != null && c.parent.wait == c && !c.parent.done) Step(c.parent);
		}

		// ---- destroy ----
		internal static void Destroy (Object obj)
		{
			if (obj == null) return;
			if (obj is Transform) { Debug.LogError("A transform can't be destroyed alone; destroy its object"); return; }
			pending.Add(obj);
		}
		internal static void DestroyPending ()
		{
			var due = pending.ToList();
			pending.Clear();
			foreach (Object o in due) DestroyNow(o);
		}
		internal static void DestroyNow (Object obj)
		{
			if (obj == null) return;
			GameObject g = obj as GameObject;
			if (g == null) {
				Component c = obj as Component;
				if (c == null || c is Transform) { obj.destroyed = true; return; }
				Retire(c, true);
				if (c.go != null) RemoveRef(c.go.components, c);
				return;
			}
			var tree = Tree(g.tr).ToList();
			foreach (Transform t in tree) {
				bool active = t.go.activeInHierarchy;
				foreach (MonoBehaviour mb in t.go.components.OfType<MonoBehaviour>().ToList())
					if (active && mb.awoken && mb.enabled && !mb.destroyed) Call(mb, "OnDisable");
			}
			foreach (Transform t in tree) {
				foreach (Component c in t.go.components.ToList()) Retire(c, false);
				t.go.destroyed = true;
				RemoveRef(objects, t.go);
			}
			if (g.tr.parentT != null) RemoveRef(g.tr.parentT.children, g.tr);
		}
		static void Retire (Component c, bool disable)
		{
			if (c.destroyed) return;
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null) {
				if (disable && mb.awoken && mb.enabled && mb.go != null && mb.go.activeInHierarchy) Call(mb, "OnDisable");
				if (mb.awoken) Call(mb, "OnDestroy");
				StopCoroutines(mb);
				RemoveRef(scripts, mb);
			}
			c.destroyed = true;
		}

		// ---- instantiate ----
		static readonly HashSet<Type> coreTypes = new HashSet<Type> { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour) };
		internal static Object Instantiate (Object original, Vector3? pos, Quaternion? rot)
		{
			if (original == null) throw new ArgumentException("Nothing to copy: the original is null");
			GameObject src = original as GameObject ?? (original as Component)?.go;
			if (src == null) { Object o = original.CloneRaw(); o.id = new Object().id; return o; }
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			bool wasLoading = loading;
			loading = true;
			GameObject copy;
			try { copy = CloneTree(src, map); } finally { loading = wasLoading; }
			copy.name = src.name + "(Clone)";
			copy.tr.localPosition = src.tr.position;
			copy.tr.localRotation = src.tr.rotation;
			foreach (object o in map.Values) if (o is Component && !(o is Transform)) Repoint(o, map);
			if (pos.HasValue) copy.tr.position = pos.Value;
			if (rot.HasValue) copy.tr.rotation = rot.Value;
			if (!loading)
				foreach (Transform t in Tree(copy.tr).ToList())
					if (t.go.activeInHierarchy)
						foreach (MonoBehaviour mb in t.go.components.OfType<MonoBehaviour>().ToList()) if (!mb.destroyed) Wake(mb);
			return (Object)map[original];
		}
		static GameObject CloneTree (GameObject src, Dictionary<object, object> map)
		{
			var g = new GameObject(src.name) { tag = src.tag };
			g.selfActive = src.selfActive;
			map[src] = g; map[src.tr] = g.tr;
			g.tr.localPosition = src.tr.localPosition; g.tr.localRotation = src.tr.localRotation; g.tr.localScale = src.tr.localScale;
			foreach (Component c in src.components) {
				if (c is Transform || c.destroyed) continue;
				// MemberwiseClone copies every field, private and non-serialized ones too. Unity's
				// Instantiate copies only serialized fields and leaves the rest at their defaults.
				var k = (Component)c.CloneRaw();
				k.id = new Object().id; k.go = g; k.destroyed = false;
				MonoBehaviour mb = k as MonoBehaviour;
				if (mb != null) { mb.awoken = false; mb.started = false; scripts.Add(mb); }
				g.components.Add(k);
				map[c] = k;
			}
			foreach (Transform child in src.tr.children) {
				GameObject cg = CloneTree(child.go, map);
				cg.tr.parentT = g.tr; g.tr.children.Add(cg.tr);
			}
			return g;
		}
		static void Repoint (object o, Dictionary<object, object> map)
		{
			// Only Object references, arrays and List<> fields are remapped or given new storage.
			// Other reference-type fields stay shared with the original, whereas Unity copies
			// serializable classes into the clone.
			for (Type t = o.GetType(); t != null && !coreTypes.Contains(t); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					object v = f.GetValue(o), m;
					if (v == null) continue;
					if (v is Object) { if (map.TryGetValue(v, out m)) f.SetValue(o, m); }
					else if (v is Array && !f.IsInitOnly) {
						var a = (Array)((Array)v).Clone();
						if (typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
							for (int i = 0; i < a.Length; i++) { object e = a.GetValue(i); if (e != null && map.TryGetValue(e, out m)) a.SetValue(m, i); }
						f.SetValue(o, a);
					}
					else if (v is IList && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>) && !f.IsInitOnly) {
						var l = (IList)Activator.CreateInstance(v.GetType());
						foreach (object e in (IList)v) l.Add(e != null && map.TryGetValue(e, out m) ? m : e);
						f.SetValue(o, l);
					}
				}
		}

		// ---- physics stand-in ----
		internal static List<Collider> ActiveColliders ()
		{
			var l = new List<Collider>();
			foreach (GameObject g in objects)
				if (g.activeInHierarchy)
					foreach (Component c in g.components) { Collider k = c as Collider; if (k != null && k.enabled && !k.destroyed) l.Add(k); }
			return l;
		}
		static Dictionary<Type, bool> listensCache = new Dictionary<Type, bool>();
		static bool Listens (GameObject g)
		{
			foreach (Component c in g.components) {
				if (!(c is MonoBehaviour)) continue;
				Type t = c.GetType();
				bool l;
				if (!listensCache.TryGetValue(t, out l))
					listensCache[t] = l = FindMethod(t, "OnTriggerEnter", 1) != null || FindMethod(t, "OnTriggerStay", 1) != null;
				if (l) return true;
			}
			return false;
		}
		// x/y overlap of two boxes, two circles, or a box and a circle (r < 0 for a box)
		static bool Overlap (Vector3 ca, Vector3 ea, float ra, Vector3 cb, Vector3 eb, float rb)
		{
			if (ra >= 0 && rb >= 0) { float dx = ca.x - cb.x, dy = ca.y - cb.y; return dx * dx + dy * dy <= (ra + rb) * (ra + rb); }
			if (ra >= 0 || rb >= 0) {
				if (ra < 0) return Overlap(cb, eb, rb, ca, ea, ra);
				float dx = ca.x - Mathf.Clamp(ca.x, cb.x - eb.x, cb.x + eb.x), dy = ca.y - Mathf.Clamp(ca.y, cb.y - eb.y, cb.y + eb.y);
				return dx * dx + dy * dy <= ra * ra;
			}
			return Math.Abs(ca.x - cb.x) <= ea.x + eb.x && Math.Abs(ca.y - cb.y) <= ea.y + eb.y;
		}
		internal static void Triggers ()
		{
			// Overlaps are tested on x and y only, with z ignored, and nothing here checks for a
			// Rigidbody or isTrigger as Unity's 3D physics does. A pair counts once either side
			// has a script with OnTriggerEnter or OnTriggerStay.
			var all = ActiveColliders();
			int n = all.Count;
			var center = new Vector3[n]; var ext = new Vector3[n]; var rad = new float[n]; var listen = new bool[n];
			for (int i = 0; i < n; i++) {
				Bounds b = all[i].bounds;
				center[i] = b.center; ext[i] = b.extents;
				SphereCollider sc = all[i] as SphereCollider;
				rad[i] = sc != null ? sc.WorldRadius : -1;
				listen[i] = Listens(all[i].go);
			}
			var now = new Dictionary<(int, int), (Collider, Collider)>();
			for (int i = 0; i < n; i++) {
				if (!listen[i]) continue;
				for (int j = 0; j < n; j++) {
					if (j == i || (listen[j] && j < i) || ReferenceEquals(all[i].go, all[j].go)) continue;
					if (!Overlap(center[i], ext[i], rad[i], center[j], ext[j], rad[j])) continue;
					Collider a = all[i], b = all[j];
					if (a.id > b.id) { a = all[j]; b = all[i]; }
					now[(a.id, b.id)] = (a, b);
				}
			}
			foreach (var k in now.Keys) {
				var p = now[k];
				bool first = !contacts.ContainsKey(k);
				foreach (string msg in first ? new[] { "OnTriggerEnter", "OnTriggerStay" } : new[] { "OnTriggerStay" }) {
					if (!p.Item1.destroyed && !p.Item2.destroyed && p.Item1.go.activeInHierarchy) Send(p.Item1.go, msg, p.Item2, true, SendMessageOptions.DontRequireReceiver);
					if (!p.Item1.destroyed && !p.Item2.destroyed && p.Item2.go.activeInHierarchy) Send(p.Item2.go, msg, p.Item1, true, SendMessageOptions.DontRequireReceiver);
				}
			}
			// Pairs that stop overlapping are dropped without any message, where Unity would send
			// OnTriggerExit.
			contacts = now;
		}

		// ---- the scene stand-in: wiring of serialized reference fields ----
		internal static void WireAll ()
		{
			// Unity leaves an unassigned serialized reference null. Here every empty GameObject or
			// Component field of a script not yet awoken is filled, either with a matching
			// component from a root object or with a new child object named after the field, to at
			// most six levels of new children.
			var depth = new Dictionary<GameObject, int>(ReferenceEqualityComparer.Instance);
			for (int i = 0; i < scripts.Count; i++) {
				MonoBehaviour mb = scripts[i];
				if (mb.destroyed || mb.awoken) continue;
				int d;
				depth.TryGetValue(mb.go, out d);
				Wire(mb, d, depth);
			}
		}
		static bool Serialized (FieldInfo f)
		{
			if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false)) return false;
			if (f.IsDefined(typeof(HideInInspector), true)) return false;
			return f.IsPublic || f.IsDefined(typeof(SerializeField), true);
		}
		static void Wire (MonoBehaviour mb, int d, Dictionary<GameObject, int> depth)
		{
			for (Type t = mb.GetType(); t != null && !coreTypes.Contains(t); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					Type ft = f.FieldType;
					if (!Serialized(f) || !(ft == typeof(GameObject) || typeof(Component).IsAssignableFrom(ft))) continue;
					if (f.GetValue(mb) as Object != null) continue;
					if (ft != typeof(GameObject) && ft != typeof(Transform)) {
						Component found = Roots().Select(r => r.go.GetComponent(ft)).FirstOrDefault(c => c != null);
						if (found != null) { f.SetValue(mb, found); continue; }
						if (ft.IsAbstract || coreTypes.Contains(ft)) continue;
					}
					if (d >= 6) continue;
					var child = new GameObject(f.Name);
					child.tr.SetParent(mb.go.tr, false);
					depth[child] = d + 1;
					if (ft == typeof(GameObject)) f.SetValue(mb, child);
					else if (ft == typeof(Transform)) f.SetValue(mb, child.tr);
					else f.SetValue(mb, AddComponent(child, ft));
				}
		}
		internal static void WakeAll ()
		{
			foreach (MonoBehaviour mb in scripts.ToList())
				if (!mb.destroyed && !mb.awoken && mb.go.activeInHierarchy) Wake(mb);
		}

		// ---- one frame ----
		internal static void Frame ()
		{
			Time.deltaTime = Time.Step * Time.timeScale;
			var run = scripts.Where(mb => !mb.destroyed && mb.awoken && mb.enabled && mb.go.activeInHierarchy).ToList();
			foreach (MonoBehaviour mb in run)
				if (!mb.started && !mb.destroyed) { mb.started = true; Call(mb, "Start"); }
			foreach (MonoBehaviour mb in run) if (mb.isActiveAndEnabled && !mb.destroyed) Call(mb, "Update");
			foreach (Coroutine c in coroutines.ToList()) if (!c.done) Step(c);
			coroutines.RemoveAll(c => c.done);
			// Triggers run once per frame after Update and coroutines. Unity's physics steps on
			// the fixed timestep before Update.
			Triggers();
			DestroyPending();
			Time.timeD += Time.deltaTime;
			Time.frameCount++;
			Input.EndFrame();
		}

		internal static void Clear ()
		{
			loading = false;
			foreach (Transform r in Roots()) DestroyNow(r.go);
			objects.Clear(); scripts.Clear(); coroutines.Clear(); pending.Clear(); contacts.Clear();
		}
	}
}
