using UnityEngine;

public class UIMCS_RewardCardPanel : MonoBehaviour 
{
	public GameObject backSide;
	public GameObject frontSide;

	public string PrID { get; set; }
	public void setInfo( string pr_id ) {
		PrID = pr_id;
		// The front side is active only while its card is filled in, then hidden again until
		// flipped.
		frontSide.SetActive(true);
		frontSide.GetComponent<UIMCS_RewardInfoCard>().setInfo(PrID);
		frontSide.SetActive(false);	
	}

	// Use this for initialization
	void Start () {

		backSide.SetActive(true);
		frontSide.SetActive(false);

	}
	
	// Update is called once per frame
	void Update () {
		

	}

	// Bring this panel on top. 
	void bringForntTopMost(  ) {
		Transform root = GameObject.FindGameObjectWithTag ("TAG_GUI_ROOT_ANCHOR").transform;

		// Raises the front side by 1000 depth, then renormalizes all panel depths under the GUI
		// root.
		NGUITools.AdjustDepth( frontSide, 1000 );
		NGUITools.NormalizePanelDepths( root.gameObject );
	}

	void cardPickShowFlipDone() {
	}

}
