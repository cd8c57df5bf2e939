// Stand-in for iTween: each tween is an iTween component on the target's GameObject, stepped on the engine's frames.
using System;
using System.Collections;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Each call adds an iTween component that holds its arguments and reads its start and end values
/// from the object once: at launch for a from tween, otherwise when its delay ends. Each Update
/// eases elapsed/time (by default 1 second with easeOutExpo) and applies the result. At the end the
/// tween loops, or removes itself and sends oncomplete. Unlike iTween, this stub knows only five
/// ease types (unknown names fall back to easeOutExpo) and never sends onstart.
/// </summary>
public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		easeInQuad,
		easeOutQuad,
		easeOutExpo,
		linear,
		spring
	}

	public enum LoopType
	{
		none,
		loop
	}

	enum Kind { Value, MoveTo, MoveFrom, MoveBy, ScaleTo, ScaleFrom, RotateBy, FadeTo, FadeFrom }

	Kind kind;
	Hashtable args;
	float duration = 1f;
	float delay;
	float elapsed;
	bool started;
	bool unscaled;
	bool isLocal;
	EaseType ease = EaseType.easeOutExpo;
	LoopType loop = LoopType.none;

	object fromValue;
	object toValue;
	object current;
	Vector3 fromVector;
	Vector3 toVector;
	Vector3 applied;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable(args.Length / 2);
		if (args.Length % 2 != 0)
		{
			Debug.LogError("Tween Error: Hash requires an even number of arguments!");
			return null;
		}
		for (int i = 0; i < args.Length - 1; i += 2)
			table[args[i]] = args[i + 1];
		return table;
	}

	public static void ValueTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Value); }
	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, Kind.MoveTo); }
	public static void MoveFrom(GameObject target, Hashtable args) { Launch(target, args, Kind.MoveFrom); }
	public static void MoveBy(GameObject target, Hashtable args) { Launch(target, args, Kind.MoveBy); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, Kind.ScaleTo); }
	public static void ScaleFrom(GameObject target, Hashtable args) { Launch(target, args, Kind.ScaleFrom); }
	public static void RotateBy(GameObject target, Hashtable args) { Launch(target, args, Kind.RotateBy); }
	public static void FadeTo(GameObject target, Hashtable args) { Launch(target, args, Kind.FadeTo); }
	public static void FadeFrom(GameObject target, Hashtable args) { Launch(target, args, Kind.FadeFrom); }

	// Stops and removes every tween running on the object.
	public static void Stop(GameObject target)
	{
		foreach (iTween tween in target.GetComponents<iTween>())
		{
			tween.enabled = false;
			Destroy(tween);
		}
	}

	static void Launch(GameObject target, Hashtable args, Kind kind)
	{
		if (target == null || args == null)
			return;
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = args;
		if (args.Contains("time"))
			tween.duration = ToFloat(args["time"]);
		if (args.Contains("delay"))
			tween.delay = ToFloat(args["delay"]);
		if (args.Contains("easetype"))
			tween.ease = ParseEnum<EaseType>(args["easetype"], EaseType.easeOutExpo);
		if (args.Contains("looptype"))
			tween.loop = ParseEnum<LoopType>(args["looptype"], LoopType.none);
		tween.unscaled = args.Contains("ignoretimescale") && (bool)args["ignoretimescale"];
		tween.isLocal = args.Contains("islocal") && (bool)args["islocal"];
		// A "from" tween puts the object at its start value at once.
		if (kind == Kind.MoveFrom || kind == Kind.ScaleFrom || kind == Kind.FadeFrom)
		{
			tween.Prepare();
			tween.Apply(0f);
		}
	}

	void Update()
	{
		float dt = unscaled ? Time.unscaledDeltaTime : Time.deltaTime;
		if (delay > 0f)
		{
			delay -= dt;
			if (delay > 0f)
				return;
			dt = -delay;
			delay = 0f;
		}
		if (!started)
			Prepare();
		elapsed += dt;
		float t = duration <= 0f ? 1f : Math.Min(1f, Math.Max(0f, elapsed / duration));
		Apply(Ease(ease, t));
		SendUpdate();
		if (t < 1f)
			return;
		if (loop == LoopType.loop)
		{
			elapsed = 0f;
			applied = Vector3.zero;
			Apply(0f);
			return;
		}
		enabled = false;
		Destroy(this);
		SendCallback("oncomplete", "oncompletetarget", "oncompleteparams");
	}

	// Works out the start and end values from the object as it is now.
	void Prepare()
	{
		if (started)
			return;
		started = true;
		Transform t = transform;
		switch (kind)
		{
			case Kind.Value:
				fromValue = Normalize(args["from"]);
				toValue = Normalize(args["to"]);
				break;
			case Kind.MoveTo:
			case Kind.MoveFrom:
				Vector3 current = isLocal ? t.localPosition : t.position;
				Vector3 other = Axes(args.Contains("position") ? ToVector(args["position"]) : current, current);
				fromVector = kind == Kind.MoveTo ? current : other;
				toVector = kind == Kind.MoveTo ? other : current;
				break;
			case Kind.ScaleTo:
			case Kind.ScaleFrom:
				Vector3 scale = t.localScale;
				Vector3 target = Axes(args.Contains("scale") ? ToVector(args["scale"]) : scale, scale);
				fromVector = kind == Kind.ScaleTo ? scale : target;
				toVector = kind == Kind.ScaleTo ? target : scale;
				break;
			case Kind.MoveBy:
				toVector = Axes(args.Contains("amount") ? ToVector(args["amount"]) : Vector3.zero, Vector3.zero);
				break;
			case Kind.RotateBy:
				toVector = Axes(args.Contains("amount") ? ToVector(args["amount"]) : Vector3.zero, Vector3.zero) * 360f;
				break;
			case Kind.FadeTo:
			case Kind.FadeFrom:
				float alpha = args.Contains("alpha") ? ToFloat(args["alpha"]) : 0f;
				float now = CurrentAlpha();
				fromVector = new Vector3(kind == Kind.FadeTo ? now : alpha, 0f, 0f);
				toVector = new Vector3(kind == Kind.FadeTo ? alpha : now, 0f, 0f);
				break;
		}
	}

	// The "x", "y" and "z" arguments replace those parts of the value.
	Vector3 Axes(Vector3 value, Vector3 basis)
	{
		Vector3 v = value;
		if (!args.Contains("position") && !args.Contains("scale") && !args.Contains("amount"))
			v = basis;
		if (args.Contains("x")) v.x = ToFloat(args["x"]);
		if (args.Contains("y")) v.y = ToFloat(args["y"]);
		if (args.Contains("z")) v.z = ToFloat(args["z"]);
		return v;
	}

	void Apply(float e)
	{
		Transform t = transform;
		switch (kind)
		{
			case Kind.MoveTo:
			case Kind.MoveFrom:
				Vector3 p = Lerp(fromVector, toVector, e);
				if (isLocal)
					t.localPosition = p;
				else
					t.position = p;
				break;
			case Kind.ScaleTo:
			case Kind.ScaleFrom:
				t.localScale = Lerp(fromVector, toVector, e);
				break;
			case Kind.MoveBy:
				Vector3 move = toVector * e;
				t.Translate(move - applied, Space.Self);
				applied = move;
				break;
			case Kind.RotateBy:
				Vector3 turn = toVector * e;
				t.Rotate(turn - applied, Space.Self);
				applied = turn;
				break;
			case Kind.FadeTo:
			case Kind.FadeFrom:
				SetAlpha(fromVector.x + (toVector.x - fromVector.x) * e);
				break;
		}
		if (kind == Kind.Value)
			current = Interpolate(e);
	}

	object Interpolate(float e)
	{
		if (fromValue is Vector3 && toValue is Vector3)
			return Lerp((Vector3)fromValue, (Vector3)toValue, e);
		if (fromValue is Vector2 && toValue is Vector2)
		{
			Vector2 a = (Vector2)fromValue, b = (Vector2)toValue;
			return new Vector2(a.x + (b.x - a.x) * e, a.y + (b.y - a.y) * e);
		}
		if (fromValue is Color && toValue is Color)
		{
			Color a = (Color)fromValue, b = (Color)toValue;
			return new Color(a.r + (b.r - a.r) * e, a.g + (b.g - a.g) * e, a.b + (b.b - a.b) * e, a.a + (b.a - a.a) * e);
		}
		float f = ToFloat(fromValue), to = ToFloat(toValue);
		return f + (to - f) * e;
	}

	void SendUpdate()
	{
		// Only ValueTo tweens send onupdate in this stub, unlike iTween, which sends it every
		// frame for every tween type.
		if (kind != Kind.Value || !args.Contains("onupdate"))
			return;
		GameObject target = args.Contains("onupdatetarget") ? args["onupdatetarget"] as GameObject : gameObject;
		if (target != null)
			target.SendMessage((string)args["onupdate"], current, SendMessageOptions.DontRequireReceiver);
	}

	void SendCallback(string nameKey, string targetKey, string paramsKey)
	{
		if (!args.Contains(nameKey))
			return;
		GameObject target = args.Contains(targetKey) ? args[targetKey] as GameObject : gameObject;
		if (target == null)
			return;
		object parameter = args.Contains(paramsKey) ? args[paramsKey] : null;
		target.SendMessage((string)args[nameKey], parameter, SendMessageOptions.DontRequireReceiver);
	}

	// Fades the renderers of the object, and of its children unless "includechildren" is false:
	// a sprite's color, any other renderer's material color.
	Renderer[] FadeTargets()
	{
		bool children = !args.Contains("includechildren") || (bool)args["includechildren"];
		if (children)
			return GetComponentsInChildren<Renderer>(true);
		Renderer own = GetComponent<Renderer>();
		return own == null ? new Renderer[0] : new Renderer[] { own };
	}

	static Color GetColor(Renderer renderer)
	{
		SpriteRenderer sprite = renderer as SpriteRenderer;
		return sprite != null ? sprite.color : renderer.material.color;
	}

	float CurrentAlpha()
	{
		Renderer[] targets = FadeTargets();
		return targets.Length > 0 ? GetColor(targets[0]).a : 1f;
	}

	void SetAlpha(float alpha)
	{
		foreach (Renderer renderer in FadeTargets())
		{
			Color c = GetColor(renderer);
			c.a = alpha;
			SpriteRenderer sprite = renderer as SpriteRenderer;
			if (sprite != null)
				sprite.color = c;
			else
				renderer.material.color = c;
		}
	}

	static float Ease(EaseType type, float t)
	{
		switch (type)
		{
			case EaseType.linear:
				return t;
			case EaseType.easeInQuad:
				return t * t;
			case EaseType.easeOutQuad:
				return t * (2f - t);
			// This is a curve of its own rather than iTween's spring formula, though both end at
			// 1.
			case EaseType.spring:
				// Overshoots past the end and settles back on it.
				return 1f - (1f - t) * (1f - t) * (float)Math.Cos(2.5 * Math.PI * t);
			default:
				return t >= 1f ? 1f : 1f - (float)Math.Pow(2.0, -10.0 * t);
		}
	}

	static Vector3 Lerp(Vector3 a, Vector3 b, float e)
	{
		return a + (b - a) * e;
	}

	static T ParseEnum<T>(object value, T fallback) where T : struct
	{
		if (value is T)
			return (T)value;
		T parsed;
		if (value != null && Enum.TryParse<T>(value.ToString(), true, out parsed))
			return parsed;
		return fallback;
	}

	// Numbers of any type tween as floats.
	static object Normalize(object value)
	{
		if (value is Vector3 || value is Vector2 || value is Color)
			return value;
		return ToFloat(value);
	}

	static float ToFloat(object value)
	{
		return Convert.ToSingle(value, CultureInfo.InvariantCulture);
	}

	static Vector3 ToVector(object value)
	{
		if (value is Transform)
			return ((Transform)value).position;
		if (value is Vector2)
			return (Vector2)value;
		return (Vector3)value;
	}
}
