/*
 * Holds inspector references to a prop window cell, slider and button; Start does nothing.
 */
using UnityEngine;
public class UIMCS_PlayerPropLevelBarPanel : MonoBehaviour {

	public BRANELORPlayerPropWindowCell playerPropWindowCell;

	public UISlider slider;

	public UIButton btn;

	void Start()
	{
	}

}
