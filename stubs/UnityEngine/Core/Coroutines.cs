// Part of the engine stand-in: runs coroutines on the frame loop as Unity does.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	internal static class Coroutines
	{
		internal static readonly List<Coroutine> running = new List<Coroutine>();

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine == null)
				return null;
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { owner = owner, routine = routine };
			running.Add(c);
			Step(c);
			return c;
		}

		internal static void Stop(MonoBehaviour owner, Predicate<Coroutine> which)
		{
			foreach (Coroutine c in running.ToArray())
				if (c.owner == owner && which(c))
					Finish(c);
		}

		internal static void StopAll(GameObject go)
		{
			foreach (Coroutine c in running.ToArray())
				if (ReferenceEquals(c.owner.owner, go))
					Finish(c);
		}

		static void Finish(Coroutine c)
		{
			c.done = true;
			running.Remove(c);
		}

		// Runs the coroutine to its next yield and notes what it waits for.
		static void Step(Coroutine c)
		{
			bool more;
			try
			{
				more = c.routine.MoveNext();
			}
			catch (Exception e)
			{
				Debug.LogException(e);
				more = false;
			}
			if (!more)
			{
				Finish(c);
				return;
			}
			object y = c.routine.Current;
			c.stepFrame = Time.frameCount;
			c.waitingFor = y;
			c.atEndOfFrame = y is WaitForEndOfFrame;
			if (y is WaitForSeconds)
				c.resumeTime = Time.time + ((WaitForSeconds)y).seconds;
			else if (y is IEnumerator && !c.owner.destroyed)
				c.waitingFor = Start(c.owner, (IEnumerator)y);
		}

		static bool Ready(Coroutine c, bool endOfFrame)
		{
			if (c.atEndOfFrame)
				return endOfFrame;
			if (endOfFrame || c.stepFrame == Time.frameCount)
				return false;
			object y = c.waitingFor;
			if (y is WaitForSeconds)
				return Time.time >= c.resumeTime;
			if (y is Coroutine)
				return ((Coroutine)y).done;
			if (y is IWaitable)
				return !((IWaitable)y).keepWaiting;
			if (y is AsyncOperation)
				return ((AsyncOperation)y).isDone;
			// Anything else, WaitForFixedUpdate included, resumes in the pass after Update here,
			// whereas Unity resumes WaitForFixedUpdate after the physics step.
			return true;
		}

		// Resumes, once, every coroutine whose wait is over (started before this call).
		internal static void Resume(bool endOfFrame)
		{
			foreach (Coroutine c in running.ToArray())
			{
				if (c.done || !running.Contains(c))
					continue;
				if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy)
				{
					Finish(c);
					continue;
				}
				if (Ready(c, endOfFrame))
					Step(c);
			}
		}
	}
}
