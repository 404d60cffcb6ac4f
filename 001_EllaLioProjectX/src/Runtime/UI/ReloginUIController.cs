/*
 * Switches a relogin dialog between named visual states through a state controller bound at the
 * prefab root, and sets which of its three buttons accept clicks. Each Show method picks a state
 * name and enables the buttons that state uses. ShowWaitForReloginProcessingUI keeps the current
 * state and only disables retry and return.
 */
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class ReloginUIController : UIControllerBase
    {
        private Vector3 m_rtn2LoginBtnOrignalLocation;
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_stateController;
        [AutoBind("./RetryLoginButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button RetryLoginButton;
        [AutoBind("./CancelButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button CancelButton;
        [AutoBind("./ReturnToLoginButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button ReturnToLoginButton;
        [AutoBind("./CenterButtonDummy", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject CenterButtonDummy;
        
        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
        }

        public void ShowPromptToLoginAgain()
        {
            // Cancel and return are enabled; retry keeps whatever interactable value it had.
            m_stateController.SetToUIStateExtra("ReturnShow");
            CancelButton.interactable = true;
            ReturnToLoginButton.interactable = true;
        }

        public void ShowLoadingUI()
        {
            m_stateController.SetToUIStateExtra("LoadingShow");
        }

        public void ShowWaitForReloginConfirmUI()
        {
            // Enables retry and return, the two buttons that ShowWaitForReloginProcessingUI
            // disables.
            m_stateController.SetToUIStateExtra("BreakShow");
            RetryLoginButton.interactable = true;
            ReturnToLoginButton.interactable = true;
        }

        public void CloseUI()
        {
            // Re-enables retry and return, so they are usable the next time the dialog is shown,
            // even if a processing call disabled them.
            m_stateController.SetToUIStateExtra("Close");
            RetryLoginButton.interactable = true;
            ReturnToLoginButton.interactable = true;
        }

        /// <summary>
        /// The state is left unchanged; a later CloseUI or ShowWaitForReloginConfirmUI makes both
        /// buttons interactable again.
        /// </summary>
        public void ShowWaitForReloginProcessingUI()
        {
            RetryLoginButton.interactable = false;
            ReturnToLoginButton.interactable = false;
        }

        public void ShowWaitReturnToLoginConfirmUI()
        {
            // Same state as ShowPromptToLoginAgain, but only the return button is enabled here.
            m_stateController.SetToUIStateExtra("ReturnShow");
            ReturnToLoginButton.interactable = true;
        }
    }
}
