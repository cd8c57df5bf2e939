// Stand-in for Unity's ParticleSystem: plays on awake; the live particle count rises while emitting and falls after, at a fixed rate, in game time. Draws nothing.
namespace UnityEngine
{
	public sealed class ParticleSystem : Component
	{
		const float Rate = 10f;
		const float Lifetime = 5f;

		bool playing = true;
		[SerializeField] bool emission = true;
		float live;
		float countedAt = -1f;

		void Count()
		{
			float now = Time.time;
			if (countedAt >= 0f && now > countedAt)
			{
				float change = Rate * (now - countedAt);
				if (playing && emission)
					live = System.Math.Min(live + change, Rate * Lifetime);
				else
					live = System.Math.Max(live - change, 0f);
			}
			countedAt = now;
		}

		public bool isPlaying
		{
			get { return playing; }
		}

		public bool enableEmission
		{
			get { return emission; }
			set
			{
				Count();
				emission = value;
			}
		}

		public int particleCount
		{
			get
			{
				Count();
				return (int)live;
			}
		}

		public void Play()
		{
			Count();
			playing = true;
		}

		public void Stop()
		{
			Count();
			playing = false;
		}

		public void Clear()
		{
			Count();
			live = 0f;
		}
	}
}
