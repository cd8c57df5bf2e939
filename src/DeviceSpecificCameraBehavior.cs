/*
 * On iPad-idiom devices, this replaces the camera's orthographic size and shifts the object by an
 * offset once, at Awake.
 */
using UnityEngine;

public class DeviceSpecificCameraBehavior : MonoBehaviour {

        public Vector3 offset = Vector3.zero;
        public float size = 1.0f;

        void Awake() {
            if (BRANELORSysUtil.isIdiomIpad()) {
                camera.orthographicSize = this.size;
                gameObject.transform.position = gameObject.transform.position + offset;
            }
        }
}
