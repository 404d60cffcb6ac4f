/*
 * Fills in and reveals the message box view. It shows or hides the title and picks a one-line or
 * two-line text layout through the text group's UI state. It also builds the window state effects
 * that the task plays to open and close the box. Widgets are bound by hierarchy path, and the
 * window state controller binds to the root object.
 */
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime;
using UnityEngine.UI;
using EllaLio.ZendaNex.Runtime.Prefab;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class MsgBoxUIController : UIControllerBase
    {
        [AutoBind("")] 
        public CommonUIStateController m_windowStateCtrl;
        [AutoBind("./TextGroup")] 
        public CommonUIStateController m_textGroupCtrl;
        
        [AutoBind("./TextGroup/Text")] 
        public Text m_text;
        [AutoBind("./TextGroup/Text1")] 
        public Text m_firstText;
        [AutoBind("./TextGroup/Text2")] 
        public Text m_secondText;

        [AutoBind("./Buttons/ConfirmButton")] 
        public Button m_confirmButton;
        [AutoBind("./Buttons/ConfirmButton/Text")] 
        public Text m_confirmButtonText;
        
        [AutoBind("./Buttons/CancelButton")] 
        public Button m_cancelButton;
        [AutoBind("./Buttons/CancelButton/Text")] 
        public Text m_cancelButtonText;
        
        [AutoBind("./BGImages/TitleText")] 
        public Text m_titleText;

        /// <summary>
        /// The localization flag comes from the overridable IsAutoInitLocalized and is assigned
        /// before the base completion logic runs, so a subclass can change it without overriding
        /// this method.
        /// </summary>
        protected override void OnBindFiledsCompleted()
        {
            AutoInitLocalizedString = IsAutoInitLocalized();
            base.OnBindFiledsCompleted();
        }

        protected virtual bool IsAutoInitLocalized()
        {
            return true;
        }

        public void OnShowMsgBoxStart(string normalInfo, string extraInfo, string titleInfo)
        {
            // A null or empty title hides the title text, so earlier title text is never left
            // visible.
            if (!string.IsNullOrEmpty(titleInfo))
            {
                m_titleText.gameObject.SetActive(true);
                m_titleText.text = titleInfo;
            }
            else
            {
                m_titleText.gameObject.SetActive(false);
            }

            // A non-empty extraInfo selects the "2Line" state and splits the text: normalInfo goes
            // to m_firstText and extraInfo to m_secondText. Otherwise the "1Line" state is used
            // and only m_text is filled. Texts are still set when the group controller is missing;
            // only the state switch is skipped.
            if (!string.IsNullOrEmpty(extraInfo))
            {
                if (m_textGroupCtrl != null)
                {
                    m_textGroupCtrl.SetToUIStateExtra("2Line");
                }
                
                m_firstText.text = StringFormatUtil.GetStringWithCarriageReturn(normalInfo);
                m_secondText.text = StringFormatUtil.GetStringWithCarriageReturn(extraInfo);
            }
            else
            {
                if (m_textGroupCtrl != null)
                {
                    m_textGroupCtrl.SetToUIStateExtra("1Line");
                }
                
                m_text.text = StringFormatUtil.GetStringWithCarriageReturn(normalInfo);
            }
            
            // The box is activated only after every text is in place.
            gameObject.SetActive(true);
        }

        /// <summary>
        /// isShow true (a cancel button is wanted) selects the "ShowBoth" window state, and false
        /// selects "ShowConfirm"; the task plays the returned effect.
        /// </summary>
        public UIPlayingEffectInfo CreateShowBothOrConfirmProcess(bool isShow)
        {
             return new UIPlayingEffectInfo(m_windowStateCtrl, isShow ? "ShowBoth" : "ShowConfirm");
        }

        /// <summary>
        /// Paired with the show states: true gives "CloseBoth" and false gives "CloseConfirm", so a
        /// box opened with both buttons is closed with true.
        /// </summary>
        public UIPlayingEffectInfo CreatCloseBothOrConfirmProcess(bool isCloseBoth)
        {
            return new UIPlayingEffectInfo(m_windowStateCtrl, isCloseBoth ? "CloseBoth" : "CloseConfirm");
        }
    }
}
