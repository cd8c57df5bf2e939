/*
 * A MonoBehaviour with no state and empty callbacks.
 */
using UnityEngine;

public class LyricsDummy : MonoBehaviour {
    public LyricsDummy() {
    }
    private void Start() {
    }
    private void Update() {
    }
}
