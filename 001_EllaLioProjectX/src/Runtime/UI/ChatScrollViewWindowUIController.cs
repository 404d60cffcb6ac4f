/*
 * Shows a chat history in a scrolling list whose cells are recycled from an object pool, so each
 * cell is filled again by index whenever it comes into view. On setup, a hidden copy of the item
 * asset becomes the pool's prefab, and every pooled cell's fill event is routed to OnChatItemFill.
 * That handler reads the message from m_chatListCache, checks whether the local player sent it,
 * and lets UpdateChatItemInfo attach callbacks and data for that content type. Callers supply
 * messages through UpdateChatListUIInfo or UpdateChatCacheInfo. Click callbacks and the playing
 * voice message are read only when a cell fills.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;
using MarchingBytes;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI {
    
    /// <summary>
    /// 可复用网格聊天滚动视图;聊天专用
    /// </summary>
    public class ChatScrollViewWindowUIController : UIControllerBase {
        /// <summary>
        /// 因ReFillCellFromEnd回溯造成最后显示不全问题; 记录上一次更新信息中的Msg的最大index
        /// </summary>
        int m_lastUpdateChatInfoListMaxIndex = 0;

        /// <summary>
        /// emojiText解析工具
        /// </summary>
        EmojiParseController m_emojiParseHelper = null;

        /// <summary>
        /// 分享Item中的按钮点击事件
        /// </summary>
        Action<UIControllerBase, ChatInfo> m_linkButtonClickAction = null;
        /// <summary>
        /// Item中头像按钮点击事件
        /// </summary>
        Action<UIControllerBase, ChatInfo> m_playerHeadButtonClickAction = null;
        /// <summary>
        /// 发送者音频播放控制事件
        /// </summary>
        Action<UIControllerBase, ChatInfo> m_soundButtonClickAction = null;
        /// <summary>
        /// 文本翻译事件
        /// </summary>
        Action<ChatInfo> m_translateButtonClickAction = null;
        /// <summary>
        /// 音频转文本事件
        /// </summary>
        Action<ChatInfo> m_audio2StringButtonClickAction = null;
        /// <summary>
        /// 音频转文本翻译事件
        /// </summary>
        Action<ChatInfo> m_audioItemTranslateStringButtonClickAction = null;

        /// <summary>
        /// 缓存动态加载的资源
        /// </summary>
        public Dictionary<string, UnityEngine.Object> m_resCache = new Dictionary<string, UnityEngine.Object>();
        /// <summary>
        /// 聊天内容缓存
        /// </summary>
        public List<ChatInfo> m_chatListCache = new List<ChatInfo>();

        private const string PlyaeritemPoolName = "ChatCommonItemPrefab";
        /// <summary>
        /// Also used as the key for looking up the pool on m_objPool, so the pool configured there
        /// must have this name.
        /// </summary>
        private const string PlayerItemAssetName = "ChatCommonItemPrefab";

        private const string EmojiInfoTxtName = "EmojiInfo";
        private const string EmojiShowAssetName = "EmojiShowImage";

        /// <summary>
        /// Compared with Equals during voice fills so that a recycled cell showing the playing
        /// message keeps its playing state.
        /// </summary>
        ChatInfo m_currPlayChatInfo;

        [AutoBind(".", AutoBindAttribute.InitState.NotInit, false)]
        public ChatLoopVerticalScrollRect m_loopScrollView;
        [AutoBind(".", AutoBindAttribute.InitState.NotInit, false)]
        public EasyObjectPool m_objPool;
        [AutoBind("./Viewport/Content", AutoBindAttribute.InitState.NotInit, false)]
        public RectTransform m_content;

        /// <summary>
        /// Kept as a field so the same list can be passed back in on every refresh.
        /// </summary>
        List<GameObject> m_visibleGoList = new List<GameObject>();

        /// <summary>
        /// Runs after base binding because it uses m_loopScrollView and m_objPool. It builds the
        /// template and pools first, then the emoji helper that text cells share.
        /// </summary>
        protected override void OnBindFiledsCompleted() {
            base.OnBindFiledsCompleted();
            GameObject item;
            GameObject itemPrefab;
            PoolInfo poolInfo;
            Stack<PoolObject> objStack;
            ChatItemManagerUIController itemManager;
            TextAsset emojiInfoTxt;
            GameObject emojiShowAsset;
            EmojiParseDesc emojiParseDesc;

            // 对象池克隆时有错误, 将克隆修改为instantiate
            itemPrefab = this.GetAssetInContainer(PlayerItemAssetName) as GameObject;
            // The template is parented without keeping world position, given its controllers, and
            // deactivated so the template itself never shows in the list.
            item = UnityEngine.Object.Instantiate(itemPrefab);
            item.transform.SetParent(m_loopScrollView.transform, false);
            PrefabControllerCreater.CreateAllControllers(item);
            item.SetActive(false);

            poolInfo = m_objPool.GetPoolInfoByName(PlayerItemAssetName);
            // The template must replace the pool's prefab before CreatePools, or the pools would
            // be built from whatever prefab was configured there.
            poolInfo.prefab = item;
            m_objPool.CreatePools();

            objStack = m_objPool.GetObjectPoolByName(PlayerItemAssetName);
            // Hooks up the cells the pools already hold. Cells created later get the same setup
            // through OnPoolItemCreated, which is subscribed just below.
            foreach (var o in objStack) {
                itemManager = o.gameObject.GetComponent<ChatItemManagerUIController>();
                itemManager.m_scrollItemCtrl.Init(itemManager.m_scrollItemCtrl, false);
                itemManager.m_scrollItemCtrl.EventOnUIItemNeedFill += OnChatItemFill;
            }
            m_objPool.EventOnPoolObjectCreated += OnPoolItemCreated;

            // 表情解析工具初始化
            emojiInfoTxt = GetAssetInContainer<TextAsset>(EmojiInfoTxtName);
            // Added as a component on this object; its reference is handed to each text cell in
            // UpdateChatItemInfo.
            emojiShowAsset = GetAssetInContainer<GameObject>(EmojiShowAssetName);
            emojiParseDesc = GetComponent<EmojiParseDesc>();
            m_emojiParseHelper = gameObject.AddComponent<EmojiParseController>();
            m_emojiParseHelper.InitEmojiParseHelper(emojiInfoTxt, emojiShowAsset,
                emojiParseDesc.m_emojiSize, emojiParseDesc.m_offsetX, emojiParseDesc.m_offsetY, emojiParseDesc.m_emSpace);
        }

        void OnChatItemFill(UIControllerBase ctrl) {
            var m = ctrl.gameObject.GetComponent<ChatItemManagerUIController>();
            var msgItemIndex = m.m_scrollItemCtrl.ItemIndex;
            // An index outside the cache, such as -1 or one left over after a shorter list
            // arrives, leaves the cell as it was.
            if (msgItemIndex >= 0 && msgItemIndex < m_chatListCache.Count) {
                var chatInfo = m_chatListCache[msgItemIndex];

                bool isSelf = false;
                // 判断是否是自己发送的消息
                if (chatInfo.m_srcType == ChatSrcType.Player) {
                    // Only Player-sourced messages can count as the player's own, and only when
                    // the sender's name matches the local player's name.
                    isSelf = ((ProjectXPlayerContext)GameManager.Instance.PlayerContext).m_playerName == chatInfo.m_playerInfo.m_name;
                }
                // item内容实体
                var msgItemPrefab = m.GetItemPrefabByContentType(chatInfo.m_contentType, isSelf);

                // 更新元素信息
                UpdateChatItemInfo(msgItemPrefab, chatInfo, isSelf);

                // 重新强制刷新布局
                LayoutRebuilder.ForceRebuildLayoutImmediate(m_loopScrollView.content);
            }
        }

        /// <summary>
        /// Gives pool cells created after setup the same init and fill hook as the cells created in
        /// OnBindFiledsCompleted.
        /// </summary>
        void OnPoolItemCreated(string poolName, GameObject item) {
            var chatItemManager = item.gameObject.GetComponent<ChatItemManagerUIController>();
            chatItemManager.m_scrollItemCtrl.Init(chatItemManager.m_scrollItemCtrl, false);
            chatItemManager.m_scrollItemCtrl.EventOnUIItemNeedFill += OnChatItemFill;
        }

        void UpdateChatItemInfo(GameObject itemPrefab, ChatInfo chatInfo, bool isSelf) {
            // Each branch clears a cell's button handlers before adding new ones, because the same
            // cell is reused for other messages. Content types not listed here leave the
            // sub-prefab unchanged.
            switch (chatInfo.m_contentType) {
                case ChatContentType.Voice:
                    var voiceScript = itemPrefab.GetComponent<ChatVoiceItemUIController>();
                    voiceScript.UnRegisterButtonClickEvent();
                    // The head callback is registered together with the sound callback, so a voice
                    // cell gets neither when no sound callback is set.
                    if (m_soundButtonClickAction != null) {
                        voiceScript.RegisterButtonClickEvent(m_soundButtonClickAction, m_playerHeadButtonClickAction);
                    }
                    // 节点释放时与此chat相同; 且正在播放; 则保持播放
                    bool isPlaying = GameManager.Instance.AudioManager.IsAudioPlaying(EllaLio.ZendaNex.Runtime.AudioType.PlayerVoice, null) 
                        && m_currPlayChatInfo != null && m_currPlayChatInfo.Equals(chatInfo);
                    voiceScript.UpdateChatItemInfo(chatInfo, m_resCache, isSelf, isPlaying);
                    // Registered even when these callbacks are null.
                    voiceScript.RegisterAudio2StringButtonClick(m_audio2StringButtonClickAction, m_audioItemTranslateStringButtonClickAction);
                    break;
                // All of these link-style types share the link controller and the link callback.
                case ChatContentType.Player:
                case ChatContentType.Location:
                case ChatContentType.Item:
                case ChatContentType.Ship:
                case ChatContentType.TeamInvite:
                case ChatContentType.KillRecord:
                case ChatContentType.DelegateMission:
                case ChatContentType.Guild:
                case ChatContentType.SailReport:
                case ChatContentType.GuildBattleReport:
                    var linkScript = itemPrefab.GetComponent<ChatLinkItemUIController>();
                    linkScript.UnRegisterButtonClickEvent();
                    if (m_linkButtonClickAction != null) {
                        linkScript.RegisterButtonClickEvent(m_linkButtonClickAction, m_playerHeadButtonClickAction);
                    }
                    linkScript.UpdateChatItemInfo(chatInfo, m_resCache, isSelf);
                    break;
                case ChatContentType.Text:
                    var textScript = itemPrefab.GetComponent<ChatTextItemUIController>();
                    textScript.UnRegisterButtonClickEvent();
                    if (m_playerHeadButtonClickAction != null) {
                        textScript.RegisterButtonClickEvent(m_playerHeadButtonClickAction);
                    }
                    // The shared emoji helper is injected once per text controller; a recycled
                    // cell keeps it.
                    if (textScript.GetEmojiParseHelper() == null) {
                        textScript.InitEmojiParseHelper(m_emojiParseHelper);
                    }
                    textScript.RegisterTranslateButtonClickEvent(m_translateButtonClickAction);
                    textScript.UpdateChatItemInfo(chatInfo, m_resCache, isSelf);
                    break;
            }
        }


        /// <summary>
        /// 聊天列表初始化时调用|接收新的聊天内容后更新列表
        /// </summary>
        /// <param name="chatInfoList"></param>
        /// <param name="dynamicResCacheDict"></param>
        /// <param name="isScroll"></param>
        public void UpdateChatListUIInfo(List<ChatInfo> chatInfoList, Dictionary<string, UnityEngine.Object> dynamicResCacheDict, bool isScroll) {
            // Keeps a reference to the caller's list and dictionary, so later changes the caller
            // makes to them show up in future fills.
            m_chatListCache = chatInfoList;
            m_resCache = dynamicResCacheDict;
            m_loopScrollView.totalCount = chatInfoList.Count;
            m_loopScrollView.RefillCellsFromEnd(isScroll);
            // For 20 messages this stores 19; an empty list stores -1, so IsScrollViewInEnd then
            // returns true for any visible index.
            m_lastUpdateChatInfoListMaxIndex = chatInfoList.Count - 1;
        }

        /// <summary>
        /// 聊天列表更新时, 只更改Ui中不显示的元素的数据
        /// </summary>
        /// <param name="chatInfoList"></param>
        public void UpdateChatCacheInfo(List<ChatInfo> chatInfoList) {
            // Changes only the count and data. Cells already visible keep their old content until
            // they are refilled or RefreshChatListViewWithCurrData runs. m_resCache is not
            // replaced.
            m_loopScrollView.totalCount= chatInfoList.Count;
            m_chatListCache = chatInfoList;
            m_lastUpdateChatInfoListMaxIndex = chatInfoList.Count - 1;
        }

        /// <summary>
        /// 根据数据，刷新当前正在显示的Item
        /// </summary>
        public void RefreshChatListViewWithCurrData() {
            m_visibleGoList = m_loopScrollView.GetActiveGameObjectListInContext(m_visibleGoList);
            foreach (var item in m_visibleGoList) {
                var ctrl = item.GetComponent<UIControllerBase>();
                // Every active cell is refilled through the same path the scroll view uses, so
                // current callbacks and play state are applied.
                OnChatItemFill(ctrl);
            }
        }

        /// <summary>
        /// scroller滚动视图是否滑动到了最底部
        /// </summary>
        /// <returns></returns>
        public bool IsScrollViewInEnd() {
            // With no visible last cell, for example an empty list, the view counts as being at
            // the end.
            var goItem = m_loopScrollView.GetLastGameObjectInViewRect();
            if (goItem == null) {
                return true; // 不滚动也就是在末尾
            }
            var msgItemIndex = goItem.GetComponent<ScrollItemBaseUIController>().ItemIndex;
            // For example, with 20 messages (max 19), a last visible index of 19 returns true and
            // 17 returns false. The max changes only through the two update methods.
            if (msgItemIndex >= m_lastUpdateChatInfoListMaxIndex) {
                return true;
            }

            return false;
        }


        /// <summary>
        /// 设置当前正在播放的音频
        /// </summary>
        public void SetCurrPlayChatInfo(ChatInfo chatInfo) {
            // Call this when playback starts, so refills keep that message's cell in its playing
            // state.
            m_currPlayChatInfo = chatInfo;
        }
        /// <summary>
        /// 获取当前正在播放的音频
        /// </summary>
        public ChatInfo GetCurrPlayChatInfo() {
            return m_currPlayChatInfo;
        }

        /// <summary>
        /// Only stores the callbacks. Cells pick them up on their next fill, so call
        /// RefreshChatListViewWithCurrData to apply them to cells already visible.
        /// </summary>
        public void SetItemClickEvent(Action<UIControllerBase, ChatInfo> linkButton, Action<UIControllerBase, ChatInfo> soundButton, Action<UIControllerBase, ChatInfo> playerHeadButton, Action<ChatInfo> translateButtonAction, Action<ChatInfo> audio2StringButtonAction, Action<ChatInfo> audioItemTranslateButtonAction) {
            m_linkButtonClickAction = linkButton;
            m_soundButtonClickAction = soundButton;
            m_playerHeadButtonClickAction = playerHeadButton;
            m_translateButtonClickAction = translateButtonAction;
            m_audio2StringButtonClickAction = audio2StringButtonAction;
            m_audioItemTranslateStringButtonClickAction = audioItemTranslateButtonAction;
        }

    }
}
