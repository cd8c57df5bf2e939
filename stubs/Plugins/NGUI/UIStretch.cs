// Stand-in for NGUI's UIStretch: stretches a widget to the screen; here it only keeps its settings.
using UnityEngine;

public class UIStretch : MonoBehaviour
{
	public Vector2 initialSize = Vector2.one;
}
