/*
 * Fills a confirm dialog's message, title and confirm label, and builds the effect info that plays
 * its window's Show or Close state.
 */
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime.Prefab;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class LogOutBoxUIController : UIControllerBase
    {
        protected override void OnBindFiledsCompleted()
        {
            // Set before calling the base method so the flag is already in place when that method
            // runs.
            AutoInitLocalizedString = true;

            base.OnBindFiledsCompleted();
        }

        /// <summary>
        /// Bound to the dialog's own root object; CreateShowOrHideProcess drives its states.
        /// </summary>
        [AutoBind("", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_windowStateCtrl;

        [AutoBind("./TextGroup/Text1", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_text;


        [AutoBind("./TextGroup/Text2", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_redTextTip;

        [AutoBind("./Buttons/ConfirmButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_confirmButton;

        [AutoBind("./Buttons/CancelButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_cancelButton;
        
        [AutoBind("./Buttons/ConfirmButton/Text", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_confirmText;

        [AutoBind("./BGImages/TitleText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_title;

        
        
        public void SetBoxMessageInfo(string info,string title,string confirm)
        {
            m_text.text = info;
            m_confirmText.text = confirm;
            m_title.text = title;
        }

        /// <summary>
        /// Passing false selects the Close state; the returned info is only built here, not played.
        /// </summary>
        public UIPlayingEffectInfo CreateShowOrHideProcess(bool isShow = true)
        {
            return new UIPlayingEffectInfo(m_windowStateCtrl, isShow ? "Show" : "Close");
        }
    }
}
