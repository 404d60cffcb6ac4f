using System.Collections.Generic;
using System.Text;
using EllaLio.ProjectX.Common;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// The function buttons of the solar system screen: the function menu, the view mode switch,
    /// the wing ship button and the chat panel with the latest messages.
    /// </summary>
    public class SolarSystemFunButtonsUIController : UIControllerBase
    {
        [AutoBind("./FuncMenuPanel", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_funcMenuPanelStateCtrl;

        [AutoBind("./ViewModeButton", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_viewModeButtonStateCtrl;

        [AutoBind("./ViewModeButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button m_viewModeButton;

        [AutoBind("./ScreenShootButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button m_screenShootButton;

        [AutoBind("./WingShipButton", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController WingShipShowStateCtrl;

        [AutoBind("./WingShipButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button m_wingShipButton;

        [AutoBind("./ShipItemStoreButton", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_shipItemStoreButtonStateCtrl;

        [AutoBind("./ChatPanel", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_chatPanel;

        [AutoBind("./ChatPanel/ChatText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_chatText;

        private readonly LinkedList<ChatUIInfo> m_chatList = new LinkedList<ChatUIInfo>();

        public void ShowOrHideFunButtonUI(bool isShow)
        {
            gameObject.SetActive(isShow);
        }

        public void EnableFuncMenuUIPanel(bool isEnable)
        {
            m_funcMenuPanelStateCtrl.gameObject.SetActive(isEnable);
        }

        public UIProcess CreateFuncMenuUIPanelUnlockEffectProcess()
        {
            UIPlayingEffectInfo effectInfo = new UIPlayingEffectInfo(m_funcMenuPanelStateCtrl, "Show", false);
            return UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Serial, effectInfo);
        }

        /// <summary>
        /// true shows the switch in its play mode state, false in its view mode state.
        /// </summary>
        public void ChangeViewModeButtonState(bool isPlayMode)
        {
            m_viewModeButtonStateCtrl.SetToUIStateExtra(isPlayMode ? "PlayMode" : "ViewMode", false, false, null);
        }

        public void EnableViewModeButton(bool isEnable)
        {
            m_viewModeButton.interactable = isEnable;
        }

        public void EnableScreenShootButton(bool isEnable)
        {
            m_screenShootButton.interactable = isEnable;
        }

        public void ShowOrHideWingShipButton(bool isShow)
        {
            WingShipShowStateCtrl.gameObject.SetActive(isShow);
        }

        /// <summary>
        /// The wing ship button shows whether a wing ship is out and takes clicks only when the
        /// self ship is not jumping.
        /// </summary>
        public void SetWingShipButtonState(bool hasWingShip, bool isEnable)
        {
            m_wingShipButton.interactable = isEnable;
            WingShipShowStateCtrl.SetToUIStateExtra(hasWingShip ? "Show" : "Close", false, false, null);
        }

        /// <summary>
        /// The ship item store button flashes when an item has come into the store.
        /// </summary>
        public void PlayShipItemStoreGetItemEffect()
        {
            m_shipItemStoreButtonStateCtrl.SetToUIStateExtra("GetItem", false, true, null);
        }

        public void EnableChatUIPanel(bool isEnable)
        {
            m_chatPanel.SetActive(isEnable);
        }

        /// <summary>
        /// Adds a message under the earlier ones and drops the oldest beyond maxCount; each line
        /// is "[channel]sender: text".
        /// </summary>
        public void AddChatMsg(ChatChannel channel, ChatInfo chatInfo, int maxCount)
        {
            m_chatList.AddLast(new ChatUIInfo(channel, chatInfo));
            while (m_chatList.Count > maxCount)
            {
                m_chatList.RemoveFirst();
            }
            StringBuilder chatStr = new StringBuilder();
            foreach (ChatUIInfo chatUIInfo in m_chatList)
            {
                if (chatStr.Length > 0)
                {
                    chatStr.Append('\n');
                }
                string senderName = chatUIInfo.m_chatInfo.m_playerInfo == null ? null : chatUIInfo.m_chatInfo.m_playerInfo.m_name;
                chatStr.Append(ChatUIHelper.GetChatMsgNameText(chatUIInfo.m_chatChannel, senderName));
                chatStr.Append(GetChatContentText(chatUIInfo.m_chatInfo));
            }
            m_chatText.text = chatStr.ToString();
        }

        private static string GetChatContentText(ChatInfo chatInfo)
        {
            ChatContentText textInfo = chatInfo as ChatContentText;
            if (textInfo != null)
            {
                return textInfo.m_text;
            }
            return ChatUIHelper.ConvertContentToView(chatInfo);
        }
    }
}
