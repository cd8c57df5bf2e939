using UnityEngine;

using KKUnityExtension;

/// <summary>
/// Switches between the inbox and ask panels from two tab checkboxes: when a tab becomes selected,
/// its panel is shown and the other is hidden. It also subscribes to `KakaoManager.OnLogout` while
/// enabled.
/// </summary>
public class WingShopPanelController : MonoBehaviour {

    public UICheckbox tab_inbox;
    public UICheckbox tab_ask;
    public GameObject uiPanelInbox;
    public GameObject uiPanelAsk;



    public void OnEnable(){
        KakaoManager.OnLogout += new System.Action( onLogout );
        
    }
    
    public void OnDisable(){
        // Removing a new delegate works because delegates compare equal when they have the same
        // target and method.
        KakaoManager.OnLogout -= new System.Action( onLogout );
    }
    public void onLogout( ){
        
    }


    
    void onTabInbox(bool selected){
        // Deselect events are ignored, so only the newly selected tab changes the panels.
        if (!selected) return;

        print("onTabInbox");
        uiPanelInbox.SetActive(true);
        uiPanelAsk.SetActive(false);


    }
    
    void onTabAsk(bool selected){
        if (!selected) return;
        print("onTabAsk");
        uiPanelInbox.SetActive(false);
        uiPanelAsk.SetActive(true);
    }
}
