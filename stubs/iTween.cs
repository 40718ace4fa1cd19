// Stands in for iTween, the tweening library: a component that moves or scales its object, then sends "oncomplete".
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	public enum EaseType { spring, easeInQuad, easeOutQuad, easeInOutQuad, easeOutBack, easeOutExpo }

	public string type;
	Hashtable args;
	Vector3 from, to;
	float time, elapsed;
	bool isLocal, ignoreTimeScale, stopped;
	EaseType ease;

	public static Hashtable Hash (params object[] _args) {
		Hashtable h = new Hashtable();
		for (int i = 0; i + 1 < _args.Length; i += 2)
			h[_args[i].ToString().ToLowerInvariant()] = _args[i + 1];
		return h;
	}

	public static void MoveTo (GameObject target, Hashtable _args) { Launch(target, _args, "move", false); }
	public static void ScaleTo (GameObject target, Hashtable _args) { Launch(target, _args, "scale", false); }
	public static void ScaleFrom (GameObject target, Hashtable _args) { Launch(target, _args, "scale", true); }
	public static void PunchScale (GameObject target, Vector3 amount, float time) { Launch(target, Hash("amount", amount, "time", time), "punchscale", false); }

	public static void Stop (GameObject target) {
		foreach (iTween t in target.GetComponents<iTween>()) {
			t.stopped = true;
			Destroy(t);
		}
	}

	static void Launch (GameObject target, Hashtable _args, string _type, bool _from) {
		Hashtable a = new Hashtable();
		foreach (DictionaryEntry e in _args)
			a[e.Key.ToString().ToLowerInvariant()] = e.Value;
		// A new tween of the same kind replaces the running one, as iTween does.
		foreach (iTween old in target.GetComponents<iTween>()) {
			if (old.type == _type && !old.stopped) {
				old.stopped = true;
				Destroy(old);
			}
		}
		iTween t = target.AddComponent<iTween>();
		t.type = _type;
		t.args = a;
		t.time = a.Contains("time") ? Convert.ToSingle(a["time"]) : 1f;
		t.isLocal = a.Contains("islocal") && (bool)a["islocal"];
		t.ignoreTimeScale = a.Contains("ignoretimescale") && (bool)a["ignoretimescale"];
		// An easetype given as a string falls back to easeOutExpo in this stub, whereas iTween
		// also accepts the ease name as a string.
		t.ease = a["easetype"] is EaseType ? (EaseType)a["easetype"] : EaseType.easeOutExpo;

		t.from = t.Current();
		if (_type == "punchscale") {
			t.to = (Vector3)a["amount"];
			return;
		}
		// Only x, y and z set the target here. iTween's position and scale arguments, and its
		// delay, are not read by this stub, so a tween starts at once from the current value.
		Vector3 v = t.from;
		if (a.Contains("x")) v.x = Convert.ToSingle(a["x"]);
		if (a.Contains("y")) v.y = Convert.ToSingle(a["y"]);
		if (a.Contains("z")) v.z = Convert.ToSingle(a["z"]);
		t.to = v;
		if (_from) {
			t.to = t.from;
			t.from = v;
			t.Apply(v);
		}
	}

	Vector3 Current () {
		if (type == "move")
			return isLocal ? transform.localPosition : transform.position;
		return transform.localScale;
	}

	void Apply (Vector3 v) {
		if (type != "move")
			transform.localScale = v;
		else if (isLocal)
			transform.localPosition = v;
		else
			transform.position = v;
	}

	public void Update () {
		if (stopped)
			return;
		float dt = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		elapsed += dt;
		float p = time <= 0 ? 1 : Math.Min(elapsed / time, 1f);
		if (type == "punchscale") {
			float k = Punch(p);
			Apply(p >= 1 ? from : new Vector3(from.x + to.x * k, from.y + to.y * k, from.z + to.z * k));
		}
		else {
			float k = p >= 1 ? 1 : Ease(ease, p);
			Apply(new Vector3(from.x + (to.x - from.x) * k, from.y + (to.y - from.y) * k, from.z + (to.z - from.z) * k));
		}
		if (p < 1)
			return;
		stopped = true;
		Destroy(this);
		string method = args["oncomplete"] as string;
		if (method == null)
			return;
		GameObject receiver = args["oncompletetarget"] as GameObject ?? gameObject;
		receiver.SendMessage(method, SendMessageOptions.DontRequireReceiver);
	}

	static float Punch (float t) {
		return MathF.Sin(4 * MathF.PI * t) * (1 - t);
	}

	static float Ease (EaseType e, float t) {
		switch (e) {
		case EaseType.spring: return 1 - MathF.Cos(3 * MathF.PI * t) * MathF.Pow(1 - t, 4);
		case EaseType.easeInQuad: return t * t;
		case EaseType.easeOutQuad: return t * (2 - t);
		case EaseType.easeInOutQuad: return t < 0.5f ? 2 * t * t : 1 - 2 * (1 - t) * (1 - t);
		case EaseType.easeOutBack: t -= 1; return t * t * (2.70158f * t + 1.70158f) + 1;
		default: return 1 - MathF.Pow(2, -10 * t);
		}
	}
}
