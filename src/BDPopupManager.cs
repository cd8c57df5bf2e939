using UnityEngine;
using KGFUtils;
using DorroRix;

/// <summary>
/// Scene singleton holding the isWelcomed flag.
/// </summary>
public class BDPopupManager : MonoSingletonBase<BDPopupManager>
{
	public bool isWelcomed;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
