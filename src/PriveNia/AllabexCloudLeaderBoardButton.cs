/*
 * Coroutine for a leaderboard button: a signed-in user gets the leaderboard at leaderboardIndex
 * from AllabexCloudUIManager; anyone else sees a localized yes/no prompt to log in, and the
 * sign-in box opens only when the result is SELECT1.
 */
using UnityEngine;
using System.Collections;
using DorroRix;

namespace PriveNia{
    public class AllabexCloudLeaderBoardButton : MonoBehaviour {
        public int leaderboardIndex;

        IEnumerator onClickOpenLeaderboard(){
            if(MonoSingletonBase<AllabexCloudUser>.instance.isAuthenticated()){
                StartCoroutine(MonoSingletonBase<AllabexCloudUIManager>.instance.showLeaderboardByIndex(leaderboardIndex));
            }
            else{
                UIMCSMessageBox box = KKHomeTools.createMsgBox
                    (TextManager.GetText("ALLABEX_CLOUD_TITLE"),
                     TextManager.GetText("ALLABEX_CLOUD_LEADERBORAD_PROMPT_LOGIN"),
                     TextManager.GetText("YES"),TextManager.GetText("NO"));
                yield return StartCoroutine(box.show());
                // The result is read before close() is called on the box.
                UIMCSMessageBox.UIMCS_MESSAGEBOX_RESULT result = box.dialogResult;
                box.close();
                
                // Any result other than SELECT1 ends the coroutine without opening anything.
                if(result == UIMCSMessageBox.UIMCS_MESSAGEBOX_RESULT.SELECT1){
                    StartCoroutine(AllabexCloudUIManager.instance.showSigninBox());
                }
            }
            yield return null;
        }
    }
}
