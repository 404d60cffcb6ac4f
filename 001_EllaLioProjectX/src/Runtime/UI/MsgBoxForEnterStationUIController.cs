using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// The box that asks whether to fly to a space station or back to the base: the target's
    /// name with the jump count, and, when the player is sent back because a function needs the
    /// base, the note saying so.
    /// </summary>
    public class MsgBoxForEnterStationUIController : UIControllerBase
    {
        [AutoBind("", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_mainCtrl;
        [AutoBind("./Detail/InfoGroup/JumpDistanceText", AutoBindAttribute.InitState.NotInit, false)]
        public UnityEngine.UI.Text m_jumpDistanceText;
        [AutoBind("./Detail/TitleGroup", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_titleStateCtrl;
        [AutoBind("./Detail/ReturnBaseForFuncTip", AutoBindAttribute.InitState.NotInit, false)]
        public UnityEngine.GameObject m_returnBaseForFuncTip;
        [AutoBind("./Detail/CancelButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx CancelButton;
        [AutoBind("./Detail/ConfirmButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx ConfirmButton;

        /// <summary>
        /// In base mode the label shows the solar system name and the station id is not used;
        /// otherwise it shows the station name. A negative distance (no route measured) shows
        /// "?" for the jump count.
        /// </summary>
        public void OnShowMsgBoxStart(GDBSolarSystemInfo solarSystemInfo, int spaceStationId, int distance, bool isJumpToBase, bool isReturnBaseForFunc)
        {
            string targetName = isJumpToBase
                ? StarMapUIHelper.GetSolarSystemName(solarSystemInfo)
                : CommonLogicUtil.GetSpaceStationName(solarSystemInfo, spaceStationId);
            string jumpCountFormat = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_NavigationJumpCountInfo);
            string jumpCountInfo = distance < 0 ? string.Format(jumpCountFormat, "?") : string.Format(jumpCountFormat, distance);
            m_jumpDistanceText.text = string.Format("{0}({1})", targetName, jumpCountInfo);
            m_titleStateCtrl.SetToUIStateExtra(isJumpToBase ? "EnterBase" : "EnterStation", true, true, null);
            m_returnBaseForFuncTip.SetActive(isJumpToBase && isReturnBaseForFunc);
        }

        public UIPlayingEffectInfo CreateMainWindownEffectInfo(bool isShow = true)
        {
            return new UIPlayingEffectInfo(m_mainCtrl, isShow ? "Show" : "Close", false, false);
        }
    }
}
