// Stand-in for HOTween's Tweener: one tween of named fields or properties of a target, found by reflection.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;

namespace Holoville.HOTween
{
	/// <summary>
	/// Nothing here is public, while HOTween's Tweener can be paused, rewound, killed or completed
	/// early; a tween here only runs to its end, or stops when its target is destroyed.
	/// </summary>
	public class Tweener
	{
		const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		class Prop
		{
			public FieldInfo field;
			public PropertyInfo property;
			public object start;
			public object end;
			public object amount;
		}

		readonly object target;
		readonly float duration;
		readonly TweenParms parms;
		readonly bool isFrom;
		internal float shakePeriod;
		float delay;
		float elapsed;
		bool begun;
		readonly List<Prop> props = new List<Prop>();

		internal Tweener(object target, float duration, TweenParms parms, bool isFrom)
		{
			this.target = target;
			this.duration = duration;
			this.parms = parms ?? new TweenParms();
			this.isFrom = isFrom;
			delay = this.parms.delay;
		}

		bool TargetGone
		{
			get
			{
				UnityEngine.Object unityObject = target as UnityEngine.Object;
				return target == null || (!ReferenceEquals(unityObject, null) && unityObject == null);
			}
		}

		// Reads the values the properties have now.
		internal void Begin()
		{
			if (begun)
				return;
			begun = true;
			foreach (KeyValuePair<string, object> pair in parms.props)
			{
				Prop prop = new Prop();
				prop.field = target.GetType().GetField(pair.Key, Members);
				if (prop.field == null)
					prop.property = target.GetType().GetProperty(pair.Key, Members);
				if (prop.field == null && prop.property == null)
				{
					Debug.LogWarning("HOTween: " + target.GetType().Name + " has no property named " + pair.Key);
					continue;
				}
				Type type = prop.field != null ? prop.field.FieldType : prop.property.PropertyType;
				object current = Get(prop);
				object given = ToType(pair.Value, type);
				if (shakePeriod > 0f)
				{
					prop.start = prop.end = current;
					prop.amount = given;
				}
				else
				{
					prop.start = isFrom ? given : current;
					prop.end = isFrom ? current : given;
				}
				props.Add(prop);
			}
		}

		// Sets the properties at the point t (0 to 1) of the tween.
		internal void Apply(float t)
		{
			foreach (Prop prop in props)
			{
				object value;
				if (prop.amount != null)
				{
					// The swing shrinks to nothing by the end.
					double swing = (1.0 - t) * Math.Cos(2.0 * Math.PI * t * duration / shakePeriod);
					value = Combine(prop.start, 1.0, prop.amount, t >= 1f ? 0.0 : swing);
				}
				else
				{
					double e = t >= 1f ? 1.0 : Ease.Evaluate(parms.ease, t);
					value = Combine(prop.start, 1.0 - e, prop.end, e);
				}
				Set(prop, value);
			}
		}

		// Advances the tween; true once it has ended.
		internal bool Step(float dt)
		{
			if (TargetGone)
				return true;
			if (delay > 0f)
			{
				delay -= dt;
				if (delay > 0f)
					return false;
				dt = -delay;
				delay = 0f;
			}
			Begin();
			elapsed += dt;
			float t = duration <= 0f ? 1f : Math.Min(1f, elapsed / duration);
			Apply(t);
			if (t < 1f)
				return false;
			if (parms.onComplete != null)
			{
				try
				{
					parms.onComplete();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
				}
			}
			return true;
		}

		object Get(Prop prop)
		{
			return prop.field != null ? prop.field.GetValue(target) : prop.property.GetValue(target, null);
		}

		void Set(Prop prop, object value)
		{
			if (prop.field != null)
				prop.field.SetValue(target, value);
			else
				prop.property.SetValue(target, value, null);
		}

		static object ToType(object value, Type type)
		{
			if (value == null || type.IsInstanceOfType(value))
				return value;
			if (type == typeof(Vector3) && value is Vector2)
				return (Vector3)(Vector2)value;
			return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
		}

		// a * ka + b * kb, for the kinds of values a tween moves.
		static object Combine(object a, double ka, object b, double kb)
		{
			float fa = (float)ka, fb = (float)kb;
			if (a is Vector3)
				return (Vector3)a * fa + (Vector3)b * fb;
			if (a is Vector2)
			{
				Vector2 va = (Vector2)a, vb = (Vector2)b;
				return new Vector2(va.x * fa + vb.x * fb, va.y * fa + vb.y * fb);
			}
			if (a is Color)
			{
				Color ca = (Color)a, cb = (Color)b;
				return new Color(ca.r * fa + cb.r * fb, ca.g * fa + cb.g * fb, ca.b * fa + cb.b * fb, ca.a * fa + cb.a * fb);
			}
			if (a is float)
				return (float)a * fa + (float)b * fb;
			if (a is double)
				return (double)a * ka + (double)b * kb;
			if (a is int)
				return (int)Math.Round((int)a * ka + (int)b * kb);
			// In a To or From tween, Quaternion, Rect, Vector4, string and other types keep the
			// start value and take the end value only on the last step, while HOTween tweens these
			// through its plugins.
			return kb >= 1.0 ? b : a;
		}
	}
}
