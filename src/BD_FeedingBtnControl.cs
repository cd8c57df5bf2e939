using UnityEngine;

public class BD_FeedingBtnControl : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Checked once at Start, so a level change later does not re-show the button.
		if(BD_PlayerData.instance.isLastLevel())
		{
			gameObject.SetActive(false);
		}

	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
