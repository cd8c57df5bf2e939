// Stand-in for Unity 4's legacy ParticleEmitter: keeps the particles' energy range and counts what is emitted; draws nothing.
namespace UnityEngine
{
	public class ParticleEmitter : Component
	{
		public float minEnergy;
		public float maxEnergy;
		internal int emitted;

		public void Emit()
		{
			emitted++;
		}
	}
}
