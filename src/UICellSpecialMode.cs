using UnityEngine;

/// <summary>
/// The special face of a ranking row: the invite-friends row or the square (free bill) row.
/// </summary>
public class UICellSpecialMode : MonoBehaviour {
	public GameObject pnlInvite;
	public GameObject pnlSquare;

	public Cell_BattleRanking.SPECIAL_CELL_MODE mode;

	public void setMode(Cell_BattleRanking.SPECIAL_CELL_MODE m) {
		mode = m;
		if(pnlInvite != null)
			pnlInvite.SetActive(m == Cell_BattleRanking.SPECIAL_CELL_MODE.invite);
		if(pnlSquare != null)
			pnlSquare.SetActive(m == Cell_BattleRanking.SPECIAL_CELL_MODE.square);
	}
}
