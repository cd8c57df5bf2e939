using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpaceSpinWheelControl : MonoBehaviour
{
	public float cellHeight;
	private float centerY;
	public UISprite cellTop;
	public UISprite cellBottom;

	private int topSpriteNmIndexRnd;
	private bool needStop;
	
	private float spinStepTime;

	public bool hasSound;

	/// <summary>
	/// Random.Range(0, iconCount) and goalIndex both index this array, so prizeCount must not
	/// exceed its six entries.
	/// </summary>
	string[] spinicon_nm = {"sh_space_success", "sh_space_fail", "sh_space_fail", "sh_space_success", "sh_space_fail", "sh_space_success"}; 

	
	public SpaceSpinWheelControl nextWheel;
	int iconCount;

	public UIMCSSpaceSpinBox spinBox;

	private bool isLastStep;
	public float stopTime;
	public int goalIndex;

	public UILabel itemNm;
	// Use this for initialization
	void Start ()
	{
		centerY = transform.localPosition.y;

		iconCount = spinBox.prizeCount;

		setSprite(cellBottom, UnityEngine.Random.Range(0, iconCount));
		itemNm.text = string.Empty;
	}


	public void setPrizeIndex(int n){
		goalIndex = n;
	}
	
	
	void doSpin(){
		needStop = false;
		isLastStep = false;

		itemNm.text = string.Empty;
		spinStepTime = 0.1f;
		setSprite(cellBottom, UnityEngine.Random.Range(0, iconCount));
		spin(spinStepTime);
	}


	/// <summary>
	/// Each step slides the wheel down a fraction of a cell; onSpinStep then snaps it back and
	/// moves the top icon down, so it appears to scroll.
	/// </summary>
	void spin(float time){
		if(!isLastStep){
			topSpriteNmIndexRnd = UnityEngine.Random.Range(0, iconCount);
		}else{
			topSpriteNmIndexRnd = goalIndex;
		}
		setSprite(cellTop, topSpriteNmIndexRnd);
		if(!isLastStep){
			
			iTween.MoveBy(gameObject, iTween.Hash("y", (cellHeight*0.0025f)*-1, "islocal", true, 
			                                      "time",time, "easetype","linear", "oncompletetarget", gameObject, "oncomplete","onSpinStep"));	
		}else{
			
			iTween.MoveBy(gameObject, iTween.Hash("y", (cellHeight*0.0025f)*-1, "islocal", true, 
			                                      "time",time* 1.6f, "easetype","spring", "oncompletetarget", gameObject, "oncomplete","onSpinStep"));	
		}

		if(hasSound){
			if(!isLastStep){
				AudioController.Play("slot_wheel");	
			}else{
				AudioController.Play("slot_btn", 0.7f, 0, 0);
			}
		}
	}
	
	void onSpinStep(){
		setSprite(cellBottom, topSpriteNmIndexRnd);
		gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, centerY, gameObject.transform.localPosition.z);
		// Steps lengthen by 0.1 s only after stop(). With stopTime 0.5, steps run 0.2, 0.3, 0.4,
		// then a last spring step of 0.5 × 1.6 = 0.8 s lands on goalIndex.
		if(needStop)spinStepTime+=0.1f;
		if(spinStepTime < stopTime) {
			
		spin(spinStepTime);
		}else{
			if(!isLastStep){
				isLastStep = true;
				spin(spinStepTime);
				StartCoroutine(coStopSound());
			}else{

				onWheelStop();

			}
		}
	}

	void setSprite(UISprite sprite, int n)
	{
		sprite.spriteName = spinicon_nm[n].ToString();
		sprite.transform.localScale = new Vector3(cellHeight, cellHeight, 1f);
		sprite.MakePixelPerfect();
	}	
	
	public void stop(){
		needStop = true;
	}

	IEnumerator coStopSound(){
		yield return new WaitForSeconds(0.3f);
		AudioController.Play("slot_stop");
		AudioController.Play("slot_btn");
	}

	void onWheelStop(){
		itemNm.text =  TextManager.GetText ("SPIN_SPACE_PRIZE_NM_" + goalIndex.ToString("00")) ;

		// Wheels land one after another, and only the last one tells spinBox the spin is done.
		if(nextWheel != null){
			nextWheel.stop();
		}else{
			spinBox.onCompleteSpin();
		}

	}

}
