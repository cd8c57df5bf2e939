using System.Collections;
using UnityEngine;

/// <summary>
/// "Commander level up" banner; shows for a few seconds, then goes away.
/// </summary>
public class OS_UI_LevelUp : MonoBehaviour
{
	public UILabel lblLevel;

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
