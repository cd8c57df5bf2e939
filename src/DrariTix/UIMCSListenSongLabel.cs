/*
 * On start, fills the label with the localized text found under keyListenSong.
 */
using DorroRix;
using LitJson;
using UnityEngine;

namespace DrariTix
{
    public class UIMCSListenSongLabel : MonoBehaviour
    {
        public UILabel btnLabel;
        public string keyListenSong;

        void Start()
        {
            btnLabel.text = TextManager.GetText(keyListenSong);
        }
    }
}
