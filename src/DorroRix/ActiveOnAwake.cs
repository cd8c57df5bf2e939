/*
 * Activates every direct child on Awake; deeper descendants keep their own active flags.
 */
using UnityEngine;

namespace DorroRix {
    public class ActiveOnAwake : MonoBehaviour {
        void Awake() {
            foreach (Transform child in this.transform) {
                child.gameObject.SetActive(true);
            }
        }
    }
}
