/*
 * Sets the sibling UILabel's text once, at Start, from TextManager using StringKey.
 */
using UnityEngine;

[RequireComponent(typeof(UILabel))]
public class LocalizedGUIText : MonoBehaviour 
{	
	public string StringKey;
	
	void Start() 
	{
		UILabel lbl_text = GetComponent<UILabel>();
		lbl_text.text = TextManager.GetText(StringKey);
	}
}
