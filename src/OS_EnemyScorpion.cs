using UnityEngine;
/// <summary>
/// Adds no behaviour of its own; all movement comes from OS_Mover.
/// </summary>
public class OS_EnemyScorpion : OS_Mover 
{
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
