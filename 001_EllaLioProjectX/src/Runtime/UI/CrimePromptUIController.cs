/*
 * Binds the crime prompt window state, the checkbox and the confirm and cancel buttons from prefab
 * paths. It builds the show or hide effect for the window and keeps the cancel button's look tied
 * to the checkbox.
 */
using UnityEngine;
using UnityEngine.UI;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ProjectX.Common;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// 该UIController的主要功能：
    /// 
    /// 负责犯罪提示窗口的显示与关闭，以及勾选框和取消按钮的状态
    /// </summary>
    public class CrimePromptUIController : UIControllerBase
    {
        [AutoBind("", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_windowStateCtrl;

        [AutoBind("./DetailPanel/CheckGroup/CheckGroup", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_checkBoxStateCtrl;

        [AutoBind("./DetailPanel/CheckGroup/CheckGroup/CheckBoxButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_checkBoxButton;

        [AutoBind("./DetailPanel/ConfirmButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_confirmButton;

        [AutoBind("./DetailPanel/CancelButton", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_cancelButtonStateCtrl;

        [AutoBind("./DetailPanel/CancelButton/CancelButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_cancelButton;
        /// <summary>
        /// Wraps m_windowStateCtrl and a state name in a playing effect: Hint02Show when showing
        /// and Close when hiding.
        /// </summary>
        public UIPlayingEffectInfo CreateShowOrHideProcess(bool isShow = true,bool isRangeAttack=false)
        {
            string playStateName;
            if (isShow)
            {
                playStateName = isRangeAttack ? "Hint02Show" : "Hint02Show";
            }
            else
            {
                playStateName = "Close";
            }
            return new UIPlayingEffectInfo(m_windowStateCtrl, playStateName, false, false);
        }

        /// <summary>
        /// Checked sets the checkbox to Check and the cancel button to Gray; unchecked sets NOCheck
        /// and Normal. The cancel look changes only through this method.
        /// </summary>
        public void UpdateCheckBoxState(bool isCheck)
        {
            m_checkBoxStateCtrl.SetToUIStateExtra(isCheck ? "Check" : "NOCheck");
            UpdateCancelButtonState(isCheck);
        }

        private void UpdateCancelButtonState(bool isGray)
        {
            m_cancelButtonStateCtrl.SetToUIStateExtra(isGray ? "Gray" : "Normal");
        }
    }
}
