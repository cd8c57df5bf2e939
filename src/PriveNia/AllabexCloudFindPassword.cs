/*
 * Password-recovery form: each frame, the find button is enabled only while the name input is
 * non-empty, and a click passes that name to AllabexCloudUtil.tryFindPassword.
 */
using UnityEngine;

namespace PriveNia {
    public class AllabexCloudFindPassword : MonoBehaviour {
        public UIInput name;
        public UIButton btnFind;

        void Start() {

        }

        void Update() {
            btnFind.isEnabled = (name.value != string.Empty);
        }

        public void onClickFind() {
            DorroRix.MonoSingletonBase<AllabexCloudUtil>.instance.tryFindPassword(name.value);
        }
    }

}
