// Stand-in for NGUI's UIPlaySound: the click sound of a button, with its volume. No audio plays.
using UnityEngine;

public class UIPlaySound : MonoBehaviour
{
	public float volume = 1f;
}
