/*
 * On start, fills the label with the localized text found under keyTrophiesy.
 */
using DorroRix;
using LitJson;
using UnityEngine;

namespace DrariTix
{
    public class UIMCSTrophiesyLabel : MonoBehaviour
    {
        public UILabel btnLabel;
        public string keyTrophiesy;

        void Start()
        {
            btnLabel.text = TextManager.GetText(keyTrophiesy);
        }
    }
}
