/*
 * Checkbox whose title label takes highlightColor, grows by 12% and moves by highlightOffset when
 * highlighted, and returns to its saved colour, scale and position otherwise.
 */
using UnityEngine;

public class UIMCSCheckbox : UICheckbox {
	//====================================================================================================
	#region DECLARATIONS
	//====================================================================================================
	public UILabel lblTitle;

	/// <summary>
	/// These restore values are read from the label only when lblTitle was unassigned at the first
	/// highlight call; otherwise they keep their inspector values.
	/// </summary>
	public Color originalColor;
	public Vector3 originalSize;
	public Vector3 originalPosition;
	public Vector3 highlightOffset;
	public Color highlightColor;
	#endregion
	//====================================================================================================
	#region FUNCTIONS
	//====================================================================================================
	
	public void highlight(bool highlight) {
		if(lblTitle==null) {
			lblTitle = this.GetComponentInChildren<UILabel>();
			if(lblTitle!=null) {
				originalColor = lblTitle.color;
				originalSize = lblTitle.transform.localScale;
				originalPosition = lblTitle.transform.localPosition;
			}
		}
		
		if(lblTitle==null)
			return;

		if(highlight) {
			lblTitle.color = highlightColor;
			// Example: an original scale of (1, 1, 1) becomes (1.12, 1.12, 1.12). Scaling from
			// originalSize instead of the current scale keeps repeated calls from compounding.
			lblTitle.transform.localScale = originalSize*1.12f;
			lblTitle.transform.localPosition = originalPosition + highlightOffset;
		}
		else {
			lblTitle.color = originalColor;
			lblTitle.transform.localScale = originalSize;
			lblTitle.transform.localPosition = originalPosition;
		}
	}
	#endregion
	//====================================================================================================
	#region EVENTS
	//====================================================================================================
	#endregion
	//====================================================================================================
	#region AS SERVICES
	//====================================================================================================
	#endregion
}
