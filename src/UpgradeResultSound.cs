/*
 * Exposes a public doFx method whose body does nothing.
 */
using UnityEngine;

public class UpgradeResultSound : MonoBehaviour {

	public void doFx () {
	}
	
}
