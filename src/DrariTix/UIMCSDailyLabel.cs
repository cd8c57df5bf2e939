/*
 * Sets the daily label at start to the localized text looked up by keyDaily.
 */
using DorroRix;
using LitJson;
using UnityEngine;

namespace DrariTix
{
    public class UIMCSDailyLabel : MonoBehaviour
    {
        public UILabel btnLabel;
        public string keyDaily;

        void Start()
        {
            btnLabel.text = TextManager.GetText(keyDaily);
        }
    }
}
