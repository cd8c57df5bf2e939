/*
 * Sets the achievements label at start to the localized text looked up by keyAchievements.
 */
using DorroRix;
using LitJson;
using UnityEngine;

namespace DrariTix
{
    public class UIMCSAchievementsLabel : MonoBehaviour
    {
        public UILabel btnLabel;
        public string keyAchievements;

        void Start()
        {
            btnLabel.text = TextManager.GetText(keyAchievements);
        }
    }
}
