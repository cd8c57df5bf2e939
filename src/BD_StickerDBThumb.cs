/*
 * One cell in the sticker picker. setInventoryDBIndex binds the cell to one sticker from
 * BD_StickerManager; a locked sticker is greyed, shows a lock and has its button disabled.
 * Clicking places the sticker on the enclosing edit panel and reports a sticker-use quest action.
 */
using UnityEngine;
using KGFUtils;

public class BD_StickerDBThumb : MonoBehaviour {
	
	public GameObject contentsPanel ;
	public UIButton btn;
	public UISprite thumb;
	public UISprite spriteLock;
	
	private int levelIndex;
	private BDStickerInfo item;
	
	// Use this for initialization
	void Start () {
	}
	
	/// <summary>
	/// level indexes stickerSets and n indexes that set's stickers; either one out of range throws.
	/// </summary>
	public void setInventoryDBIndex(int level,int n){
		levelIndex = level;
		DBStickerSet stickers = BD_StickerManager.instance.stickerSets[levelIndex];
		
		item = stickers.stickers[n];
		thumb.spriteName = item.sprite;
		
		
		if(!item.unlocked){
			spriteLock.gameObject.SetActive(true);
			thumb.color = Color.gray;
			btn.isEnabled=false;
		}else{
			spriteLock.gameObject.SetActive(false);
			thumb.color = Color.white;
			btn.isEnabled=true;
		}
	}

	public void setNull(){
		contentsPanel.SetActive(false);
	}
	
	public void onClickSticker(){
		// item is set only by setInventoryDBIndex, so that call must come before any click.
		GetComponentInParent<BD_EditPicturePanel>().putSticker(item.sprite);
		
		//daily quest
		BD_DailyQuestManager.instance.commitQuestAction(BD_DailyQuestManager.QUEST_TYPE.use_sticker,null);
	}
}
