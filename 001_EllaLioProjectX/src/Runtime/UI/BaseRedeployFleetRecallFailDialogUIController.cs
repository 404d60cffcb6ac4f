/*
 * Fleet-recall-failure dialog holding only a cancel and a confirm button; the overridden names
 * point the base at these two fields, whose clicks become the base's events.
 */
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class BaseRedeployFleetRecallFailDialogUIController : BaseRedeployDialogUIControllerBase
    {
        [AutoBind("./CancelButton", AutoBindAttribute.InitState.NotInit)]
        public ButtonEx m_cancelButton;
        [AutoBind("./ConfirmButton", AutoBindAttribute.InitState.NotInit)]
        public ButtonEx m_confirmButton;

        protected override string CancelButtonName { get { return "m_cancelButton"; } }
        protected override string ConfirmButtonName { get { return "m_confirmButton"; } }
    }
}
