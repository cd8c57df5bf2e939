/*
 * Death effect that spins to a random angle, then returns to the pool after delay seconds.
 */
using UnityEngine;

public class OS_SolderDeadEffect : MonoBehaviour {
	public float delay;
	void Start () {
		transform.Rotate( new Vector3(0,0,Random.Range(0f,360f)));
		Invoke("destroy",delay);
	}
	void destroy() {
		ObjectPoolController.Destroy(this.gameObject);
	}
}
