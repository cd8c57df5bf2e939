/*
 * Sets the button label at start to the localized text for keyHome.
 */
using DorroRix;
using LitJson;
using UnityEngine;

namespace DrariTix
{
    public class HomeButton : MonoBehaviour
    {
        public UILabel btnLabel;
        public string keyHome;

        void Start()
        {
            btnLabel.text = TextManager.GetText(keyHome);
        }
    }
}
