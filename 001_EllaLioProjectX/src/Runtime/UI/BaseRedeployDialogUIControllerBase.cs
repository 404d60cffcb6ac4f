/*
 * Shared base for the redeploy dialogs: after auto-binding it attaches click handlers to the
 * cancel and confirm buttons that each subclass names, and those handlers raise parameterless
 * events that callers subscribe to.
 */
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using System;

namespace EllaLio.ProjectX.Runtime.UI
{
    public abstract class BaseRedeployDialogUIControllerBase : UIControllerBase
    {
        [AutoBind("./", AutoBindAttribute.InitState.NotInit)]
        public CommonUIStateController m_mainStateCtrl;

        /// <summary>
        /// Listeners are attached before calling the base, using the names supplied by the subclass
        /// overrides.
        /// </summary>
        protected override void OnBindFiledsCompleted()
        {
            SetButtonClickListener(CancelButtonName, OnCancelButtonClick);
            SetButtonClickListener(ConfirmButtonName, OnConfirmButtonClick);
            base.OnBindFiledsCompleted();
        }

        #region UI事件响应

        private void OnCancelButtonClick(UIControllerBase ctrl)
        {
            // Raising only when there are subscribers avoids invoking a null delegate; the
            // controller argument is unused.
            if (EventOnCancelButtonClick != null)
            {
                EventOnCancelButtonClick();
            }
        }

        private void OnConfirmButtonClick(UIControllerBase ctrl)
        {
            if (EventOnConfirmButtonClick != null)
            {
                EventOnConfirmButtonClick();
            }
        }

        public event Action EventOnCancelButtonClick;
        public event Action EventOnConfirmButtonClick;

        protected abstract string CancelButtonName { get; }
        protected abstract string ConfirmButtonName { get; }

        #endregion
    }
}
