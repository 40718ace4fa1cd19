// Stand-in for the Unity engine (UnityEngine): Object, GameObject, Component, Behaviour, MonoBehaviour, Transform.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSave = 52, HideAndDontSave = 61 }
	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }
	public enum Space { World = 0, Self = 1 }

	/// Base of everything the engine owns; a destroyed Object compares equal to null, as in Unity.
	public class Object
	{
		static int nextId = 1;
		internal int id = nextId++;
		internal bool destroyed;
		string objName = "";
		public HideFlags hideFlags;

		public virtual string name { get { return objName; } set { objName = value; } }
		public int GetInstanceID () { return id; }
		public override string ToString () { return name + " (" + GetType().FullName + ")"; }
		public override int GetHashCode () { return id; }
		public override bool Equals (object o) { return o is Object ? this == (Object)o : (o == null && destroyed); }

		static bool IsNull (Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator == (Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public static implicit operator bool (Object o) { return !IsNull(o); }

		public static void Destroy (Object obj) { Scene.Destroy(obj, 0); }
		public static void Destroy (Object obj, float t) { Scene.Destroy(obj, t); }
		public static void DestroyObject (Object obj) { Scene.Destroy(obj, 0); }
		public static void DestroyObject (Object obj, float t) { Scene.Destroy(obj, t); }
		public static void DestroyImmediate (Object obj) { Scene.DestroyNow(obj); }
		public static void DestroyImmediate (Object obj, bool allowAssets) { Scene.DestroyNow(obj); }
		public static void DontDestroyOnLoad (Object obj) {}

		public static Object Instantiate (Object original) { return Scene.Instantiate(original, null, null, null); }
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) { return Scene.Instantiate(original, position, rotation, null); }
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation, Transform parent) { return Scene.Instantiate(original, position, rotation, parent); }
		public static Object Instantiate (Object original, Transform parent) { return Scene.Instantiate(original, null, null, parent); }
		public static T Instantiate<T> (T original) where T : Object { return (T)Scene.Instantiate(original, null, null, null); }
		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Scene.Instantiate(original, position, rotation, null); }
		public static T Instantiate<T> (T original, Transform parent) where T : Object { return (T)Scene.Instantiate(original, null, null, parent); }

		public static Object FindObjectOfType (Type type) { return Scene.FindAll(type).FirstOrDefault(); }
		public static T FindObjectOfType<T> () where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static Object[] FindObjectsOfType (Type type) { return Scene.FindAll(type).ToArray(); }
		public static T[] FindObjectsOfType<T> () where T : Object { return Scene.FindAll(typeof(T)).Cast<T>().ToArray(); }

		internal Object CloneRaw () { return (Object)MemberwiseClone(); }
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal Transform tr;
		internal bool selfActive = true;
		public string tag = "Untagged";
		public int layer;
		public bool isStatic;

		public GameObject () : this("New Game Object") {}
		public GameObject (string name) : this(name, new Type[0]) {}
		public GameObject (string name, params Type[] types)
		{
			this.name = name;
			tr = new Transform();
			tr.go = this;
			components.Add(tr);
			Scene.objects.Add(this);
			foreach (Type t in types) AddComponent(t);
		}

		public Transform transform { get { return tr; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return selfActive; } }
		public bool activeInHierarchy { get { return !destroyed && selfActive && (tr.parentT == null || tr.parentT.go.activeInHierarchy); } }
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
		public void SetActive (bool value)
		{
			if (selfActive == value) return;
			Scene.ChangeActivation(this, () => selfActive = value);
		}
		public void SetActiveRecursively (bool value)
		{
			Scene.ChangeActivation(this, () => { foreach (Transform t in Scene.Tree(tr)) t.go.selfActive = value; });
		}
		public bool CompareTag (string t) { return tag == t; }

		public Component AddComponent (Type type) { return Scene.AddComponent(this, type); }
		public T AddComponent<T> () where T : Component { return (T)Scene.AddComponent(this, typeof(T)); }
		public Component AddComponent (string className) { return AddComponent(Scene.TypeByName(className)); }

		public Component GetComponent (Type type) { return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c)); }
		public T GetComponent<T> () { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent (string type) { return components.FirstOrDefault(c => !c.destroyed && (c.GetType().Name == type || c.GetType().FullName == type)); }
		public Component[] GetComponents (Type type) { return components.Where(c => !c.destroyed && type.IsInstanceOfType(c)).ToArray(); }
		public T[] GetComponents<T> () { return GetComponents(typeof(T)).Cast<T>().ToArray(); }
		public Component GetComponentInChildren (Type type) { return GetComponentInChildren(type, false); }
		public Component GetComponentInChildren (Type type, bool includeInactive) { return GetComponentsInChildren(type, includeInactive).FirstOrDefault(); }
		public T GetComponentInChildren<T> () { return (T)(object)GetComponentInChildren(typeof(T), false); }
		public T GetComponentInChildren<T> (bool includeInactive) { return (T)(object)GetComponentInChildren(typeof(T), includeInactive); }
		public Component[] GetComponentsInChildren (Type type) { return GetComponentsInChildren(type, false); }
		public Component[] GetComponentsInChildren (Type type, bool includeInactive)
		{
			return Scene.Tree(tr).Where(t => includeInactive || t.go.activeInHierarchy).SelectMany(t => t.go.GetComponents(type)).ToArray();
		}
		public T[] GetComponentsInChildren<T> () { return GetComponentsInChildren(typeof(T), false).Cast<T>().ToArray(); }
		public T[] GetComponentsInChildren<T> (bool includeInactive) { return GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray(); }
		public Component GetComponentInParent (Type type)
		{
			for (Transform t = tr; t != null; t = t.parentT) { Component c = t.go.GetComponent(type); if (c != null && t.go.activeInHierarchy) return c; }
			return null;
		}
		public T GetComponentInParent<T> () { return (T)(object)GetComponentInParent(typeof(T)); }
		public Component[] GetComponentsInParent (Type type, bool includeInactive = false)
		{
			var l = new List<Component>();
			for (Transform t = tr; t != null; t = t.parentT) if (includeInactive || t.go.activeInHierarchy) l.AddRange(t.go.GetComponents(type));
			return l.ToArray();
		}
		public T[] GetComponentsInParent<T> (bool includeInactive = false) { return GetComponentsInParent(typeof(T), includeInactive).Cast<T>().ToArray(); }

		public void SendMessage (string method) { Scene.Send(this, method, null, false, SendMessageOptions.RequireReceiver); }
		public void SendMessage (string method, object value) { Scene.Send(this, method, value, true, SendMessageOptions.RequireReceiver); }
		public void SendMessage (string method, SendMessageOptions options) { Scene.Send(this, method, null, false, options); }
		public void SendMessage (string method, object value, SendMessageOptions options) { Scene.Send(this, method, value, true, options); }
		public void SendMessageUpwards (string method, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool found = false;
			for (Transform t = tr; t != null; t = t.parentT) found |= Scene.Send(t.go, method, value, value != null, SendMessageOptions.DontRequireReceiver);
			if (!found && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + method + " has no receiver!");
		}
		public void BroadcastMessage (string method, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool found = false;
			foreach (Transform t in Scene.Tree(tr).ToList()) if (t.go.activeInHierarchy) found |= Scene.Send(t.go, method, value, value != null, SendMessageOptions.DontRequireReceiver);
			if (!found && options == SendMessageOptions.RequireReceiver) Debug.LogError("BroadcastMessage " + method + " has no receiver!");
		}

		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

		public static GameObject Find (string name) { return Scene.FindByName(name); }
		public static GameObject FindWithTag (string tag) { return FindGameObjectWithTag(tag); }
		public static GameObject FindGameObjectWithTag (string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
		public static GameObject[] FindGameObjectsWithTag (string tag) { return Scene.objects.Where(g => g.activeInHierarchy && g.tag == tag).ToArray(); }
	}

	public class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go == null ? null : go.tr; } }
		public override string name { get { return go == null ? base.name : go.name; } set { if (go == null) base.name = value; else go.name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public bool CompareTag (string t) { return go.tag == t; }

		public Component GetComponent (Type type) { return go.GetComponent(type); }
		public T GetComponent<T> () { return go.GetComponent<T>(); }
		public Component GetComponent (string type) { return go.GetComponent(type); }
		public Component[] GetComponents (Type type) { return go.GetComponents(type); }
		public T[] GetComponents<T> () { return go.GetComponents<T>(); }
		public Component GetComponentInChildren (Type type) { return go.GetComponentInChildren(type); }
		public Component GetComponentInChildren (Type type, bool includeInactive) { return go.GetComponentInChildren(type, includeInactive); }
		public T GetComponentInChildren<T> () { return go.GetComponentInChildren<T>(); }
		public T GetComponentInChildren<T> (bool includeInactive) { return go.GetComponentInChildren<T>(includeInactive); }
		public Component[] GetComponentsInChildren (Type type) { return go.GetComponentsInChildren(type); }
		public Component[] GetComponentsInChildren (Type type, bool includeInactive) { return go.GetComponentsInChildren(type, includeInactive); }
		public T[] GetComponentsInChildren<T> () { return go.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T> (bool includeInactive) { return go.GetComponentsInChildren<T>(includeInactive); }
		public Component GetComponentInParent (Type type) { return go.GetComponentInParent(type); }
		public T GetComponentInParent<T> () { return go.GetComponentInParent<T>(); }
		public Component[] GetComponentsInParent (Type type, bool includeInactive = false) { return go.GetComponentsInParent(type, includeInactive); }
		public T[] GetComponentsInParent<T> (bool includeInactive = false) { return go.GetComponentsInParent<T>(includeInactive); }

		public void SendMessage (string method) { go.SendMessage(method); }
		public void SendMessage (string method, object value) { go.SendMessage(method, value); }
		public void SendMessage (string method, SendMessageOptions options) { go.SendMessage(method, options); }
		public void SendMessage (string method, object value, SendMessageOptions options) { go.SendMessage(method, value, options); }
		public void SendMessageUpwards (string method, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { go.SendMessageUpwards(method, value, options); }
		public void BroadcastMessage (string method, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { go.BroadcastMessage(method, value, options); }

		public Collider collider { get { return go.collider; } }
		public Renderer renderer { get { return go.renderer; } }
		public Camera camera { get { return go.camera; } }
		public AudioSource audio { get { return go.audio; } }
		public Animation animation { get { return go.animation; } }
		public ParticleEmitter particleEmitter { get { return go.particleEmitter; } }
		public Rigidbody rigidbody { get { return go.rigidbody; } }
	}

	public class Behaviour : Component
	{
		bool on = true;
		public bool enabled {
			get { return on; }
			set {
				if (on == value) return;
				on = value;
				MonoBehaviour mb = this as MonoBehaviour;
				if (mb != null && mb.awoken && go != null && go.activeInHierarchy && !Scene.loading)
					Scene.Call(mb, value ? "OnEnable" : "OnDisable");
			}
		}
		public bool isActiveAndEnabled { get { return on && go != null && go.activeInHierarchy; } }
	}

	/// Scripts: the host calls Awake, OnEnable, Start, Update, LateUpdate, OnDisable, OnDestroy by name.
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		public bool useGUILayout = true;

		public Coroutine StartCoroutine (IEnumerator routine) { return Scene.StartCoroutine(this, routine); }
		public Coroutine StartCoroutine (string method) { return StartCoroutine(method, null); }
		public Coroutine StartCoroutine (string method, object value)
		{
			var m = Scene.FindMethod(GetType(), method, value != null ? 1 : 0) ?? Scene.FindMethod(GetType(), method, 0);
			if (m == null) { Debug.LogError("Coroutine '" + method + "' couldn't be started!"); return null; }
			var r = m.Invoke(this, m.GetParameters().Length == 1 ? new[] { value } : new object[0]) as IEnumerator;
			Coroutine c = StartCoroutine(r);
			if (c != null) c.methodName = method;
			return c;
		}
		public Coroutine StartCoroutine_Auto (IEnumerator routine) { return StartCoroutine(routine); }
		public void StopCoroutine (IEnumerator routine) { Scene.StopCoroutines(this, c => c.routine == routine); }
		public void StopCoroutine (Coroutine routine) { Scene.StopCoroutines(this, c => c == routine); }
		public void StopCoroutine (string method) { Scene.StopCoroutines(this, c => c.methodName == method); }
		public void StopAllCoroutines () { Scene.StopCoroutines(this, c => true); }

		public void Invoke (string method, float time) { InvokeRepeating(method, time, -1); }
		public void InvokeRepeating (string method, float time, float repeatRate)
		{
			Coroutine c = Scene.StartCoroutine(this, Scene.InvokeRoutine(this, method, time, repeatRate), true);
			if (c != null) c.methodName = method;
		}
		public void CancelInvoke () { Scene.StopCoroutines(this, c => c.invoke); }
		public void CancelInvoke (string method) { Scene.StopCoroutines(this, c => c.invoke && c.methodName == method); }
		public bool IsInvoking () { return Scene.coroutines.Any(c => c.owner == this && c.invoke && !c.done); }
		public bool IsInvoking (string method) { return Scene.coroutines.Any(c => c.owner == this && c.invoke && !c.done && c.methodName == method); }

		public static void print (object message) { Debug.Log(message); }
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform parentT;
		internal List<Transform> children = new List<Transform>();
		Vector3 lp;
		Quaternion lr = Quaternion.identity;
		Vector3 ls = Vector3.one;

		public Vector3 localPosition { get { return lp; } set { lp = value; } }
		public Vector3 position {
			get { return parentT == null ? lp : parentT.position + lp; }
			set { lp = parentT == null ? value : value - parentT.position; }
		}
		public Quaternion localRotation { get { return lr; } set { lr = value; } }
		public Quaternion rotation {
			get { return parentT == null ? lr : parentT.rotation * lr; }
			set { lr = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
		}
		public Vector3 localEulerAngles { get { return lr.eulerAngles; } set { lr = Quaternion.Euler(value); } }
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 localScale { get { return ls; } set { ls = value; } }
		public Vector3 lossyScale { get { return parentT == null ? ls : Vector3.Scale(parentT.lossyScale, ls); } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } set { rotation = Quaternion.Euler(0, 0, Mathf.Atan2(-value.x, value.y) * Mathf.Rad2Deg); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public Transform parent { get { return parentT; } set { SetParent(value, true); } }
		public void SetParent (Transform p) { SetParent(p, true); }
		public void SetParent (Transform p, bool worldPositionStays)
		{
			if (ReferenceEquals(p, parentT)) return;
			for (Transform t = p; t != null; t = t.parentT) if (ReferenceEquals(t, this)) { Debug.LogError("SetParent: a transform cannot be its own ancestor"); return; }
			Vector3 wp = position; Quaternion wr = rotation;
			Scene.ChangeActivation(go, () => {
				if (parentT != null) Scene.RemoveRef(parentT.children, this);
				parentT = p;
				if (p != null) p.children.Add(this);
			});
			if (worldPositionStays) { position = wp; rotation = wr; }
		}
		public Transform root { get { Transform t = this; while (t.parentT != null) t = t.parentT; return t; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild (int i) { return children[i]; }
		public Transform Find (string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/')) {
				if (part.Length == 0) continue;
				t = part == ".." ? t.parentT : t.children.FirstOrDefault(c => c.go.name == part);
				if (t == null) return null;
			}
			return t;
		}
		public Transform FindChild (string path) { return Find(path); }
		public bool IsChildOf (Transform p) { for (Transform t = this; t != null; t = t.parentT) if (ReferenceEquals(t, p)) return true; return false; }
		public void DetachChildren () { foreach (Transform c in children.ToList()) c.parent = null; }
		public int GetSiblingIndex () { return parentT == null ? Scene.Roots().ToList().IndexOf(this) : parentT.children.IndexOf(this); }
		public void SetSiblingIndex (int i)
		{
			if (parentT == null) return;
			Scene.RemoveRef(parentT.children, this);
			parentT.children.Insert(Mathf.Clamp(i, 0, parentT.children.Count), this);
		}
		public void SetAsFirstSibling () { SetSiblingIndex(0); }
		public void SetAsLastSibling () { SetSiblingIndex(int.MaxValue); }

		public void Translate (Vector3 v) { Translate(v, Space.Self); }
		public void Translate (Vector3 v, Space space) { position += space == Space.Self ? rotation * v : v; }
		public void Translate (float x, float y, float z) { Translate(new Vector3(x, y, z), Space.Self); }
		public void Translate (float x, float y, float z, Space space) { Translate(new Vector3(x, y, z), space); }
		public void Rotate (Vector3 euler) { Rotate(euler, Space.Self); }
		public void Rotate (Vector3 euler, Space space)
		{
			Quaternion q = Quaternion.Euler(euler);
			if (space == Space.Self) lr = lr * q; else rotation = q * rotation;
		}
		public void Rotate (float x, float y, float z) { Rotate(new Vector3(x, y, z), Space.Self); }
		public void Rotate (Vector3 axis, float angle) { lr = lr * Quaternion.AngleAxis(angle, axis); }
		public Vector3 TransformDirection (Vector3 d) { return rotation * d; }
		public Vector3 TransformDirection (float x, float y, float z) { return TransformDirection(new Vector3(x, y, z)); }
		public Vector3 InverseTransformDirection (Vector3 d) { return Quaternion.Inverse(rotation) * d; }
		public Vector3 TransformPoint (Vector3 p) { return position + rotation * Vector3.Scale(ls, p); }
		public Vector3 InverseTransformPoint (Vector3 p)
		{
			Vector3 v = Quaternion.Inverse(rotation) * (p - position);
			return new Vector3(ls.x == 0 ? 0 : v.x / ls.x, ls.y == 0 ? 0 : v.y / ls.y, ls.z == 0 ? 0 : v.z / ls.z);
		}
		public void LookAt (Vector3 target)
		{
			Vector3 d = target - position;
			rotation = Quaternion.Euler(0, 0, Mathf.Atan2(d.y, d.x) * Mathf.Rad2Deg - 90);
		}
		public void LookAt (Transform target) { LookAt(target.position); }
		public IEnumerator GetEnumerator () { return children.ToList().GetEnumerator(); }
	}

	[AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute {}
	[AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute {}
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public Type m_Type0, m_Type1, m_Type2;
		public RequireComponent (Type t) { m_Type0 = t; }
		public RequireComponent (Type t, Type t1) { m_Type0 = t; m_Type1 = t1; }
		public RequireComponent (Type t, Type t1, Type t2) { m_Type0 = t; m_Type1 = t1; m_Type2 = t2; }
	}
	public class AddComponentMenu : Attribute { public AddComponentMenu (string menu) {} }
	public class ExecuteInEditMode : Attribute {}
	public class DisallowMultipleComponent : Attribute {}
	public class ContextMenu : Attribute { public ContextMenu (string name) {} }
	public class TooltipAttribute : Attribute { public TooltipAttribute (string t) {} }
	public class HeaderAttribute : Attribute { public HeaderAttribute (string t) {} }
	public class SpaceAttribute : Attribute { public SpaceAttribute () {} public SpaceAttribute (float h) {} }
	public class MultilineAttribute : Attribute { public MultilineAttribute () {} public MultilineAttribute (int lines) {} }
	public class TextAreaAttribute : Attribute { public TextAreaAttribute () {} public TextAreaAttribute (int min, int max) {} }
	public class RangeAttribute : Attribute { public float min, max; public RangeAttribute (float min, float max) { this.min = min; this.max = max; } }

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T> () where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
		public static ScriptableObject CreateInstance (Type t) { return (ScriptableObject)Activator.CreateInstance(t, true); }
	}

	/// What a coroutine may yield.
	public class YieldInstruction {}
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;
		internal bool done, invoke, hasWait;
		internal object wait;
		internal double resumeAt;
		internal int lastFrame;
		internal Coroutine parent;
	}
	public sealed class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds (float seconds) { this.seconds = seconds; } }
	public sealed class WaitForEndOfFrame : YieldInstruction {}
	public sealed class WaitForFixedUpdate : YieldInstruction {}
	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext () { return keepWaiting; }
		public virtual void Reset () {}
	}
	public sealed class WaitForSecondsRealtime : CustomYieldInstruction
	{
		double until;
		public WaitForSecondsRealtime (float time) { until = Time.unscaledTimeD + time - 1e-4; }
		public override bool keepWaiting { get { return Time.unscaledTimeD < until; } }
	}
	public sealed class WaitUntil : CustomYieldInstruction
	{
		Func<bool> f;
		public WaitUntil (Func<bool> predicate) { f = predicate; }
		public override bool keepWaiting { get { return !f(); } }
	}
	public sealed class WaitWhile : CustomYieldInstruction
	{
		Func<bool> f;
		public WaitWhile (Func<bool> predicate) { f = predicate; }
		public override bool keepWaiting { get { return f(); } }
	}
}
