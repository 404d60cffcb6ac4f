/*
 * Binds the guild star map panel's child objects by path and offers small view methods that write
 * text, fill amounts and active flags. It holds no game state and decides nothing about when a
 * panel opens. Its owner calls these methods and attaches handlers to the public buttons. Every
 * AutoBind path is relative to this controller's object, so each one must keep matching the
 * prefab's hierarchy.
 */
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// The main panel of the guild star map: its buttons, the shield and armour of the selected
    /// building, the confirm panels for a building battle and for an operation error, and the
    /// new-area banner.
    /// </summary>
    public class StarMapForGuildUIController : UIControllerBase
    {
        /// <summary>
        /// "./" binds the controller's own object, which is the state controller whose Show and
        /// Close states CreateShowPanelProcess plays.
        /// </summary>
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_panelStateCtrl;

        [AutoBind("./NewAreaInfo", AutoBindAttribute.InitState.NotInit, false)]
        public CommonNewAreaInfoUIController m_newAreaInfoUICtrl;

        [AutoBind("./ButtonGroup/CloseButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button CloseButton;

        [AutoBind("./ButtonGroup/StarfieldButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button StarfieldButton;

        [AutoBind("./ButtonGroup/SwitchSolarSystemButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button SwitchSolarSystemButton;

        /// <summary>
        /// This text is a child of the switch button and is written only by UpdateStarMapForGuild.
        /// </summary>
        [AutoBind("./ButtonGroup/SwitchSolarSystemButton/CountText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_occupiedSolarSystemCountText;

        [AutoBind("./ButtonGroup/GuildActionButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button GuildActionButton;

        [AutoBind("./ButtonGroup/OccupyWarButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button OccupyWarButton;

        /// <summary>
        /// SetOccupyWarButtonSubscriptText switches this text's object off when it is given no
        /// text.
        /// </summary>
        [AutoBind("./ButtonGroup/OccupyWarButton/SubscriptText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_occupyWarButtonSubscriptText;

        [AutoBind("./GuildTradeMoney/GuildTradeMoneyAddButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button GuildTradeMoneyAddButton;

        /// <summary>
        /// ShowBuildingShieldInfo toggles this root, and the two bars below are filled only while
        /// it is shown.
        /// </summary>
        [AutoBind("./BuildingShieldInfo", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_buildingShieldInfoRoot;

        [AutoBind("./BuildingShieldInfo/ShieldProgressBar", AutoBindAttribute.InitState.NotInit, false)]
        public Image m_buildingShieldProgressBar;

        [AutoBind("./BuildingShieldInfo/ArmorProgressBar", AutoBindAttribute.InitState.NotInit, false)]
        public Image m_buildingArmorProgressBar;

        [AutoBind("./StartBuildingBattleConfirmPanel", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_startBuildingBattleConfirmPanel;

        /// <summary>
        /// This is the confirm panel's background button, bound apart from its confirm button.
        /// </summary>
        [AutoBind("./StartBuildingBattleConfirmPanel/BGButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button StarBuildingBattleConfirmPanelBGButton;

        [AutoBind("./StartBuildingBattleConfirmPanel/ConfirmButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button StartBuildingBattleConfirmButton;

        [AutoBind("./StartBuildingBattleConfirmPanel/CostText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_startBuildingBattleCostText;

        [AutoBind("./StartBuildingBattleConfirmPanel/TradeMoneyText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_startBuildingBattleTradeMoneyText;

        [AutoBind("./StartBuildingBattleConfirmPanel/SolarSystemNameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_startBuildingBattleSolarSystemNameText;

        [AutoBind("./StartBuildingBattleConfirmPanel/GuildNameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_startBuildingBattleGuildNameText;

        [AutoBind("./StartBuildingBattleConfirmPanel/BuildingNameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_startBuildingBattleBuildingNameText;

        [AutoBind("./BuildingOperateErrorConfirmPanel", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_buildingOperateErrorConfirmPanel;

        [AutoBind("./BuildingOperateErrorConfirmPanel/ConfirmButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button BuildingOperateErrorConfirmButton;

        [AutoBind("./BuildingOperateErrorConfirmPanel/MsgText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_buildingOperateErrorMsgText;

        /// <summary>
        /// The panel's "Show" or "Close" animation.
        /// </summary>
        public UIProcess CreateShowPanelProcess(bool isShow)
        {
            // The state name must match one defined on m_panelStateCtrl, otherwise no effect
            // matches.
            UIPlayingEffectInfo effectInfo = new UIPlayingEffectInfo(m_panelStateCtrl, isShow ? "Show" : "Close", false);
            // The single effect is wrapped in a serial process, which is returned to the caller.
            return UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Serial, effectInfo);
        }

        /// <summary>
        /// The switch button shows how many solar systems the guild holds.
        /// </summary>
        public void UpdateStarMapForGuild(int occupiedSolarSystemCount)
        {
            // Only the number is written, so a count of 0 shows "0" instead of hiding the text.
            m_occupiedSolarSystemCountText.text = occupiedSolarSystemCount.ToString();
        }

        /// <summary>
        /// A null or empty text hides the subscript on the occupy war button.
        /// </summary>
        public void SetOccupyWarButtonSubscriptText(string text)
        {
            // For example, null or "" gives false: the object is switched off and its old text is
            // left unchanged. "New" gives true and replaces the text.
            bool isShow = !string.IsNullOrEmpty(text);
            UnityUtil.SetGameObjectActive(m_occupyWarButtonSubscriptText.gameObject, isShow);
            if (isShow)
            {
                m_occupyWarButtonSubscriptText.text = text;
            }
        }

        /// <summary>
        /// Shield and armour bars of the selected building; a zero maximum shows an empty bar.
        /// </summary>
        public void ShowBuildingShieldInfo(bool isShow, float shieldCurr, float shieldMax, float armorCurr, float armorMax)
        {
            // The root is toggled first. On hide the method returns early, so the bars keep their
            // last fill values.
            UnityUtil.SetGameObjectActive(m_buildingShieldInfoRoot, isShow);
            if (!isShow)
            {
                return;
            }
            // For example, a shield of 250 out of 1000 gives 0.25. A max of 0 or less gives 0
            // instead of dividing by it. Image.fillAmount clamps any result above 1.
            m_buildingShieldProgressBar.fillAmount = shieldMax > 0f ? shieldCurr / shieldMax : 0f;
            m_buildingArmorProgressBar.fillAmount = armorMax > 0f ? armorCurr / armorMax : 0f;
        }

        public void ShowStartBuildingBattleConfirmPanel(bool isShow)
        {
            UnityUtil.SetGameObjectActive(m_startBuildingBattleConfirmPanel, isShow);
        }

        /// <summary>
        /// The battle's cost against the guild's trade money, and the solar system, occupying
        /// guild and building it is fought for.
        /// </summary>
        public void UpdateStartBuildingBattleConfirmPanel(long cost, ulong tradeMoney, GDBSolarSystemInfo solarSystemInfo, string guildName, string guildCodeName, GuildBuildingType buildingType)
        {
            // The cost and the trade money are printed as they are. The panel neither compares
            // them nor checks whether the money covers the cost.
            m_startBuildingBattleCostText.text = cost.ToString();
            m_startBuildingBattleTradeMoneyText.text = tradeMoney.ToString();
            // A null solar system leaves the name empty without calling the helper.
            m_startBuildingBattleSolarSystemNameText.text = solarSystemInfo == null ? string.Empty : CommonLogicUtil.GetSolarSystemName(solarSystemInfo);
            // The guild's name and code name are joined by the same helper used for player full
            // names.
            m_startBuildingBattleGuildNameText.text = CharacterUIHelper.GetPlayerFullName(guildName, guildCodeName);
            m_startBuildingBattleBuildingNameText.text = GuildUIHelper.GetGuildBuildingName(buildingType);
        }

        public void ShowBuildingOperateErrorConfirmPanel(bool isShow, string errorMsg)
        {
            UnityUtil.SetGameObjectActive(m_buildingOperateErrorConfirmPanel, isShow);
            // The message is written even when isShow is false, so hiding the panel also replaces
            // its text with errorMsg.
            m_buildingOperateErrorMsgText.text = errorMsg;
        }
    }
}
