/*
 * CheckPermission starts a coroutine that waits one frame and then ends.
 */
using UnityEngine;
using System.Collections;
using DorroRix;

public class BD_RequestDevicePermission : MonoSingletonBase<BD_RequestDevicePermission>{

	public BRANELORPersistentInt permissionChecked;

	public void CheckPermission(){
		StartCoroutine(coCheckPermission());
	}

	IEnumerator coCheckPermission(){
		yield return null;
	}
}
