/*
 * Reveals a set of character transforms one at a time with a spring tween, either automatically
 * after delay seconds or through play(). All of them are hidden again once destroy seconds have
 * passed since firing.
 */
using UnityEngine;
using System.Collections;

public class BRANELOR_CharactersAnimationPanel : MonoBehaviour {
	public Transform [] characters;
	public float delay;
	public float destroy;
	public string direction;
	public float amount;
	public bool autoPlay;	
	private float elapsed;
	
	private bool fired;
	private float firedTime;
	
	void Start() {
		fired = false;
		elapsed = 0f;
		
		foreach (Transform t in characters) {
			t.gameObject.SetActive(false);
		}
	}
	
	void Update () {
		elapsed += Time.deltaTime;
		
		
		if (autoPlay && !fired && elapsed > delay) {
			fired = true;
			firedTime = 0;

			StartCoroutine(doAnimation());	
		}
		
		if (fired) {
			firedTime +=Time.deltaTime;
		}
		
		// firedTime is reset to 0 only when auto-play fires. With destroy set to 3, the characters
		// are hidden on every frame from 3 s after firing onward.
		if (firedTime - destroy > 0) {
			
			foreach (Transform t in characters) {
				t.gameObject.SetActive(false);
			}
		}
	}
	
	IEnumerator doAnimation() {
		fired = true;
		
		foreach (Transform t in characters) {
			t.gameObject.SetActive(true);
			iTween.MoveFrom(t.gameObject, iTween.Hash(direction, amount, "time", 0.3f, "easetype", "spring"));
			
			yield return new WaitForSeconds(0.1f);
		}
	}
	
	public void play() {
		StartCoroutine(doAnimation());
	}
}
