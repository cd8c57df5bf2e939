// Stand-in for uSequencer's USEventBase: an event of a sequence, fired once at FireTime and processed while the sequence runs.
using UnityEngine;

namespace WellFired
{
	public abstract class USEventBase : MonoBehaviour
	{
		// Seconds from the start of the sequence (an inspector value).
		public float FireTime;

		public abstract void FireEvent();

		public abstract void ProcessEvent(float runningTime);
	}
}
