using UnityEngine;
using System.Collections;



public class EULA_imgLoader : MonoBehaviour {
	
	public UITexture texture;

	public int eulaPage;

	private  bool refreshCache_ = false;

	public string pagePrefix;
	public EULA_imgLoader nextCell;

	
	public IEnumerator loadImg() {
		
		print("loadImg");
		// With no agreement data, or content unchanged, the texture keeps its default image.
		if( EULAstatManager.eula == null){
			yield break;
		}
		
		bool needLoadImg = EULAstatManager.isEulaContentNeedChange();
		if( !needLoadImg ){
			print("  ****************   use default eula img:   ***************");
			yield break;
		}

		
		// eulaPage indexes the contents list; the cache name carries the version and zero-pads the
		// page, so page 3 of version 2 uses cyronex_eula_2_03.png.
		string remoteUrl = ((ArrayList) EULAstatManager.eula["contents"])[ eulaPage ].ToString();
		
		print("remoteURL: " + remoteUrl);

		yield return StartCoroutine( loadTextureFromCacheOrWWW( KakaoLBManager.getFBCacheDir() + "cyronex_eula_" + EULAstatManager.eula["ver"] + "_" + eulaPage.ToString("00") + ".png",  remoteUrl, texture  ) );
	}


	private void destroyImg(){
	
		print(" destroyImg ***************");
	}
	
	
	public IEnumerator loadTextureFromCacheOrWWW(string cachefileNm, string url, UITexture target) {

		
		bool needLoadFromWWW = false;

		if( refreshCache_ ){
			needLoadFromWWW = true;
		}else{
			
			string cacheFileNm = "file://" + cachefileNm;
			
			print("try:" + cacheFileNm);
			
			WWW www = new WWW(cacheFileNm);
			yield return www;
			
			
			if (www.error == null) {
				
				print("got from cache: " + cacheFileNm);
				print("www.texture.width:" +www.texture.width + "," + www.texture.height);
				// A cached image is used only at 380 wide and over 1000 tall; anything else
				// triggers a download that overwrites the cache.
				if( www.texture.width ==380 && www.texture.height > 1000){
					
					Material m = new Material (Shader.Find ("Unlit/Transparent Colored"));				
					target.material = m;
					
					Texture2D t = new Texture2D(1024, 1024);
					t.wrapMode = TextureWrapMode.Repeat;
					target.material.mainTexture = t;
					print("set eula img : " + cacheFileNm);
					target.material.mainTexture = www.texture;
					
				}else{
					print("no size match");
					needLoadFromWWW = true;
				}
				
			}else{
				print("err try www");
				needLoadFromWWW = true;
			}
			
		}
		
		if( needLoadFromWWW ){
			print("need Load from WWW");
			yield return StartCoroutine( coLoadImgFromWWWAndSaveToCache( url, cachefileNm, target ) );
		}
	}	
	
	private IEnumerator coLoadImgFromWWWAndSaveToCache(string url, string cachefilenm, UITexture target) {
		
		print("      ***   loading eula from www :" + url);
		
		WWW www = new WWW( url ) ;
		yield return null;
		
		yield return www;
		// Images 8 pixels wide or narrower are neither shown nor cached.
		if (www.error == null && www.texture.width > 8  ) {
			if( www.texture.width > 8 ) 
			{
				Material m = new Material (Shader.Find ("Unlit/Transparent Colored"));				
				target.material = m;
				
				
				Texture2D t = new Texture2D(1024, 1024);
				t.wrapMode = TextureWrapMode.Repeat;
				target.material.mainTexture = t;
				print("set eula img : " + cachefilenm);
				target.material.mainTexture = www.texture;
			}
			
			// The cache is written from the decoded texture re-encoded as PNG, at the same path
			// the cache read uses.
			System.IO.File.WriteAllBytes( cachefilenm, www.texture.EncodeToPNG() );    
			
		}
	}
	
	
	
}
