/*
 * Handles one selectable row in a school picker. load fills in its id, name and query stage. A tap
 * clears the highlight on every sibling row, highlights this row, then reports to the picker box
 * five transforms up. The l_grade, l_sido and l_sigun stages pass the id to onCellSelected, and
 * l_school passes the id and name to confirmSelectSchool.
 */
using UnityEngine;

public class Cell_School : MonoBehaviour {
	public UISprite bg;
	public UISprite cell_bg_selected;
	public string Id { get; set; }
	public string Name { get; set; }
	public int cellIndex = 0;
	public GameObject panelContents;
	public GameObject panelBG;
	public UILabel lblName;
	
	public UIMCSMessageSchoolSelectBox.QueryType queryType;
	
	public UIWidget anchoredWidget;

	// Use this for initialization
	public void Start () {
		panelContents.SetActive(true);
	}
	
	public void setNullCell() {
		panelContents.gameObject.SetActive(false);
		panelBG.gameObject.SetActive(true);

		foreach( UIWidget child in panelBG.GetComponentsInChildren<UIWidget>() ) {
			child.alpha = 0;
		}
		
		this.GetComponent<UIButtonMessage>().enabled = false;
		this.GetComponent<BoxCollider>().enabled = false;
	}
	
	// create cell contents
	public void load(string id, string name, UIMCSMessageSchoolSelectBox.QueryType qtype) {
		Id = id;
		Name = name;
		lblName.text = Name;
		queryType = qtype;
	}
	
	void onCellSelect() {
		// Clearing before highlighting leaves only this row lit; in the reverse order the
		// broadcast would also clear this row.
		unselectAllCells();
		highlightCell(true);

		switch(queryType) {
			case UIMCSMessageSchoolSelectBox.QueryType.l_grade:
			case UIMCSMessageSchoolSelectBox.QueryType.l_sido:
			case UIMCSMessageSchoolSelectBox.QueryType.l_sigun:
				// Depends on the row sitting exactly five levels below the box; any other
				// hierarchy leaves box null.
				UIMCSMessageSchoolSelectBox box = transform.parent.parent.parent.parent.parent.GetComponent<UIMCSMessageSchoolSelectBox>();
				box.onCellSelected(queryType, Id);
				break;
			case UIMCSMessageSchoolSelectBox.QueryType.l_school:
				box = transform.parent.parent.parent.parent.parent.GetComponent<UIMCSMessageSchoolSelectBox>();
				box.confirmSelectSchool(Id, Name);
				break;
		}
	}
	
	void highlightCell(bool on) {
		cell_bg_selected.gameObject.SetActive(on);
	}
	
	void unselectAllCells() {
		Transform parent = transform.parent;
		// The broadcast reaches the parent and its active descendants, including this row itself.
		parent.BroadcastMessage("highlightCell", false);
	}
}
