/*
 * Puts one of several materials on this object's renderer, picked by index.
 */
using UnityEngine;

public class BRANELOR_HomePlayerProp_Ball : MonoBehaviour {
	public Material [] materials;
	
	public void setMaterial(int activeIndex) {
		this.renderer.material = materials[activeIndex];
	}
}
