/*
 * Replaces this object's children with a stick preview prefab chosen by index, placed at the local
 * origin at 0.7 scale with a fixed tilt.
 */
using UnityEngine;

public class BRANELOR_HomePlayerProp_Stick : MonoBehaviour {

	public void setPlayerProp(int activeIndex) {		
		foreach (Transform child in transform )
 		{
 			Destroy(child.gameObject);
 		}

		
		GameObject io = Instantiate(Resources.Load("__Game/prefab/home character preview/stick_"+activeIndex.ToString("00"))) as GameObject;
		BRANELORSysUtil.makeChild(io, gameObject);
		
		io.transform.localPosition = Vector3.zero;
		io.transform.localScale = Vector3.one*0.7f;
		io.transform.localRotation = Quaternion.Euler(new Vector3(330f, 180f, 340f));
	}
}
