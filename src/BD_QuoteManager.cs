/*
 * Picks a random localized quote from keys numbered from QUOTE_01 upward. It avoids repeating the
 * last quote whenever more than one quote exists.
 */
using UnityEngine;

public class BD_QuoteManager : MonoBehaviour {

	public int numberOfQuotes;

	public static BD_QuoteManager instance;
	private int lastQuoteIndex;
	void Awake(){
		instance = this;
		lastQuoteIndex = -1;
	}
	// Update is called once per frame
	void Update () {
	
	}
	public string getRandomQuotes(){
		int index = Random.Range(0, numberOfQuotes);
		while(index == lastQuoteIndex && numberOfQuotes > 1){
			index = Random.Range(0, numberOfQuotes);
		}
		lastQuoteIndex = index;
		// Index 4 gives the key QUOTE_05.
		return TextManager.GetText("QUOTE_"+(index+1).ToString("00"));
	}
}
