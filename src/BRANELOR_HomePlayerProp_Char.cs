/*
 * Replaces this object's children with a character preview prefab chosen by index and placed at
 * the local origin.
 */
using UnityEngine;

public class BRANELOR_HomePlayerProp_Char : MonoBehaviour {


	public void setPlayerProp(int charIndex) {		
		foreach (Transform child in transform )
 		{
 			Destroy(child.gameObject);
 		}
 		
		// The index is padded to two digits, so 3 loads character_03.
		GameObject io = Instantiate(Resources.Load("__Game/prefab/home character preview/character_"+charIndex.ToString("00"))) as GameObject;
		BRANELORSysUtil.makeChild(io, gameObject);
		
		io.transform.localPosition = Vector3.zero;
		io.transform.localScale = Vector3.one;			
		io.transform.localRotation = Quaternion.identity;
	}
}
