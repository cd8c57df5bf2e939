/*
 * Debug panel drawn with IMGUI: a column of buttons calls AllabexCloud with the inspector values
 * in loginInfo and newAttr to register, add an attribute, mark it sortable, or log in first and
 * then fetch user info, change the attribute by delta, or fetch the first 100 sorted entries.
 * Every callback here is empty, so nothing on screen changes after a request.
 */
using UnityEngine;
using System.Collections;

using PriveNia;

namespace PriveNia{
    public class AllabexCloudAdminManager : MonoBehaviour{
        public LoginInfo loginInfo;
        public NewAttrib newAttr;

        void Start () {	
        }
        void Update () {
        }

        void OnGUI(){
            // Buttons are 210 wide and 40 tall, start at (20, 10) and step down by 50.
            float Yoffset = 10;
            float Xoffset = 20;
            float btnWidth = 210;
            if(GUI.Button(new Rect(Xoffset,Yoffset,btnWidth,40),"Register")){
                // Registers the inspector name and password with fixed contact values and
                // verified_type 0.
                DorroRix.MonoSingletonBase<AllabexCloud>.instance.doRegistration(loginInfo.name,loginInfo.password,
                    "test@email.com","111-1234-1234", 0,
                    delegate(Hashtable r){
                    },
                    delegate(string err_id, string err_desc){
                    });
            }
            Yoffset+=50;
            if(GUI.Button(new Rect(Xoffset,Yoffset,btnWidth,40),"Add new atrrib")){
                DorroRix.MonoSingletonBase<AllabexCloud>.instance.doAddNewAttrib(
                    newAttr.attr,
                    newAttr.name,
                    newAttr.val,
                    delegate(Hashtable r){
                    },
                    delegate(string err_id, string err_desc){
                    });
            }
            Yoffset+=50;
            if(GUI.Button(new Rect(Xoffset,Yoffset,btnWidth,40),"add sort attrib")){
                DorroRix.MonoSingletonBase<AllabexCloud>.instance.doAddAttribToSort(
                    newAttr.attr,
                    delegate(Hashtable r){
                    },
                    delegate(string err_id, string err_desc){
                    });
                Yoffset+=50;
            }
            // The += inside the Rect moves the position down 50 before this button is drawn.
            if(GUI.Button(new Rect(Xoffset,Yoffset+=50,btnWidth,40),"retreive user info")){
                // The login runs first because the follow-up call needs AllabexCloudUser.Me.sid,
                // which doLogin fills; with an unverified email the success callback never runs,
                // so the follow-up is not sent.
                DorroRix.MonoSingletonBase<AllabexCloud>.instance.doLogin(loginInfo.name,loginInfo.password,
                    r=>{
                        DorroRix.MonoSingletonBase<AllabexCloud>.instance.doRetreiveUserInfo(AllabexCloudUser.Me.sid,
                            delegate(Hashtable r1){
                            },
                            delegate(string err_id, string err_desc){
                            });
                    },
                    delegate(string err_id, string err_desc){
                });
                Yoffset+=50;
            }
            if(GUI.Button(new Rect(Xoffset,Yoffset+=50,btnWidth,40),"change attrib by delta")){
                DorroRix.MonoSingletonBase<AllabexCloud>.instance.doLogin(loginInfo.name,loginInfo.password,
                    r=>{
                        // Sends newAttr.delta as a signed change to newAttr.attr for the logged-in
                        // user.
                        DorroRix.MonoSingletonBase<AllabexCloud>.instance.doChangeAttrib(AllabexCloudUser.Me.sid,newAttr.attr,newAttr.delta,
                            r1=>{
                            },
                            delegate(string err_id, string err_desc){
                            });
                    },
                    delegate(string err_id, string err_desc){
                });
                Yoffset+=50;
            }
            if(GUI.Button(new Rect(Xoffset,Yoffset+=50,btnWidth,40),"board list")){
                DorroRix.MonoSingletonBase<AllabexCloud>.instance.doLogin(loginInfo.name,loginInfo.password,
                    r=>{
                        // Page 0 with size 100 and the default loading overlay, matching what the
                        // leaderboard panel requests.
                        DorroRix.MonoSingletonBase<AllabexCloud>.instance.doRetreiveSortedList(AllabexCloudUser.Me.sid,newAttr.attr,0,100
                                                                                            ,r1=>{}
                        ,delegate(string err_id, string err_desc){});
                    },
                    delegate(string err_id, string err_desc){
                });
                Yoffset+=50;
            }
        }
    }
    /// <summary>
    /// Inspector credentials used by the register button and by every button that logs in first.
    /// </summary>
    [System.Serializable]
    public class LoginInfo{
        public string name;
        public string password;
    }
    /// <summary>
    /// attr is used by add, sort, change and board list; name and val only by add; delta only by
    /// change.
    /// </summary>
    [System.Serializable]
    public class NewAttrib{
        public string attr;
        public string name;
        public int val;
        public int delta;
    }
}
