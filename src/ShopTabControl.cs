/*
 * Clears every tab whenever the component is disabled: each tab checkbox is re-enabled, unchecked
 * and unhighlighted. The ribbon loop and selectTab have empty bodies.
 */
using UnityEngine;


public class ShopTabControl : MonoBehaviour {

	public UIMCSCheckbox[] tabs;
	public Color selectedTitleColor;

	public EventRibbon[] ribbons;


	void OnDisable(){
		this.unselectdAllTabs();
	}
	public void unselectdAllTabs(){
		print("unselectdAllTabs");
		foreach(UIMCSCheckbox tab in this.tabs){
			tab.enabled = true;
			tab.Set(false);
			tab.highlight(false);
		}

		foreach(EventRibbon ribbon in this.ribbons){
		}
	}

	public void selectTab(int n){
	}
}
