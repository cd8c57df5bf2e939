/*
 * Holds the difficulty a button selects, read by the select window's click handler.
 */
using UnityEngine;

public class BD_LevelDifficultySelectBtn : MonoBehaviour {
	public BD_LevelManager.DIFFICULITY targetDifficulty;

}
