/*
 * Client for the cloud game service: each public call builds a parameter dictionary holding
 * action, sub_action, app id and app key, adds its own pairs, signs the set, and runs it through
 * beginRequest, which hands the decoded JSON Hashtable to onSuccess or an error id and description
 * to onFail. coRequestWWW sends the request, retries network errors after a two-second delay, and
 * classifies replies by their msg_id field. Logging in takes two round trips, one for a key and
 * one with a password hashed using that key. Awake copies the live server settings into the active
 * fields and keeps the object across scene loads.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using System.Linq;
using DorroRix;
using PriveNia;

namespace PriveNia {
    public class AllabexCloud : MonoSingletonBase<AllabexCloud> {
        public string base_application;
        public string app_key;
        public string app_id;

        public AllabexCloudServerInfo dev;
        public AllabexCloudServerInfo live;

        public static string signupUrl = "http://www.game-portal.example";
        public override void Awake(){
            base.Awake();

            // Only the live settings are copied; the dev entry is not read anywhere in this class.
            base_application = live.base_application;
            app_key = live.app_key;
            app_id = live.app_id;

            DontDestroyOnLoad(this);
        }

        public static string getTermsOfServiceURL(){
            // Both zh-CN and zh-HK get the zh_CN terms page; every other locale gets the English
            // one.
            if(BRANELORSysUtil.getLocale() == "zh-CN" || BRANELORSysUtil.getLocale() == "zh-HK"){
                return "http://www.game-portal.example/portal_home/teamofUse?locale=zh_CN";
            }
            return "http://www.game-portal.example/portal_home/teamofUse?locale=en";
        }

        void Start() {
        }

        public void doAddNewAttrib(string attr,string name,int val,
            Action<Hashtable> onSuccess,Action<string,string> onFail){
            Dictionary<string, string> dic = getDic("gm","add_attr");
            addInfo(dic,"attr",attr,"name",name,"value",val.ToString());
            StartCoroutine(beginRequest(
                dic,onSuccess,onFail,true));
        }
        public void doAddAttribToSort(string attr,
            Action<Hashtable> onSuccess,Action<string,string> onFail){
            Dictionary<string, string> dic = getDic("gm","add_sort_attr");
            addInfo(dic,"attr",attr);
            StartCoroutine(beginRequest(
                dic,onSuccess,onFail,true));
        }
        /// <summary>
        /// Page and size go out as decimal strings; the leaderboard panel asks for page 0 with size
        /// 100.
        /// </summary>
        public void doRetreiveSortedList(string sid,string attr,int page,int size,
            Action<Hashtable> onSuccess,Action<string,string> onFail,
            bool showLoading=true){
            Dictionary<string, string> dic = getDic("board","sort");
            addInfo(dic,"sid",sid,"attr",attr,"page",page.ToString(),"size",size.ToString());
            StartCoroutine(beginRequest(
                dic,onSuccess,onFail,showLoading));
        }

        public void doRetreiveRank(string sid,
            Action<Hashtable> onSuccess,Action<string,string> onFail,
            bool showLoading=true
           ){
            Dictionary<string, string> dic = getDic("board","rank");
            addInfo(dic,"sid",sid);
            StartCoroutine(beginRequest(
                dic,onSuccess,onFail,showLoading));
        }

        public void doChangeAttrib(string sid,string attr,int delta,
            Action<Hashtable> onSuccess,Action<string,string> onFail,
            bool showLoading=true){
            Dictionary<string, string> dic = getDic("user","change_attr");
            addInfo(dic,"sid",sid,"attr",attr,"delta",delta.ToString());
            StartCoroutine(beginRequest(
                dic,onSuccess,onFail,showLoading));
        }

        public void doRetreiveUserInfo(string sid,
            Action<Hashtable> onSuccess,Action<string,string> onFail){
            Dictionary<string, string> dic = getDic("user","info");
            addInfo(dic,"sid",sid);
            StartCoroutine(beginRequest(
                dic,onSuccess,onFail,true));
        }
        public void doRegistration(string name, string pwd, string email, string phone, int verified_type,
                                  Action<Hashtable> onSuccess, Action<string, string> onFail){
            Dictionary<string, string> dic = getDic("sys","sign");
            addInfo(dic,"name",name,"pwd",pwd,"email",email,"phone",phone, "verified_type", verified_type.ToString());
            StartCoroutine(beginRequest(
                dic,onSuccess,onFail,true));
        }

        /// <summary>
        /// Requests a key for name, then sends the login with genPassword(key, pwd) in place of the
        /// password; a failure in either request reaches onFail, and only the login reply reaches
        /// onSuccess.
        /// </summary>
        private void beginLogin(string name,string pwd,
            Action<Hashtable> onSuccess, Action<string,string> onFail){
            doAcquireKey(name,
                delegate(Hashtable ret){
                    ResultLogger.logObject(ret);
                    string key = ret["key"] as string;

                    Dictionary<string, string> dic = getDic("sys","login");
                    addInfo(dic,"name",name,"pwd",genPassword(key,pwd));

                    StartCoroutine(beginRequest(
                        dic,onSuccess,onFail,true));
                },
                (string err_id, string err_desc) => {
                    onFail(err_id,err_desc);
                }
            );
        }
        public void doLogin(string name,string pwd,
            Action<Hashtable> onSuccess,Action<string,string> onFail){
            beginLogin(name,pwd,
                r=>{
                ResultLogger.logObject(r);
                // The reply's fields are copied into AllabexCloudUser.Me before the email check,
                // so Me is filled even when the login then stops.
                AllabexCloudUtil.loadField<AllabexCloudUserInfo>(AllabexCloudUser.Me,r);
                
                // When email_verified is anything but 1, only the confirm-email prompt runs:
                // neither onSuccess nor onFail is called and OnLogin is not raised.
                if(!AllabexCloudUser.Me.email_verified.Equals(1)){
                    MonoSingletonBase<AllabexCloudUtil>.instance.promptConfirmEmail();
                } else {
                    MonoSingletonBase<AllabexCloudEvent>.instance.onLogin();
                    onSuccess(r);
                }
            },
            (string err_id, string err_desc) => {
                    // The failure event is raised before the caller's onFail, for either the key
                    // request or the login request.
                    MonoSingletonBase<AllabexCloudEvent>.instance.onLoginFailed();
                    onFail(err_id,err_desc); 
                });
        }

        public void doAutoLogin(Action<Hashtable> onSuccess,Action<string, string> onFail){
            // Same flow as doLogin, but with the credentials kept in AllabexCloudSavedLoginInfo.
            beginLogin(MonoSingletonBase<AllabexCloudSavedLoginInfo>.instance.savedID.val,
                           MonoSingletonBase<AllabexCloudSavedLoginInfo>.instance.savedPasswd.val,
                r=>{
                ResultLogger.logObject(r);
                AllabexCloudUtil.loadField<AllabexCloudUserInfo>(AllabexCloudUser.Me,r);
                if(!AllabexCloudUser.Me.email_verified.Equals(1)){
                    MonoSingletonBase<AllabexCloudUtil>.instance.promptConfirmEmail();
                } else {
                    MonoSingletonBase<AllabexCloudEvent>.instance.onLogin();
                    onSuccess(r);
                }
            },
            (string err_id, string err_desc) => {
                    MonoSingletonBase<AllabexCloudEvent>.instance.onLoginFailed();
                    onFail(err_id,err_desc);
                });
        }

        public void doRequestResendConfirmEmail(string sid,
            Action<Hashtable> onSuccess,Action<string,string> onFail
        ) {
            Dictionary<string, string> dic = getDic("sys","acquire_email_verified");
            addInfo(dic,"sid",sid);
            StartCoroutine(beginRequest(
                dic,onSuccess,onFail,true));
        }
        public void doRequestFindPasswordEmail(
            string name,
            Action<Hashtable> onSuccess,Action<string,string> onFail
           ){
            Dictionary<string, string> dic = getDic("sys","find_pwd");
            addInfo(dic,"name",name);
            StartCoroutine(beginRequest(
                dic,onSuccess,onFail,true));
        }

        public void doAcquireKey(string name,
            Action<Hashtable> onSuccess,Action<string,string> onFail,
            bool showLoading=true
        ) {
            Dictionary<string, string> dic = getDic("sys","acquire_key");
            addInfo(dic,"name",name);
            StartCoroutine(beginRequest(
                dic,onSuccess,onFail,showLoading));
        }

        /// <summary>
        /// MD5 of the key followed by the plain password; for key "k" and password "p" the hashed
        /// input is "kp".
        /// </summary>
        private string genPassword(string key,string plain){

            return BRANELORSysUtil.Md5Sum(key+plain);
        }

        /// <summary>
        /// The shared overlay is turned on only when showLoading is true but is always turned off
        /// afterwards, and the callbacks run only after coRequestWWW, including all of its retries,
        /// has finished.
        /// </summary>
        private IEnumerator beginRequest(
            Dictionary<string, string> dic,Action<Hashtable> onSuccess,
            Action<string, string> onFail, bool showLoading=true
        ) {
            if(showLoading)
                AllabexCloudUtil.setLoading(true);
            AllabexCloudRequest www = new AllabexCloudRequest(getURL(dic));
            www.onFail = onFail;
            www.onSuccess = onSuccess;
            yield return StartCoroutine(coRequestWWW(www,0));
            AllabexCloudUtil.setLoading(false);

            if(www.wwwStatus == AllabexCloudRequest.WWW_STATUS.ok){
                // The reply text is decoded again here; coRequestWWW has already set wwwStatus to
                // ok only for a Hashtable whose msg_id is not "error".
                Hashtable ret = (Hashtable)MiniJSON.jsonDecode(www.www.text);
                www.onSuccess(ret);
            }else{
                www.onFail(www.err_id,www.err_description);
            }
        }

        public IEnumerator coRequestWWW(AllabexCloudRequest www,float delay){
            www.wwwStatus = AllabexCloudRequest.WWW_STATUS.requesting;
            print("-------------------------------------------");
            MonoBehaviour.print("requesting : "+www.www.url.Split('?')[0]);

            yield return new WaitForSeconds(delay);

            yield return  www.www;

            // RetryCnt below 5 allows five retries, so six attempts in all; each retry builds a
            // new WWW for the same URL and recurses with a 2-second delay, and the innermost call
            // sets the final status.
            if ( www.www.error != null ) {
                MonoBehaviour.print(www.www.error);
                www.wwwStatus = AllabexCloudRequest.WWW_STATUS.error;
                if(www.RetryCnt < 5){
                    www.setRetryCntIncrease();
                    www.www = new WWW(www.www.url);
                    yield return StartCoroutine(coRequestWWW(www,2));
                } else {
                    // After the last failed attempt the no-internet box is shown and awaited;
                    // wwwStatus stays error.
                    yield return StartCoroutine(onInternetError(www));
                }
                // Stops here so the failed WWW's text is never parsed.
                yield break; // Failed
            }

            MonoBehaviour.print("www text: "+www.www.text);
            MonoBehaviour.print("-------------------------------------------");

            // A reply whose msg_id is present and not "error" counts as ok; msg_id "error" copies
            // the reply's id and desc; a reply without msg_id, or one that decodes to null,
            // becomes "invalid protocol" with the raw text as description.
            Hashtable ret = (Hashtable)MiniJSON.jsonDecode(www.www.text);
            string msg_id=null;
            if(ret!=null){
                msg_id = ret["msg_id"] as string;
            }
            bool isError = true;
            if(msg_id!=null){
                isError = msg_id.Equals("error");
            }

            if(isError){
                if(msg_id!=null){
                    www.err_id = ret["id"] as string;
                    www.err_description = ret["desc"] as string;
                } else {
                    www.err_id = "invalid protocol";
                    www.err_description = "invalid server resonse detected :\n"+www.www.text;
                }
            }
            if(isError){
                www.wwwStatus = AllabexCloudRequest.WWW_STATUS.error;
            } else {
                www.wwwStatus = AllabexCloudRequest.WWW_STATUS.ok;
            }
        }
        /// <summary>
        /// Loads the message box prefab from Resources, fills it with localized no-internet texts
        /// and a single OK button, then closes it once show() ends.
        /// </summary>
        public IEnumerator onInternetError(AllabexCloudRequest www){
            UIMCSMessageBox box = ((GameObject)Instantiate
                (Resources.Load("UI/panel message box"))).
                    GetComponent<UIMCSMessageBox>();
            
            box.setText(TextManager.GetText("NO_INTERNET_TITLE"),
                TextManager.GetText("NO_INTERNET_BODY"),
                TextManager.GetText("OK"),string.Empty);

            yield return StartCoroutine(box.show());
            box.close();
        }
        /// <summary>
        /// Every request starts from these four entries; passing one of these keys again to addInfo
        /// would throw from Dictionary.Add.
        /// </summary>
        private Dictionary<string, string> getDic(string action,string sub_action){
            return  new Dictionary<string, string>(){
                {"action",action},{"sub_action",sub_action},{"appid",app_id},{"appkey",app_key}
            };
        }
        /// <summary>
        /// Values are read as alternating key and value, so ("sid", s, "attr", a) adds two entries;
        /// an odd count throws when the last key has no value.
        /// </summary>
        private void addInfo(Dictionary<string, string> dic,params string[] values){
            for(int i=0;i<values.Length;i+=2){
                dic.Add(values[i],values[i+1]);
            }
        }

        /// <summary>
        /// The signature covers the unescaped sorted query; the URL carries the escaped values and
        /// appends the escaped sig last, outside the signed text.
        /// </summary>
        private string getURL(Dictionary<string, string> dic){
            string sig = getSignature(dic);

            BRANELORSysUtil.p("sig:"+sig);
            string url = string.Format("https://{0}?{1}&sig={2}", 
                                       base_application, 
                                       getSortedQuery(dic,true),
                                       WWW.EscapeURL(sig));
            return url;
        }

        /// <summary>
        /// Keys are sorted so the signed string and the URL list parameters in the same order, for
        /// example action, appid, appkey, attr, page, sid.
        /// </summary>
        private string getSortedQuery(Dictionary<string, string> dic,bool urlEncoded=false){
            StringBuilder query = new StringBuilder();
            foreach (KeyValuePair<string,string> pair in dic.OrderBy(key => key.Key))
            {
                if(query.Length!=0)
                    query.Append("&");
                query.AppendFormat("{0}={1}",pair.Key,urlEncoded?WWW.EscapeURL(pair.Value):pair.Value);
            }
            return query.ToString();
        }
        /// <summary>
        /// HMAC-SHA1 over the sorted query, keyed with the ASCII bytes of app_key; the 20-byte
        /// digest becomes 40 hex characters, and those characters, not the raw bytes, are
        /// Base64-encoded into 56 characters.
        /// </summary>
        private string getSignature(Dictionary<string, string> dic){
            string s= getSortedQuery(dic);

            // Encoding.ASCII turns any non-ASCII character in the key or the query into '?' before
            // hashing.
            HMACSHA1 hMACSHA1 = new HMACSHA1(Encoding.ASCII.GetBytes(app_key));
            byte[] aSCII = Encoding.ASCII.GetBytes(s);
            byte[] buff = hMACSHA1.ComputeHash(aSCII);
            return Convert.ToBase64String(Encoding.ASCII.GetBytes(ByteToString(buff)));
        }
        /// <summary>
        /// Two lowercase hex digits per byte, so byte 10 becomes "0a".
        /// </summary>
        private string ByteToString(byte[] buff)
        {
            string sbinary = "";

            for (int i = 0; i < buff.Length; i++)
            {
                sbinary += buff[i].ToString("x2"); /* hex format */
            }
            return (sbinary);
        }

        public static string getLocalizedErrorString(string err_id,string err_desc){
            // A lookup that returns err_id unchanged is treated as untranslated, and the server's
            // description is used instead.
            if(TextManager.GetText(err_id).Equals(err_id)){
                return err_desc;
            }
            return TextManager.GetText(err_id);
        }
    }
    /// <summary>
    /// One server's host path, app key and app id; AllabexCloud holds a dev and a live copy and
    /// uses only the live one.
    /// </summary>
    [System.Serializable]
    public class AllabexCloudServerInfo{
        public string base_application;
        public string app_key;
        public string app_id;
    }

}
