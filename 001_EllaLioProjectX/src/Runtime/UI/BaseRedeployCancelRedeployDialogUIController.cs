/*
 * Dialog that asks whether to cancel a redeploy; it only binds the cancel and confirm buttons and
 * names them for the shared redeploy dialog base.
 */
using UnityEngine;
using UnityEngine.UI;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Runtime;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime.PlayerContext;
using EllaLio.ZendaNex.Runtime;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class BaseRedeployCancelRedeployDialogUIController : BaseRedeployDialogUIControllerBase
    {
        [AutoBind("./CancelButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_cancelButton;

        [AutoBind("./ConfirmButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_confirmButton;

        /// <summary>
        /// These strings repeat the field names as text, so the compiler will not catch it if
        /// either field is renamed.
        /// </summary>
        protected override string CancelButtonName { get { return "m_cancelButton"; } }

        protected override string ConfirmButtonName { get { return "m_confirmButton"; } }
    }
}
