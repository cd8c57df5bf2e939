/*
 * Shows the chosen character under a holder transform. A click on a difficulty button stores that
 * button's difficulty in the level manager, then raises the static OnLevelSelected event one frame
 * later.
 */
using UnityEngine;
using System.Collections;

public class BD_LevelDifficultySelectWindow : MonoBehaviour {
	public Transform selectedCharacterHolder;
	public static event System.Action OnLevelSelected;
	// Use this for initialization
	void Start () {
		BRANELORSysUtil.createCenteredChild<BD_Character>(selectedCharacterHolder, BD_CharacterManager.instance.getCharacterAt(BD_PlayerController.instance.selectedChracterIndex).characterPrefab.gameObject);
	}

	IEnumerator onClickLevelDifficultyBtn ()
	{
		print("click"+UIButton.current);
		var player = UIButton.current.GetComponent<BD_LevelDifficultySelectBtn>();
		BD_LevelManager.instance.difficulty = player.targetDifficulty;
		yield return null;
		if (OnLevelSelected != null)
			OnLevelSelected ();

	}

	// Update is called once per frame
	void Update () {

	}
}
