/*
 * Finish-redeploy confirmation dialog: a caller supplies the message through
 * SetRedeployConfirmInfo, and the two bound buttons reach the base's cancel and confirm events
 * through the names returned below.
 */
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class BaseRedeployFinishRedeployDialogUIController : BaseRedeployDialogUIControllerBase
    {
        [AutoBind("./InfoText", AutoBindAttribute.InitState.NotInit)]
        public Text m_redeployConfirmInfoText;
        [AutoBind("./CancelButton", AutoBindAttribute.InitState.NotInit)]
        public ButtonEx m_cancelButton;
        [AutoBind("./ConfirmButton", AutoBindAttribute.InitState.NotInit)]
        public ButtonEx m_confirmButton;

        public void SetRedeployConfirmInfo(string info)
        {
            m_redeployConfirmInfoText.text = info;
        }

        /// <summary>
        /// These strings equal the names of the ButtonEx fields declared above.
        /// </summary>
        protected override string CancelButtonName { get { return "m_cancelButton"; } }
        protected override string ConfirmButtonName { get { return "m_confirmButton"; } }
    }
}
