/*
 * Fills the label on this GameObject with one entry from the event ribbon text list under dataKey.
 */
using UnityEngine;
using System.Collections;

public class UIMCS_Ribbon_text : MonoBehaviour {


	public string dataKey;
	public int index;
	string subKey = "ribbon_text";
	// Use this for initialization
	void Start () {

		ArrayList ar = ((Hashtable) GameProgressManager.GetInstance().Event_ribbon[dataKey])[subKey] as ArrayList;

		// index is 1-based, so index 1 reads element 0.
		string text = ar[index-1] as string;

		GetComponent<UILabel>().text = text;
	}
}
