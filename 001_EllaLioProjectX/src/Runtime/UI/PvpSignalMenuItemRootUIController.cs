/*
 * Root menu entry for a PVP signal group: it shows a solar system's name and a jump count, and
 * reports that name as its menu item name.
 */
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ProjectX.Common;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class PvpSignalMenuItemRootUIController : MenuItemUIControllerBase
    {
        [AutoBind("./TargetInfo/SolarSystemNameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text SolarSystemNameText;
        [AutoBind("./TargetInfo/JumpNumberText", AutoBindAttribute.InitState.NotInit, false)]
        public Text JumpNumberText;
        private GDBSolarSystemInfo m_solarSystemInfo;

        public void SetPvpSignalRootInfo(GDBSolarSystemInfo info, int jumpVal)
        {
            m_solarSystemInfo = info;
            SolarSystemNameText.text = StarMapUIHelper.GetSolarSystemName(info);
            // The jump count is shown as a plain integer, with no extra formatting.
            JumpNumberText.text = jumpVal.ToString();
        }

        public override string GetMenuItemName()
        {
            // Returns the label's current text, so it reflects the last SetPvpSignalRootInfo call,
            // or the prefab's text before any call.
            return SolarSystemNameText.text;
        }

        public override MenuItemType GetMenuItemType()
        {
            return MenuItemType.PvpSignalRoot;
        }
    }
}
