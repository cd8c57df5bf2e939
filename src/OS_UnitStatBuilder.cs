using UnityEngine;

/// <summary>
/// Holds only a version number; Start and Update do nothing.
/// </summary>
public class OS_UnitStatBuilder : MonoBehaviour {

    public int version = 1;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
