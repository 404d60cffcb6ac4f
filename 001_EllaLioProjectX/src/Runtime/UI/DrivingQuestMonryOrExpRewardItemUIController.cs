/*
 * Shows one reward entry as an icon plus a value string supplied by the caller.
 */
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class DrivingQuestMonryOrExpRewardItemUIController : UIControllerBase
    {
        [AutoBind("./IconImage")]
        public Image IconImage;
        [AutoBind("./ValueText")]
        public Text ValueText;


        public void UpdateItemInfo(Sprite icon, string value)
        {
            IconImage.sprite = icon;
            ValueText.text = value;
        }
    }
}
