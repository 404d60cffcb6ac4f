/*
 * Confirmation dialog for speeding up a redeploy. It adds cancel and confirm buttons to the shared
 * redeploy dialog base and carries the item id and count a caller picks for the speed-up.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.PlayerContext;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Runtime;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class BaseRedeployAccelerateConfirmDialogUIController : BaseRedeployDialogUIControllerBase
    {
        [AutoBind("./CancelButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_cancelButton;

        [AutoBind("./ConfirmButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_confirmButton;

        /// <summary>
        /// This is the only way for other code to set the item pair, because both setters are
        /// private. Until it is called, both values read 0.
        /// </summary>
        public void SetAccelerateItemInfo(int itemId, int itemCount)
        {
            AccelerateItemId = itemId;
            AccelerateItemCount = itemCount;
        }

        protected override string CancelButtonName { get { return "m_cancelButton"; } }

        protected override string ConfirmButtonName { get { return "m_confirmButton"; } }

        public int AccelerateItemId { get; private set; }

        public int AccelerateItemCount { get; private set; }
    }
}
