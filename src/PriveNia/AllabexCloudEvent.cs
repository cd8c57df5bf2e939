/*
 * Singleton that relays login results to static events: AllabexCloud calls onLogin or
 * onLoginFailed, which raise OnLogin or OnLoginFailed only when a handler is subscribed.
 */
using UnityEngine;
using DorroRix;

namespace PriveNia{
    public class AllabexCloudEvent : MonoSingletonBase<AllabexCloudEvent>{
        public static event System.Action OnLogin;
        public static event System.Action OnLoginFailed;

        public void onLogin(){
            if(OnLogin!=null)
                OnLogin();
        }
        public void onLoginFailed(){
            if (OnLoginFailed != null)
                OnLoginFailed();
        }
    }
}
