/*
 * Starts its quote panel fully transparent and fades it in or out through animator triggers. It
 * fills the label with a random quote from the quote manager.
 */
using UnityEngine;

public class BD_QuotePanelControl : MonoBehaviour {
	public UILabel lblQuote;
	public Animator animator;
	// Use this for initialization
	void Start () {
		GetComponentInChildren<AnimatedAlpha>().alpha = 0;
		animator = GetComponent<Animator>();
	}
	

	// Update is called once per frame
	void Update () {
	
	}

	
	public void fadeout(){
		animator.SetTrigger("fadeout");
	}
	public void fadein(){
		animator.SetTrigger("fadein");
	}

	public void changeQuote(){
		lblQuote.text = BD_QuoteManager.instance.getRandomQuotes();
	}
	public void refresh(){

	}
}
