/*
 * Drives the three-wheel points spin dialog. Update switches between a free-spin button and a
 * paid-spin button based on the spin recharge timer, except while a spin is running. beginSpin
 * asks the server for the result, charges coins for a paid spin, sets each wheel's landing index,
 * broadcasts doSpin and stops the first wheel a second later. coComplete, started by
 * onCompleteSpin, announces the result and syncs it with GameProgressManager.
 */
using UnityEngine;
using System.Collections;
using KKUnityExtension;

public class UIMCSSpinBox : UIMCSMessageBox {
	
	public UILabel lblPosition;

	public UIMCSAnimation grabBtnAnimation;
	
	public SpinWheelControl firstWheel;
	
	public UILabel lblFreeCouponCnt;
	
	public UIImageButton btnPickFree;
	public UIImageButton btnPickCharge;
	public UIImageButton btnClose;
	
	public SpinWheelControl[] wheels;
	
	bool canSpin = false;
	bool isSpinning = false;
	bool isPanelDown = false;
	
	int[] prizeChanceMap;

	int MAX_CHANCE_CNT = 1000;
	
	public UIPanel pnlSpinFull;
	public UIPanel pnlSpinCharging;
	public UIPanel pnlChargeInstruction;
	public UIPanel pnlFreeAvailableInstruction;
	
	public int prizeCount;
	
	float yHidden = 600;
	
	Hashtable gachaResult;
	
	int spin_price;
	
	public UISprite bgLightBeam1;
	public UISprite bgLightBeam2;
	
	void Start () {
		base.Start();
		
		// The price is read once at Start; both the charge button title and the coin charge use
		// this copy.
		spin_price = GameProgressManager.GetInstance().spinPrice;
		
		isSpinning = false;
		isPanelDown = false;
		
		btnPickCharge.setTitle(
			TextManager.GetText("BTN_SPIN_CHARGE_TITLE").Replace("##", ""+spin_price.ToString(AppConfig.kScoreFormat) )
		);
		
		canSpin = true;	
		
		arrangeButtons();
		
		setupPrize();
		
		if ( bgLightBeam1 ){
			bgLightBeam1.gameObject.SetActive(false);
		}
		if ( bgLightBeam2 ){
			bgLightBeam2.gameObject.SetActive(false);
		}
	}
	
	void Update () {
		

		// isSpinning인 경우에는... 회전이 종료되기까지 대기 상태가 발생하면 안된다.
		if ( !isSpinning) {
			canSpin = GameStatManager.instance.needUpdateSpinChageRemaingTime() == false;
			arrangeButtons();
		}
		
		// The instruction and status panels follow the recharge state every frame, even during a
		// spin.
		bool isCharging = GameStatManager.instance.needUpdateSpinChageRemaingTime();
		
		pnlChargeInstruction.gameObject.SetActive( isCharging );
		pnlFreeAvailableInstruction.gameObject.SetActive( isCharging == false );
		pnlSpinFull.gameObject.SetActive( isCharging == false );
		pnlSpinCharging.gameObject.SetActive( isCharging );
		
	}

	void setupPrize(){
		prizeChanceMap = new int[MAX_CHANCE_CNT];
		
		// 등록되어 있는게 자동으로 -1 표기될수 있도록 초기화
		for (int i=0; i < prizeChanceMap.Length; i++){
			prizeChanceMap[i] = -1;
		}
	}
	
	private void arrangeButtons(){
		// Grab button
		if ( canSpin ){
			grabBtnAnimation.SetAnimate(true);

			btnPickFree.gameObject.SetActive(true);

			btnPickCharge.gameObject.SetActive(false);
			
			// While a free spin can be taken, the close button hides only during a running spin.
			btnClose.gameObject.SetActive( !isSpinning );
		} else {
			grabBtnAnimation.SetAnimate(false);

			btnPickFree.gameObject.SetActive(false);

			btnPickCharge.gameObject.SetActive(true);
			
			btnClose.gameObject.SetActive( true );
		}
		
		// coin
		updateFreeCouponCnt();
	}
	
	private bool isWonPrize( int prizeIndex){	
		// The server's image index counts as a prize when it is 0 or more; a negative index means
		// no win.
		return prizeIndex > -1;
	}
	
	private void updateFreeCouponCnt(){
		lblFreeCouponCnt.text = ( KKHomeManager.instance.getPointsPrizeCount().ToString() );
	}
	
	public void cancelDialog(){
		
	}
	
	
	IEnumerator beginSpin( bool isFreeSpin ){
		
		// 특수 효과 켜기
		if (bgLightBeam1) bgLightBeam1.gameObject.SetActive(true);
		if (bgLightBeam2) bgLightBeam2.gameObject.SetActive(true);
		
		print ("beginSpin");
		
		// Set at once, so Update stops changing canSpin and the buttons while the server request
		// is pending.
		isSpinning = true;	
		
		bool needSpin = false;

		// 서버가 당첨품을 지정한다. 클라이언트는 알 수 없다.
		{
			MCSWWW branelorWWW = new MCSWWW( BRANELORServerUtil.instance.getURL_spin_wheel("points"));
			
			yield return StartCoroutine(BRANELORServerUtil.instance.coRequestWWW( branelorWWW ) );
			// On a failed request nothing is charged and needSpin stays false, so isSpinning is
			// cleared and the wheels never start.
			if ( branelorWWW.wwwStatus == MCSWWW.WWW_STATUS.ok ){
				gachaResult = DorroRix.MiniJSON.jsonDecode( branelorWWW.www.text )	as Hashtable;
				Hashtable gacha = gachaResult["gacha"] as Hashtable;

				prizePicked = int.Parse( gacha["image"].ToString() );

				if ( !isFreeSpin ){
					KKHomeManager.instance.consumeBudget( spin_price, GameProgressManager.PRICE_TYPE.coins, true);
				}

				Hashtable money = (gachaResult["money"] as Hashtable);
				if( money != null ){
					GameStatManager.instance.onSpinResultArrived(money);
				}
				
				needSpin = true;
			}
		}
		

		
		if ( needSpin ){
			if ( isWonPrize(prizePicked) ){
				// 서버 지정 상품으로 스핀 한다.
				print (" WON PRIZE: " + prizePicked);
				wheels[0].setPrizeIndex(prizePicked);
				wheels[1].setPrizeIndex(prizePicked);
				wheels[2].setPrizeIndex(prizePicked);
				
			} else {
				// For a loss, indexes are built so the three wheels never all match: prizeFake2
				// lies 1 to prizeCount/2 - 1 steps past prizeFake, and prizeFake3 lies further on.
				// With prizeCount 8, the first offset is 1 to 3 and the second is always 1.
				int prizeFake = Random.Range(0, prizeCount);
				int prizeFake2 = getPrizeIndexAdd(prizeFake, Random.Range(1, prizeCount/2 ) );
				int prizeFake3 = getPrizeIndexAdd(prizeFake2, Random.Range(1, prizeCount/4 ) );
				
				// Random.value is redrawn at each test. That gives odds of about 0.33, 0.22 and
				// 0.15 for the three layouts with one odd wheel, and about 0.30 for the
				// all-different layout.
				if (Random.value < 0.33f ){
					wheels[0].setPrizeIndex(prizeFake);
					wheels[1].setPrizeIndex(prizeFake);
					wheels[2].setPrizeIndex(prizeFake2);// 하나만 다르다.
				} else if (Random.value < 0.33f ){
					wheels[0].setPrizeIndex(prizeFake);
					wheels[1].setPrizeIndex(prizeFake2);
					wheels[2].setPrizeIndex(prizeFake);// 하나만 다르다.
				} else if (Random.value < 0.33f ){
					wheels[0].setPrizeIndex(prizeFake2);
					wheels[1].setPrizeIndex(prizeFake);
					wheels[2].setPrizeIndex(prizeFake);// 하나만 다르다.
				} else {
					// 세개 다르게
					// 다른걸 다르도록 한다. (두개같고 하나다른 케이스를 제외하도록)
					if ( prizeFake3 == prizeFake ){
						// Moves the third wheel off the first wheel's symbol.
						prizeFake3 = getPrizeIndexAdd(prizeFake3, 1);
					}
					wheels[0].setPrizeIndex(prizeFake);
					wheels[1].setPrizeIndex(prizeFake2);
					wheels[2].setPrizeIndex(prizeFake3);
				}
				
			}
			
			gameObject.BroadcastMessage("doSpin", SendMessageOptions.DontRequireReceiver);		
			
			isSpinning = true;
			
			yield return new WaitForSeconds(1);
			
			beginStop();
		} else {
			// 실패시
			isSpinning = false;
		}
	}
	
	
	private int getPrizeIndexAdd( int n, int addnum ){
		
		n = n + addnum;
		// Wraps only once: with prizeCount 8, index 6 plus 3 gives 1.
		if ( n >= prizeCount ){
			n = n - prizeCount;
		}
		return n;
	}
	
	
	public void onCompleteSpin(){
		 
		StartCoroutine(coComplete());
		
	}

	private IEnumerator coComplete(){
		
		// 앞차트의 스핀 빛.
		if (bgLightBeam1) bgLightBeam1.gameObject.SetActive(false);
		if (bgLightBeam2) bgLightBeam2.gameObject.SetActive(false);
		
		// force set 
		isSpinning = false;
		
		yield return null;
		// re: set
		canSpin = GameStatManager.instance.needUpdateSpinChageRemaingTime() == false;
		arrangeButtons();
		
		if ( AppConfig.isSandBox ){
			print ("WON PRIZE:" + prizePicked);
		}
		if ( isWonPrize(prizePicked) ){
			AudioController.Play("loading_panel", 1.0f);
			AudioController.Play("slot_win");
			
			// Only the gacha msg is shown here; the whole gachaResult goes to syncResult below,
			// for wins and losses alike.
			Hashtable gacha = gachaResult["gacha"] as Hashtable;
			Hashtable money = gachaResult["money"] as Hashtable;
			Hashtable items = gachaResult["items"] as Hashtable;
			
			KakaoLBManager.instance.alert(TextManager.GetText("SPIN_WIN_TITLE"), gacha["msg"].ToString() );
			
		} else {
			// When zero
			AudioController.Play("slot_noluck");
			KakaoLBManager.instance.toast(TextManager.GetText("SPIN_NOLUCK_TITLE"), TextManager.GetText("SPIN_NOLUCK_BODY"));		
		}
		
		GameProgressManager.GetInstance().syncResult( gachaResult );
	}

	/// <summary>
	/// Ignored while a spin runs; otherwise it runs a free spin, which charges nothing.
	/// </summary>
	IEnumerator onClickFreeSpin(){		// called from spinPnl Button
		if ( isSpinning ) {
			
		} else {
			isChargedSpin = false;
			
			yield return StartCoroutine(beginSpin(true));
		}
	}
	/// <summary>
	/// Server-chosen image index from the last successful request; a failed request leaves the
	/// previous value in place.
	/// </summary>
	private int prizePicked;

	void beginStop(){
		firstWheel.stop();
	}
	
	private void onClickCharge(){
		
		if ( isSpinning )return;
				
		AudioController.Play("slot_btn");
		
		// Without enough coins, the coin shop confirmation opens instead and no spin starts.
		if ( KKHomeManager.instance.hasEnoughBudget( spin_price, GameProgressManager.PRICE_TYPE.coins ) ){
			// Coins are taken once the spin request succeeds.
			canSpin = true;	
			isSpinning = true;	
			
			// rotate by charging method.
			StartCoroutine( doChargedSpin() ); 
			
		} else {
			// no money! 코인샵
			StartCoroutine( KKHomeManager.instance.confirmOpenBudgetShop( GameProgressManager.PRICE_TYPE.coins ) );	
		}	
	}
	
	private void onClickBuyCoin(){
		if ( isSpinning == false ){
		}
	}
	
	private bool isChargedSpin = false;
	
	IEnumerator doChargedSpin(){
		isChargedSpin = true;
		yield return StartCoroutine(beginSpin(false));
		yield return new WaitForSeconds(1);
		beginStop();
	}
	
	private void onClickClose(){
		onClickBtnNegative();
	}
}
