/*
 * Turns inventory changes into a toggleProp message sent to this object and every child, once at
 * Start and on each OnInventoryUpdated while enabled; objects without toggleProp are skipped.
 */
using UnityEngine;

public class BD_InteractionButtonspanel : MonoBehaviour {

	// Use this for initialization
	void Start () {

		BD_CharacterPropsManager_OnInventoryUpdated();

	}
	void OnEnable()
	{
		BD_CharacterPropsManager.OnInventoryUpdated += BD_CharacterPropsManager_OnInventoryUpdated;
	}
	
	void BD_CharacterPropsManager_OnInventoryUpdated()
	{
		BroadcastMessage("toggleProp", SendMessageOptions.DontRequireReceiver);
	}


	void OnDisable()
	{
		BD_CharacterPropsManager.OnInventoryUpdated -= BD_CharacterPropsManager_OnInventoryUpdated;
	}
	
}
