/*
 * Holds shadow prefab and scale settings; Start and showShadow have empty bodies, so it does
 * nothing at runtime.
 */
using System.Security.Cryptography;
using System.Xml.Serialization;
using UnityEngine;

public class ShadowGen : MonoBehaviour {

	public GameObject ShadowPrefab;
	public float shadowScale;


	GameObject shadow;

	// Use this for initialization
	void Start () {
	}
		
	public void showShadow(bool show){
	}
}
