// Stand-in for Unity's Renderer: enabled state and materials; draws nothing.
namespace UnityEngine
{
	public class Renderer : Component
	{
		[SerializeField] bool m_Enabled = true;
		[SerializeField] Material[] m_Materials = new Material[0];
		bool instanced;

		public bool enabled
		{
			get { return m_Enabled; }
			set { m_Enabled = value; }
		}

		public Material sharedMaterial
		{
			get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
			set
			{
				m_Materials = m_Materials.Length == 0 ? new Material[1] : (Material[])m_Materials.Clone();
				m_Materials[0] = value;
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
				return m_Materials[0];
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
				return (Material[])m_Materials.Clone();
			}
			set
			{
				m_Materials = value == null ? new Material[0] : (Material[])value.Clone();
				instanced = true;
			}
		}

		void MakeOwn()
		{
			if (instanced && m_Materials.Length > 0)
				return;
			if (m_Materials.Length == 0)
				m_Materials = new Material[] { new Material(Shader.Find("Diffuse")) };
			else
			{
				Material[] own = new Material[m_Materials.Length];
				for (int i = 0; i < own.Length; i++)
					own[i] = m_Materials[i] == null ? null : m_Materials[i].Copy();
				m_Materials = own;
			}
			instanced = true;
		}
	}
}
