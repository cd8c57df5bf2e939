/*
 * Trash bin for stickers on the edit picture panel. Each frame, Update shows the bin only while a
 * sticker is selected. It arms the bin when that sticker is within 0.1 world units of the bin, and
 * disarms it otherwise. Arming records the sticker, plays a sound and grows the bin to 1.6 times
 * its scale. A touch or mouse release then destroys the recorded sticker and shrinks the bin back.
 * state makes arming and disarming act only on a change, so the sounds and tweens do not repeat
 * every frame.
 */
using UnityEngine;
using Holoville.HOTween;

public class BD_StickerTrash : MonoBehaviour {
	
	BD_EditPicturePanel picturePanel;
	public UISprite sprteTrashbin;
	public enum TRASHBIN_STATE{inactive,active};
	public GameObject stickerToBeDeleted;
	public TRASHBIN_STATE state =TRASHBIN_STATE.inactive;
	
	void OnEnable() { 
		Gesture.onMouse1UpE 		+= HandleonTouchUpE;
		Gesture.onTouchUpE 			+= HandleonTouchUpE; 
	} 
	void OnDisable() { 
		Gesture.onMouse1UpE 		-= HandleonTouchUpE;
		Gesture.onTouchUpE 			-= HandleonTouchUpE; 
	} 

	/// <summary>
	/// The release position is not checked; stickerToBeDeleted is set only while the sticker
	/// overlaps the bin, so releasing anywhere then deletes it.
	/// </summary>
	void HandleonTouchUpE (Vector2 pos)
	{
		if(stickerToBeDeleted!=null){			
			Destroy(stickerToBeDeleted);
			HOTween.To ( this.sprteTrashbin.transform,  .5f,new TweenParms().Prop("localScale",Vector3.one*1f).Ease(EaseType.EaseOutBounce ));
			AudioController.Play("sfx_trashbin_empty");
			state = TRASHBIN_STATE.inactive;
		}
	}
	
	// Use this for initialization
	void Start () {
		// Update reads picturePanel every frame, so this object must sit under a
		// BD_EditPicturePanel.
		picturePanel = GetComponentInParent<BD_EditPicturePanel>();
	}
	
	// Update is called once per frame
	void Update () {
		
		//only show trashbin when a sticker is selected
		if(picturePanel.selectedSticker!=null){
			sprteTrashbin.gameObject.SetActive(true);
			print("di:"+ Vector3.Distance(picturePanel.selectedSticker.transform.position ,this.transform.position)	);
			
			if( Vector3.Distance(picturePanel.selectedSticker.transform.position ,this.transform.position) < .1f ){
				activateTrashbin();
			}else{
				deactivateTrashbin();
			}
			
		}else{
			sprteTrashbin.gameObject.SetActive(false);
		}
	}
	
	void activateTrashbin(){
		print ("activate");
		if(state == TRASHBIN_STATE.inactive){
			AudioController.Play("sfx_trashbin_open");
			// The sticker's whole GameObject is kept, so Destroy removes the sticker rather than
			// only its component.
			stickerToBeDeleted=picturePanel.selectedSticker.gameObject;
			HOTween.To ( this.sprteTrashbin.transform,  .5f,new TweenParms().Prop("localScale",Vector3.one*1.6f).Ease(EaseType.EaseOutBounce ));
			state = TRASHBIN_STATE.active;
		}
	}
	void deactivateTrashbin(){
		print ("de activate");
		if(state == TRASHBIN_STATE.active){
			AudioController.Play("sfx_trashbin_close");
			stickerToBeDeleted=null;
			HOTween.To ( this.sprteTrashbin.transform,  .5f,new TweenParms().Prop("localScale",Vector3.one*1f).Ease(EaseType.EaseOutBounce ));
			state = TRASHBIN_STATE.inactive;
		}
	}
}
