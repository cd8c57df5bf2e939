// Stand-in for Unity's Renderer: enabled state and materials; draws nothing.
namespace UnityEngine
{
	public class Renderer : Component
	{
		Material[] shared = new Material[0];
		bool instanced;

		public bool enabled { get; set; } = true;

		public Material sharedMaterial
		{
			get { return shared.Length > 0 ? shared[0] : null; }
			set
			{
				if (shared.Length == 0)
					shared = new Material[1];
				else
					shared = (Material[])shared.Clone();
				shared[0] = value;
				instanced = false;
			}
		}

		// The first use gives this renderer its own copies of its materials, as the engine does;
		// a renderer without one gets a plain material.
		public Material material
		{
			get
			{
				MakeOwn();
				return shared[0];
			}
			set
			{
				sharedMaterial = value;
				instanced = true;
			}
		}

		public Material[] materials
		{
			get
			{
				MakeOwn();
				return (Material[])shared.Clone();
			}
			set
			{
				shared = value == null ? new Material[0] : (Material[])value.Clone();
				instanced = true;
			}
		}

		void MakeOwn()
		{
			if (instanced && shared.Length > 0)
				return;
			if (shared.Length == 0)
				shared = new Material[] { new Material(Shader.Find("Diffuse")) };
			else
			{
				Material[] own = new Material[shared.Length];
				for (int i = 0; i < shared.Length; i++)
					own[i] = shared[i] == null ? null : shared[i].Copy();
				shared = own;
			}
			instanced = true;
		}
	}
}
