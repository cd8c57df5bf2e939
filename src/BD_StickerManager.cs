/*
 * Scene-wide store of sticker sets, reached through instance once Awake has run. Each set holds
 * sprite names with unlocked flags.
 */
using UnityEngine;
using KGFUtils;

public class BD_StickerManager : MonoBehaviour {
	public static BD_StickerManager instance;
	public DBStickerSet[] stickerSets ;
	
	void Awake(){
		instance = this;
	}
}

[System.Serializable]
public class DBStickerSet{
	public BDStickerInfo[] stickers;
}

[System.Serializable]
public class BDStickerInfo{
	public string sprite;
	public bool unlocked;
}
