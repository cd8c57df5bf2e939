/*
 * On click, asks WebviewManager to upload a picked photo under this button's cache_file_name, read
 * when the click happens.
 */
using UnityEngine;
using DrariTix;

public class BDPhotoUploadButton : MonoBehaviour {

    public string cache_file_name;

    void Start()
    {
        UIEventListener.Get(gameObject).onClick += (go) =>
        {
            WebviewManager.instance.uploadPhotoFromPicker(go, go.GetComponent<BDPhotoUploadButton>().cache_file_name);
        };
    }
}
