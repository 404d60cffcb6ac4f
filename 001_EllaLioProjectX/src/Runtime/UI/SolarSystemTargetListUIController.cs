using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// The target list panel of the solar system screen: three tabs (hostile, friendly,
    /// buildings and drop boxes) over the rows of the current tab.
    /// </summary>
    public class SolarSystemTargetListUIController : UIControllerBase
    {
        [AutoBind(".", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_targetListPanelStateCtrl;

        [AutoBind("./Toggles/NoFriendlyToggle", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_noFriendlyToggleStateCtrl;

        [AutoBind("./Toggles/FriendlyToggle", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_friendlyToggleStateCtrl;

        [AutoBind("./Toggles/BuildingsAndDropBoxToggle", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_buildingsAndDropBoxToggleStateCtrl;

        [AutoBind("./TargetListScrollView/Viewport/Content", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_targetListContent;

        public void EnableTargetListUIPanel(bool isEnable)
        {
            gameObject.SetActive(isEnable);
        }

        public UIProcess CreateTargetListUnlockEffectProcess()
        {
            UIPlayingEffectInfo effectInfo = new UIPlayingEffectInfo(m_targetListPanelStateCtrl, "Show", false);
            return UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Serial, effectInfo);
        }

        /// <summary>
        /// A tab blinks while an event on a tab that is not shown waits for the player.
        /// </summary>
        public void SetNoFriendlyToggleShinkState(bool isShink)
        {
            SetToggleShinkState(m_noFriendlyToggleStateCtrl, isShink);
        }

        public void SetFriendlyToggleShinkState(bool isShink)
        {
            SetToggleShinkState(m_friendlyToggleStateCtrl, isShink);
        }

        public void SetBuildingsAndDropBoxToggleShinkState(bool isShink)
        {
            SetToggleShinkState(m_buildingsAndDropBoxToggleStateCtrl, isShink);
        }

        /// <summary>
        /// The first active row, top down, whose target carries a notice; null when none does.
        /// </summary>
        public SolarSystemTargetItemUIController GetFirstTargetUICtrlWithTargetNotice()
        {
            SolarSystemTargetItemUIController[] itemCtrlList = m_targetListContent.GetComponentsInChildren<SolarSystemTargetItemUIController>(false);
            foreach (SolarSystemTargetItemUIController itemCtrl in itemCtrlList)
            {
                if (itemCtrl.CurrentItemUIInfo == null)
                {
                    continue;
                }
                string noticeState = itemCtrl.CurrentItemUIInfo.LastTargetNoticeSettingToUI;
                if (!string.IsNullOrEmpty(noticeState) && noticeState != "None")
                {
                    return itemCtrl;
                }
            }
            return null;
        }

        /// <summary>
        /// The first active row of the list, top down; null when the list shows no row.
        /// </summary>
        public SolarSystemTargetItemUIController GetFirstTargetItemUICtrl()
        {
            SolarSystemTargetItemUIController[] itemCtrlList = m_targetListContent.GetComponentsInChildren<SolarSystemTargetItemUIController>(false);
            return itemCtrlList.Length == 0 ? null : itemCtrlList[0];
        }

        private static void SetToggleShinkState(CommonUIStateController toggleStateCtrl, bool isShink)
        {
            toggleStateCtrl.SetToUIStateExtra(isShink ? "Shink" : "Normal", false, false, null);
        }
    }
}
