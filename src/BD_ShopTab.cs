/*
 * Keeps exactly one panel visible, the one whose index matches the selected toggle tab.
 */
using UnityEngine;

public class BD_ShopTab : MonoBehaviour {
	public UIToggle[] tabs;
	public UIPanel[] panels;
	int selectedTab = 0;

	void Start () {
		tabs[selectedTab].Set(true);
		updateContents();
	}

	public void OnToggleTab(){
		if(UIToggle.current.value){
			// The panel index comes from the BD_ShopTabItem on the toggle, not from its position
			// in tabs.
			selectedTab = UIToggle.current.GetComponent<BD_ShopTabItem>().tabIndex;
			updateContents();
		}
	}

	/// <summary>
	/// This sets the index and toggle but does not call updateContents itself.
	/// </summary>
	public void openTab(int n){
		selectedTab = n;
		tabs[selectedTab].Set(true);
	}

	void updateContents(){
		foreach(UIPanel p in panels){
			p.gameObject.SetActive(false);
		}
		panels[selectedTab].gameObject.SetActive(true);
	}
}
