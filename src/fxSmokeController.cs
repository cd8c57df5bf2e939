/*
 * Emits one burst of particles with a lifetime set from a given duration, then destroys its
 * GameObject once the particles have had time to expire.
 */
using UnityEngine;
using System.Collections;

public class fxSmokeController : MonoBehaviour {


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void startWithDuration(float dur){
		StartCoroutine(coEmit(dur));
	}



	IEnumerator coEmit(float dur){
		// Lifetimes range from dur to 1.2 * dur; dur 2 gives 2 to 2.4 seconds.
		gameObject.particleEmitter.minEnergy = dur;
		gameObject.particleEmitter.maxEnergy = dur*1.2f;

		gameObject.particleEmitter.Emit();

		yield return new WaitForSeconds(dur * 1.2f);
		// Zero energy makes any later emission die at once while the first burst plays out.
		gameObject.particleEmitter.minEnergy = 0;
		gameObject.particleEmitter.maxEnergy = 0;

		yield return new WaitForSeconds(dur*1.2f);

		// Total lifetime is 2.4 * dur, so dur 2 is destroyed after 4.8 seconds.
		Destroy(gameObject);
	}
}
