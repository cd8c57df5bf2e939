/*
 * Keeps a single persistent home-screen controller that holds the player's coin and bill balances,
 * runs in-app and server-side purchases, and shows dialogs, game results and ranking messages.
 * Money is split between an in-memory balance and a running total of unsaved spending. Each
 * consume lowers the balance and grows that total, and a commit or game start writes the figure to
 * PlayerPrefs. Store purchases start in buyGoldbar, come back through the GoogleIABManager events
 * hooked in OnEnable, and end in coOnPurchasedSucceeded, which credits stars and consumes the
 * product. Most UI flows are coroutines that create a UIMCSMessageBox, wait on show(), read
 * dialogResult, then close it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class KKHomeManager : MonoBehaviour
{
	/// <summary>
	/// Inspector flags for emulating or tolerating purchase outcomes.
	/// </summary>
	public bool editorEmulatePurchaseSucceeded;
	public bool editorEmulatePurchaseFailed;
	public bool ignoreProductLoadFail;
	
	/// <summary>
	/// When true, Start seeds product_price_received from default_price_usd before any store prices
	/// arrive.
	/// </summary>
	public bool iapEnabled = false;
	
	/// <summary>
	/// Holds parallel per-product lists (ids, default USD prices, received prices) that Start and
	/// queryInventorySucceededEvent index by the same position.
	/// </summary>
	public BD_ProductIdInfo product_ids_info;
	public bool isBillingSupported;
	public string sfx_purchase_succeeded;

	public int _heart;
    public static KKHomeManager instance;  
    /// <summary>
    /// Set once an inventory query has answered, whether it succeeded or failed; isProductLoaded
    /// tells which.
    /// </summary>
    public bool isProductQuried;
    public bool isProductLoaded;

	/// <summary>
	/// PlayerPrefs keys for the saved balances; the key strings are used as they stand and must not
	/// change, or saved values are lost.
	/// </summary>
	private static string kCoinsInPossession = "DF_COINS_IN_POSSESION";
	private static string kCouponsInPossession = "DF_COPONS_IN_POSSESION";
	private static string kBillsInPossession = "DF_BILLS_IN_POSSESION";
	private static string kPointsInPossession = "DF_POINTS_IN_POSSESION";

	/// <summary>
	/// PlayerPrefs key for the bulk purchase quantity read by getPurchaseQty.
	/// </summary>
	public static string bulk_purchase_playerpref_key = "KDF_BULK_PURCHASE_QTY";
	private static string KDF_WINDRUNNER_REWARD = "KDF_REWARD_WINDRUNNER_TIME";
    private int _purchaseQty;
	
	/// <summary>
	/// Last signed purchase data and signature, stored by onPurchaseSignatureVerifiedEvent.
	/// </summary>
	private string _IAB_SignedData;
	private string _IAB_Signature;

	/// <summary>
	/// Raised by coArrangeNewGame before the game is prepared and the start request is sent;
	/// checked for null first.
	/// </summary>
	public static event System.Action OnNewGameWillStart;
	/// <summary>
	/// Static event for product query listeners.
	/// </summary>
	public static event System.Action OnProductQueried;
	
	public enum KK_MESSAGE_TYPE{
		ticket,
		invitation,
		message
	}
	
	/// <summary>
	/// Prefix for per-user PlayerPrefs keys that hold invitation cooldown end times.
	/// </summary>
	public static string kDF_INVITATION_SENT = "DF_INVITATION_SENT_";
	/// <summary>
	/// User ids still in an invitation cooldown, rebuilt from scratch on every
	/// coRetrieveInvitationsInfo call.
	/// </summary>
	public List<string> InvitedAlready {
		set;get;
	}

	
	/// <summary>
	/// Spending consumed since the last save. PlayerPrefs holds balance plus this amount until the
	/// spend is committed.
	/// </summary>
	public int expenseCoins;
	public int expenseBills;
	/// <summary>
	/// Live balances shown in the UI; restoreMoney derives them as saved value minus pending
	/// expense.
	/// </summary>
	public int  _coins_in_possesion;
	public int  _bills_in_possetion;

	private UIMCSMessageBox gameResultBox;
	private UIMCSMessageBox suggest;
	private UIMCSHighScoreUpdatedBox infoHighscoreUpdated;
	private UIMCSPositionChangedBox infoPositionChanged;
	
	/// <summary>
	/// Commander coupon count, set only from server data in syncMoney.
	/// </summary>
	public int CommanderCouponCnt{
		set;
		get;
	}
	
	/// <summary>
	/// Subscribes to the static billing events. Every handler added here is removed in OnDisable so
	/// the static events keep no reference to a disabled manager.
	/// </summary>
	void OnEnable()
	{
		GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += purchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
	}
	
	void OnDisable()
	{
		GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent -= billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent -= purchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
	}

	
	/// <summary>
	/// The latest Awake wins the static instance, and DontDestroyOnLoad keeps this GameObject alive
	/// across scene loads.
	/// </summary>
	void Awake ()
	{
		instance = this;
		DontDestroyOnLoad (this);
	}
	/// <summary>
	/// Copies default USD prices into the received-price list by index, so default_price_usd must
	/// be at least as long as product_price_received. Store prices found later overwrite these
	/// entries.
	/// </summary>
	IEnumerator Start(){
		if(iapEnabled){
			// default to product price USD
			for(int i = 0;i<product_ids_info.product_price_received.Count;i++){
				product_ids_info.product_price_received[i] = product_ids_info.default_price_usd[i];
			}
		}
		
		yield return null;
	}
/// <summary>
/// Records billing support reported by the store plugin; billingNotSupportedEvent clears it.
/// </summary>
private void billingSupportedEvent()
{
	print( "billingSupportedEvent:" );
    isBillingSupported = true;
}


private void billingNotSupportedEvent( string error )
{
	print( "billing not SupportedEvent:" + error );
    isBillingSupported = false;
}

	/// <summary>
	/// Exchanges bills for coins through the server. Shop entry n gives the bill price and coin
	/// quantity. No local deduction happens here: balances come from syncResult on a good reply.
	/// With too few bills it offers the bill shop instead.
	/// </summary>
	public IEnumerator buyCoin(int n){
		int price = GameProgressManager.GetInstance().getCoinShop_Price(n);
		int qty = GameProgressManager.GetInstance().getCoinShop_Qty(n);
		if(hasEnoughBudget(price,GameProgressManager.PRICE_TYPE.bills)){
			MCSWWW www = new MCSWWW( BRANELORServerUtil.instance.getURL_exchange(GameProgressManager.PRICE_TYPE.bills,GameProgressManager.PRICE_TYPE.coins,price,qty) );
			// The loading overlay covers only the network wait and is cleared before the result is
			// checked, so a failed request just returns silently.
			KKHomeTools.setLoading(true);
			yield return StartCoroutine(BRANELORServerUtil.instance.coRequestWWW(www));
			KKHomeTools.setLoading(false);
			if(www.wwwStatus == MCSWWW.WWW_STATUS.ok){
				Hashtable jRes =  DorroRix.MiniJSON.jsonDecode(www.www.text) as Hashtable;
				GameProgressManager.GetInstance().syncResult(jRes);
				// "##" in the localized text becomes the coin quantity, e.g. qty 500 gives "...
				// 500 ...".
				toast(TextManager.GetText("PURCHASE_COMPLETE"),TextManager.GetText("PURCHASE_COINS_COMPLETE").Replace("##",qty.ToString()));
			}
		}
		else{
			yield return StartCoroutine(confirmOpenBudgetShop(GameProgressManager.PRICE_TYPE.bills));
		}
	}
	/// <summary>
	/// Starts a store purchase for product index n. The wait overlay set here stays up until a
	/// success, cancel or failure callback clears it.
	/// </summary>
	public IEnumerator buyGoldbar(int n){
		KKHomeTools.setLoadingWaitPurchase(true);
		GoogleIAB.purchaseProduct(product_ids_info.getProductId(n));
		yield return null;
	}
	
	/// <summary>
	/// Success callback for the Wpay flow; the string it gets is passed on as the product id used
	/// to look up the charge amount.
	/// </summary>
	void handleOnWpayPurchaseSucceeded (string buyResult){
		print ("handleOnWpayPurchaseSucceeded:"+buyResult);
		StartCoroutine(cohandleOnWpayPurchaseSucceededd(buyResult));
	}
	
	/// <summary>
	/// Credits stars for the product (0 when the id is not in product_ids_info) and clears only the
	/// plain loading overlay before the alert.
	/// </summary>
	IEnumerator cohandleOnWpayPurchaseSucceededd(string productId){
		
		AudioController.Play(sfx_purchase_succeeded);
		BD_PlayerData.instance.addStar(getCoinChargeValues(productId));
		
		KKHomeTools.setLoading(false);
		
		alert(TextManager.GetText("PURCHASE_BILLS_COMPLETE_TITLE"),TextManager.GetText("PURCHASE_BILLS_COMPLETE_BODY"));
		
		yield return null;
	}
	
	/// <summary>
	/// Cancel clears both overlays and shows no message.
	/// </summary>
	void handleOnWpayPurchaseCancelled(){
		print ("handleOnWpayPurchaseCancelled");
		KKHomeTools.setLoadingWaitPurchase(false);
		KKHomeTools.setLoading(false);
	}

	void handleOnWpayPurchaseFailed(){
		print ("handleOnWpayPurchaseFailed");
		StartCoroutine(cohandleOnWpayPurchaseFailed());
	}
	
	
	/// <summary>
	/// Playcn success takes the same path as the Wpay handler: sound, star credit, overlay off,
	/// alert.
	/// </summary>
	void handleOnPlaycnPurchaseSucceeded (string buyResult){
		print ("handleOnPlaycnPurchaseSucceeded:"+buyResult);
		StartCoroutine(cohandleOnPlaycnPurchaseSucceededd(buyResult));
	}
	
	IEnumerator cohandleOnPlaycnPurchaseSucceededd(string productId){
		
		AudioController.Play(sfx_purchase_succeeded);
		BD_PlayerData.instance.addStar(getCoinChargeValues(productId));
		
		KKHomeTools.setLoading(false);
		
		alert(TextManager.GetText("PURCHASE_BILLS_COMPLETE_TITLE"),TextManager.GetText("PURCHASE_BILLS_COMPLETE_BODY"));
		
		yield return null;
	}
	
	void handleOnPlaycnPurchaseCancelled(){
		print ("handleOnPlaycnPurchaseCancelled");
		KKHomeTools.setLoadingWaitPurchase(false);
		KKHomeTools.setLoading(false);
	}

	/// <summary>
	/// The Playcn failure shares the Wpay failure coroutine, so both show the same dialog.
	/// </summary>
	void handleOnPlaycnPurchaseFailed(){
		print ("handleOnPlaycnPurchaseFailed");
		StartCoroutine(cohandleOnWpayPurchaseFailed());
	}
	
	/// <summary>
	/// Clears both overlays before the failure box so the dialog is not hidden behind them, then
	/// waits for the OK press.
	/// </summary>
	IEnumerator cohandleOnWpayPurchaseFailed(){

		KKHomeTools.setLoading(false);
		KKHomeTools.setLoadingWaitPurchase(false);
		
		UIMCSMessageBox box = KKHomeTools.createMsgBox(TextManager.GetText("PURCHASE_FAILED_TITLE"),TextManager.GetText("PURCHASE_FAILED_BODY"),"OK",string.Empty);
		yield return StartCoroutine(box.show());
		box.close();
		
	}

/// <summary>
/// Routes a spend to bills or coins; other price types do nothing. With commit, the same price is
/// taken back out of the pending expense and the result saved. After a successful consume the spend
/// is then permanent in PlayerPrefs, not just in memory.
/// </summary>
public void consumeBudget(int price,GameProgressManager.PRICE_TYPE prty,bool commit){
	if(prty == GameProgressManager.PRICE_TYPE.bills){
		consumeBills(price);
		if(commit){ commitBills(price); }
	}
	else if(prty == GameProgressManager.PRICE_TYPE.coins){
		consumeCoins(price);
		if(commit){ commitCoins(price); }
	}
}

/// <summary>
/// Fire-and-forget wrapper; callers get the answer only through the callbacks.
/// </summary>
public void confirm(string title,string body,Action onYes, Action onNo){
	StartCoroutine(coConfirm(title,body,onYes,onNo));
}
/// <summary>
/// Any result other than yes, including a dismissal, runs onNo, so both callbacks must be non-null.
/// </summary>
IEnumerator coConfirm(string title,string body,Action onYes, Action onNo){
	
		UIMCSMessageBox box = KKHomeTools.createMsgBox(title,body,TextManager.GetText("YES"),TextManager.GetText("NO"));
		
	yield return StartCoroutine(box.show());
	
		UIMCSMessageBox.UIMCS_MESSAGEBOX_RESULT result = box.dialogResult;
		box.close();
		
		if(result == UIMCSMessageBox.UIMCS_MESSAGEBOX_RESULT.yes){
			onYes();
		}
		else{
			onNo();
		}
}
	
	public void alert(string title,string body){
		StartCoroutine(coAlert(title, body));
	}

/// <summary>
/// The z argument is passed on to createMsgBox; alertAlarms uses -14 and the refund alert -10.
/// </summary>
public void alert(string title,string body,float z){
	StartCoroutine(coAlert(title, body, z));
}

public void toast(string title,string body){
	StartCoroutine(coToast(title, body));
}	


/// <summary>
/// Coroutine form for callers that must wait until the alert is dismissed, as alertAlarms does to
/// show alarms one at a time.
/// </summary>
public IEnumerator coAlert(string title,string body){

	UIMCSMessageBox box = KKHomeTools.createMsgBox(title,body,TextManager.GetText("DIALOG_OK"),string.Empty);
	
	yield return StartCoroutine(box.show());
	box.close();
	
}

public IEnumerator coAlert(string title,string body,float z){
	UIMCSMessageBox box = KKHomeTools.createMsgBox(title,body,TextManager.GetText("DIALOG_OK"),string.Empty,z);
	
	yield return StartCoroutine(box.show());
	box.close();
	
	
}
	
/// <summary>
/// A toast has no button labels and passes 1.0f to show, unlike the alerts, which wait for OK.
/// </summary>
public IEnumerator coToast(string title,string body){
	
		UIMCSMessageBox box = KKHomeTools.createMsgBox(title,body,string.Empty,string.Empty);

	yield return StartCoroutine(box.show(1.0f));
	box.close();
	
}	
	
	
/// <summary>
/// Logs the store data only in sandbox builds, then fills prices by matching each configured
/// Android id to a returned SKU. Counter i tracks the position in product_ids_android, so a price
/// lands in the slot of the same index, and ids with no SKU keep their earlier (default) price.
/// </summary>
private void queryInventorySucceededEvent( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus )
{
	if (AppConfig.isSandBox){
	Debug.Log( "queryInventorySucceededEvent" );
	}

	if (AppConfig.isSandBox){
	foreach (GooglePurchase purchase in purchases)
		print("GooglePurchase:"+purchase.productId);
	
	foreach (GoogleSkuInfo sku in skus)
		print("GoogleSkuInfo"+sku.productId+" : "+sku.price);
	}
	
	int i=0;
	foreach (string prid in product_ids_info.product_ids_android){
		foreach (GoogleSkuInfo sku in skus)
		{
			if(prid.Equals(sku.productId)){
				product_ids_info.product_price_received[i] = sku.price;
				break;
			}
		}
		i++;
	}
	isProductQuried = true;
	// i equals the number of configured Android ids, so this is true whenever that list is
	// non-empty, even if no SKU matched.
	isProductLoaded = i > 0?true:false;

}


// Failed to load the products from the Market for some reason
private void queryInventoryFailedEvent( string error )
{
	if (AppConfig.isSandBox){
	Debug.Log("queryInventoryFailedEvent: " + error);
	}
	isProductQuried = true;
	isProductLoaded = false;
}


// Purchase happened but is not consumed yet
private void purchaseCompleteAwaitingVerificationEvent( string purchaseData, string signature )
{
	Debug.Log( "purchaseCompleteAwaitingVerificationEvent. purchaseData: " + purchaseData + ", signature: " + signature );
	onPurchaseSignatureVerifiedEvent(purchaseData, signature);
}


/// <summary>
/// Hands the product id to the crediting coroutine, which also consumes the product.
/// </summary>
private void purchaseSucceededEvent(GooglePurchase purchase)
{
	Debug.Log( "purchaseSucceededEvent: " + purchase );
	
	onPurchasedSucceeded(purchase.productId);
}


private void purchaseFailedEvent( string error )
{
	Debug.Log( "purchaseFailedEvent: " + error );
	onPurchaseFailed ();
}


/// <summary>
/// Consume results are only logged; the credit was already given before consumeProduct was called.
/// </summary>
private void consumePurchaseSucceededEvent( GooglePurchase purchase )
{
	Debug.Log( "consumePurchaseSucceededEvent: " + purchase );
}


private void consumePurchaseFailedEvent( string error )
{
	Debug.Log( "consumePurchaseFailedEvent: " + error );
}

/// <summary>
/// Reads the saved bulk quantity, defaulting to 1 when none is saved, and caches it in
/// _purchaseQty.
/// </summary>
public int getPurchaseQty(){
	_purchaseQty = PlayerPrefs.GetInt(bulk_purchase_playerpref_key,1);
	return _purchaseQty;
}
/// <summary>
/// Saves at once so the choice survives a restart.
/// </summary>
public void setPurchaseQty(int qty){
	_purchaseQty = qty;
	PlayerPrefs.SetInt(bulk_purchase_playerpref_key,_purchaseQty);
	PlayerPrefs.Save();
}

/// <summary>
/// Reports the purchase in cents, truncated toward zero, e.g. a report price of "2.50" is sent as
/// 250. float.Parse throws if the stored price text is not a number.
/// </summary>
public void logBuyGoldBar(int pr_index){
	string curr = GameProgressManager.GetInstance().getGoldBar_Currency(pr_index);
	float price = float.Parse(GameProgressManager.GetInstance().getGoldBar_ReportPrice(pr_index));
	string productId = GameProgressManager.GetInstance().getGoldBar_ProductKey(pr_index);
	
	GA.API.Business.NewEvent("Purchase GoldBar",curr,(int)(price*100));
}

public void onPurchaseSignatureVerifiedEvent(string signedData, string signature){
	_IAB_SignedData = signedData;
	_IAB_Signature = signature;
}

/// <summary>
/// Entry point from purchaseSucceededEvent; runs the one-argument crediting coroutine.
/// </summary>
public void onPurchasedSucceeded(string productId){
	
	print ("onPurchasedSucceeded:"+productId);
	StartCoroutine(coOnPurchasedSucceeded(productId));	
}

/// <summary>
/// Server-verified gold bar path. For each gold bar product whose key equals productId it sends the
/// receipt for verification, and on a good reply takes that product's quantity, syncs the result
/// and logs the sale. The closing alert is shown even when nothing matched or verification failed,
/// and then reports a quantity of 0.
/// </summary>
IEnumerator coOnPurchasedSucceeded(string productId,string base64receipt,bool isSandbox){

		KKHomeTools.setLoading(false);
	
	int qty = 0;
	
		for(int i=0;i < GameProgressManager.GetInstance().getGoldBarProductCnt();i++){
		
		string prId = GameProgressManager.GetInstance().getGoldBar_ProductKey(i);
		
		if(!prId.Equals(productId))continue;
			
		MCSWWW www = new MCSWWW( BRANELORServerUtil.instance.getURL_verify_purchase(base64receipt,isSandbox) );
		
		KKHomeTools.setLoading(true);
		yield return StartCoroutine(BRANELORServerUtil.instance.coRequestWWW(www));
		
		KKHomeTools.setLoading(false);
		
		if(www.wwwStatus == MCSWWW.WWW_STATUS.ok){
			qty = GameProgressManager.GetInstance().getGoldBar_Qty(i);
		
			Hashtable jRes =  DorroRix.MiniJSON.jsonDecode(www.www.text) as Hashtable;
			
			GameProgressManager.GetInstance().syncResult(jRes);
			instance.logBuyGoldBar(i);
		}
		}
		alert(TextManager.GetText("PURCHASE_COMPLETE_TITLE"),TextManager.GetText("PURCHASE_GOLDBAR_COMPLETE").Replace("##",qty.ToString()));
		
}
	
	
	/// <summary>
	/// Local crediting path. It plays the sound, adds the charge quantity as stars, consumes the
	/// product so it can be bought again, clears the wait overlay and alerts. An unknown id adds 0
	/// stars but is still consumed.
	/// </summary>
	IEnumerator coOnPurchasedSucceeded(string productId){
		
		AudioController.Play(sfx_purchase_succeeded);
		
		int qty = getCoinChargeValues(productId);
		
	print ("add qty:"+qty);
		BD_PlayerData.instance.addStar(qty);
		
		GoogleIAB.consumeProduct(productId);
		
		KKHomeTools.setLoadingWaitPurchase(false);
		
		alert(TextManager.GetText("PURCHASE_BILLS_COMPLETE_TITLE"),TextManager.GetText("PURCHASE_BILLS_COMPLETE_BODY"));
		yield return null;
	}
	
	/// <summary>
	/// Closes the first open coin shop's message box, if one exists; closeGoldbarShop and
	/// closeGoldbarExtraShop do the same for their panels.
	/// </summary>
	private void closeCoinShop(){
		if(FindObjectOfType(typeof(CoinlShopControl)) != null){
			((FindObjectOfType(typeof(CoinlShopControl))) as CoinlShopControl).gameObject.GetComponent<UIMCSMessageBox>().close();
		}
	}
	
	private void closeGoldbarShop(){
		if(FindObjectOfType(typeof(GoldBarShopControl)) != null){
			((FindObjectOfType(typeof(GoldBarShopControl))) as GoldBarShopControl).gameObject.GetComponent<UIMCSMessageBox>().close();
		}
	}

	private void closeGoldbarExtraShop(){
		if(FindObjectOfType(typeof(UIMCSGoldbarShopExtra)) != null){
			((FindObjectOfType(typeof(UIMCSGoldbarShopExtra))) as UIMCSGoldbarShopExtra).gameObject.GetComponent<UIMCSMessageBox>().close();
		}
	}
	
	
	
	public void onPurchaseCancelled(){
		print ("onPurchaseCancelled");
		KKHomeTools.setLoadingWaitPurchase(false);
	}
	
	/// <summary>
	/// Clears both overlays and shows a refund alert at z -10; the refunded product id is not used.
	/// </summary>
	public IEnumerator onPurchaseRefunded (string prid) {
		KKHomeTools.setLoading(false);
		KKHomeTools.setLoadingWaitPurchase(false);
		alert(TextManager.GetText("PURCHASE_REFUNDED_TITLE"),TextManager.GetText("PURCHASE_REFUNDED_BODY"),-10);
		yield return null;
	}

	/// <summary>
	/// Called from purchaseFailedEvent; clears both overlays before showing the failure alert.
	/// </summary>
	public void onPurchaseFailed(){
		KKHomeTools.setLoadingWaitPurchase(false);
		KKHomeTools.setLoading(false);
		alert(TextManager.GetText("PURCHASE_FAILED_TITLE"),TextManager.GetText("PURCHASE_FAILED_BODY"));
	}
	public void onTransactionRestored(){
		KKHomeTools.setLoadingWaitPurchase(false);
	}
	public void onTransactionRestoreFailed(){
		KKHomeTools.setLoadingWaitPurchase(false);
	}

/// <summary>
/// Deducts only when the balance covers delta, e.g. 100 coins and delta 30 leaves 70 with
/// expenseCoins +30. With delta 120 nothing changes, but the labels are still refreshed. The
/// balance is not saved here; see commitCoins.
/// </summary>
public void consumeCoins(int delta){
if(AppConfig.isSandBox){
	print ("consume :"+delta+"coins");
}
	if(delta <= getCoinsInPossesion()){
		int cip = getCoinsInPossesion();
		cip-=delta;
		instance.setCoinsInPosession(cip);
		
		expenseCoins += delta;
	}
	
if(AppConfig.isSandBox){
	print ("getCoinsInPossesion"+getCoinsInPossesion());
}
	onSyncMoney();
}

/// <summary>
/// Same rule as consumeCoins, for bills.
/// </summary>
public void consumeBills(int delta){
		
	if(delta <= getBillsInPossesion()){
		
		setBillsInPossesion(getBillsInPossesion()-delta);
		expenseBills += delta;
	}
	
	onSyncMoney();
}

/// <summary>
/// Adds to the balance, then commitCoins(0) saves balance plus any pending expense, so the charge
/// survives a restart while unsaved spending stays pending.
/// </summary>
public void chargeCoins(int delta){
	
	setCoinsInPosession(getCoinsInPossesion() + delta);
	commitCoins(0);		
}

public void chargeBills(int delta){
	
	setBillsInPossesion(getBillsInPossesion() + delta);
	commitBills(0);		
}

public int getCoinsInPossesion(){
	return _coins_in_possesion;
}
public int getBillsInPossesion(){
	return _bills_in_possetion;
}
/// <summary>
/// Every balance change goes through onSyncMoney so all money labels redraw.
/// </summary>
public void setCoinsInPosession(int val){
	_coins_in_possesion = val;
	onSyncMoney();
}
public void setBillsInPossesion(int val){
	_bills_in_possetion = val;
	onSyncMoney();
}	
/// <summary>
/// Settles amount of pending bill spending. It adds the rest of the pending expense back in, saves
/// that figure, then subtracts it again. Example: balance 70 after spending 30 with commitBills(0):
/// 100 is saved and 70 restored. With commitBills(30): expense 0, so 70 is saved. PlayerPrefs
/// therefore always holds balance plus unsettled expense, which restoreMoney relies on.
/// </summary>
public void commitBills(int amount){
	expenseBills-=amount;
	setBillsInPossesion(_bills_in_possetion + expenseBills);
	PlayerPrefs.SetInt(kBillsInPossession,_bills_in_possetion);
	PlayerPrefs.Save();
	setBillsInPossesion(_bills_in_possetion - expenseBills);
}
/// <summary>
/// Coin version of commitBills with the same save, add-back and restore order.
/// </summary>
public void commitCoins(int amount){
	expenseCoins-=amount;
	setCoinsInPosession(_coins_in_possesion + expenseCoins);
	
	PlayerPrefs.SetInt(kCoinsInPossession,_coins_in_possesion);
	PlayerPrefs.Save();
	setCoinsInPosession(_coins_in_possesion - expenseCoins);
}
	
/// <summary>
/// Saves the live balances as they are, making all pending spending permanent, then zeroes the
/// expense counters. Used when the server accepts a game start.
/// </summary>
public void commitExpenses(){

	PlayerPrefs.SetInt(kCoinsInPossession,_coins_in_possesion);
	PlayerPrefs.Save();
	
	PlayerPrefs.SetInt(kBillsInPossession,_bills_in_possetion);
	PlayerPrefs.Save();
		
	resetExpenses();
}

public void resetExpenses(){
	expenseBills = 0;
	expenseCoins = 0;
}	


/// <summary>
/// Coupons and points are read straight from PlayerPrefs, where syncMoney last wrote them; 0 when
/// never synced.
/// </summary>
public int getCoupons(){
		return PlayerPrefs.GetInt(kCouponsInPossession,0);
}
public int getPoints(){
		return PlayerPrefs.GetInt(kPointsInPossession,0);
}

/// <summary>
/// Whole hundreds of points, by integer division, e.g. 250 points gives 2.
/// </summary>
public int getPointsPrizeCount(){
		return (int)(getPoints()/100);
}
/// <summary>
/// Points left after the whole hundreds, e.g. 250 gives 50.
/// </summary>
public int getPointsScore(){
		return getPoints() - getPointsPrizeCount()*100;
}


	/// <summary>
	/// Rebuilds balances as saved value minus pending expense, falling back to the AppConfig
	/// defaults when nothing is saved yet.
	/// </summary>
	public void restoreMoney(){
	
		_coins_in_possesion = PlayerPrefs.GetInt(kCoinsInPossession,AppConfig.kCoinsDefaultValue) - expenseCoins;
		_bills_in_possetion = PlayerPrefs.GetInt(kBillsInPossession,AppConfig.kBillsDefaultValue) - expenseBills;
		

		onSyncMoney();
	}
	
	
	/// <summary>
	/// Saves the server's bills, coins, coupons and points, then restoreMoney subtracts any
	/// still-pending local spending from the new figures. A missing key makes ToString on null
	/// throw, and non-numeric text makes int.Parse throw, before anything is saved.
	/// </summary>
	public void syncMoney(Hashtable money){
		
		int bills = int.Parse(money["bills"].ToString());
		int coins = int.Parse(money["coins"].ToString());
		int coupons = int.Parse(money["coupons"].ToString());
		int points = int.Parse(money["points"].ToString());
		
		CommanderCouponCnt = int.Parse(money["commander_coupon_cnt"].ToString());
		
		PlayerPrefs.SetInt(kBillsInPossession,bills);
		PlayerPrefs.SetInt(kCoinsInPossession,coins);
		PlayerPrefs.SetInt(kCouponsInPossession,coupons);
		PlayerPrefs.SetInt(kPointsInPossession,points);
		PlayerPrefs.Save();
		
		restoreMoney();		
		onSyncMoney();
	}
	

/// <summary>
/// Calls onContentsUpdated on every UIMCS_MoneyLabel in the scene.
/// </summary>
private void onSyncMoney(){
		UnityEngine.Object[] cons = FindObjectsOfType(typeof(UIMCS_MoneyLabel));
		
		foreach(UIMCS_MoneyLabel con in cons){
			con.onContentsUpdated();
		}
}	

/// <summary>
/// Refreshes both ticket labels and the start buttons that show tickets.
/// </summary>
public void onSyncTicket(){
		UnityEngine.Object[] cons = FindObjectsOfType(typeof(UIMCS_TicketLabel));
		
		foreach(UIMCS_TicketLabel con in cons){
			con.onContentsUpdated();
		}
		
		UnityEngine.Object[] ts = FindObjectsOfType(typeof(UIMCS_TickLabelStartButton));
		
		foreach(UIMCS_TickLabelStartButton t in ts){
			t.onContentsUpdated();
		}
}


/// <summary>
/// An exact balance is enough, e.g. price 50 with 50 bills returns true. Price types other than
/// bills and coins always return false.
/// </summary>
public bool hasEnoughBudget(int price,GameProgressManager.PRICE_TYPE prty){
	if(prty == GameProgressManager.PRICE_TYPE.bills)
		{ return price <= instance.getBillsInPossesion(); }
	else if(prty == GameProgressManager.PRICE_TYPE.coins)
		{ return price <= instance.getCoinsInPossesion(); }
	return false;
}
	
/// <summary>
/// Asks whether to open the shop for the missing currency and opens it only on yes.
/// </summary>
public IEnumerator confirmOpenBudgetShop(GameProgressManager.PRICE_TYPE prty){
		UIMCSMessageBox box = KKHomeTools.createMsgBox(notEnoughBudgetTitle(prty),notEnoughBudgetConfirmMessage(prty),TextManager.GetText("YES"),TextManager.GetText("NO"));
	
	yield return StartCoroutine(box.show());
	UIMCSMessageBox.UIMCS_MESSAGEBOX_RESULT result = box.dialogResult;
	box.close();
		
	if(result == UIMCSMessageBox.UIMCS_MESSAGEBOX_RESULT.yes)
	{
		openBudgetShop(prty);
	}
}
	
	
public IEnumerator confirmOpenCommanderCouponShop(){
		UIMCSMessageBox box = KKHomeTools.createMsgBox(TextManager.GetText("NOT_ENOUGH_COMMANDER_COUPON_TITLE"),TextManager.GetText("NOT_ENOUGH_COMMANDER_COUPON_BODY"),TextManager.GetText("YES"),TextManager.GetText("NO"));
	
	yield return StartCoroutine(box.show());
	UIMCSMessageBox.UIMCS_MESSAGEBOX_RESULT result = box.dialogResult;
	box.close();
		
	if(result == UIMCSMessageBox.UIMCS_MESSAGEBOX_RESULT.yes)
	{
		openCommanderCouponShop();
	}
}	
	

	//////////////////////////////////////////
	public void openCommanderCouponShop(){
		StartCoroutine(coOpenCommanderCouponShop());
	}
	/// <summary>
	/// Opens the commander coupon shop panel and closes it once show() finishes.
	/// </summary>
	public IEnumerator coOpenCommanderCouponShop(){
		UIMCSMessageBox win = BRANELORSysUtil.createUI<UIMCSMessageBox>("panel shop commander coupon");	
		yield return StartCoroutine( win.show () );
		
		win.close();
		
	}
	/// <summary>
	/// Bills map to the gold bar shop panel and coins to the coin shop panel; other types open
	/// nothing.
	/// </summary>
	public void openBudgetShop(GameProgressManager.PRICE_TYPE prty){
		if(prty == GameProgressManager.PRICE_TYPE.bills)
			{ StartCoroutine(coOpenBudgetShop("panel shop goldbar")); }
		else if(prty == GameProgressManager.PRICE_TYPE.coins)
			{ StartCoroutine(coOpenBudgetShop("panel shop coin")); }
}
	IEnumerator coOpenBudgetShop(string shop){
		UIMCSMessageBox win = BRANELORSysUtil.createUI<UIMCSMessageBox>(shop);
		yield return StartCoroutine( win.show () );
		
		win.close();
	}

	/// <summary>
	/// Both text helpers return an empty string for price types other than bills and coins.
	/// </summary>
	public String notEnoughBudgetTitle(GameProgressManager.PRICE_TYPE prty){
		if(prty == GameProgressManager.PRICE_TYPE.bills)
			{ return TextManager.GetText("NOT_ENOUGH_BILLS_TITLE"); }
		else if(prty == GameProgressManager.PRICE_TYPE.coins)
			{ return TextManager.GetText("NOT_ENOUGH_COINS_TITLE"); }
		return string.Empty;
	}
	public String notEnoughBudgetConfirmMessage(GameProgressManager.PRICE_TYPE prty){
		if(prty == GameProgressManager.PRICE_TYPE.bills)
			{ return TextManager.GetText("NOT_ENOUGH_BILLS_ASK_PURCHASE_BILLS"); }
		else if(prty == GameProgressManager.PRICE_TYPE.coins)
			{ return TextManager.GetText("NOT_ENOUGH_COINS_ASK_PURCHASE_COINS"); }
		return string.Empty;
	}	
	
/// <summary>
/// Plays result music and marks the game finished. It starts the extra-info sequence without
/// waiting for it, so that sequence runs alongside the result panel. It then loads the panel prefab
/// from Resources, fills it and waits until it is dismissed.
/// </summary>
public IEnumerator showGameResult(GameResultInfo gameResultInfo){

	AudioController.PlayMusic("bgm_game_result");
	GameProgressManager.GetInstance().onGameDidFinish();
	
	bool isHighScoreUpdated = GameProgressManager.GetInstance().isHighScoreUpdated(gameResultInfo.TotalScore);
	bool isRankingChanged = GameProgressManager.GetInstance().isRankingPositionChanged();
	
	// These overrides mean coExtraResultInfo skips the high score and ranking popups whatever the
	// checks above returned.
	isHighScoreUpdated = false;
	isRankingChanged = false;
	StartCoroutine(coExtraResultInfo(isHighScoreUpdated,false,isRankingChanged));
	
		gameResultBox = ((GameObject)Instantiate(Resources.Load("UI/panel game result"))).GetComponent<UIMCSMessageBox>();
	gameResultBox.gameObject.SetActive(true);
	GameResultPanelController resultCon =gameResultBox.GetComponent<GameResultPanelController>();

		resultCon.setGameResultInfo(gameResultInfo);
	
	yield return StartCoroutine(gameResultBox.show());
	
		gameResultBox.close();

}

/// <summary>
/// Survival variant: same sequence, with the survival result prefab and controller.
/// </summary>
public IEnumerator showGameResult(GameResultInfoSurvival gameResultInfo){
	
	AudioController.PlayMusic("bgm_game_result");
	GameProgressManager.GetInstance().onGameDidFinish();
	
	bool isHighScoreUpdated = GameProgressManager.GetInstance().isHighScoreUpdated(gameResultInfo.TotalScore);
	bool isRankingChanged = GameProgressManager.GetInstance().isRankingPositionChanged();
	isHighScoreUpdated = false;
	isRankingChanged = false;
	StartCoroutine(coExtraResultInfo(isHighScoreUpdated,false,isRankingChanged));
	
		gameResultBox = ((GameObject)Instantiate(Resources.Load("UI/panel game survival result"))).GetComponent<UIMCSMessageBox>();
	gameResultBox.gameObject.SetActive(true);
	GameSurvivalResultPanelController resultCon =gameResultBox.GetComponent<GameSurvivalResultPanelController>();
	
		resultCon.setGameResultInfo(gameResultInfo);
	
	yield return StartCoroutine(gameResultBox.show());
	
		gameResultBox.close();
	
}	

/// <summary>
/// Run-mode variant: same sequence, with the run result prefab and controller.
/// </summary>
public IEnumerator showGameResult(GameResultInfoRun gameResultInfo){
	
	AudioController.PlayMusic("bgm_game_result");
	GameProgressManager.GetInstance().onGameDidFinish();
	
	bool isHighScoreUpdated = GameProgressManager.GetInstance().isHighScoreUpdated(gameResultInfo.TotalScore);
	bool isRankingChanged = GameProgressManager.GetInstance().isRankingPositionChanged();
	isHighScoreUpdated = false;
	isRankingChanged = false;
	StartCoroutine(coExtraResultInfo(isHighScoreUpdated,false,isRankingChanged));
	
		gameResultBox = ((GameObject)Instantiate(Resources.Load("UI/panel game run result"))).GetComponent<UIMCSMessageBox>();
	gameResultBox.gameObject.SetActive(true);
	GameRunResultPanelController resultCon =gameResultBox.GetComponent<GameRunResultPanelController>();
	
		resultCon.setGameResultInfo(gameResultInfo);
	
	yield return StartCoroutine(gameResultBox.show());
	
		gameResultBox.close();
	
}	

/// <summary>
/// VS variant: plays music and finishes the game, but starts no extra-info sequence.
/// </summary>
public IEnumerator showGameResult(GameResultInfoVS gameResultInfo){
	
	AudioController.PlayMusic("bgm_game_result");
	GameProgressManager.GetInstance().onGameDidFinish();
	
		gameResultBox = ((GameObject)Instantiate(Resources.Load("UI/panel game vs result"))).GetComponent<UIMCSMessageBox>();
	gameResultBox.gameObject.SetActive(true);
	GameVSResultPanelController resultCon =gameResultBox.GetComponent<GameVSResultPanelController>();
	
		resultCon.setGameResultInfo(gameResultInfo);
	
	yield return StartCoroutine(gameResultBox.show());
	
		gameResultBox.close();
	
}	



	
	public void doGameReady(){
		StartCoroutine(coGameReady());
	}

/// <summary>
/// Shows the battle area selection panel and waits until it closes.
/// </summary>
IEnumerator coGameReady(){
	
		UIMCSMessageBox box = ((GameObject)Instantiate((GameObject)Resources.Load("UI/panel battle area select"))).GetComponent<UIMCSMessageBox>();
		
	yield return StartCoroutine(box.show());
	
	box.close();

}
	
	public void onGameStart(){
		onRequireStartNewGame();
	}
	
/// <summary>
/// Run mode takes precedence; otherwise the normal game level loads with the VS flag passed
/// through.
/// </summary>
public void doStartGame(){
		if(OS_TeamManager.instance.shouldStartRunMode()){
		LoadSceneManager.LoadLevel ("level_game_run",false);
		}
		
		else{
LoadSceneManager.LoadLevel ("level_game",OS_TeamManager.instance.shouldStartVsMode());
		}
}
	

public void onRequireStartNewGame(){
	onNeedStartGame();
}

public void doTicketAnimation(){
	if(GameProgressManager.GetInstance().isTicketConsumable()){
		Instantiate((GameObject)Resources.Load("UI/panel game start loading animation"));
	}
}

	
public void onNeedStartGame(){
	StartCoroutine(coArrangeNewGame());
}

	
	private bool isStarting;
	/// <summary>
	/// Game start handshake. Listeners are told first, local game state is prepared, then the
	/// server is asked to start. Only on a good reply are pending expenses saved as spent, the
	/// result synced, the server game id stored and the level loaded. On a failed request expenses
	/// stay pending and no scene loads. Both exit paths clear the loading overlay and isStarting.
	/// </summary>
	IEnumerator coArrangeNewGame(){
		
		if(OnNewGameWillStart != null){
			OnNewGameWillStart();
		}
		
		GameProgressManager.GetInstance().onPrepareGame();

		MCSWWW www = new MCSWWW( BRANELORServerUtil.instance.getURL_start_game() );
		yield return StartCoroutine(BRANELORServerUtil.instance.coRequestWWW(www));
		if(www.wwwStatus == MCSWWW.WWW_STATUS.ok){
			
			instance.commitExpenses();
			GameProgressManager.GetInstance().onGameWillStart();
			Hashtable jRes =  DorroRix.MiniJSON.jsonDecode(www.www.text) as Hashtable;
			GameProgressManager.GetInstance().syncResult(jRes);
			
			GameProgressManager.GetInstance().GameId = jRes["game_id"].ToString();
			
			Dictionary<string,string> gameStartParam = new Dictionary<string, string>();
			gameStartParam.Add("primary_commander", OS_PlayerData.instance.primaryCommander);
			gameStartParam.Add("secondary_commander", OS_PlayerData.instance.secondaryCommander);
			gameStartParam.Add("area", OS_LevelResourceManager.instance.activeLevelInfo.Area_id);
			gameStartParam.Add("stage", OS_LevelResourceManager.instance.activeLevelInfo.Level_id);
			
			gameStartParam.Add("player_level", OS_Player.instance.level.ToString());
			gameStartParam.Add("player_exp", OS_Player.instance.exp.ToString("0"));
			gameStartParam.Add("commander_level", OS_CommanderDB.instance.getCommanderLevel(OS_PlayerData.instance.primaryCommander,OS_PlayerData.instance.getCommander(OS_PlayerData.instance.primaryCommander).exp).ToString("0"));
			gameStartParam.Add("commander_sp_level", OS_PlayerData.instance.getCommander(OS_PlayerData.instance.primaryCommander).special_level.ToString());
			gameStartParam.Add("play_cnt", OS_PlayerData.instance.play_cnt.ToString("0"));
			
			// When help_log is anything other than "1", the helper commander is not created for
			// this game.
			if(!jRes["help_log"].ToString().Equals("1")){
				print ("help_request is invalid. skip create help commander!");
				OS_RequestCommander.instance.createOnGameStart = false;
			}
			doStartGame();
			
		}
		
		KKHomeTools.setLoading(false);
		isStarting = false;
}
	
	/// <summary>
	/// Buys a shop item or the next level of a skill. Each branch checks the budget, sends the buy
	/// request and, only on a good reply, commits the spend locally, syncs and redraws the UI. With
	/// too few funds it asks whether to open the matching currency shop.
	/// </summary>
	public IEnumerator onBuyItem_Stockable(UIMCS_CellShopItem.SHOP_ITEM_TYPE itemType,int item_index){
		
			if(itemType == UIMCS_CellShopItem.SHOP_ITEM_TYPE.items){
				int price= GameProgressManager.GetInstance().getItemPrice(item_index);
				GameProgressManager.PRICE_TYPE prty = GameProgressManager.GetInstance().getItemPriceType(UIMCS_CellShopItem.SHOP_ITEM_TYPE.items,item_index);
				if(hasEnoughBudget(price,prty)){
		
				// The item request sends the saved bulk quantity from getPurchaseQty.
				MCSWWW www = new MCSWWW( BRANELORServerUtil.instance.getURL_buy(BRANELORServerUtil.instance.getItemCode(item_index),instance.getPurchaseQty(),prty));
				
				KKHomeTools.setLoading(true);
				yield return StartCoroutine(BRANELORServerUtil.instance.coRequestWWW(www));
				
				if(www.wwwStatus == MCSWWW.WWW_STATUS.ok){
				
					Hashtable jRes =  DorroRix.MiniJSON.jsonDecode(www.www.text) as Hashtable;
					instance.consumeBudget(price,prty,true);
					GameProgressManager.GetInstance().syncResult(jRes);
					toast(TextManager.GetText("PURCHASE_COMPLETE"),TextManager.GetText("PURCHASE_COMPLETE_ITEM").Replace("##",TextManager.GetText("ITEM_TITLE_"+BRANELORServerUtil.instance.getItemCode(item_index))));
					onNeedUpdateContents();
				}
				KKHomeTools.setLoading(false);
			}
			else{
				
				UIMCSMessageBox box = KKHomeTools.createMsgBox(instance.notEnoughBudgetTitle(prty),instance.notEnoughBudgetConfirmMessage(prty),TextManager.GetText("YES"),TextManager.GetText("NO"));
					
				yield return StartCoroutine(box.show());
				UIMCSMessageBox.UIMCS_MESSAGEBOX_RESULT result = box.dialogResult;
				box.close();
			
				if(result == UIMCSMessageBox.UIMCS_MESSAGEBOX_RESULT.yes)
				{
					instance.openBudgetShop(prty);
				}
				
			}
		
		}
		
		else if(itemType == UIMCS_CellShopItem.SHOP_ITEM_TYPE.skills){
			
			int currentSkillLevel= GameProgressManager.GetInstance().getSkillLevel(item_index);
			// Price and buy id both target the next level, e.g. current level 2 gives "<skill
			// code>_3" and the level-3 upgrade price.
			int price= GameProgressManager.GetInstance().getSkillUpgradePrice(item_index,currentSkillLevel+1);
			GameProgressManager.PRICE_TYPE prty = GameProgressManager.GetInstance().getItemPriceType(UIMCS_CellShopItem.SHOP_ITEM_TYPE.skills,item_index);

			if(instance.hasEnoughBudget(price,prty)){
				string skill_buy_id = string.Format("{0}_{1}",BRANELORServerUtil.instance.getSkillCode(item_index),currentSkillLevel+1);
				MCSWWW www = new MCSWWW( BRANELORServerUtil.instance.getURL_buy(skill_buy_id,1,prty));
				
				KKHomeTools.setLoading(true);
				yield return StartCoroutine(BRANELORServerUtil.instance.coRequestWWW(www));
				
				if(www.wwwStatus == MCSWWW.WWW_STATUS.ok){
					
					Hashtable jRes =  DorroRix.MiniJSON.jsonDecode(www.www.text) as Hashtable;
					instance.consumeBudget(price,prty,true);
					GameProgressManager.GetInstance().syncResult(jRes);
					toast(TextManager.GetText("PURCHASE_COMPLETE"),TextManager.GetText("_SKILL_UPGRADE_COMPLETE_").Replace("##",TextManager.GetText("SKILL_TITLE_"+BRANELORServerUtil.instance.getSkillCode(item_index))));
					onNeedUpdateContents();
				}
				KKHomeTools.setLoading(false);
			}
			else{
				UIMCSMessageBox box = KKHomeTools.createMsgBox(instance.notEnoughBudgetTitle(prty),instance.notEnoughBudgetConfirmMessage(prty),TextManager.GetText("YES"),TextManager.GetText("NO"));
				
				yield return StartCoroutine(box.show());
				UIMCSMessageBox.UIMCS_MESSAGEBOX_RESULT result = box.dialogResult;
				box.close();
				
				if(result == UIMCSMessageBox.UIMCS_MESSAGEBOX_RESULT.yes)
				{
					instance.openBudgetShop(prty);
				}
			}
		}
		
    }
	
public void onGotNewAlarms(){
	StartCoroutine(alertAlarms());
}
	
/// <summary>
/// Exits quietly unless Alarm is an ArrayList. Copying then clearing the shared list means each
/// alarm is shown once, and alarms added while dialogs are open are kept for a later call. Each
/// alarm waits for its own OK before the next.
/// </summary>
public IEnumerator alertAlarms(){
	if(GameProgressManager.GetInstance().Alarm == null || !(GameProgressManager.GetInstance().Alarm is ArrayList))
	{ yield break; }
	
	ArrayList msg = GameProgressManager.GetInstance().Alarm.Clone() as ArrayList;
	GameProgressManager.GetInstance().Alarm.Clear();
	for(int i=0;i<msg.Count;i++){
		string aAlarm = msg[i].ToString();
		AudioController.Play ("fx_game_wind");
		yield return StartCoroutine(coAlert(TextManager.GetText("ALARM_TITLE"), aAlarm,-14));
	}
}
	
/// <summary>
/// Runs after a half-second delay: optional high score and ranking popups, then the review reward
/// and review prompt, each waited on in turn, and finally any pending alarms.
/// </summary>
private IEnumerator coExtraResultInfo(bool isHighScoreUpdated,bool isTorunamentHighScoreUpdated,bool isRankingChanged)
{
		yield return new WaitForSeconds(0.5f);

		if(isHighScoreUpdated){
			AudioController.Play ("fx_game_wind");
			yield return StartCoroutine(showHighScoreUpdated());
		}

		if(isRankingChanged){
			AudioController.Play ("fx_game_wind");
			yield return StartCoroutine(showPositionChanged());
		}
		
		int tk = 0;
	
	yield return StartCoroutine(BRANELOR_ConfirmReviewManager.instance.coRewardForReviewIfNeeded());
	yield return StartCoroutine(BRANELOR_ConfirmReviewManager.instance.coConfirmReviewIfNeeded());
	
	instance.onGotNewAlarms();
}



public UIMCSMessageBox suggestOtherGame;
/// <summary>
/// True on every fifth round counting from the fourth (rounds 4, 9, 14 ...), when the promotion is
/// wanted and not yet rewarded.
/// </summary>
private bool needOpenSuggestOtherApp(){
		return GameProgressManager.GetInstance().TotalRoundCnt%5 == 4
		&& GameProgressManager.GetInstance().needOpenCrossPromotionWindrunner()
		&& !GameProgressManager.GetInstance().windrunnerRewarded;
}

/// <summary>
/// Returns at once with 70% chance. The suggestion panel is shown only when suggest_match_condition
/// is above -1.
/// </summary>
private IEnumerator coSuggest(){
	int suggest_match_condition = -1;
	
	string btn_title = string.Empty;
	string title = string.Empty;
	string body = string.Empty;
	
	// 70% of skip suggest chance.
	if(UnityEngine.Random.value < 0.7f){ yield break; }
	
	
	if(suggest_match_condition > -1)
	{
		suggest = ((GameObject)Instantiate(Resources.Load("UI/panel suggest"))).GetComponent<UIMCSMessageBox>();		
		suggest.gameObject.SetActive(true);
		suggest.setText(title,body,btn_title,TextManager.GetText("CLOSE"));
		
		yield return StartCoroutine(suggest.show());
		bool isPositiveClicked = false;
		if(suggest.dialogResult == UIMCSMessageBox.UIMCS_MESSAGEBOX_RESULT.yes){
			isPositiveClicked = true;
		}
		
		suggest.close();
	}
}

private IEnumerator showHighScoreUpdated()
{
	yield break;
}


public void doPostKakaoStory(){
	StartCoroutine(postKakaoStory());
}

public IEnumerator postKakaoStory(){
		KakaoManager.instance.postStory();
		yield return null;
}

/// <summary>
/// Shows the rank-change panel with the position delta and starts push notices to overtaken players
/// alongside it. On the publish button it picks the server's OS-specific ranking message, or the
/// localized default when none exists, and asks before sending it to one leaderboard user.
/// </summary>
private IEnumerator showPositionChanged()
{
		infoPositionChanged = ((GameObject)Instantiate(Resources.Load("UI/panel position changed"))).GetComponent<UIMCSPositionChangedBox>();
	infoPositionChanged.gameObject.SetActive(true);
		
		string temp = TextManager.GetText("POSITION_CHANGED").Replace("##",GameProgressManager.GetInstance().getRankingChangedDelta().ToString());
		
		infoPositionChanged.setText(string.Empty, temp , TextManager.GetText("POSITION_CHANGED_PUBLISH") ,TextManager.GetText("CLOSE"));
		
	int newPosition = GameProgressManager.GetInstance().rankingPositionAfterGame;
	infoPositionChanged.setPosition(newPosition);
	
		#region PushMessageWhenPositionChanged
	StartCoroutine(publishPushPositionChanged());
		#endregion
		
	yield return StartCoroutine(infoPositionChanged.show());

		if(infoPositionChanged.dialogResult == UIMCSMessageBox.UIMCS_MESSAGEBOX_RESULT.yes){
		
			string pickedMessage = TextManager.GetText("MSG_POSITION_CHANGED");
			
			Hashtable rankingMsg = GameProgressManager.GetInstance().Messages["ranking_change"] as Hashtable;
			if(rankingMsg != null){
			pickedMessage = rankingMsg[BRANELORSysUtil.getOS()].ToString();
				
			}
			
			string kkid_mine = KakaoManager.instance.localuser["user_id"].ToString();
		// Clamps into the leaderboard's 1-based range before turning the position into a 0-based
		// index, e.g. position 0 with 10 rankings becomes 1, giving index 0.
		int youPosition = Mathf.Clamp(newPosition,1,BRANELORLeaderboard.instance.rankings.Count);
		
		BRANELORSocialUser ku = BRANELORLeaderboard.instance.getUser(youPosition-1);
		
		UIMCSMessageBox box = KKHomeTools.createMsgBox(TextManager.GetText("CONFIRM_KAKAO_SEND_TITLE"),TextManager.GetText("CONFIRM_KAKAO_SEND_BODY").Replace("##RECEIVER###",KakaoManager.instance.getKKNameById(ku.id)),TextManager.GetText("YES"),TextManager.GetText("NO"));
		
		yield return StartCoroutine(box.show());
		UIMCSMessageBox.UIMCS_MESSAGEBOX_RESULT result = box.dialogResult;
		box.close();
		
		if(result == UIMCSMessageBox.UIMCS_MESSAGEBOX_RESULT.yes)
		{
		
			// The placeholders ##SENDER##, ##RECEIVER##, ##SCORE## and ##POSITION## are filled
			// before sending; the score uses AppConfig.kScoreFormat.
			KakaoManager.instance.sendMsg( ku.id , TextManager.GetText("__POSITION_CHANGED_PUSH_TITLE"), 
		                              pickedMessage.Replace("##SENDER##",KakaoManager.instance.localuser["nickname"].ToString())
			                              .Replace("##RECEIVER##",KakaoManager.instance.getKKNameById(ku.id))
				                              .Replace("##SCORE##",GameProgressManager.GetInstance().getScore().ToString(AppConfig.kScoreFormat))
			                              .Replace("##POSITION##", newPosition.ToString()),
		                              KK_MESSAGE_TYPE.message,
					              GameProgressManager.GetInstance().KakaoMsgTemplates["anounce_score"].ToString(),
					                                 String.Empty,
					              GameProgressManager.GetInstance().KakaoMsgTemplates["kAnounceScoreMsgImgUrl_cache"].ToString(),
					                                 KakaoManager.instance.localuser["nickname"].ToString(),
					              GameProgressManager.GetInstance().getScore().ToString(AppConfig.kScoreFormat)
		                              );
		}
		
	}
		
		infoPositionChanged.close();
}
	
	/// <summary>
	/// Only the listed codes map to a localized "KAKAO_ERR_" text; any other code gives an empty
	/// string.
	/// </summary>
	public string getKakaoErrorMessage(string err){
		
		if(err.Equals("-17")
		  || err.Equals("-16")
		  || err.Equals("-13")
		  || err.Equals("-11")
		  || err.Equals("-10")
		  || err.Equals("-9798")
		  || err.Equals("-451")
		  || err.Equals("-30")
		  || err.Equals("-31")
		  || err.Equals("-32"))
			{ return TextManager.GetText("KAKAO_ERR_"+err); }
		else {return string.Empty;}
	}

	
/// <summary>
/// Runs only when the rank number fell, i.e. the player moved up. It sends one push per position
/// from the new rank up to just before the old one, e.g. before 5 and new 2 gives positions 2, 3
/// and 4 (leaderboard indices 1 to 3). Each message carries the new position, and replies do not
/// change the flow.
/// </summary>
private IEnumerator publishPushPositionChanged()
{
	print ("publishPushPositionChanged ---------------------------");
		int newPosition = GameProgressManager.GetInstance().rankingPositionAfterGame;
		int beforePosition = GameProgressManager.GetInstance().rankingPositionBeforeGame;
		
		if(newPosition < beforePosition){
			
			string pickedMessage = TextManager.GetText("MSG_POSITION_CHANGED");
			
			Hashtable rankingMsg = GameProgressManager.GetInstance().Messages["ranking_change"] as Hashtable;
			if(rankingMsg != null){
			pickedMessage = rankingMsg[BRANELORSysUtil.getOS()].ToString();
				
			}
			for(int i=newPosition;i<=beforePosition-1;i++){

				int youPosition = Mathf.Clamp(i,1,BRANELORLeaderboard.instance.rankings.Count);
				
				BRANELORSocialUser ku = BRANELORLeaderboard.instance.getUser(youPosition-1);
				string msg;
				string title;
				
					msg = pickedMessage
				                            .Replace("##SENDER##",KakaoManager.instance.localuser["nickname"].ToString())
				                            .Replace("##RECEIVER##",KakaoManager.instance.getKKNameById(ku.id))
				                                .Replace("##SCORE##",GameProgressManager.GetInstance().getScore().ToString(AppConfig.kScoreFormat))
				                                .Replace("##POSITION##", newPosition.ToString())
					;
					title = TextManager.GetText("POSITION_CHANGED_PUSH_TITLE");
				
				print ("position:"+i+" clamped"+youPosition+" to:"+ku.id);
				print ("msg:"+msg);
				MCSWWW www = new MCSWWW( BRANELORServerUtil.instance.getURL_send_push(ku.id,title,msg,false) );
				
				yield return StartCoroutine(BRANELORServerUtil.instance.coRequestWWW(www));
				
				if(www.wwwStatus == MCSWWW.WWW_STATUS.ok){
				}				
			
			}
		}
		
		yield return null;
}	

/// <summary>
/// Sends onContentsUpdated to every UI object under the root.
/// </summary>
public void onNeedUpdateContents(){
	print ("onNeedUpdateContents");
	UIRoot.Broadcast("onContentsUpdated");
}

	
public void retrieveInvitationsInfo(){
	StartCoroutine(coRetrieveInvitationsInfo());
}
    
/// <summary>
/// Rebuilds InvitedAlready from the server's nested invitations list. An entry counts only when its
/// ttl in days, converted to seconds, is positive, e.g. ttl 2 gives 172800 and is kept, while ttl 0
/// is dropped. Those ids are then removed from the random invitation candidates.
/// </summary>
public IEnumerator coRetrieveInvitationsInfo(){
    
	InvitedAlready = new List<string>();
	
	MCSWWW www = new MCSWWW( BRANELORServerUtil.instance.getURL_get_sent_invitations() );
	yield return StartCoroutine(BRANELORServerUtil.instance.coRequestWWW(www));
	
	if(www.wwwStatus == MCSWWW.WWW_STATUS.ok){
		
		
		Hashtable jRes =  DorroRix.MiniJSON.jsonDecode(www.www.text) as Hashtable;
		
        if(jRes != null && jRes["invitations"] != null){
		foreach(Hashtable invited in ((jRes["invitations"] as Hashtable)["invitations"] as ArrayList)){
			
			int tillDay = int.Parse(invited["ttl"].ToString());
			int secondsToNextInvite = tillDay * 24 * 60*60;
			if(secondsToNextInvite > 0){
				InvitedAlready.Add(invited["uid"].ToString());
			}
		}
    
		foreach(string invitedId in InvitedAlready){
			KakaoManager.instance.random_invitation_candidates.Remove(invitedId);
		}
    }
    }
    
}
	/// <summary>
	/// Stores the local time n seconds from now as the ToBinary value in text form, under a key per
	/// user.
	/// </summary>
	public void setInvitationTimer(string userid,int n){
		DateTime finishTime = DateTime.Now.AddSeconds(n);
		PlayerPrefs.SetString(kDF_INVITATION_SENT+userid ,finishTime.ToBinary().ToString());
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// Returns DateTime.MinValue when no timer is saved, so any comparison with now treats the
	/// cooldown as over. Text that is not an integer makes Convert.ToInt64 throw.
	/// </summary>
	public DateTime restoreInvitationTimer(string userid){
		if(!PlayerPrefs.GetString(kDF_INVITATION_SENT+userid,string.Empty).Equals(string.Empty)){
			Int64 v = Convert.ToInt64(PlayerPrefs.GetString(kDF_INVITATION_SENT+userid,string.Empty));
			return DateTime.FromBinary(v);
		}
		return DateTime.MinValue;
	}
	
public void openRevenge(string to_uid){
	StartCoroutine(coOpenRevenge(to_uid));
}
    
/// <summary>
/// Opens the VS battle panel set up as a revenge match against to_uid and closes it once show()
/// finishes.
/// </summary>
private IEnumerator coOpenRevenge(string to_uid){
        UIMCSMessageBox propWin = BRANELORSysUtil.createUI<UIMCSMessageBox>("panel vs battle");	
        propWin.GetComponent<MCSVSBattlePanelController>().setRevengeUid(to_uid);
	
		yield return StartCoroutine( propWin.show () );
	
		propWin.close();
		
    }
    
    
    public void kakao_migrate(){
		StartCoroutine(coKakao_Migrate());
	}
	/// <summary>
	/// After the instruction box is dismissed it marks migration as begun, waits half a second and
	/// returns to the title scene.
	/// </summary>
	IEnumerator coKakao_Migrate(){
		UIMCSMessageBox box = KKHomeTools.createMsgBox(TextManager.GetText("MIGRATION_INSTRUCTION_TITLE")
		                                               ,TextManager.GetText("MIGRATION_INSTRUCTION_BODY"),TextManager.GetText("YES"),string.Empty);
		yield return StartCoroutine( box.show() );
		box.close();
		
		OS_GuestUserManager.instance.setMigrationBegin();
		yield return new WaitForSeconds(0.5f);
		LoadSceneManager.LoadLevel ("title");
	}

/// <summary>
/// Finds the store product by linear search, maps it to its in-game id and returns that product's
/// charge quantity. An id not in product_ids_info returns 0.
/// </summary>
private int getCoinChargeValues(string prid){
	
	for(int i=0;i<product_ids_info.getProductsCount();i++){
		
		if(product_ids_info.getProductId(i).Equals(prid)){
			
			string prid_ingame = product_ids_info.getProductInGameId(i);
			
			return BD_ProductManager.instance.getProduct(prid_ingame).getChargeQty();
		}
		
	}
	
	return 0;
}	
}
