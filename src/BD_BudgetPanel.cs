/*
 * Labels the star-level budget steps from BD_PlayerData.starLevels, going through the child labels
 * in hierarchy order.
 */
using UnityEngine;

public class BD_BudgetPanel : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // Label i shows starLevels[i]. The first label is blank and the label at index Count shows
        // "???". With three levels and four labels, the result is blank, starLevels[1],
        // starLevels[2], "???". A label past index Count would index beyond the list and throw.
        int i = 0;
        foreach (UILabel label in GetComponentsInChildren<UILabel>())
        {
            if (i == 0)
            {
                label.text = string.Empty;
            }
            else if (i == BD_PlayerData.instance.starLevels.Count)
            {
                label.text = "???";
            }
            else {
                label.text = BD_PlayerData.instance.starLevels[i].ToString(AppConfig.kScoreFormat);
            }
            i++;
        }
	}

}
