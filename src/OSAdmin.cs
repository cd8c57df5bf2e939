using UnityEngine;

public class OSAdmin : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Only prints one localized string at startup.
		print (TextManager.GetText("ADD_UNIT_TITLE"));
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
