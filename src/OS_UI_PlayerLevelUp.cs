using System.Collections;
using UnityEngine;

/// <summary>
/// "Player level up" banner with the player's name; shows for a few seconds, then goes away.
/// </summary>
public class OS_UI_PlayerLevelUp : MonoBehaviour
{
	public UILabel lblLevel;

	public UILabel lblPlayerName;

	public float showTime = 2.5f;

	private void OnEnable()
	{
		base.StartCoroutine(this.coHide());
	}

	private IEnumerator coHide()
	{
		yield return new WaitForSeconds(this.showTime);
		ObjectPoolController.Destroy(base.gameObject);
	}
}
