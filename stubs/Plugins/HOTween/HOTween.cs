// Stand-in for HOTween's entry point: To, From and Shake tween named fields or properties over the engine's frames.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Holoville.HOTween
{
	public class HOTween
	{
		static readonly List<Tweener> running = new List<Tweener>();
		static readonly List<Sequence> sequences = new List<Sequence>();
		static GameObject runner;

		// Tweens the properties from their values now to the given ones.
		public static Tweener To(object target, float duration, TweenParms parms)
		{
			return Start(new Tweener(target, duration, parms, false));
		}

		// Puts the properties at the given values at once and tweens them back to their values now.
		public static Tweener From(object target, float duration, TweenParms parms)
		{
			Tweener tweener = new Tweener(target, duration, parms, true);
			tweener.Begin();
			tweener.Apply(0f);
			return Start(tweener);
		}

		// Moves the properties off by the given amount and lets them swing back to their values now.
		public static Tweener Shake(object target, float duration, TweenParms parms, float amplitude, float period)
		{
			Tweener tweener = new Tweener(target, duration, parms, false);
			tweener.shakePeriod = period;
			return Start(tweener);
		}

		static Tweener Start(Tweener tweener)
		{
			EnsureRunner();
			running.Add(tweener);
			return tweener;
		}

		internal static void Play(Sequence sequence)
		{
			EnsureRunner();
			if (!sequences.Contains(sequence))
				sequences.Add(sequence);
		}

		// A tween put into a sequence runs only as part of it.
		internal static void Adopt(Tweener tweener)
		{
			running.Remove(tweener);
		}

		static void EnsureRunner()
		{
			if (runner != null)
				return;
			if (!ReferenceEquals(runner, null))
			{
				// The engine was reset: tweens of the earlier run are gone with their objects.
				running.Clear();
				sequences.Clear();
			}
			runner = new GameObject("HOTween");
			UnityEngine.Object.DontDestroyOnLoad(runner);
			runner.AddComponent<HOTweenRunner>();
		}

		internal static void Step(float dt)
		{
			foreach (Tweener tweener in running.ToArray())
				if (tweener.Step(dt))
					running.Remove(tweener);
			foreach (Sequence sequence in sequences.ToArray())
				if (sequence.Step(dt))
					sequences.Remove(sequence);
		}
	}

	internal class HOTweenRunner : MonoBehaviour
	{
		void Update()
		{
			HOTween.Step(Time.deltaTime);
		}
	}
}
