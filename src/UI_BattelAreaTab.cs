using UnityEngine;

/// <summary>
/// Sits on a battle-area tab toggle of the stage select panel and names the area it shows.
/// </summary>
public class UI_BattelAreaTab : MonoBehaviour {
	public int battleAreaIndex;
}
