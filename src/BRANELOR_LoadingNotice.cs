/*
 * Holds loading-screen tips and returns a random one, avoiding the tip shown last whenever more
 * than one tip is available.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class BRANELOR_LoadingNotice : MonoBehaviour {
	public static BRANELOR_LoadingNotice instance;
	public List<string> loading_notices;
	int last_picked = -1;
	
	public void Awake() {
		instance = this;
		last_picked = -1;
		
		loading_notices = new List<string>();
	}
	
	public void syncData(ArrayList raw) {
		loading_notices.Clear();
		foreach(string tip in raw) {
			loading_notices.Add(tip);
		}
	}
	
	public string get_notice() {
		if (loading_notices.Count == 0)
			return null;
		
		int pick = Random.Range(0, loading_notices.Count);	
		// With a single tip the loop is skipped, so that tip repeats. With two tips, calls after
		// the first alternate between them.
		while(pick == last_picked && loading_notices.Count > 1) {
			pick = Random.Range(0, loading_notices.Count);
		}
		
		
		last_picked = pick;
		return loading_notices[pick];
	}	
}
