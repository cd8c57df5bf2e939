/*
 * Defines the Song record and a level manager singleton. The singleton holds the chosen difficulty
 * and the active song list, which Awake points at the careok list. At Start each song with price
 * zero is marked unlocked through its persistent flag.
 */
using UnityEngine;
using System.Collections.Generic;
[System.Serializable]
public class Song
{
	public int SongIndex;
	public string Title;
	public string Virtue;
	public string AllabexVirtueTitle;
	public string SongIntro;


	public string Bundle;
	public string AssetName;
	public string SongThumbSprite;

	//FOR STARSHOP DETAIL PAGE ONLY
	public string SongName_en;
	public string SongName_cn;
	public string SongName_hk;

	public string SongDescription_en;
	public string SongDescription_cn;
	public string SongDescription_hk;

	public string Type;


	public BRANELORPersistentInt unlocked;
	public int price;
	/// <summary>
	/// True when the downloader reports the song's bundle as cached.
	/// </summary>
	public bool isReadyToPlay{
		get{
			return BRANELORAssetDownloader.instance.isAssetCached(Bundle);
		}
	}

}

public class BD_LevelManager : MonoBehaviour {
	public static BD_LevelManager instance;

	public static AssetBundle infoAssetBundle;

	public enum DIFFICULITY{
		easy, normal, hard
	}
	public DIFFICULITY difficulty;

	public List<Song> songs;
	public List<Song> songs_bodhibeats;
	public List<Song> songs_careok;
	
	// Use this for initialization
	void Awake(){
		instance = this;

		songs = songs_careok;
	}



	// Use this for initialization
	void Start () {
		foreach(var song in songs){
			if(song.price == 0){
				unlockSong(song);
			}
		}
	}
	

	public void setLevelDifficulty(DIFFICULITY difficulty){
		this.difficulty = difficulty;
	}

	public void unlockSong(Song song){
		// The flag is written only while it is still 0, so repeat calls change nothing.
		if(song.unlocked.val == 0){
			print("unlock song:"+song.Title);
			song.unlocked.val = 1;
		}
	}
}
