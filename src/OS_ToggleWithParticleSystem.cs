/*
 * Activates this object's children once its particle system holds more than turnOnCount particles,
 * and deactivates them when emission is switched off.
 */
using UnityEngine;

public class OS_ToggleWithParticleSystem : MonoBehaviour {

	public ParticleSystem particleSys;
	public int turnOnCount;
	bool lastState;

	// Use this for initialization
	void Start () {
		particleSys = particleSystem;
		lastState = false;
		childSet(false);
	}
	
	// Update is called once per frame
	void Update () {
		// lastState limits SetActive calls to state changes; with turnOnCount 5, the children turn
		// on at 6 particles.
		if (!lastState && particleSys.particleCount > turnOnCount)
		{
			lastState = true;
			childSet(true);
		}

		else if (lastState && !particleSystem.enableEmission)
		{
			lastState = false;
			childSet(false);
		}
	}

	void childSet(bool val)
	{
		foreach (Transform child in transform)
		{
			child.gameObject.SetActive(val);
		}
	}
}
