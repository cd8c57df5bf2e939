// Stand-in for Unity's Animator: holds the state last played per layer and the parameters set; animates nothing.
// Its controller's default clip plays once from the first frame the animator is on, and its events
// are sent to the object at their times, as Unity's animation events are.
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		// Made on first use, so a copied animator does not share its original's state.
		Dictionary<int, string> states;
		Dictionary<string, float> floats;
		HashSet<string> triggers;
		[SerializeField] RuntimeAnimatorController controller;
		float clipTime = -1f;
		int nextEvent;

		public RuntimeAnimatorController runtimeAnimatorController
		{
			get { return controller; }
			set { controller = value; }
		}

		// Each frame, after Update: the default clip of every animator on moves on by the frame's time.
		internal static void StepAll()
		{
			foreach (Animator a in FindObjectsOfType<Animator>())
			{
				if (!a.isActiveAndEnabled || a.controller == null || a.controller.animationClips.Length == 0)
					continue;
				AnimationEvent[] events = a.controller.animationClips[0].events;
				a.clipTime = a.clipTime < 0f ? 0f : a.clipTime + Time.deltaTime;
				while (a.nextEvent < events.Length && a.clipTime >= events[a.nextEvent].time)
					a.SendMessage(events[a.nextEvent++].functionName, SendMessageOptions.DontRequireReceiver);
			}
		}

		Dictionary<int, string> States
		{
			get { return states ?? (states = new Dictionary<int, string>()); }
		}

		public static int StringToHash(string name)
		{
			byte[] bytes = Encoding.UTF8.GetBytes(name ?? "");
			return (int)(ImageFile.Crc32(bytes, 0, bytes.Length) ^ 0xFFFFFFFFu);
		}

		public void Play(string stateName)
		{
			States[0] = stateName;
		}

		public void CrossFade(string stateName, float transitionDuration, int layer)
		{
			States[layer < 0 ? 0 : layer] = stateName;
		}

		public void CrossFade(string stateName, float transitionDuration, int layer, float normalizedTime)
		{
			CrossFade(stateName, transitionDuration, layer);
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			string state;
			States.TryGetValue(layerIndex, out state);
			return new AnimatorStateInfo(state);
		}

		// No controller consumes triggers here, so a trigger stays set until reset.
		public void SetTrigger(string name)
		{
			(triggers ?? (triggers = new HashSet<string>())).Add(name);
		}

		public void ResetTrigger(string name)
		{
			if (triggers != null)
				triggers.Remove(name);
		}

		public void SetFloat(string name, float value)
		{
			(floats ?? (floats = new Dictionary<string, float>()))[name] = value;
		}
	}
}
