/*
 * Acts as one selectable issue reason in the log-upload form: clicking it flips between the Normal
 * and Choose states, and the parent reads its label text through GetIssueString only while it is
 * chosen.
 */
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class UploadClientLogReasonUIController : UIControllerBase
    {
        [AutoBind("./IssueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_issueText;

        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_issueBtn;

        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_stateCtrl;

        private string m_currState;

        private const string StateNormal = "Normal";

        private const string StateChoose = "Choose";

        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();

            this.SetButtonClickListener("m_issueBtn", OnIssueBtnClick);
        }

        public void SetButtonState(bool choose)
        {
            m_currState = choose ? StateChoose : StateNormal;
            m_stateCtrl.SetToUIStateExtra(m_currState, false, true, null);
        }

        public string GetIssueString()
        {
            // Only the Normal state yields an empty string; while m_currState is still null,
            // before the first SetButtonState call, the label text is returned.
            return m_currState == StateNormal ? string.Empty : m_issueText.text;
        }

        private void OnIssueBtnClick(UIControllerBase ctrl)
        {
            // Normal becomes Choose; Choose or an unset state becomes Normal.
            SetButtonState(m_currState == StateNormal);
        }
    }
}
