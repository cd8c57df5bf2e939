using UnityEngine;

/// <summary>
/// Holds the next-level label; its refresh currently does nothing.
/// </summary>
public class ShopItemLevelup : MonoBehaviour {
	public UILabel nextLevelToBuy;
	

	// Use this for initialization
	void Start () {
		onNeedUpdateContents();
	}

	void onNeedUpdateContents(){
	}

}
