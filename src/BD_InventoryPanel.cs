/*
 * Inventory drawer with three grids: clothes in grid 0, hats in grid 1, hand items and toys in
 * grid 2. loadItems rebuilds all cells for the active level at Start and on level up, spreading
 * the work over frames, and inventory updates refresh the existing cells in place. Animator
 * triggers slide the drawer in and out, and tabs switch the visible grid.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BD_InventoryPanel : MonoBehaviour {

	public enum PANEL_STATUS
	{
		hide,
		show
	}
	public BD_InventoryDBThumb cellPrefab;
	public UIGrid[] grids;


	List<BD_InventoryDBThumb> cells;
	public int levelIndex;
	public PANEL_STATUS panel_status = PANEL_STATUS.hide;
	void OnEnable()
	{
		BD_PlayerData.OnLevelUp += BD_PlayerData_OnLevelUp;
		BD_CharacterPropsManager.OnInventoryUpdated += BD_CharacterPropsManager_OnInventoryUpdated;

	}

	void OnDisable()
	{
		BD_PlayerData.OnLevelUp -= BD_PlayerData_OnLevelUp;
		BD_CharacterPropsManager.OnInventoryUpdated -= BD_CharacterPropsManager_OnInventoryUpdated;
	}

	void BD_PlayerData_OnLevelUp ()
	{
		StartCoroutine(loadItems());
	}

	// Use this for initialization
	void Start () {

		StartCoroutine(loadItems());
	}



	/// <summary>
	/// Each grid is shown before it is cleared and filled, with frame yields between steps and
	/// after every cell, so the fill is visible one cell per frame; grid 0 is shown again at the
	/// end.
	/// </summary>
	IEnumerator loadItems()
	{
		cells = new List<BD_InventoryDBThumb>();

		// levelIndex is zero-based for setItem while getInventoryItems takes the one-based active
		// level.
		levelIndex = BD_PlayerData.instance.getActiveLevel()-1;

		int gridIndex = 0;
		while(gridIndex < grids.Length)
		{
			var grid = grids[gridIndex];

			toggleGrid(gridIndex);
			yield return null;
			print("clear existing items in inventory panel");
			BRANELORSysUtil.deleteChildren<BD_InventoryDBThumb>(grid.transform);
			yield return null;

			var i=0;

			foreach(var item in BD_CharacterPropsManager.instance.getInventoryItems(BD_PlayerData.instance.getActiveLevel()))
			{
				// && binds tighter than ||, so each grid index pairs only with its own types;
				// other types get no cell.
				if( (gridIndex==0 && item.propType==BD_CharacterPropsManager.INVENTORY_TYPE.CLOTHES) ||
				   (gridIndex==1 && item.propType==BD_CharacterPropsManager.INVENTORY_TYPE.HAT || 
				 (gridIndex ==2 && (item.propType==BD_CharacterPropsManager.INVENTORY_TYPE.HAND || 
					item.propType==BD_CharacterPropsManager.INVENTORY_TYPE.PROP))))
				{
					var cell = BRANELORSysUtil.createCenteredChild<BD_InventoryDBThumb>(grid.transform, cellPrefab.gameObject);
					cell.transform.localScale = Vector3.one;
					cell.setInventoryDBIndex(levelIndex, item, i);
					i++;
					// Repositioning after each add keeps the grid laid out while it fills frame by
					// frame.
					grid.Reposition();
					cells.Add(cell);
					yield return null;
				}
			}
			gridIndex++;
		}
		toggleGrid(0);

	}





	/// <summary>
	/// Refreshes each existing cell from its stored item without recreating cells; it relies on
	/// loadItems having filled cells.
	/// </summary>
	void BD_CharacterPropsManager_OnInventoryUpdated ()
	{
		int n = 0;
		foreach(var cell in cells)
		{
			cell.setInventoryDBIndex(levelIndex, n);
			n++;
		}
	}


	/// <summary>
	/// panel_status mirrors the animator state so one button alternates between show and hide
	/// triggers; showing also hides the props coach mark.
	/// </summary>
	void onToggleInventorypanel()
	{
		AudioController.Play("sfx_panel_move");

		if(panel_status == PANEL_STATUS.hide)
		{
			GetComponent<Animator>().SetTrigger("show");
			panel_status = PANEL_STATUS.show;

			GetComponentInChildren<BDCoachMarkAllabexProps>().hide();
		}
		else if (panel_status == PANEL_STATUS.show)
		{
			GetComponent<Animator>().SetTrigger("hide");
			panel_status = PANEL_STATUS.hide;
		}

	}

	/// <summary>
	/// Tapping outside only hides, and only when shown, so no extra hide trigger is queued.
	/// </summary>
	void onClickOutsidepanel()
	{
		if(panel_status == PANEL_STATUS.show)
		{
			GetComponent<Animator>().SetTrigger("hide");
			panel_status = PANEL_STATUS.hide;
		}
	}

	/// <summary>
	/// Tab values map to the same grid indices loadItems fills.
	/// </summary>
	public void onToggleInventoryTab()
	{
		switch(UIToggle.current.GetComponent<BD_InventoryTab>().tab)
		{
		case BD_InventoryTab.INVENTORY_TAB.outfit:

			toggleGrid(0);
			break;
		case BD_InventoryTab.INVENTORY_TAB.hat:
			toggleGrid(1);
			break;
		case BD_InventoryTab.INVENTORY_TAB.props:
			toggleGrid(2);
			break;
		}
	}

	/// <summary>
	/// Grids are toggled by their parent objects, so each grid's parent holds only that grid's
	/// view.
	/// </summary>
	void toggleGrid(int n)
	{
		foreach(var grid in grids)
		{
			grid.transform.parent.gameObject.SetActive(false);
		}
		grids[n].transform.parent.gameObject.SetActive(true);
	}

}
