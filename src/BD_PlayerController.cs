/*
 * Singleton holding the index of the chosen character, read when the difficulty window shows that
 * character.
 */
using UnityEngine;

public class BD_PlayerController : MonoBehaviour {
	public static BD_PlayerController instance;
	public int selectedChracterIndex=0;
	// Use this for initialization
	void Awake(){
		instance = this;
	}
	void Start () {
	}

	internal void setSelectedCharacterIndex(int index)
	{
		selectedChracterIndex  = index;
	}
}
