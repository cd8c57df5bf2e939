/*
 * Switches a configured set of panels on or off together, for example around taking a screenshot.
 */
using UnityEngine;

public class BDMCS_ScreenshotInactivePanels : MonoBehaviour {

    public GameObject[] inactivePanels;

    public void setActive(bool active)
    {
		print ("BDMCS_ScreenshotInactivePanels active->" + active);
        foreach (GameObject go in inactivePanels)
        {
            go.SetActive(active);
        }
    }
}
