// Stand-in for NGUI's UIImageButton: a button that swaps its sprite while pressed. A tap presses and releases at once, so the swap is left out.
using UnityEngine;

public class UIImageButton : MonoBehaviour
{
}
