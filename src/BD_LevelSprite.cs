using UnityEngine;

public class BD_LevelSprite : MonoBehaviour {
	private UISprite sprite ;
	public int index ;
	public string sprite_on ;
	public string sprite_off ;

	// Use this for initialization
	void Start () {
		sprite = GetComponent<UISprite>() ;
		// Sprite names are offset by two and zero-padded, so index 0 uses
		// "music_img_allabex_s02_on".
		sprite_on = string.Format("music_img_allabex_s{0:00}_on",index+2) ;
		sprite_off = string.Format("music_img_allabex_s{0:00}_off",index+2) ;
		// The first entry is always shown as lit.
		if(index == 0){
			sprite_off = sprite_on ;
		}
		sprite.spriteName = sprite_off ;
	}
	
	public void doActive(){
		sprite.spriteName = sprite_on ;
		sprite.MakePixelPerfect() ;
	}
}
