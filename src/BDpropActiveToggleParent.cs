/*
 * At Start, activates every transform in targets when BD_CharacterPropsManager reports activeProp
 * as equipped, and deactivates them otherwise.
 */
using UnityEngine;

public class BDpropActiveToggleParent : MonoBehaviour {
    public Transform[] targets;
    public BD_CharacterPropsManager.PROPS activeProp;

    void Start() {
        toggleProp();
    }

    void toggleProp() {
        foreach(var t in targets)
            t.gameObject.SetActive(BD_CharacterPropsManager.instance.isEquip(activeProp));
    }
}
