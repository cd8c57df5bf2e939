// Stand-in for Unity's Gizmos: editor drawing, kept as a colour and otherwise ignored.
namespace UnityEngine
{
	public static class Gizmos
	{
		public static Color color { get; set; } = Color.white;

		public static void DrawLine(Vector3 from, Vector3 to)
		{
		}

		public static void DrawRay(Vector3 from, Vector3 direction)
		{
		}

		public static void DrawIcon(Vector3 center, string name)
		{
		}
	}
}
