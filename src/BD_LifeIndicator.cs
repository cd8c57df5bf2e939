using UnityEngine;

public class BD_LifeIndicator : MonoBehaviour {
	public Animator animator;

	// Use this for initialization
	void Start () {
		// Taken on Start, so fall must not be called before then.
		animator = GetComponent<Animator>();
	}
	

	// Update is called once per frame
	void Update () {
	
	}

	public void fall(){
		animator.SetTrigger("fall");
	}
}
