/*
 * Shows the player's star count, formatted with AppConfig.kScoreFormat, and refreshes it and plays
 * sfx_starChanged whenever BD_PlayerData raises OnStarChanged while this component is enabled.
 */
using UnityEngine;

public class BD_MyStat : MonoBehaviour {
	
	public UILabel lblStar ;
	public string sfx_starChanged ;
	// Use this for initialization
	void Start () {
		lblStar.text = BD_PlayerData.instance.star.ToString(AppConfig.kScoreFormat) ;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	private void OnEnable(){
		BD_PlayerData.OnStarChanged += BD_PlayerData_OnStarChanged ;
	}
	
	
	private void OnDisable(){
		BD_PlayerData.OnStarChanged -= BD_PlayerData_OnStarChanged ;
	}

	void BD_PlayerData_OnStarChanged ()
	{
		if(lblStar != null){
			lblStar.text = BD_PlayerData.instance.star.ToString(AppConfig.kScoreFormat) ;
		}
		AudioController.Play(sfx_starChanged);
		
	}
}
