// Stand-in for HOTween's Sequence and SequenceParms: tweens appended to a sequence play one after another.
using System.Collections.Generic;

namespace Holoville.HOTween
{
	public class SequenceParms
	{
	}

	public class Sequence
	{
		readonly List<Tweener> items = new List<Tweener>();
		int current;

		public Sequence(SequenceParms parms)
		{
		}

		public float Append(Tweener tweener)
		{
			HOTween.Adopt(tweener);
			items.Add(tweener);
			return 0f;
		}

		public void Play()
		{
			HOTween.Play(this);
		}

		// Advances the tween now playing; true once the last has ended.
		internal bool Step(float dt)
		{
			while (current < items.Count)
			{
				if (!items[current].Step(dt))
					return false;
				current++;
				dt = 0f;
			}
			return true;
		}
	}
}
