/*
 * Removes its GameObject after delay seconds, either at once or after a 0.5s fade of it and its
 * children. Objects with a PoolableObject go back through the pool controller; all others are
 * destroyed.
 */
using UnityEngine;
using System.Collections;

public class UnloadMe : MonoBehaviour {
	public float delay;
	public bool fadeOut;
	// Use this for initialization
	void Start () {
		Invoke("unloadme", delay);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void unloadme(){
		if(!fadeOut){
			// Pooled objects must be returned through the pool controller rather than destroyed
			// directly.
			if(gameObject.GetComponent<PoolableObject>() != null){
				ObjectPoolController.Destroy(gameObject);
			}else{
				Destroy(gameObject);
			}
		}else{
			StartCoroutine(coFadeOut());
		}
	}

	IEnumerator coFadeOut(){
		iTween.FadeTo(gameObject, iTween.Hash("alpha", 0, "time", 0.5f, "includechildren", true));
		yield return new WaitForSeconds(0.5f);

		if(gameObject.GetComponent<PoolableObject>() != null){
			ObjectPoolController.Destroy(gameObject);
		}else{
			Destroy(gameObject);
		}
	}
}
