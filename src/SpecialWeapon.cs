/*
 * Spawns fxBomb copies, at most createdMaxNum, at this object's height, each shifted randomly
 * within 40 units sideways.
 */
using System;
using UnityEngine;

public class SpecialWeapon : MonoBehaviour
{
	public GameObject fxBomb;
	public float intervalBase;
	public float intervalRnd;
	float lastGen;
	public int createdMaxNum;
	int createdNum;
	void Start ()
	{
		createdNum = 0;
		lastGen = 0;
	}

	void Update ()
	{
		if(createdNum < createdMaxNum){
			// The random delay is redrawn every frame.
			if(Time.time > lastGen + intervalBase + UnityEngine.Random.Range(0, intervalRnd)){
			Instantiate(fxBomb, new Vector3(transform.position.x + UnityEngine.Random.Range(-40, 40), transform.position.y, transform.position.z), Quaternion.identity);
				lastGen = Time.time;
				createdNum++;
			}
		}
	}
}
