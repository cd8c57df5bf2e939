/*
 * At Start, shows the first child only while BD_CharacterPropsManager reports activeProp as
 * equipped.
 */
using UnityEngine;

public class BDpropActiveToggle : MonoBehaviour {

    public BD_CharacterPropsManager.PROPS activeProp;

    void Start() {
        toggleProp();
    }

    void toggleProp() {
        transform.GetChild(0).gameObject.SetActive(BD_CharacterPropsManager.instance.isEquip(activeProp));
    }
}
