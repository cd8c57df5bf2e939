/*
 * A window that loads the Kakao local user, then on success loads the remote level and on failure
 * flags a server error and runs the shared error coroutine. The Kakao handlers are only subscribed
 * while the window is enabled.
 */
using UnityEngine;

public class IXVOVANLoggable : UIMCSBaseWin {
	public UIPanel pnlLoading;

	public void OnEnable(){
		KakaoManager.OnLoadLocalUser += onLoadLocalUser;
		KakaoManager.OnLoadLocalUserFailed += onLoadLocalUserFailed;
		base.OnEnable();
	}

	public void Awake(){
		Instantiate(singletonLoaderPerfab);
	}


	public void OnDisable(){
		KakaoManager.OnLoadLocalUser -= onLoadLocalUser;
		KakaoManager.OnLoadLocalUserFailed -= onLoadLocalUserFailed;
		base.OnDisable();
	}

	public void loadKakaoLocalUser(){
		setLoading(true);
		KakaoManager.instance.localUser();
		// In the editor, test data is supplied as well, after the normal request.
		if(BRANELORSysUtil.isEditor()){
			KakaoManager.instance.editorTestData();
		}
	}

	public void onLoadLocalUser(){
		print("onLoadLacalUser");
		RemoteLevelLoadManager.instance.loadLevel();
	}

	void onLoadLocalUserFailed(){
		print("onLoadLocalUserFailed");
		onServerError(AppConfig.ERR_REMOTE_KAKAO_AUTH_FAIL);
	}


	public void onServerError(string err_cd){
		print("onServerError");
		// The error flag is set before the error-handling coroutine starts.
		GameProgressManager.GetInstance ().hasServerError = true;
		StartCoroutine(BRANELORServerUtil.instance.onServerError(err_cd));
	}

	/// <summary>
	/// Does nothing here; subclasses can override it to show loading.
	/// </summary>
	public virtual void setLoading(bool loading){}
}
