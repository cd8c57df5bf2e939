/*
 * Animates one slot-machine reel. Each step puts a random icon in the top cell and slides the reel
 * down with iTween. onSpinStep then copies that icon into the bottom cell and snaps the reel back,
 * so the motion repeats seamlessly. After stop() is called, each step gets longer until stopTime
 * is reached, and one final spring step shows the icon for goalIndex. When the reel settles it
 * shows the prize name, then either stops the next wheel or tells spinBox the spin is complete.
 */
using UnityEngine;
using System.Collections;

public class SpinWheelControl : MonoBehaviour {
	
	public float cellHeight;
	public float iconWidth;
	
	private float centerY;
	private string[] spinicon_nm = new string[] {"BK_GUI_coin_02","BK_GUI_coin_03","BK_GUI_coin_04",
								"BK_GUI_coin_05","BK_GUI_item_04","BK_GUI_item_05",
								"BK_GUI_item_06", "BK_GUI_item_07"};
	public UISprite cellTop;
	public UISprite cellBottom;
	private int topSpriteNmIndexRnd;
	
	private bool needStop=false;
	private float spinStepTime;
	public bool hasSound;
	
	public SpinWheelControl nextWheel;
	private int iconCount;
	public UIMCSSpinBox spinBox;
	private bool isLastStep = false;
	public float stopTime;
	public int goalIndex;	
	
	public UILabel itemNm;	
	
	

	// Use this for initialization
	void Start () {
		
		// Every step snaps the reel back to this starting height after it moves down.
		centerY = this.transform.localPosition.y;
		
		iconCount = spinBox.prizeCount;
		
		setSprite(cellBottom, Random.Range(0,iconCount));
		itemNm.text=string.Empty;
		
	
	}
	
	public void setPrizeIndex(int n){
		goalIndex = n;
	}
	
	private void doSpin(){
		
		needStop=false;
		isLastStep = false;
		itemNm.text=string.Empty;
		
		
		spinStepTime = 0.1F;
		setSprite(cellBottom, Random.Range(0,iconCount));
		spin(spinStepTime);
		
	}
	
	private void spin(float time){
		
		if(!isLastStep) {
			topSpriteNmIndexRnd = Random.Range(0,iconCount);
		} else {
			// goalIndex is one-based: a goal of 3 shows sprite index 2.
			topSpriteNmIndexRnd = goalIndex -1;
		}			
		setSprite(cellTop, topSpriteNmIndexRnd);
		if(!isLastStep){
			// The reel moves by cellHeight times 0.0025, and the oncomplete callback to onSpinStep
			// keeps the loop going.
			iTween.MoveBy(this.gameObject, iTween.Hash("y", -cellHeight*0.0025F, "islocal", true, 
			"time", time, "easetype", "linear",  "oncompletetarget", this.gameObject,
			"oncomplete", "onSpinStep")); 
		} else {
			iTween.MoveBy(this.gameObject, iTween.Hash("y", -cellHeight*0.0025F, "islocal", true, 
			"time", time*1.6F, "easetype", "spring",  "oncompletetarget", this.gameObject,
			"oncomplete", "onSpinStep")); 	
		}
		
		if(hasSound) {
			if(!isLastStep) {
				AudioController.Play("slot_wheel");
			} else {
				AudioController.Play("slot_btn", 0.7F, 0, 0);
			}
		}
	}
	
	private void onSpinStep(){
		
		setSprite(cellBottom, topSpriteNmIndexRnd);
		
		this.gameObject.transform.localPosition = new Vector3(this.gameObject.transform.localPosition.x, centerY, this.gameObject.transform.localPosition.z);
		
		if(needStop){
		
			// Before stop() the step time stays at 0.1. With stopTime 0.45, later steps last about
			// 0.2, 0.3 and 0.4, and then the last step starts.
			spinStepTime +=0.1F;
		}
		
		if(spinStepTime<stopTime){
			spin(spinStepTime);
		}else if(!isLastStep){
			isLastStep = true;
			spin(spinStepTime);			
			StartCoroutine(coStopSound());
		} else {
			onWheelStop();
		}
		
		
	}
	
	private void setSprite(UISprite sprite, int n){
		sprite.spriteName = spinicon_nm[n].ToString();
		sprite.transform.localScale = new Vector3(iconWidth, iconWidth, 1);
	}
	
	public void stop(){
		needStop = true;	
	}
	
	private IEnumerator coStopSound() {		
		yield return new WaitForSeconds(0.3F);		
		AudioController.Play("slot_stop");
		AudioController.Play("slot_btn");	  
	}
	
	private void onWheelStop(){	
		// The key uses a two-digit index, so goalIndex 7 reads "SPIN_PRIZE_NM_07".
		itemNm.text = TextManager.GetText("SPIN_PRIZE_NM_"+goalIndex.ToString("00"));
		// Each wheel stops the next only after it settles itself, so the reels stop one after
		// another.
		if(nextWheel!=null){			
			nextWheel.stop();
		} else {
			spinBox.onCompleteSpin();
		}
	}
					 
}
