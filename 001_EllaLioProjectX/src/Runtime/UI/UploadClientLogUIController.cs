/*
 * Builds the text of a client log upload report from a set of child reason toggles plus a
 * free-text field. The reasons are collected once after binding. InitUIState clears the text and
 * puts every reason back to Normal, and GetIssueDescString joins the chosen reasons with the typed
 * text. GetUIProcess supplies the show or close animation as a UI process for the caller to run.
 */
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class UploadClientLogUIController : UIControllerBase
    {
        private UploadClientLogReasonUIController[] m_reasonUICtrlList;

        [AutoBind("./InputField", AutoBindAttribute.InitState.NotInit, false)]
        public InputField m_inputField;

        [AutoBind("./Buttons/ConfirmButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_confirmBtn;

        [AutoBind("./BGImages/CloseButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_closeButton;

        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_stateCtrl;

        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();

            // GetComponentsInChildren without arguments skips inactive children, so reasons that
            // are inactive at this point are never reset or read.
            m_reasonUICtrlList = this.GetComponentsInChildren<UploadClientLogReasonUIController>();
        }

        public UIProcess GetUIProcess(bool isShow)
        {
            return UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel,
                new UIPlayingEffectInfo(m_stateCtrl, isShow ? "Show" : "Close", false, false));
        }

        public void InitUIState()
        {
            m_inputField.text = string.Empty;
            foreach (var reasonUICtrl in m_reasonUICtrlList)
            {
                reasonUICtrl.SetButtonState(false);
            }
        }

        public string GetIssueDescString()
        {
            StringBuilder sb = new StringBuilder();
            foreach (var reasonUICtrl in m_reasonUICtrlList)
            {
                string tmpStr = reasonUICtrl.GetIssueString();
                if (!string.IsNullOrEmpty(tmpStr))
                {
                    sb.AppendLine(tmpStr);
                }
            }
            // Example: with reasons A and B chosen and "x" typed, the result is A, B and x, each
            // followed by a line break; with nothing chosen or typed, it is an empty string.
            if (!string.IsNullOrEmpty(m_inputField.text))
            {
                sb.AppendLine(m_inputField.text);
            }
            return sb.ToString();
        }
    }
}
