/*
 * Builds a grid of pet cells and keeps the selected shop tab and the frame's display in step.
 * Start creates one cell for each index from 0 through AppConfig.MAX_PET_INDEX, all at level 1,
 * repositioning the grid after each one, and then broadcasts onActivePetChanged. OnEnable
 * subscribes to logout, reselects activeTab and tells planeFrame to update its state. OnDisable
 * removes the logout subscription.
 */
using UnityEngine;
using System.Collections;

public class PetChangePanelController : MonoBehaviour {
	public GameObject planeCell;
	public UIGrid grid;
	public UIDraggablePageAddtion draggable;
	public UISprite uiLock;
	public UILabel uilblWeaponLevel;
	public UILabel uilblWeaponLevelTitle;
	public GameObject planeFrame;
	
	public ShopTabControl shopTab;
	public int activeTab;
	public int lastPage;
	
	void Start () {
		
		for(int i=0;i<=AppConfig.MAX_PET_INDEX;i++){
			print (" *********************   addPet: "+i);
			addCell(i,1);
			grid.Reposition();
		}
		
		
		gameObject.BroadcastMessage("onActivePetChanged");		
	}
	
	
	IEnumerator coStart(){
		
		yield return null;
	}
	
	
	
	public void OnEnable(){
		KakaoManager.OnLogout+=onLogout;
		
		if(shopTab!=null){
			shopTab.selectTab(activeTab);
		}
		updateState();
	}

	
	
	public void OnDisable(){
		KakaoManager.OnLogout-=onLogout;
	}

	public void onLogout(){
		
	}
	
	public void onBack(){
		
	}
	
	
	
	public void addCell(int planeIndex,int weaponLevel){
		// Each cell is a copy of planeCell, parented under the grid with its local transform
		// reset, so the grid layout alone decides where it sits.
		CellPetChangeControl cell=((GameObject)Instantiate(planeCell)).GetComponent<CellPetChangeControl>();				
		BRANELORSysUtil.makeChild(cell.gameObject,grid.gameObject);		
		cell.gameObject.transform.localPosition=Vector3.zero;
		cell.gameObject.transform.localRotation=Quaternion.identity;
		cell.gameObject.transform.localScale=new Vector3(1,1,1);
		cell.load(planeIndex,weaponLevel);
	}
	
	void onGridPageChanged(int page){
		print ("onGridPageChanged:"+page);
		int adjustedPage=page;
	}
	

	void updateState(){
		planeFrame.BroadcastMessage("updateState",SendMessageOptions.DontRequireReceiver);
	}
	
	
	
}
