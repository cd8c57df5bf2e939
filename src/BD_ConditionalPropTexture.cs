/*
 * Sets the skinned mesh's texture to the one paired with an equipped listed prop, or to the
 * default if none is equipped; runs at Start and on any toggleProp broadcast.
 */
using UnityEngine;

public class BD_ConditionalPropTexture : MonoBehaviour {

	public BD_PropActiveTextureInfo[] activeTextureInfo;
	public Texture2D default_texture;

	Material mat;
	// Use this for initialization
	void Awake()
	{
		mat = GetComponent<SkinnedMeshRenderer>().material;
	}
	void Start () {
		toggleProp();
	}

	void toggleProp()
	{
		var active = false;
		// No break: if several listed props are equipped, the last match in the array wins.
		foreach(var info in activeTextureInfo)
		{
			if(BD_CharacterPropsManager.instance.isEquip(info.prop))
			{
				mat.mainTexture = info.texture;
				active = true;
			}

		}
		if(!active)
		{
			mat.mainTexture = default_texture;
		}

	}

}
