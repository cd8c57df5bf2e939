using UnityEngine;

/// <summary>
/// One item or skill button in the shop; selecting it lights its frame and dims the other cells beside it.
/// </summary>
public class UIMCS_CellShopItem : MonoBehaviour {
	public enum SHOP_ITEM_TYPE {
		items,
		skills
	}

	public SHOP_ITEM_TYPE itemType;
	public int index;
	public UISprite spriteSelected;

	public void onSelected() {
		Transform p = transform.parent;
		if(p != null) {
			foreach(UIMCS_CellShopItem cell in p.GetComponentsInChildren<UIMCS_CellShopItem>(true)) {
				cell.setHighlight(cell == this);
			}
		} else {
			setHighlight(true);
		}
	}

	void setHighlight(bool on) {
		if(spriteSelected != null)
			spriteSelected.gameObject.SetActive(on);
	}
}
