/*
 * Sets a sprite and caption from the event ribbon data under dataKey, or hides the object when
 * that slot has no sprite.
 */
using UnityEngine;
using System.Collections;

public class UIMCS_Ribbon_img : MonoBehaviour {


	public string dataKey;
	public int index;
	string subKey = "ribbon_img";
	public UILabel lblText;
	// Use this for initialization
	void Start () {

		ArrayList ar = ((Hashtable) GameProgressManager.GetInstance().Event_ribbon[dataKey])[subKey] as ArrayList;
		ArrayList ar2 = ((Hashtable) GameProgressManager.GetInstance().Event_ribbon[dataKey])[subKey+"_text"] as ArrayList;

		// index is 1-based: index 1 reads element 0 of both parallel lists.
		string sprt = ar[index-1] as string;
		string text = ar2[index - 1] as string;

		// An empty sprite name hides this object and leaves the caption unset.
		if(!sprt.Equals(string.Empty)){
			GetComponent<UISprite>().spriteName = sprt;
			lblText.text = text;
		}else{
			gameObject.SetActive(false);
		}

	}
}
