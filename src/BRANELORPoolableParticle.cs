/*
 * Restarts the attached ParticleSystem from an empty state when the object starts.
 */
using UnityEngine;

public class BRANELORPoolableParticle : MonoBehaviour {
	public BRANELORPoolableParticle(){
	}
	
	// Use this for initialization
	void Start () {
		ParticleSystem pt = GetComponent<ParticleSystem>();
		pt.Stop();
		pt.Clear();
		pt.Play();
	}
}
