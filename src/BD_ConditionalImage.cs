/*
 * Builds a lookup from each configured def key to its sprite config in Awake and finds the
 * UISprite on the same object.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class BDConditionalImageConfig
{
	public string def;
	public string sprite_name;
}

public class BD_ConditionalImage : MonoBehaviour {
	UISprite uiSprite;
	public List<BDConditionalImageConfig> configs;

	Dictionary<string, BDConditionalImageConfig> configMap;

	void Awake(){
		configMap = new Dictionary<string, BDConditionalImageConfig> ();

		foreach (var config in configs) {
			// Dictionary.Add throws on a repeated key, so each def in configs must be unique.
			configMap.Add(config.def, config);
		}

		uiSprite = GetComponent <UISprite>();
	}

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
