/*
 * On click, asks WebviewManager to upload a photo, passing the sprite name of this button's "icon"
 * child as the file name.
 */
using UnityEngine;
using DrariTix;

public class BDIconUploadButton : MonoBehaviour {

    public string iconFileName;


    // Use this for initialization
    void Start()
    {

        // Scans direct children only. If several are named "icon", the last one wins; if none is,
        // the inspector value stays.
        foreach (var childTransform in transform)
        {
            var child = (Transform)childTransform;
            if (child.gameObject.name.Equals("icon"))
            {
                iconFileName = child.GetComponent<UISprite>().spriteName;
            }
        }
        UIEventListener.Get(gameObject).onClick += (go) =>
        {
            // The file name is read from the clicked object when the click happens, so later
            // changes to iconFileName are used.
            WebviewManager.instance.uploadPhoto(go, go.GetComponent<BDIconUploadButton>().iconFileName);
        };
    }

}
