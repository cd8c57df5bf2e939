/*
 * Holds two sprite-name fields and caches the UISprite on the same object in Awake; nothing else
 * is done with them here.
 */
using UnityEngine;

public class MCSUI_C_Sprite : MonoBehaviour {
	public string sprite_kakao;
	public string sprite_googleplay;
	
	
	UISprite sprite;
	void Awake(){
		sprite = GetComponent<UISprite>();
	}
	
	void Start () {
	
	}
}
