/*
 * Loads a name-label image into a UITexture, first from a local cache file and otherwise from a
 * URL. After a web download it writes the image back to the cache as PNG. refreshCache_ forces the
 * download. load stops any running loads, stores the ids, URL-escapes the name and colour
 * settings, then calls loadName.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System.Security.Cryptography;

public class KKNameImgLoader : MonoBehaviour 
{
	public static Hashtable materials = new Hashtable();
	
	private string fbid_;
	private string fbname_;
	private string	color_;

	public UITexture texture;
	
	private bool refreshCache_;

	public Texture2D dummyTexture;

	public void	load(bool refreshCache, string fbid, string fbnm, string color)
	{
		StopAllCoroutines();
		fbid_ = fbid;		
		fbname_ = WWW.EscapeURL(fbnm);		
		color_ = color;	
		refreshCache_ = refreshCache;
		loadName();
	}
	
	
	public void loadName()
	{
	}
	
	public IEnumerator loadTextureFromCacheOrWWW (string cachefileNm, string url, UITexture target) {
		bool needLoadFromWWW = false;
		// A cache file that cannot be read sets needLoadFromWWW, so an error falls back to the
		// web. A readable file with other dimensions is left unused and does not trigger a
		// download.
		if(refreshCache_)
		{
			needLoadFromWWW = true;
		}
		else
		{
			string cacheFileNm = "file://" + cachefileNm;				
			
			WWW www = new WWW(cacheFileNm);
			
			// Wait for download to complete
			yield return www; 					
			
			if(www.error == null)
			{
				if(www.texture.width == 256 && www.texture.height  == 64 )	// 이름표라벨이 혹시나 빨강 엑스이미지로 저장되서 현재 실제 이름표이이미지의 텍스쳐 사이즈도 (256, 64)
				{
					Material m = new Material(Shader.Find("Unlit/Transparent Colored"));
					target.material = m;
					target.material.mainTexture = new Texture2D(128,128);
					www.LoadImageIntoTexture(target.material.mainTexture as Texture2D);
						
				}
				
			}
			else
			{
				needLoadFromWWW = true;
			}
		}
		
		if(needLoadFromWWW)
		{
			StartCoroutine(coLoadImgFromWWWAndSaveToCache(url, cachefileNm, target));			
		}
		
	}
	

	
	IEnumerator coLoadImgFromWWWAndSaveToCache(string url, string cachefilenm, UITexture target)
	{
		print ("loading from www :" +  url);
		WWW www = new WWW(url);
		yield return www;
		
		
		// Only textures wider than 8 pixels are applied and cached. Clamp wrap keeps the label's
		// edges from repeating.
		if(	www.error == null && www.texture.width > 8)
		{
			target.material = new Material(Shader.Find("Unlit/Transparent Colored"));
			target.material.mainTexture = www.texture;
			
			target.material.mainTexture.wrapMode  = TextureWrapMode.Clamp;
			File.WriteAllBytes(cachefilenm, www.texture.EncodeToPNG());
		}
		
	}	
}
