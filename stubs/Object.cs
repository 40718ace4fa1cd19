// Stand-in for the Unity engine (UnityEngine): Object, GameObject, Component, Behaviour, MonoBehaviour, Transform.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

	/// Base of everything the engine owns; a destroyed Object compares equal to null, as in Unity.
	public class Object
	{
		static int nextId = 1;
		internal int id = nextId++;
		internal bool destroyed;
		string objName = "";

		public virtual string name { get { return objName; } set { objName = value; } }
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

		public static void Destroy (Object obj) { Scene.Destroy(obj); }
		public static T Instantiate<T> (T original) where T : Object { return (T)Scene.Instantiate(original, null, null); }
		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Scene.Instantiate(original, position, rotation); }

		public static Object FindObjectOfType (Type type) { return Scene.FindAll(type).FirstOrDefault(); }
		public static T[] FindObjectsOfType<T> () where T : Object { return Scene.FindAll(typeof(T)).Cast<T>().ToArray(); }

		internal Object CloneRaw () { return (Object)MemberwiseClone(); }
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal Transform tr;
		internal bool selfActive = true;
		public string tag = "Untagged";

		public GameObject (string name)
		{
			this.name = name;
			tr = new Transform();
			tr.go = this;
			components.Add(tr);
			Scene.objects.Add(this);
		}

		public Transform transform { get { return tr; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return selfActive; } }
		public bool activeInHierarchy { get { return !destroyed && selfActive && (tr.parentT == null || tr.parentT.go.activeInHierarchy); } }
		public void SetActive (bool value)
		{
			if (selfActive == value) return;
			Scene.ChangeActivation(this, () => selfActive = value);
		}
		public bool CompareTag (string t) { return tag == t; }

		public Component AddComponent (Type type) { return Scene.AddComponent(this, type); }
		public T AddComponent<T> () where T : Component { return (T)Scene.AddComponent(this, typeof(T)); }

		public Component GetComponent (Type type) { return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c)); }
		public T GetComponent<T> () { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent (string type) { return components.FirstOrDefault(c => !c.destroyed && (c.GetType().Name == type || c.GetType().FullName == type)); }
		public Component[] GetComponents (Type type) { return components.Where(c => !c.destroyed && type.IsInstanceOfType(c)).ToArray(); }
		public T[] GetComponents<T> () { return GetComponents(typeof(T)).Cast<T>().ToArray(); }
		public Component[] GetComponentsInChildren (Type type)
		{
			return Scene.Tree(tr).Where(t => t.go.activeInHierarchy).SelectMany(t => t.go.GetComponents(type)).ToArray();
		}

		public void SendMessage (string method) { Scene.Send(this, method, null, false, SendMessageOptions.RequireReceiver); }
		public void SendMessage (string method, SendMessageOptions options) { Scene.Send(this, method, null, false, options); }
		public void SendMessage (string method, object value, SendMessageOptions options) { Scene.Send(this, method, value, true, options); }

		public Collider collider { get { return GetComponent<Collider>(); } }

		public static GameObject Find (string name) { return Scene.FindByName(name); }
	}

	public class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go == null ? null : go.tr; } }
		public override string name { get { return go == null ? base.name : go.name; } set { if (go == null) base.name = value; else go.name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }

		public Component GetComponent (Type type) { return go.GetComponent(type); }
		public T GetComponent<T> () { return go.GetComponent<T>(); }
		public Component GetComponentInChildren (Type type) { return go.GetComponentsInChildren(type).FirstOrDefault(); }
		public Component[] GetComponentsInChildren (Type type) { return go.GetComponentsInChildren(type); }
		public void SendMessage (string method) { go.SendMessage(method); }

		public Collider collider { get { return go.collider; } }
		public Renderer renderer { get { return go.GetComponent<Renderer>(); } }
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

	/// Scripts: the host calls Awake, OnEnable, Start, Update, OnDisable, OnDestroy by name.
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public Coroutine StartCoroutine (IEnumerator routine) { return Scene.StartCoroutine(this, routine); }
		public void StopAllCoroutines () { Scene.StopCoroutines(this); }
	}

	public class Transform : Component
	{
		internal Transform parentT;
		internal List<Transform> children = new List<Transform>();
		Vector3 lp;
		Quaternion lr = Quaternion.identity;
		Vector3 ls = Vector3.one;

		public Vector3 localPosition { get { return lp; } set { lp = value; } }
		public Vector3 position {
			// The world position is only the parent's position plus the local one, with no parent
			// rotation or scale applied. Unity transforms localPosition by both, so SetParent with
			// worldPositionStays also gives other local positions here under a rotated or scaled
			// parent.
			get { return parentT == null ? lp : parentT.position + lp; }
			set { lp = parentT == null ? value : value - parentT.position; }
		}
		public Quaternion localRotation { get { return lr; } set { lr = value; } }
		public Quaternion rotation {
			get { return parentT == null ? lr : parentT.rotation * lr; }
			set { lr = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		/// <summary>
		/// The scale is only stored; nothing here applies it to position or rotation.
		/// </summary>
		public Vector3 localScale { get { return ls; } set { ls = value; } }

		public Transform parent { get { return parentT; } set { SetParent(value, true); } }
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
		public Vector3 TransformDirection (Vector3 d) { return rotation * d; }
	}

	[AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute {}
	[AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute {}
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public Type needed;
		public RequireComponent (Type t) { needed = t; }
	}

	/// A running coroutine, and what one may yield.
	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal bool done, hasWait;
		internal object wait;
		internal double resumeAt;
		internal int lastFrame;
		internal Coroutine parent;
	}
	public sealed class WaitForSeconds { internal float seconds; public WaitForSeconds (float seconds) { this.seconds = seconds; } }
	public sealed class WaitForEndOfFrame {}
}
