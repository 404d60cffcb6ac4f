using EllaLio.ProjectX.Common;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// A space station in the solar system star map's list: its name and description, the button
    /// that jumps there and, where the mother ship may move there, the base redeploy button.
    /// </summary>
    public class SpaceStationMenuItemUIController : MenuItemUIControllerBase
    {
        [AutoBind("./TargetInfo/Info/NameText")]
        public Text m_spaceStationNameText;

        [AutoBind("./Detail/DescText")]
        public Text m_spaceStationDescText;

        [AutoBind("./Detail/JumpButton")]
        public Button m_jumpButton;

        [AutoBind("./Detail/BaseDeployButton")]
        public Button m_baseDeployButton;

        [AutoBind("./Detail/BaseDeployButton/BGButton")]
        public RectTransform m_baseDeployBgButtonRect;

        [AutoBind("./Detail/BaseDeployButton/ButtonArea")]
        public RectTransform m_baseDeployBtnArea;

        private GDBSpaceStationInfo m_gdbSpaceStationInfo;

        /// <summary>
        /// Shows the station of the solar system; the redeploy button only where
        /// enableBaseDeploy allows it.
        /// </summary>
        public void SetSpaceStationInfoByGDBData(GDBSpaceStationInfo spaceStationInfo, GDBSolarSystemInfo solarSystemInfo, bool enableBaseDeploy)
        {
            m_gdbSpaceStationInfo = spaceStationInfo;
            m_spaceStationNameText.text = CommonLogicUtil.GetSpaceStationName(solarSystemInfo, spaceStationInfo.Id);
            m_spaceStationDescText.text = StarMapUIHelper.GetSpaceStationDes(spaceStationInfo);
            m_baseDeployButton.gameObject.SetActive(enableBaseDeploy);
        }

        public GDBSpaceStationInfo GetGDBSpaceStationInfo()
        {
            return m_gdbSpaceStationInfo;
        }

        public override MenuItemType GetMenuItemType()
        {
            return MenuItemType.SpaceStation;
        }

        public override string GetMenuItemName()
        {
            return m_spaceStationNameText.text;
        }
    }
}
