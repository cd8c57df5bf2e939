/*
 * Shows or hides every child of this object according to equipped character props. In include mode
 * the children show if any listed prop is equipped; in except mode they show only if none is. With
 * an empty list, include hides them and except shows them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using KGFUtils;

public class BD_ToggleClothe : MonoBehaviour {
	public List<BD_CharacterPropsManager.PROPS> props;
	public enum ToggleMode{include,except};
	public ToggleMode activeWhen;
	// Use this for initialization
	IEnumerator Start () {
		// Waiting one frame lets other objects' Start methods run before the equip state is read.
		yield return null;	
		toggleProp();
	}
	void toggleProp(){
		if(activeWhen == ToggleMode.include){
			
			bool isOn=false;
			foreach(var prop in props){ if(BD_CharacterPropsManager.instance.isEquip(prop)){
					isOn = true;
					break;
				}
			}
			
			//toggle effect
			foreach (Transform child in transform){ child.gameObject.SetActive(isOn );}	
			
		}else if(activeWhen == ToggleMode.except){
			
			bool isOn=true;
			foreach(var prop in props){ if(BD_CharacterPropsManager.instance.isEquip(prop)){
					isOn = false;
					break;
				}
			}
			//toggle effect
			foreach (Transform child in transform){ child.gameObject.SetActive(isOn );}	
		}
		
	}
	
}
