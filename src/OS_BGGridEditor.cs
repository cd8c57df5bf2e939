/*
 * Holds grid width, height and a box-collider flag as inspector data; it has no behaviour of its
 * own.
 */
using UnityEngine;

public class OS_BGGridEditor : MonoBehaviour {
	public int width;
	public int height;
	public bool doNotAddPlainBoxCollider;
}
