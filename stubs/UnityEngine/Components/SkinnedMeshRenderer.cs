// Stand-in for Unity's SkinnedMeshRenderer: its mesh and bones; draws nothing.
namespace UnityEngine
{
	public class SkinnedMeshRenderer : Renderer
	{
		Transform[] boneList = new Transform[0];

		public Mesh sharedMesh { get; set; }

		public Transform[] bones
		{
			get { return (Transform[])boneList.Clone(); }
			set { boneList = value == null ? new Transform[0] : (Transform[])value.Clone(); }
		}
	}
}
