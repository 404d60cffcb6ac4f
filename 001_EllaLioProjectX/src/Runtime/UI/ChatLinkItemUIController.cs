/*
 * Shows one chat entry whose content is a link: the sender's full name, a captain icon built under
 * CommanderItemDummy, and link text tinted with a colour read from the string table. After field
 * binding it creates the icon and wires its head button and the link button to handlers. Those
 * handlers raise events carrying the ChatInfo last passed to UpdateChatItemInfo, which callers
 * subscribe to through RegisterButtonClickEvent.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ProjectX.Common;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class ChatLinkItemUIController : ChatItemControllerBase
    {
        public CommonCaptainIconUIController CommanderItemCtrl;

        [AutoBind("./PlayerName/PlayerNameText")]
        public Text PlayerNameText;

        [AutoBind("./PlayerName/CommonCaptainDummy")]
        public GameObject CommanderItemDummy;

        [AutoBind("./ChatDetail/ChatBGImage/LinkText")]
        public Button LinkButton;

        [AutoBind("./ChatDetail/ChatBGImage/LinkText")]
        public Text LinkText;

        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();

            // The icon prefab is looked up by m_commonItemPrefabName, and the icon is built only
            // when it is found; UpdateChatItemInfo calls CommanderItemCtrl, so it expects this
            // lookup to have succeeded.
            var player = GetAssetInContainer(m_commonItemPrefabName);
            if (player != null)
            {
                var itemView = UnityEngine.Object.Instantiate(player) as GameObject;
                itemView.transform.SetParent(CommanderItemDummy.transform, false);

                PrefabControllerCreater.CreateAllControllers(itemView);

                CommanderItemCtrl = itemView.GetComponent<CommonCaptainIconUIController>();
                CommanderItemCtrl.Init(true);
                CommanderItemCtrl.SetToCommanderUIState();

                CommanderItemCtrl.SetButtonClickListener("IconButton", OnPlayerHeadButtonClick);
            }

            SetButtonClickListener("LinkButton", OnLinkButtonClick);
        }

        public void RegisterButtonClickEvent(Action<UIControllerBase, ChatInfo> linkAction, Action<UIControllerBase, ChatInfo> playerHeadAction)
        {
            // Because this uses +=, each call adds handlers on top of the earlier ones, and a
            // handler passed twice runs twice per click.
            EventOnLinkButtonClick += linkAction;
            EventOnPlayerHeadButtonClick += playerHeadAction;
        }

        public void UnRegisterButtonClickEvent()
        {
            // Assigning null removes every subscriber at once, not only the handlers that were
            // passed to RegisterButtonClickEvent.
            EventOnLinkButtonClick = null;
            EventOnPlayerHeadButtonClick = null;
        }

        public void UpdateChatItemInfo(ChatInfo chatInfo, Dictionary<string, UnityEngine.Object> m_dynamicCache, bool isSelf)
        {
            m_chatInfo = chatInfo;

            PlayerNameText.text = CharacterUIHelper.GetPlayerFullName(chatInfo.m_playerInfo.m_name, chatInfo.m_playerInfo.m_guildCodeName);

            CommanderItemCtrl.SetCommanderInfo(chatInfo, m_dynamicCache, false);

            LinkText.text = ChatUIHelper.ConvertContentToView(chatInfo);

            var conentColor = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_ChatLinkColor);
            LinkText.color = StringToColor(conentColor);
        }

        /// <summary>
        /// Reads colorStr as hex RRGGBBAA, one byte per channel scaled to 0..1. For example,
        /// "FF8000FF" gives r 1, g 128/255 ≈ 0.5, b 0 and a 1. Null or empty input gives new
        /// Color(), which is all zeros, and text that is not hex throws.
        /// </summary>
        public Color StringToColor(string colorStr)
        {
            if (string.IsNullOrEmpty(colorStr))
            {
                return new Color();
            }
            int s16 = int.Parse(colorStr, System.Globalization.NumberStyles.HexNumber);
            float cc = 255;
            float a = (0xff & s16) / cc;
            float b = ((0xff00 & s16) >> 8) / cc;
            float g = ((0xff0000 & s16) >> 16) / cc;
            // Eight digits starting with 8 or higher parse to a negative int, so the top byte is
            // masked after an unchecked cast to uint, which keeps the shift from carrying the
            // sign.
            float r = ((0xff000000 & unchecked((uint)s16)) >> 24) / cc;
            return new Color(r, g, b, a);
        }

        protected void OnLinkButtonClick(UIControllerBase uCtrl)
        {
            EventOnLinkButtonClick?.Invoke(uCtrl, m_chatInfo);
        }

        protected void OnPlayerHeadButtonClick(UIControllerBase uCtrl)
        {
            EventOnPlayerHeadButtonClick?.Invoke(uCtrl, m_chatInfo);
        }

        public event Action<UIControllerBase, ChatInfo> EventOnLinkButtonClick;
        public event Action<UIControllerBase, ChatInfo> EventOnPlayerHeadButtonClick;
    }
}
