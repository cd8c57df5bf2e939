/*
 * Starts a gold purchase on Android by calling pay on the current Unity activity with app_id,
 * product id and product name. Purchase results are relayed as static events, and only the success
 * event passes the payCode on.
 */
using UnityEngine;

public class BRANELORWpayManager : MonoBehaviour {
	public static BRANELORWpayManager instance;
	public static event System.Action<string> OnPurchaseSucceeded;
	public static event System.Action OnPurchaseCancelled;
	public static event System.Action OnPurchaseFailed;
	
	public string app_id;
	static AndroidJavaObject _wpayPlugin;
	
	void Awake() {
		// Destroy removes this component at the end of the frame, so the lines after it still run
		// in this call and assign instance.
		Destroy(this);	// 안쓰기로 함
		
		instance = this;
		if (Application.platform != RuntimePlatform.Android) return;
		DontDestroyOnLoad(this);
	}

	public void Start () {
		init();
	}
	
	void init() {
	}
	
	public void buyGold(string pr_id, string pr_nm) {
		// Returns in the editor without making any Java call.
		if (BRANELORSysUtil.isEditor())
			return;
		
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
		Debug.Log("_wpayPlugin:"+_wpayPlugin);
		currentActivity.Call("pay", app_id, pr_id, pr_nm);
	}
	
	void onPurchaseSucceeded(string payCode) {
		print("onPurchaseSucceeded");
		if (OnPurchaseSucceeded != null) {
			OnPurchaseSucceeded(payCode);
		}
	}
	
	void onPurchaseFailed(string r) {
		print("onPurchaseFailed");
		
		if (OnPurchaseFailed != null) {
			OnPurchaseFailed();
		}
	}
	
	void onPurchaseCancelled(string r) {
		print("onPurchaseCancelled");
	
		if (OnPurchaseCancelled != null) {
			OnPurchaseCancelled();
		}
	}
}
