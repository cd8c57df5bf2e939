// Stand-in for Unity's immediate-mode GUI: nothing is drawn, so no button is ever pressed.
namespace UnityEngine
{
	public static class GUI
	{
		public static bool Button(Rect position, string text)
		{
			return false;
		}
	}
}
