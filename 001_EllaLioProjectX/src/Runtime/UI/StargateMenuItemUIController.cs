using EllaLio.ProjectX.Common;
using EllaLio.ZendaNex.Runtime.Prefab;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// A stargate in the solar system star map's list, named after the solar system it leads
    /// to, with the button that jumps to it.
    /// </summary>
    public class StargateMenuItemUIController : MenuItemUIControllerBase
    {
        [AutoBind("./TargetInfo/Info/NameText")]
        public Text m_stargateNameText;

        [AutoBind("./Detail/JumpButton")]
        public Button m_jumpButton;

        private GDBStargateInfo m_gdbStargateInfo;

        public void SetStargateInfoByGDBData(GDBStargateInfo stargateInfo)
        {
            m_gdbStargateInfo = stargateInfo;
            m_stargateNameText.text = TradeUIHelper.GetSolarSystemName(stargateInfo.DestSolarSystemId);
        }

        public GDBStargateInfo GetGDBStargateInfo()
        {
            return m_gdbStargateInfo;
        }

        public override MenuItemType GetMenuItemType()
        {
            return MenuItemType.Stargate;
        }

        public override string GetMenuItemName()
        {
            return m_stargateNameText.text;
        }
    }
}
