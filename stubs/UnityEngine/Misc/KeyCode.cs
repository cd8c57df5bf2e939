// Stand-in for Unity's KeyCode: the keys a phone has (Escape is the Android back button), with Unity's values.
namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0,
		Escape = 27,
		Menu = 319
	}
}
