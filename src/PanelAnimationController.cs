/*
 * Shows or hides its panel, broadcasting updateState to its children before showing. shown sets
 * the panel and its optional modal blocker active or inactive immediately. showa and the close and
 * back handlers take the animated path instead.
 */
using UnityEngine;

public class PanelAnimationController : MonoBehaviour {
	
	public GameObject modalBlockPanel;
	
	// Use this for initialization
	void Start () {
	
	}	
	
	public void showa(bool bshow){
		show(bshow,true);
	}
	
	public void shown(bool bshow){
		show(bshow,false);
	}
	
	void show(bool show,bool animation){
		
		if(show){
			gameObject.BroadcastMessage("updateState",SendMessageOptions.DontRequireReceiver);			
		}
		
		if(animation){
			
		}else{
			if(modalBlockPanel){
				modalBlockPanel.SetActive(show);
			}
			gameObject.SetActive(show);
		}
	}
	
	public void onClosePanel(){		
		showa(false);	
	}
	
	public void onNavBackPanel(){
		showa(false);
		KakaoLBManager.instance.onNavBackPanel();	
	}
	
	void onModalOut(){
		if(modalBlockPanel){
			modalBlockPanel.SetActive(false);
		}
	}
	
}
