/*
 * Controller for the dialog shown when the ship does not meet a station's entry requirements. It
 * binds prefab nodes and maps six ship types to state controllers. When shown, it writes the
 * target name with a jump count and marks each ship type as allowed or not. OnBindFiledsCompleted
 * fills the map, so it must run before OnShowMsgBoxStart. CreateMainWindownEffectInfo supplies the
 * show or close effect for the owning task.
 */
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// 舰船不满足进站条件时的确认框
    /// </summary>
    public class MsgBoxForShipNotMeetTheRequirementsEnterStationUIController : UIControllerBase
    {
        /// <summary>
        /// State names that each ship-type CommonUIStateController in the prefab must define.
        /// </summary>
        private const string AllowInImageUIState_AllowIn = "AllowIn";
        private const string AllowInImageUIState_NotAllowIn = "NotAllowIn";

        /// <summary>
        /// Root state controller, played with "Show" or "Close" by CreateMainWindownEffectInfo.
        /// </summary>
        [AutoBind("", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_mainCtrl;
        [AutoBind("./Detail/InfoGroup/JumpDistanceText", AutoBindAttribute.InitState.NotInit, false)]
        public UnityEngine.UI.Text m_jumpDistanceText;
        [AutoBind("./Detail/CancelButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_cancelButton;
        [AutoBind("./Detail/ConfirmButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_confirmButton;
        [AutoBind("./Detail/InfoGroup/AllowInShipType", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_allowTypeButton;
        [AutoBind("./Detail/AllowInShipGroupUIDummy", AutoBindAttribute.InitState.NotInit, false)]
        public UnityEngine.Transform m_allowInShipGroupUIDummy;
        [AutoBind("./Detail/InfoGroup/AllowInShipType/Frigate", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_allowTypeFrigate;
        [AutoBind("./Detail/InfoGroup/AllowInShipType/Destroyer", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_allowTypeDestroyer;
        [AutoBind("./Detail/InfoGroup/AllowInShipType/Cruiser", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_allowTypeCruiser;
        [AutoBind("./Detail/InfoGroup/AllowInShipType/BattleCruiser", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_allowTypeBattleCruiser;
        [AutoBind("./Detail/InfoGroup/AllowInShipType/BattleShip", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_allowTypeBattleShip;
        [AutoBind("./Detail/InfoGroup/AllowInShipType/IndustryShip", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_allowTypeIndustryShip;

        /// <summary>
        /// Uses a custom ShipTypeComparer as the key comparer; it is filled once after binding and
        /// iterated by UpdateAllowInShipTypeList.
        /// </summary>
        protected Dictionary<ShipType, CommonUIStateController> m_allowInShipTypeDict =
            new Dictionary<ShipType, CommonUIStateController>(new CommonEnumComparerUtil.ShipTypeComparer());

        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
            m_allowInShipTypeDict[ShipType.ShipType_Frigate] = m_allowTypeFrigate;
            m_allowInShipTypeDict[ShipType.ShipType_Destroyer] = m_allowTypeDestroyer;
            m_allowInShipTypeDict[ShipType.ShipType_Cruiser] = m_allowTypeCruiser;
            m_allowInShipTypeDict[ShipType.ShipType_BattleCruiser] = m_allowTypeBattleCruiser;
            m_allowInShipTypeDict[ShipType.ShipType_BattleShip] = m_allowTypeBattleShip;
            m_allowInShipTypeDict[ShipType.ShipType_Industry] = m_allowTypeIndustryShip;
        }

        /// <summary>
        /// isJumpToBase selects the solar system name, otherwise the station name. A negative
        /// distance shows "?" instead of the count in the string-table format. Example: distance -1
        /// formats the jump text with "?", and distance 3 formats it with 3; the result is written
        /// as "name(jump text)".
        /// </summary>
        public void OnShowMsgBoxStart(GDBSolarSystemInfo solarSystemInfo, int spaceSationId, int distance, bool isJumpToBase, List<ShipType> shipTypeList)
        {
            string targetName;
            if (isJumpToBase)
            {
                targetName = StarMapUIHelper.GetSolarSystemName(solarSystemInfo);
            }
            else
            {
                targetName = CommonLogicUtil.GetSpaceStationName(solarSystemInfo, spaceSationId);
            }

            UpdateAllowInShipTypeList(shipTypeList);

            string jumpCountInfo;
            if (distance < 0)
            {
                jumpCountInfo = string.Format(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_NavigationJumpCountInfo), "?");
            }
            else
            {
                jumpCountInfo = string.Format(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_NavigationJumpCountInfo), distance);
            }
            m_jumpDistanceText.text = string.Format("{0}({1})", targetName, jumpCountInfo);
        }

        /// <summary>
        /// Each of the six mapped ship types is set to AllowIn or NotAllowIn according to
        /// CommonLogicUtil.IsMatchShipTypeLimitForPlayerShip against the given list; ship types not
        /// in the map are not shown.
        /// </summary>
        private void UpdateAllowInShipTypeList(List<ShipType> shipTypeList)
        {
            foreach (KeyValuePair<ShipType, CommonUIStateController> pair in m_allowInShipTypeDict)
            {
                if (CommonLogicUtil.IsMatchShipTypeLimitForPlayerShip(shipTypeList, pair.Key))
                {
                    pair.Value.SetToUIStateExtra(AllowInImageUIState_AllowIn, false, true, null);
                }
                else
                {
                    pair.Value.SetToUIStateExtra(AllowInImageUIState_NotAllowIn, false, true, null);
                }
            }
        }

        /// <summary>
        /// "Show" or "Close" is played on the root state controller m_mainCtrl; the owning task
        /// wraps the result in a UI process.
        /// </summary>
        public UIPlayingEffectInfo CreateMainWindownEffectInfo(bool isShow = true)
        {
            return new UIPlayingEffectInfo(m_mainCtrl, isShow ? "Show" : "Close", false, false);
        }
    }
}
