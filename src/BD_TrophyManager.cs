/*
 * Scene-wide store of the trophy list, reached through instance once Awake has run. Each entry
 * pairs a sequence number with on and off sprite names.
 */
using UnityEngine;
using System.Collections.Generic;
using KGFUtils;

public class BD_TrophyManager : MonoBehaviour {
	public static BD_TrophyManager instance;
	
	public List<TrophyInfo> trophyInfos;
	
	
	
	void Awake(){
		instance= this;
	}
	
	
}

[System.Serializable]
public class TrophyInfo{
	public int trophy_seq;
	public string trophy_off;
	public string trophy_on;
}
