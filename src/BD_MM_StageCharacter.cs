using UnityEngine;
using DrariTix ;


/// <summary>
/// MonoBehaviour with no behaviour of its own.
/// </summary>
public class BD_MM_StageCharacter : MonoBehaviour{

	
	public BD_MM_StageCharacter(){
		
	}	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
}
