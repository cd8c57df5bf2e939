using UnityEngine;

/// <summary>
/// Holds a sprite, a randomness amount and a rotation flag as inspector data; it has no behaviour
/// of its own.
/// </summary>
public class OS_BGGridRandom : MonoBehaviour {
	public Sprite randomSprite;
	public float randomness;
	public bool randomRotation;	
}
