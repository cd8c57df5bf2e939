/*
 * Fills the sticker picker grid and slides the panel in and out. Start clears the grid and walks
 * the sticker sets from the player's room level down to set 0. It adds one thumb cell per sticker,
 * one per frame, so the higher level's stickers come first. panel_status mirrors the Animator
 * state: onToggleInventorypanel flips between show and hide, while onClickOutsidepanel only hides.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
using KGFUtils;

public class BD_StickerPanel : MonoBehaviour {
	public BD_StickerDBThumb cellPrefab;
	public UIGrid grid;
	
	
	//inventoy level
	List<BD_StickerDBThumb> cells;
	public int levelIndex;
	
	public enum PANEL_STATUS{hide,show};
	public PANEL_STATUS panel_status ;
	
	// Use this for initialization
	IEnumerator Start () {
		cells = new List<BD_StickerDBThumb>();

		// The room level counts from 1. Level 3 gives index 2, so sets 2, 1 and 0 are listed;
		// level 0 gives -1 and the loop adds nothing.
		levelIndex = BD_PlayerData.instance.allabex_level_room-1;

		int _n = 0;
		BRANELORSysUtil.deleteChildren<BD_StickerDBThumb>(grid.transform);
		for(int k = levelIndex ;k>=0;k--){
			_n=0;
			foreach (BDStickerInfo item in BD_StickerManager.instance.stickerSets[k].stickers) {
				BD_StickerDBThumb cell = BRANELORSysUtil.createCenteredChild<BD_StickerDBThumb>(grid.transform,cellPrefab.gameObject);
				cell.transform.localScale=Vector3.one;
				cell.setInventoryDBIndex(k,_n);
				_n+=1;
				grid.Reposition();
				
				cells.Add(cell);
				// Yielding after each cell spreads the building over frames, and the grid is
				// repositioned as each cell arrives.
				yield return null;
			}
		}
	}
	/// <summary>
	/// The subscription is paired with the removal in OnDisable, so the static event holds no
	/// handler while the panel is disabled.
	/// </summary>
	void OnEnable() { 
		BD_CharacterPropsManager.OnInventoryUpdated+=BD_CharacterPropsManager_OnInventoryUpdated;
	}
	
	
	void BD_CharacterPropsManager_OnInventoryUpdated ()
	{
	}
	
	void OnDisable() { 
		BD_CharacterPropsManager.OnInventoryUpdated-=BD_CharacterPropsManager_OnInventoryUpdated;
	} 

	void onToggleInventorypanel(){
		AudioController.Play("sfx_panel_move");
		
		if(panel_status == PANEL_STATUS.hide){
			this.GetComponent<Animator>().SetTrigger("show");			
			panel_status=PANEL_STATUS.show;
		}else if(panel_status == PANEL_STATUS.show){
			this.GetComponent<Animator>().SetTrigger("hide");
			panel_status=PANEL_STATUS.hide;
		}
		
	}
	
	void onClickOutsidepanel(){
		if(panel_status == PANEL_STATUS.show){
			this.GetComponent<Animator>().SetTrigger("hide");
			panel_status=PANEL_STATUS.hide;
		}
	}
}
