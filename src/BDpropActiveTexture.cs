/*
 * Sets the skinned mesh's material texture at Start from activeTextureInfo, using each entry whose
 * prop BD_CharacterPropsManager reports as equipped; if several are equipped, the last matching
 * entry wins.
 */
using UnityEngine;

public class BDpropActiveTexture : MonoBehaviour {
    public BD_PropActiveTextureInfo[] activeTextureInfo;
    private Material mat;

    void Awake() {
        mat = GetComponent<SkinnedMeshRenderer>().material;
    }

    void Start() {
        toggleProp();
    }

    void toggleProp() {
        foreach(var info in activeTextureInfo){
            if(BD_CharacterPropsManager.instance.isEquip(info.prop)){
                mat.mainTexture = info.texture;
            }
        }
    }
}

[System.Serializable]
public class BD_PropActiveTextureInfo{
    public BD_CharacterPropsManager.PROPS prop;
    public Texture2D texture;
}
