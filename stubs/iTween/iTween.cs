// Stand-in for iTween (written from the game's calls): each tween is an iTween component added to the
// tweened object, run in Update on scaled time, with its onupdate/oncomplete sent as messages.
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Each static call copies its arguments, with keys lowercased, into a new iTween component on the
/// target. That component's Update waits out the delay, takes the start values once, then eases and
/// applies progress on every frame and sends onupdate and then oncomplete as messages. Unlike
/// iTween, it always runs on scaled time and reads no speed, path or ignoretimescale argument.
/// </summary>
public class iTween : MonoBehaviour
{
	enum Kind { MoveTo, RotateTo, FadeTo, ColorTo, ValueTo }
	enum ValueKind { Float, Color, Vector3 }

	Kind kind;
	Hashtable args;
	float delay, time, elapsed;
	string easeType, loopType;
	bool isLocal, begun, stopped;

	Vector3 fromV, toV;
	Color fromC, toC;
	float fromF, toF;
	ValueKind valueKind;
	Renderer[] renderers;
	Color[] fromColors, toColors;
	string colorName;

	// What this tween does ("MoveTo", "ValueTo"...) and its "name" argument, for whoever looks.
	public string method { get { return kind.ToString(); } }
	public string tweenName { get { return args == null ? null : args["name"] as string; } }
	public bool isRunning { get { return begun && !stopped; } }

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, Kind.MoveTo, args); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, Kind.RotateTo, args); }
	public static void FadeTo(GameObject target, Hashtable args) { Launch(target, Kind.FadeTo, args); }
	public static void ColorTo(GameObject target, Hashtable args) { Launch(target, Kind.ColorTo, args); }
	public static void ValueTo(GameObject target, Hashtable args) { Launch(target, Kind.ValueTo, args); }

	// Stops every tween on the object where it stands.
	public static void Stop(GameObject target)
	{
		if (target == null) return;
		foreach (iTween t in target.GetComponents<iTween>()) t.Halt();
	}

	// Pairs of key and value into a Hashtable.
	public static Hashtable Hash(params object[] args)
	{
		// An odd count throws here, where iTween logs an error and returns null.
		if (args.Length % 2 != 0) throw new ArgumentException("iTween.Hash needs key/value pairs, got an odd count");
		Hashtable h = new Hashtable();
		for (int i = 0; i < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	static void Launch(GameObject target, Kind kind, Hashtable given)
	{
		if (target == null) throw new ArgumentNullException("target", "iTween." + kind + " needs a target");
		Hashtable a = new Hashtable();
		foreach (DictionaryEntry e in given) a[e.Key.ToString().ToLowerInvariant()] = e.Value;
		string ease = a.ContainsKey("easetype") ? a["easetype"].ToString().ToLowerInvariant() : "easeoutexpo";
		// The curve is called once here so that an unknown easetype throws at the call and not
		// later in Update; iTween itself accepts many more names, such as easeInOutSine or spring.
		Ease(ease, 0f);
		iTween t = target.AddComponent<iTween>();
		t.kind = kind;
		t.args = a;
		t.easeType = ease;
		t.delay = a.ContainsKey("delay") ? Convert.ToSingle(a["delay"]) : 0f;
		t.time = a.ContainsKey("time") ? Convert.ToSingle(a["time"]) : 1f;
		t.loopType = a.ContainsKey("looptype") ? a["looptype"].ToString().ToLowerInvariant() : "none";
		t.isLocal = a.ContainsKey("islocal") && Convert.ToBoolean(a["islocal"]);
	}

	void Halt()
	{
		if (stopped) return;
		stopped = true;
		enabled = false;
		Destroy(this);
	}

	void Update()
	{
		if (stopped || args == null) return;
		elapsed += Time.deltaTime;
		if (elapsed < delay) return;
		if (!begun) { Begin(); begun = true; }
		float run = elapsed - delay;
		bool looping = loopType == "pingpong" || loopType == "loop";
		float p;
		if (!looping) p = time <= 0f ? 1f : Mathf.Min(1f, run / time);
		else if (time <= 0f) p = 1f;
		else
		{
			int cycle = (int)Math.Floor(run / time);
			p = run / time - cycle;
			if (loopType == "pingpong" && cycle % 2 == 1) p = 1f - p;
		}
		bool done = !looping && p >= 1f;
		object value = Apply(done ? 1f : Ease(easeType, p));
		Send("onupdate", kind == Kind.ValueTo ? value : args["onupdateparams"]);
		if (done)
		{
			Halt();
			Send("oncomplete", args["oncompleteparams"]);
		}
	}

	// Takes the start values once the delay is over; a new move, turn or fade replaces one running.
	void Begin()
	{
		if (kind != Kind.ValueTo)
			foreach (iTween other in GetComponents<iTween>())
				if (other != this && other.kind == kind && other.isRunning) other.Halt();
		switch (kind)
		{
			case Kind.MoveTo:
				fromV = isLocal ? transform.localPosition : transform.position;
				toV = Target(fromV, "position");
				break;
			case Kind.RotateTo:
				fromV = isLocal ? transform.localEulerAngles : transform.eulerAngles;
				toV = Target(fromV, "rotation");
				break;
			case Kind.FadeTo:
			case Kind.ColorTo:
				colorName = args.ContainsKey("namedcolorvalue") ? args["namedcolorvalue"].ToString() : "_Color";
				bool children = !args.ContainsKey("includechildren") || Convert.ToBoolean(args["includechildren"]);
				renderers = children ? GetComponentsInChildren<Renderer>() : (renderer != null ? new[] { renderer } : new Renderer[0]);
				fromColors = new Color[renderers.Length];
				toColors = new Color[renderers.Length];
				for (int i = 0; i < renderers.Length; i++)
				{
					fromColors[i] = renderers[i].material.GetColor(colorName);
					Color to = fromColors[i];
					if (kind == Kind.FadeTo) to.a = args.ContainsKey("alpha") ? Convert.ToSingle(args["alpha"]) : 0f;
					else if (args.ContainsKey("color")) to = (Color)args["color"];
					toColors[i] = to;
				}
				break;
			case Kind.ValueTo:
				object from = args["from"], to2 = args["to"];
				if (from is Color) { valueKind = ValueKind.Color; fromC = (Color)from; toC = (Color)to2; }
				else if (from is Vector3) { valueKind = ValueKind.Vector3; fromV = (Vector3)from; toV = (Vector3)to2; }
				else { valueKind = ValueKind.Float; fromF = Convert.ToSingle(from); toF = Convert.ToSingle(to2); }
				break;
		}
	}

	// The whole vector if given, then single axes ("x", "y", "z") over the current values.
	Vector3 Target(Vector3 current, string whole)
	{
		Vector3 v = args.ContainsKey(whole) ? (Vector3)args[whole] : current;
		if (args.ContainsKey("x")) v.x = Convert.ToSingle(args["x"]);
		if (args.ContainsKey("y")) v.y = Convert.ToSingle(args["y"]);
		if (args.ContainsKey("z")) v.z = Convert.ToSingle(args["z"]);
		return v;
	}

	object Apply(float e)
	{
		switch (kind)
		{
			case Kind.MoveTo:
				Vector3 pos = Lerp(fromV, toV, e);
				if (isLocal) transform.localPosition = pos; else transform.position = pos;
				return pos;
			case Kind.RotateTo:
				Vector3 ang = new Vector3(LerpAngle(fromV.x, toV.x, e), LerpAngle(fromV.y, toV.y, e), LerpAngle(fromV.z, toV.z, e));
				if (e >= 1f) ang = toV;
				if (isLocal) transform.localEulerAngles = ang; else transform.eulerAngles = ang;
				return ang;
			case Kind.FadeTo:
			case Kind.ColorTo:
				for (int i = 0; i < renderers.Length; i++)
					if (renderers[i] != null) renderers[i].material.SetColor(colorName, Lerp(fromColors[i], toColors[i], e));
				return null;
			default:
				if (valueKind == ValueKind.Color) return Lerp(fromC, toC, e);
				if (valueKind == ValueKind.Vector3) return Lerp(fromV, toV, e);
				return fromF + (toF - fromF) * e;
		}
	}

	void Send(string key, object arg)
	{
		string methodName = args[key] as string;
		if (string.IsNullOrEmpty(methodName)) return;
		GameObject target = args[key + "target"] as GameObject;
		if (ReferenceEquals(target, null)) target = gameObject;
		if (target == null) return;
		if (arg != null) target.SendMessage(methodName, arg, SendMessageOptions.DontRequireReceiver);
		else target.SendMessage(methodName, SendMessageOptions.DontRequireReceiver);
	}

	// The named curves the game uses; easeOutExpo when none is named.
	static float Ease(string type, float t)
	{
		switch (type)
		{
			case "linear": return t;
			case "easeinquad": return t * t;
			case "easeoutquad": return t * (2f - t);
			case "easeincubic": return t * t * t;
			case "easeoutcubic": t -= 1f; return t * t * t + 1f;
			case "easeoutexpo": return t >= 1f ? 1f : 1f - (float)Math.Pow(2.0, -10.0 * t);
			default: throw new ArgumentException("iTween stand-in: easetype " + type + " is not written");
		}
	}

	static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t); }
	static Color Lerp(Color a, Color b, float t) { return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t); }
	// Turns the shorter way round.
	static float LerpAngle(float a, float b, float t)
	{
		float d = (b - a) % 360f;
		if (d > 180f) d -= 360f;
		if (d < -180f) d += 360f;
		return a + d * t;
	}
}
