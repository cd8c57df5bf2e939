// Stand-in for uSequencer's USSequencer: plays the events below it in time, each firing once its FireTime is reached.
using System.Collections.Generic;
using UnityEngine;

namespace WellFired
{
	public class USSequencer : MonoBehaviour
	{
		// Length of the sequence in seconds (an inspector value).
		public float Duration = 10f;

		bool playing;
		float runningTime;
		readonly List<USEventBase> fired = new List<USEventBase>();

		public void Play()
		{
			playing = true;
		}

		// Stops and rewinds to the start.
		public void Stop()
		{
			playing = false;
			runningTime = 0f;
			fired.Clear();
		}

		void Update()
		{
			if (!playing)
				return;
			runningTime += Time.deltaTime;
			foreach (USEventBase e in GetComponentsInChildren<USEventBase>(true))
			{
				if (e.FireTime > runningTime)
					continue;
				if (!fired.Contains(e))
				{
					fired.Add(e);
					e.FireEvent();
				}
				e.ProcessEvent(runningTime - e.FireTime);
			}
			if (runningTime >= Duration)
				playing = false;
		}
	}
}
