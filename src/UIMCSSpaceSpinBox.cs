/*
 * Runs a one-shot space-mode spin. show fades the box in, starts the wheels with a result chosen
 * in advance, asks the first wheel to stop half a second later, and returns once coComplete sets
 * btnPressed. coComplete, started by onCompleteSpin, shows the result text and records whether
 * space mode should be entered.
 */
using UnityEngine;
using System.Collections;

public class UIMCSSpaceSpinBox : UIMCSMessageBox {

	public UIMCSAnimation grabBtnAnimation;
	
	public SpaceSpinWheelControl firstWheel;
		
	public SpaceSpinWheelControl[] wheels;
	
	bool canSpin = false;
	bool isSpinning = false;
	bool isPanelDown = false;
	
	public int prizeCount;

	public UISprite bgLightBeam1;
	public UISprite bgLightBeam2;
	
	public UILabel lblSpinResult;
	
	private bool isWinSpaceSpin;
	private int prizePicked;
	
	void Start () {
		base.Start();
		isSpinning = false;
		canSpin = true;		
			
		lblSpinResult.gameObject.SetActive(false);
	}
	
	void Update () {
	}

	public IEnumerator show(){
		AudioController.Play("dialog_alert");

		this.btnPressed = false;
		
		
		iTween.ValueTo(gameObject,  
			iTween.Hash("from", 0, "to", 1, "time", 0.3f, "onupdate", "OnFadeInUpdate"));
		
		// Scale Up
		iTween.ScaleFrom(pnlMessageBox.gameObject, 
					iTween.Hash("scale", Vector3.one * 0.7f, "time", 0.3f, "easetype", "spring"));
		
		
		// ハンズはバウンスでいろいろ回す。
		StartCoroutine(beginSpin());
		
		yield return new WaitForSeconds(0.5f);	
		
		
		beginStop();
		
		// アニメーションが終わるまで待つ
		while ( this.btnPressed == false){
			yield return null;
		}
		

	}
	
	private void setupPrize(){
	}
	
	IEnumerator beginSpin(){
		
		bgLightBeam1.gameObject.SetActive(true);
		bgLightBeam2.gameObject.SetActive(true);
		
		print ("beginSpin");
		
		// The outcome is decided here, before any wheel moves. A random value above
		// spaceModeSpinWinningChance wins and sends the first wheel to index 0; otherwise it lands
		// on index 1.
		isWinSpaceSpin = Random.value > GameProgressManager.GetInstance().spaceModeSpinWinningChance;
		if(	isWinSpaceSpin ){
			wheels[0].setPrizeIndex(0);
		}
		else{
			// 공백		
			wheels[0].setPrizeIndex(1);
		}
		// Sends doSpin to this object and every child; objects without that method are skipped.
		gameObject.BroadcastMessage("doSpin", SendMessageOptions.DontRequireReceiver);				
				
		yield return null;	
	}
	
	
	private int getPrizeIndexAdd( int n, int addnum ){
		
		n = n + addnum;
		// Wraps only once: with prizeCount 8, n 6 plus 3 gives 1, so addnum is expected to stay
		// below prizeCount.
		if ( n >= prizeCount ){
			n = n - prizeCount;
		}
		return n;
	}
	
	
	public void onCompleteSpin(){
		 
		StartCoroutine(coComplete());
		
	}
	

	private IEnumerator coComplete(){
		// force set 
		isSpinning = false;
		
		yield return null;
		
		lblSpinResult.gameObject.SetActive(true);
		if(isWinSpaceSpin){
			lblSpinResult.text = TextManager.GetText("SPIN_SAPCE_RESULT_SUCCESS");

			bgLightBeam1.gameObject.SetActive(true);
			bgLightBeam2.gameObject.SetActive(true);					
			GameProgressManager.GetInstance().shouldEnterSpaceMode = true;		
		}
		else{
 			lblSpinResult.text = TextManager.GetText("SPIN_SAPCE_RESULT_FAIL"); 			
			bgLightBeam1.gameObject.SetActive(false);
			bgLightBeam2.gameObject.SetActive(false);
			GameProgressManager.GetInstance().shouldEnterSpaceMode = false;			
		}
		yield return null;

		AudioController.Play("tada");
		iTween.ScaleFrom( lblSpinResult.gameObject, iTween.Hash( "scale", new Vector3(60f,60f,1f) , "time", 0.3f ));
		yield return new WaitForSeconds(1f);
		// Setting btnPressed ends the wait loop in show about one second after the result appears,
		// with no button press needed.
		btnPressed = true;
	}

	void beginStop(){
		firstWheel.stop();
	}

	private void onClickBuyCoin(){
		if ( isSpinning == false ){
		}
	}
}
