// Stand-in for Unity's AnimationClip: its events only; it animates nothing.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AnimationClip : Object
	{
		List<AnimationEvent> clipEvents = new List<AnimationEvent>();

		public AnimationEvent[] events
		{
			get { return clipEvents.ToArray(); }
			set { clipEvents = new List<AnimationEvent>(value ?? new AnimationEvent[0]); }
		}

		// Kept in time order, as the clip calls them.
		public void AddEvent(AnimationEvent evt)
		{
			clipEvents.Add(evt);
			clipEvents.Sort((a, b) => a.time.CompareTo(b.time));
		}
	}
}
