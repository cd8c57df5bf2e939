/*
 * Forces a UIGrid to lay out its children. On the first Update it repositions, then the coroutine
 * activates the object and repositions again in that frame and the next.
 */
using UnityEngine;
using System.Collections;

public class BRANELOR_UIGrid_ForceRefresh : MonoBehaviour {
	bool repositioned;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (!repositioned) {
			repositioned = true;
			GetComponent<UIGrid>().Reposition();
			StartCoroutine(coUpdate());
		}
	}


	IEnumerator coUpdate() {
		gameObject.SetActive(true);
		GetComponent<UIGrid>().Reposition();
		
		yield return null;
		gameObject.SetActive(true);
		GetComponent<UIGrid>().Reposition();
	}
}
