/*
 * A persistent singleton builds server URLs for the song-sharing site and opens them in webview
 * panels. It uploads a recorded song, preset icons and picked profile photos, and posts point
 * payments. Most requests carry a "key" field, which getKey builds from "&"-joined parameters and
 * the device identifier. The uploads are coroutines that show a confirm box, read a file through
 * WWW, post a WWWForm and show a progress panel. The photo-picker path is split across calls.
 * coUploadPhotoFromPicker stores the button and cache path in fields, OnImage writes the picked
 * image to that path, and processProfileImageSelected crops and uploads it. A successful song
 * upload fills uploadedInfo and isRecordingShared, which getWebSongShareUrl reads.
 */
using System;
using System.IO;
using System.Text;
using System.Collections;
using System.Runtime.InteropServices;
using UnityEngine;

namespace DrariTix{
	public class WebviewManager : MonoBehaviour {
		public enum COMMAND{
			check_uuid,
			login_home,
			login_edit_profile,
			upload_image,
			promote_song,
			pay_point,
			share_song
		};
		public enum LOGINTYPE{
			none,
			bodhicloud
		}
		public enum REDIRECT{
			home,
			edit_profile
		}
		public string server = "songshare.example";
		public string app = string.Empty;
		public string editorUUID;
		public BD_UploadedInfo uploadedInfo;
		/// <summary>
		/// Set in Awake, so the last instance to wake wins; other scripts and the coroutines here
		/// reach the manager through it.
		/// </summary>
		public static WebviewManager instance;
		/// <summary>
		/// Raised after signup finishes and after the profile-photo prompt closes, so listeners can
		/// refresh member state.
		/// </summary>
		public static event Action onMembershipStateChanged;
		public bool isRegisterd;
		public bool isFillAllInfomation;
		/// <summary>
		/// Cleared at the start of each coUploadRecording and set only when the server reports
		/// result true.
		/// </summary>
		public bool isRecordingShared;

		/// <summary>
		/// Holds the last picked image; OnImage destroys the previous texture before replacing it.
		/// </summary>
		public Texture2D drawTexture;

		void Awake(){
			instance = this;
			GameObject.DontDestroyOnLoad( this );

			app = PlayerPrefs.GetString( "serverPath", "careok" );
		}

		/// <summary>
		/// Returns null until a recording upload succeeds; after that it gives the share page built
		/// from the promotion_code the server returned.
		/// </summary>
		public string getWebSongShareUrl(){
			if( isRecordingShared){
				return string.Format ("http://{0}/{1}/{2}", server, app, uploadedInfo.promotion_code);
			}else{
				return null;
			}
		}

		/// <summary>
		/// Commands with no case here, such as share_song, log a warning and return null. The enum
		/// name is used as the API path segment, except for the two login commands, which both post
		/// to "login".
		/// </summary>
		public string getURL(COMMAND command){
			string url = string.Empty;

			switch(command){
				case COMMAND.check_uuid:
					// getKey(null) binds null to the params array, so the key is built from an
					// empty parameter string.
					return string.Format ("http://{0}/{1}/api/{2}?key={3}",server,app,command,getKey(null));
				case COMMAND.login_home:
					// Parameter order is lang, redirect, login_type, member_name. If getLocale
					// returns "en", the plain string is
					// "lang=en&redirect=home&login_type=none&member_name=".
					return string.Format ("http://{0}/{1}/api/{2}?key={3}",server,app,"login",getKey(
						getLang(),
						getRedirect(REDIRECT.home),
						getLoginType(),
						getMemberName()));
				case COMMAND.login_edit_profile:
					return string.Format ("http://{0}/{1}/api/{2}?key={3}",server,app,"login",getKey(
						getLang(),
						getRedirect(REDIRECT.edit_profile),
						getLoginType(),
						getMemberName()
						));						
				case COMMAND.upload_image:
					return string.Format ("http://{0}/{1}/api/{2}",server,app,command);
				case COMMAND.promote_song:
					return string.Format ("http://{0}/{1}/api/{2}",server,app,command);
				case COMMAND.pay_point:
					return string.Format ("http://{0}/{1}/api/{2}",server,app,command);
				default:
					Debug.LogWarning("unhandled command:"+command);
				break;
			}
			
			return null;
		}

		public string getRenderURL(){
			// Read from the "competitionURL" preference so the render page can change without a
			// build; the fallback is used when the preference is unset.
			string url = PlayerPrefs.GetString( "competitionURL", "https://www.baidu.com/");
			return url;
		}

		/// <summary>
		/// Joins the parameters with "&amp;" and passes the result with the device identifier to
		/// BRANELORCryptography.EncryptV2. For example, ("point=5", "desc=x", "total=120") becomes
		/// "point=5&amp;desc=x&amp;total=120".
		/// </summary>
		public string getKey(params string[] p){
			string plain_string = p != null ? string.Join("&",p) : string.Empty;
			print ("plain param: "+plain_string);
			return BRANELORCryptography.EncryptV2( this.getUUID(), plain_string );
		}

		string getTimeStamp(){
			return BRANELORSysUtil.DateTimeToUnixTime (System.DateTime.Now).ToString ("0");
		}

		string getUUID(){
			return SystemInfo.deviceUniqueIdentifier;
		}

		string getLoginType(){
			string type = string.Empty;
			// Always reports LOGINTYPE.none, so the login key carries "login_type=none".
			type = LOGINTYPE.none.ToString();
			return "login_type=" + type;
		}

		string getMemberName(){
			// The member name value is always empty.
			return "member_name=";
		}

		string getLang(){
			return "lang="+BRANELORSysUtil.getLocale();
		}

		string getRedirect(REDIRECT redirect){
			return "redirect="+redirect.ToString();
		}

		public void openMyProfileOrSignup(){
			StartCoroutine (coOpenURL (getURL(COMMAND.login_edit_profile)));
		}

		public void openURL(string url){
			StartCoroutine (coOpenURL (url));
		}

		public void openRenderPage() {
			StartCoroutine (coOpenURLWithCloseBtn (getRenderURL()));
		}

		[DllImport ("__Internal")]
		static extern string getDeviceUserID();

		/// <summary>
		/// Instantiates the leaderboard webview panel from Resources, points it at the URL and
		/// waits for its show coroutine to return before closing it. The panel therefore stays open
		/// until the user dismisses it.
		/// </summary>
		IEnumerator coOpenURL(string url){
			GameObject go = Instantiate( Resources.Load("UI/panel webview leaderboard") ) as GameObject;
			CareOKWebviewPanelController box = go.GetComponent<CareOKWebviewPanelController> ();
			box.setContent(null);
			box.setWebViewPageURL( url );
			box.setText ( string.Empty,string.Empty,string.Empty,TextManager.GetText( "CLOSE" ) );
			yield return StartCoroutine (box.show ());
			print ("box:"+box);
			box.close ();
		}

		/// <summary>
		/// Same flow as coOpenURL but with the notice panel prefab and its controller.
		/// </summary>
		IEnumerator coOpenURLWithCloseBtn(string url){
			GameObject go = Instantiate( Resources.Load("UI/panel webview notice") ) as GameObject;
			NoticePanelController box = go.GetComponent<NoticePanelController> ();
			box.setContent(null);
			box.setWebViewPageURL( url );
			box.setText ( string.Empty,string.Empty,string.Empty,TextManager.GetText( "CLOSE" ) );
			yield return StartCoroutine (box.show ());
			print ("box:"+box);
			box.close ();
		}

		public void openLeaderboard(){
			StartCoroutine (coOpenURL (getURL(COMMAND.login_home)));
		}

		public void finalizeSignup(){
			StartCoroutine (coFinalizeSignup ());
		}

		public void editProfilePhoto(){
			StartCoroutine (coEditProfilePhoto ());
		}

		/// <summary>
		/// Order matters: the photo prompt, then the success alert, and only then the membership
		/// event, so listeners see the finished state.
		/// </summary>
		IEnumerator coFinalizeSignup(){
			print ("coFinalizeSignup");
			yield return StartCoroutine (coRequestPhoto ());
			yield return StartCoroutine (alertSignUpFinished ());

			print ("fire onMembershipStateChanged");
			if ( onMembershipStateChanged != null ){
				onMembershipStateChanged();
			}
		}

		IEnumerator coEditProfilePhoto(){
			print ("coFinalizeSignup");
			// Unlike coFinalizeSignup, there is no success alert; the event still fires whatever
			// the user chose.
			yield return StartCoroutine (coRequestPhoto2 ());

			print ("fire onMembershipStateChanged");
			if ( onMembershipStateChanged != null ){
				onMembershipStateChanged();
			}
		}

		/// <summary>
		/// The photo prompt here ignores the dialog result; coRequestPhoto2 acts on it.
		/// </summary>
		IEnumerator coRequestPhoto(){
			print ("coRequestPhoto");
			UIMCSMessageBox box = BRANELORSysUtil.createUI<UIMCSMessageBox> ("panel profile photo upload box");
			box.setText (TextManager.GetText ("Choose Your Photo"), string.Empty, string.Empty, TextManager.GetText ("Choose Photo Later"));

			yield return StartCoroutine (box.show ());

			if ( box != null ){
				box.close ();
			}
		}
		IEnumerator coRequestPhoto2(){
			print ("coRequestPhoto");
			UIMCSMessageBox box = BRANELORSysUtil.createUI<UIMCSMessageBox> ("panel profile photo upload box");
			box.setText (TextManager.GetText ("Choose Your Photo"), string.Empty, string.Empty, TextManager.GetText ("Choose Photo Later"));

			yield return StartCoroutine (box.show ());

			// The result is read before close, because close may destroy the box.
			UIMCSMessageBox.UIMCS_MESSAGEBOX_RESULT result = box.dialogResult;
			if ( box != null ){
				box.close ();
			}

			// OK opens the profile edit page through the webview, where the photo is chosen.
			if ( result == UIMCSMessageBox.UIMCS_MESSAGEBOX_RESULT.OK ){
				instance.openMyProfileOrSignup();
			}
		}

		IEnumerator alertSignUpFinished(){
			print ("alertSignUpFinished");
			UIMCSMessageBox box = GameUtil.createMessageBox( TextManager.GetText("Signed Up"), 
			           	TextManager.GetText("Signed up successfully"),
			           	TextManager.GetText("OKAY"),null,0 ); 
			yield return StartCoroutine ( box.show() );
			box.close ();
		}

		public IEnumerator coUploadRecording(int songIndex){
			// Reset first so a failed or cancelled upload leaves no stale share URL.
			isRecordingShared = false;

			UIMCSMessageBox box = KKHomeTools.createMsgBox(TextManager.GetText("RECORDING_UPLOAD_CONFIRM_TITLE"), 
			           	TextManager.GetText("RECORDING_UPLOAD_CONFIRM_BODY"),
			           	TextManager.GetText("YES"),TextManager.GetText("NO")); 
			yield return StartCoroutine (box.show ());
			UIMCSMessageBox.UIMCS_MESSAGEBOX_RESULT r = box.dialogResult;
			box.close ();

			if ( r == UIMCSMessageBox.UIMCS_MESSAGEBOX_RESULT.OK ){
				// send 

				string user_recording_path = "file://"+BD_VideoPlayerSceneController.instance.getVideoRecordingFullPath ();
				print ("user_recording_path:"+user_recording_path);

				WWW data = new WWW(user_recording_path);
				
				yield return data;
				if( data.error != null ){
					print ("err:"+data.error);
				}
				
				string url = getURL(COMMAND.promote_song);
				WWWForm form = new WWWForm();
				// The song index is the only parameter in the key for this request.
				form.AddField("key",getKey( songIndex.ToString()) );
				// The server file name is "recording_<uid>_<unix seconds>.mp4", with the time
				// formatted with no decimals.
				string servier_file_name = string.Format("recording_{0}_{1:0}.mp4",BD_User.instance.userInfo.uid,BRANELORSysUtil.DateTimeToUnixTime (System.DateTime.Now));
				form.AddBinaryData("userfile",data.bytes,servier_file_name );

				// upload 
				WWW www = new WWW (url,form);
				
				int i= 0;

				UIMCSMessageBox loading = BRANELORSysUtil.createUI<UIMCSMessageBox>( "panel loading upload progress" );
				UIMCSUploadProgressWindow progress = loading.GetComponent<UIMCSUploadProgressWindow>();
				// The progress panel's show coroutine runs on its own and is not awaited, so the
				// upload continues while it is on screen.
				StartCoroutine( loading.show() );

				// The short wait lets the panel appear before the upload wait begins.
				yield return new WaitForSeconds(0.3f);
				
				yield return www;
				
				while( !www.isDone ){
					yield return null;
					progress.setProgress( www.progress * 100 );
					print ("progress:"+www.progress);			
				}
				// Progress is forced to 100 and held for half a second so the user sees completion
				// before the panel closes.
				progress.setProgress( 100 );
				yield return new WaitForSeconds(0.5f);
				loading.close();
				
				// process result
				print ("server says:"+www.text);
				// This expects the reply to be a JSON object with a "result" field. A non-JSON reply
				// or a missing field is treated as a failed upload.
				Hashtable resultData = DorroRix.MiniJSON.jsonDecode (www.text) as Hashtable;

				// Only a boolean true counts as success; a string "true", a number or a missing
				// field falls to the error dialog.
				if ( resultData != null && true.Equals(resultData["result"]) ){
					print ("upload succeeded");
					Hashtable result_data = resultData["data"] as Hashtable;
					ResultLogger.logHashtable(result_data);

					isRecordingShared = true;

					// These five fields come from the reply's "data" table, and promotion_code is
					// what getWebSongShareUrl uses to build the share URL.
					uploadedInfo.file_id = result_data["file_id"] as string;
					uploadedInfo.song_id = result_data["song_id"] as string;
					uploadedInfo.promotion_song_url = result_data["promotion_song_url"] as string;
					uploadedInfo.promotion_code = result_data["promotion_code"] as string;
					uploadedInfo.promotion_id = result_data["promotion_id"] as string;

				}else{
					// error in uploading
					UIMCSMessageBox box1 = GameUtil.createMessageBox( TextManager.GetText("ERROR_SHARE_SONG_TITLE"), 
					                                                TextManager.GetText("ERROR_SHARE_SONG_BODY"),
					                                                TextManager.GetText("OKAY"),null,0 ); 
					yield return StartCoroutine ( box1.show() );
					box1.close ();

				}
			}
		}


		public void uploadPhoto(GameObject btn, string iconFileName){
			print ("upload photo : "+"select icon : " + iconFileName);
			StartCoroutine (coUploadPhoto (btn, iconFileName));
		}

		/// <summary>
		/// Uploads a preset icon read from the streaming assets folder as
		/// "&lt;iconFileName&gt;.png", after the user confirms.
		/// </summary>
		IEnumerator coUploadPhoto(GameObject btn,string iconFileName){
			UIMCSMessageBox box = KKHomeTools.createMsgBox(TextManager.GetText("CONFIRM_PROFILE_IMAGE_UPLOAD"), 
			                                               TextManager.GetText("CONFIRM_PROFILE_IMAGE_UPLOAD_BODY"),
			                                               TextManager.GetText("YES"),TextManager.GetText("NO")); 
			yield return StartCoroutine (box.show ());
			UIMCSMessageBox.UIMCS_MESSAGEBOX_RESULT r = box.dialogResult;
			box.close ();

			if ( r == UIMCSMessageBox.UIMCS_MESSAGEBOX_RESULT.OK ){
				// send 

				string filePath = string.Format ("{0}/{1}.png",BRANELORSysUtil.GetStreamingAssetsPath(),iconFileName);
				print ("filePath:"+filePath);
				WWW data = new WWW(filePath);
				
				yield return data;
				if( data.error != null ){
					print ("err:"+data.error);
				}
				
				string url = getURL(COMMAND.upload_image);
				WWWForm form = new WWWForm();
				// The key has no parameters; the server gets only the device-derived key and the
				// image bytes.
				form.AddField("key",getKey(null) );
				form.AddBinaryData("userfile",data.bytes );

				// upload 
				WWW www = new WWW (url,form);
				
				int i= 0;

				UIMCSMessageBox loading = BRANELORSysUtil.createUI<UIMCSMessageBox>( "panel loading upload progress" );
				UIMCSUploadProgressWindow progress = loading.GetComponent<UIMCSUploadProgressWindow>();
				StartCoroutine( loading.show() );

				yield return new WaitForSeconds(0.3f);
				
				yield return www;
				
				while( !www.isDone ){
					yield return null;
					progress.setProgress( www.progress * 100 );
					print ("progress:"+www.progress);			
				}
				progress.setProgress( 100 );
				yield return new WaitForSeconds(0.5f);
				loading.close();

				yield return null;
				// After the upload, the dialog that contains the pressed button is cancelled and
				// the profile page is reopened so it shows the new image. This runs whatever the
				// server replied.
				btn.GetComponentInParent<UIMCSMessageBox>().cancelDialog();
				instance.openMyProfileOrSignup();
								
			}
		}

		public void uploadPhotoFromPicker(GameObject btn, string cache_file_name){
			print ("uploadPhotoFromPicker : "+cache_file_name);
			StartCoroutine (coUploadPhotoFromPicker (btn, cache_file_name));
		}

		/// <summary>
		/// Callback for the album picker. On success it saves the picked image as PNG to
		/// photo_cache_path, which coUploadPhotoFromPicker must have set beforehand.
		/// </summary>
		void OnImage( IOSImagePickResult result ) {
			if(result!=null && result.IsSucceeded) {

				Destroy(drawTexture);
				drawTexture = result.image;

				byte[] bytes = result.image.EncodeToPNG();
				print ("saving cache:"+photo_cache_path);

				File.WriteAllBytes(photo_cache_path, bytes);

			}

			// Unsubscribed on every call, success or not, so a later pick does not trigger this
			// handler twice.
			IOSCamera.instance.OnImagePicked -= OnImage;

			// Processing starts even when the pick failed, and then works on whatever file is at
			// photo_cache_path.
			StartCoroutine( processProfileImageSelected() );
		}

		/// <summary>
		/// Shared between coUploadPhotoFromPicker, OnImage and processProfileImageSelected; it is
		/// set before the picker opens.
		/// </summary>
		string photo_cache_path;
		/// <summary>
		/// The button whose parent dialog is cancelled once the picked photo is uploaded.
		/// </summary>
		GameObject profileImageBtn;

		/// <summary>
		/// Only prepares state and opens the album; the rest of the flow continues in OnImage after
		/// the user picks.
		/// </summary>
		IEnumerator coUploadPhotoFromPicker(GameObject btn,string cache_file_name){

			profileImageBtn = btn;

			// save selected image to file
			this.photo_cache_path = Path.Combine( Application.persistentDataPath , cache_file_name );

			IOSCamera.instance.OnImagePicked+= OnImage;
			IOSCamera.instance.GetImageFromAlbum();
			yield return null;
		}

		/// <summary>
		/// Posts a point change to pay_point with a fixed description. For example, delta 5 and
		/// totalStar "120" give the plain key "point=5&amp;desc=point_description&amp;total=120".
		/// </summary>
		public IEnumerator paypoint(int delta, string totalStar){

			string url = getURL( COMMAND.pay_point );
			
			print ("point = " + delta);
			print ("Total Star = " + totalStar);
			
			WWWForm form = new WWWForm();
			form.AddField("key", getKey ( "point="+delta,"desc=point_description","total="+totalStar ) );
			print (url);
			
			WWW www = new WWW (url, form);
			yield return www;
			print (www.text);
		}

		/// <summary>
		/// Same request as the two-argument overload, but the caller supplies the description.
		/// </summary>
		public IEnumerator paypoint(int delta, string totalStar, string desc){

			string url = getURL( COMMAND.pay_point );
			
			WWWForm form = new WWWForm();
			form.AddField("key", getKey ( "point="+delta,"desc="+desc,"total="+totalStar ) );
			print (url);
			
			WWW www = new WWW (url, form);
			yield return www;
			print (www.text);
		}

		/// <summary>
		/// Loads the cached photo, lets the user crop it, then uploads the cropped file and closes
		/// the dialog holding profileImageBtn. It stops early if loading fails or the crop is not
		/// confirmed.
		/// </summary>
		IEnumerator processProfileImageSelected(){
			bool thumb_generated = false;
			Texture2D loadTexture = null;
			string cropped_file_name = null;
			yield return null;
			using( WWW w = new WWW ("file://"+photo_cache_path)){
				// The loading indicator is shown only while the cached file is read.
				KKHomeTools.setLoading(true);
				yield return w;
				KKHomeTools.setLoading(false);

				if( w.error != null ){
					Debug.Log ("load:"+photo_cache_path + " error:" + w.error);
				}else{
					
					loadTexture = w.texture;
					
					if( loadTexture != null ){
						// The aspect ratio is height divided by width, and drives the crop display
						// size below.
						float aspect_ratio =  (float)loadTexture.height / (float)loadTexture.width;
						Debug.Log ("texture size("+loadTexture.width+", "+loadTexture.height+") h="+aspect_ratio);
						
						UITexture target = null;
						
						UIMCS_PhotoCropperWindow cropBox = BRANELORSysUtil.createUI<UIMCS_PhotoCropperWindow> ("panel photo cropper box");
						
						cropBox.targetPhoto.mainTexture = null;
						Material m = new Material(Shader.Find ("Unlit/Transparent Colored"));
						cropBox.targetPhoto.material = m;
						
						// The 1024x1024 texture is a target for LoadImageIntoTexture, which
						// resizes it to the image.
						cropBox.targetPhoto.material.mainTexture = new Texture2D(1024,1024);
						w.LoadImageIntoTexture(cropBox.targetPhoto.material.mainTexture as Texture2D);
						
						// The long side is set to 1024 and the short side scaled by the aspect
						// ratio. An 800x600 photo (0.75) shows as 1024x768, and a 600x800 photo
						// (1.33) as 768x1024.
						cropBox.targetPhoto.SetDimensions(aspect_ratio <= 1 ? 1024 : (int)(1024f/aspect_ratio),
						                                  aspect_ratio <= 1 ? (int)(1024*aspect_ratio) : 1024);
						
						
						yield return StartCoroutine ( cropBox.GetComponent<UIMCSMessageBox>().show () );
						UIMCSMessageBox.UIMCS_MESSAGEBOX_RESULT r = cropBox.GetComponent<UIMCSMessageBox>().dialogResult;
						
						// Only an OK result crops and records the cropped file path; any other
						// result leaves thumb_generated false.
						if( cropBox.GetComponent<UIMCSMessageBox>().dialogResult == UIMCSMessageBox.UIMCS_MESSAGEBOX_RESULT.OK ){
							thumb_generated = true;
							yield return StartCoroutine( cropBox.crop() );
							cropped_file_name = cropBox.cropped_cache_file_path;
						}
						
						cropBox.GetComponent<UIMCSMessageBox>().close();
					}
				}
				w.Dispose();


			}

			if(!thumb_generated){
				print ("failed to generate thumb");
				yield break;
			}

			// proceed to upload
			// find upload file

			string cropped_cache_file_name = string.Empty;
			string filePath = cropped_file_name;

			string url = getURL(COMMAND.upload_image);
			WWWForm form = new WWWForm();
			form.AddField("key",getKey( null) );

			// The cropped file is read whole into the form; its length is cast to int for
			// ReadBytes.
			FileStream stream = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read);
			BinaryReader reader = new BinaryReader(stream);
			
			form.AddBinaryData("userfile",reader.ReadBytes((int)reader.BaseStream.Length) );
			stream.Close();			

			// upload 
			WWW www = new WWW (url,form);
			
			int i= 0;
			
			UIMCSMessageBox loading = BRANELORSysUtil.createUI<UIMCSMessageBox>( "panel loading upload progress" );
			UIMCSUploadProgressWindow progress = loading.GetComponent<UIMCSUploadProgressWindow>();
			StartCoroutine( loading.show() );

			yield return new WaitForSeconds(0.3f);

			yield return www;
			
			while( !www.isDone ){
				yield return null;
				progress.setProgress( www.progress * 100 );
				print ("progress:"+www.progress);			
			}
			progress.setProgress( 100 );
			yield return new WaitForSeconds(0.5f);
			loading.close();
			
			yield return null;
			// After the upload, the dialog containing the button that started the pick is
			// cancelled.
			profileImageBtn.GetComponentInParent<UIMCSMessageBox>().cancelDialog();
		}
	}

	/// <summary>
	/// Filled from the "data" table of a successful recording upload reply; promotion_code feeds
	/// the share URL.
	/// </summary>
	[Serializable]
	public class BD_UploadedInfo{
		public string file_id;
		public string song_id;
		public string promotion_song_url;
		public string promotion_code;
		public string promotion_id;
	}
}
