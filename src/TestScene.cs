using UnityEngine;

public class TestScene : MonoBehaviour {
	public GameObject particlePoolable;
	// Use this for initialization
	void Start () {
		// Calls test at once and then every 5 seconds, so one pooled particle object is spawned
		// per 5-second tick.
		InvokeRepeating("test", 0.0f, 5.0f);
	}
	// Update is called once per frame
	void Update () {
	
	}

	void test(){
		ObjectPoolController.Instantiate(particlePoolable);
	}
}
