// Stand-in for Unity's MeshRenderer: a renderer for a mesh; draws nothing.
namespace UnityEngine
{
	public class MeshRenderer : Renderer
	{
	}
}
