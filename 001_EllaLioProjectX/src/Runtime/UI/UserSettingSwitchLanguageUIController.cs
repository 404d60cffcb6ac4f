/*
 * Drives a language-switch panel: it builds one toggle item per enabled language from client
 * config, tracks which language is picked versus the one in effect, and reports the pick through
 * an event when the apply button is clicked. UpdateContentInfo must run first, since it creates or
 * reuses the items, preselects the given language and records it as both picked and in effect.
 * Item clicks then change only the picked language and switch the apply button between its Gray
 * and Normal states. The close button hides the panel through the same state controller that shows
 * it.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class UserSettingSwitchLanguageUIController : UIControllerBase
    {
        /// <summary>
        /// Language the user has picked in the list, which the apply button sends out.
        /// </summary>
        private LanguageType m_currentSelectLanguageType;
        /// <summary>
        /// Language passed to the last UpdateContentInfo call; a pick equal to it puts the apply
        /// button in its Gray state.
        /// </summary>
        private LanguageType m_currentRealLanguageType;
        /// <summary>
        /// Raised by the apply button with the picked language; this class does not update
        /// m_currentRealLanguageType when it fires.
        /// </summary>
        public event Action<LanguageType> EventOnSwitchLanguageItemClick;
        [AutoBind(".", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_switchLanguageGroup;
        [AutoBind("./Scroll View/Viewport/Content", AutoBindAttribute.InitState.NotInit, false)]
        public Transform m_content;
        [AutoBind("./Scroll View/Viewport/Content", AutoBindAttribute.InitState.NotInit, false)]
        public ToggleGroup m_toggleGroup;
        [AutoBind("./Buttons/UseButtonGroup/UseButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_languageAplayButton;
        [AutoBind("./Buttons/UseButtonGroup", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_languageAplayButtonState;
        [AutoBind("./Buttons/CancelButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_languageCancelButton;
        [AutoBind("./Template/LanguageItem", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_languageItem;

        /// <summary>
        /// Item controllers keyed by config language ID, so each item is instantiated once and
        /// reused on later refreshes.
        /// </summary>
        protected Dictionary<int, UserSettingSwitchLanguageItemUIController> m_itemCtrls = new Dictionary<int, UserSettingSwitchLanguageItemUIController>();

        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
            // Listeners are bound by field name, so they need the AutoBind fields filled, which is
            // why this runs after the base call.
            this.SetButtonClickListener("m_languageCancelButton", new Action<UIControllerBase>(this.OnLanguageGroupCloseButtonClick));
            this.SetButtonClickListener("m_languageAplayButton", new Action<UIControllerBase>(this.OnLanguageGroupAplayButtonClick));
        }

        private void OnLanguageGroupCloseButtonClick(UIControllerBase obj)
        {
            this.SetSwitchLanguagePanelShowOrHide(false);
        }

        private void OnLanguageGroupAplayButtonClick(UIControllerBase obj)
        {
            if (this.EventOnSwitchLanguageItemClick != null)
            {
                this.EventOnSwitchLanguageItemClick(this.m_currentSelectLanguageType);
            }
        }

        public void SetSwitchLanguagePanelShowOrHide(bool isShow)
        {
            this.m_switchLanguageGroup.SetToUIStateExtra(isShow ? "Show" : "Close", false, true, null);
        }

        public void UpdateContentInfo(LanguageType type)
        {
            // If the loader is not a ClientConfigDataLoader, no items are built or refreshed, but
            // any existing ones still get the selection below.
            ClientConfigDataLoader clientConfigDataLoader = GameManager.Instance.ConfigDataLoader as ClientConfigDataLoader;
            if (clientConfigDataLoader != null)
            {
                Dictionary<int, ConfigDataLanguageInfo> allConfigDataLanguageInfo = clientConfigDataLoader.GetAllConfigDataLanguageInfo();
                foreach (KeyValuePair<int, ConfigDataLanguageInfo> keyValuePair in allConfigDataLanguageInfo)
                {
                    if (keyValuePair.Value.Enable)
                    {
                        UserSettingSwitchLanguageItemUIController userSettingSwitchLanguageItemUIController;
                        // Only an enabled language with no cached item creates a new instance from
                        // the template.
                        if (!this.m_itemCtrls.TryGetValue(keyValuePair.Value.ID, out userSettingSwitchLanguageItemUIController))
                        {
                            GameObject languageItemObj = UnityEngine.Object.Instantiate<GameObject>(this.m_languageItem);
                            languageItemObj.transform.SetParent(this.m_content, false);
                            PrefabControllerCreater.CreateAllControllers(languageItemObj);
                            userSettingSwitchLanguageItemUIController = languageItemObj.GetComponent<UserSettingSwitchLanguageItemUIController>();
                            userSettingSwitchLanguageItemUIController.EventOnLanguageItemClick += new Action<LanguageType>(this.OnLanguageItemClick);
                            // Sharing one ToggleGroup keeps at most one item switched on at a
                            // time.
                            userSettingSwitchLanguageItemUIController.m_languageToggle.group = this.m_toggleGroup;
                            this.m_itemCtrls[keyValuePair.Value.ID] = userSettingSwitchLanguageItemUIController;
                        }
                        userSettingSwitchLanguageItemUIController.UpdateItemData(keyValuePair.Value);
                        // Each refreshed toggle is cleared first, so only the one forced below
                        // ends up on.
                        userSettingSwitchLanguageItemUIController.m_languageToggle.isOn = false;
                    }
                }
            }
            UserSettingSwitchLanguageItemUIController userSettingSwitchLanguageItemUIController2;
            // The enum value is used as the key, so preselection works only when a config ID
            // equals that value.
            if (this.m_itemCtrls.TryGetValue((int)type, out userSettingSwitchLanguageItemUIController2))
            {
                userSettingSwitchLanguageItemUIController2.Force2Select();
            }
            LanguageType currentSelectLanguageType = type;
            this.m_currentSelectLanguageType = currentSelectLanguageType;
            this.m_currentRealLanguageType = currentSelectLanguageType;
            this.SetAplayButtonUIState(true);
        }

        private void OnLanguageItemClick(LanguageType type)
        {
            this.m_currentSelectLanguageType = type;
            // Example: with English in effect, clicking French sets Normal; clicking English again
            // sets Gray.
            this.SetAplayButtonUIState(type == this.m_currentRealLanguageType);
        }

        public void SetAplayButtonUIState(bool isGray)
        {
            // Maps the flag to the "Gray" or "Normal" state of the apply button group.
            this.m_languageAplayButtonState.SetToUIStateExtra(isGray ? "Gray" : "Normal", true, true, null);
        }
    }
}
