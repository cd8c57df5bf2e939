using UnityEngine;
using System.Collections;
using System.IO;

/// <summary>
/// Loads a player's profile photo by URL into its texture. The photo is kept in the profile cache
/// folder as pf_&lt;uid&gt;.png and read from there next time, unless refreshCache asks for a new
/// download. Until a photo arrives, and when there is no URL, the texture shows dummyTexture.
/// </summary>
public class KKProfileImgLoader : MonoBehaviour 
{
	public UITexture texture;

	public Texture2D dummyTexture;

	private string uid_;
	private string url_;
	private bool refreshCache_;

	public void load(string uid, string url)
	{
		load(uid, url, false);
	}

	public void load(string uid, string url, bool refreshCache)
	{
		// Cells are reused while scrolling, so an earlier load on this object is stopped before it
		// can put another player's photo here.
		StopAllCoroutines();
		uid_ = uid;
		url_ = url;
		refreshCache_ = refreshCache;

		showDummy();

		if(string.IsNullOrEmpty(uid_) || string.IsNullOrEmpty(url_))
		{
			return;
		}
		StartCoroutine(loadTextureFromCacheOrWWW(KakaoLBManager.getFBCacheDir() + KakaoLBManager.fbImgFileNm(uid_), url_, texture));
	}

	private void showDummy()
	{
		if(texture != null && dummyTexture != null)
		{
			texture.material = new Material(Shader.Find("Unlit/Transparent Colored"));
			texture.material.mainTexture = dummyTexture;
		}
	}

	public IEnumerator loadTextureFromCacheOrWWW(string cachefileNm, string url, UITexture target)
	{
		bool needLoadFromWWW = false;
		if(refreshCache_ || !File.Exists(cachefileNm))
		{
			needLoadFromWWW = true;
		}
		else
		{
			WWW www = new WWW("file://" + cachefileNm);
			yield return www;

			// A cached file that is no image (the engine's 8x8 placeholder) is fetched again.
			if(www.error == null && www.texture.width > 8)
			{
				applyTexture(target, www.texture);
			}
			else
			{
				needLoadFromWWW = true;
			}
		}

		if(needLoadFromWWW)
		{
			yield return StartCoroutine(coLoadImgFromWWWAndSaveToCache(url, cachefileNm, target));
		}
	}

	IEnumerator coLoadImgFromWWWAndSaveToCache(string url, string cachefilenm, UITexture target)
	{
		print("loading profile from www :" + url);
		WWW www = new WWW(url);
		yield return www;

		// Only a real image is shown and cached; a failed download leaves the dummy in place.
		if(www.error == null && www.texture.width > 8)
		{
			applyTexture(target, www.texture);
			File.WriteAllBytes(cachefilenm, www.texture.EncodeToPNG());
		}
	}

	private void applyTexture(UITexture target, Texture2D tex)
	{
		if(target == null)
		{
			return;
		}
		target.material = new Material(Shader.Find("Unlit/Transparent Colored"));
		target.material.mainTexture = tex;
		target.material.mainTexture.wrapMode = TextureWrapMode.Clamp;
	}
}
