/*
 * Shows the details of a product chosen through thumbnail toggles. On Start it uses each toggle
 * that starts active; on click it uses the pressed thumbnail. It looks the record up in
 * `BD_ProductManager.instance`, fills the image, text and price, then calls the `updateContents`
 * hook for subclasses. `confirmRecharge` shows a yes/no box and closes it after any button.
 */
using System.Collections;

using System.Collections.Generic;
using UnityEngine;

public class BD_ProductPanel : MonoBehaviour {


    public UISprite detailImage;
    public UILabel detailText;
    public UILabel price;
    public UIButton btnBuy;
    public BDProduct selectedProduct;

    void OnEnable(){
        
    }

    void OnDisable(){
        
    }

    void HandleOnItemManagerUpdated() {
        
    }
    
    protected virtual void Start () {

        // Requires `BD_ProductManager.instance` to be set and each toggle to carry a
        // `BD_UI_ProductThumb`. If several toggles start active, each is applied in turn and the
        // last one wins.
        UIToggle [] vehicles = GetComponentsInChildren<UIToggle>();

        foreach(UIToggle v in vehicles){
            if(v.startsActive){
                selectedProduct = BD_ProductManager.instance.getProduct(v.GetComponent<BD_UI_ProductThumb>().pr_id);
				doDetailInfo();
                updateContents();

            }
        }

    }


    public virtual IEnumerator onClickProduct(){
        print("onClickProduct BD_ProductPanel");

        // Reads `UIButton.current`, so this must be started from a button's click handling. An
        // unknown id leaves `selectedProduct` null, and `doDetailInfo` then throws.
        BD_UI_ProductThumb p = UIButton.current.GetComponent<BD_UI_ProductThumb>();
        selectedProduct = BD_ProductManager.instance.getProduct( p.pr_id );
        
        
        doDetailInfo();
        // `updateContents` runs one frame after the detail fields are set.
        yield return null;
        updateContents(); 
        
        
    }

	protected virtual void doDetailInfo(){

        if(detailImage){
            detailImage.spriteName = selectedProduct.getDetailImage();
        }

        if( detailText ){
		    detailText.text = selectedProduct.getDetailInfoText();
        }
        // The image and text labels are optional, but `price` is used without a check and must be
        // assigned.
        price.text  = selectedProduct.price.ToString( AppConfig.kScoreFormat );

	}

    protected virtual void updateContents(){
    }

    protected IEnumerator confirmRecharge(){
        UIMCSMessageBox box = KKHomeTools.createMsgBox(
            TextManager.GetText( "insufficient_budget_title"),
            TextManager.GetText( "insufficient_budget_body") , 
            TextManager.GetText( "YES" ), 
            TextManager.GetText( "NO" ));
        
        // Which button was pressed is not read here; the box closes either way.
        yield return StartCoroutine(box.show());
        box.close();
    }
}
