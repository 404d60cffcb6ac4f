/*
 * Drives a guild message board panel: a recycling vertical scroll list shows a message list
 * supplied by the caller, and each row's clicks are raised again as this controller's own events.
 * At bind time a copy of the row template becomes the pool prefab, and every pooled row gets its
 * fill callback and click handlers once, when the pool creates it. When a row needs content,
 * OnGuildDiplomacyItemFill reads the list, flags and resource cache that UpdateAllMessage stored,
 * so UpdateAllMessage has to run before rows are filled. GetMainUIProcess gives the show or hide
 * animation of the whole panel.
 */
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class GuildMessageBoardUIController : UIControllerBase
    {
        private const string StatePanelOpen = "Show";
        private const string StatePanelClose = "Close";
        /// <summary>
        /// Used both as the asset name in the container and as the pool name looked up in the pool,
        /// so the two must match.
        /// </summary>
        private const string MessageItemPoolName = "MessageItemUIPrefab";
        private const string StateNormal = "Normal";
        private const string StateEmpty = "Empty";

        /// <summary>
        /// Handed unchanged to every row on fill; it is replaced only when UpdateAllMessage gets
        /// more than one message.
        /// </summary>
        public Dictionary<string, UnityEngine.Object> m_dynamicResCacheDict;
        private bool m_showAll;
        private bool m_hasDeletePerMission;


        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_stateCtrl;
        [AutoBind("./MessageBoardGroup", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_messageStateCtrl;
        [AutoBind("./BGImages/CloseButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button m_closeButton;
        [AutoBind("./BGImages/BackButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button m_backButton;
        [AutoBind("./MessageBoardGroup/ScrollView", AutoBindAttribute.InitState.NotInit, false)]
        public LoopVerticalScrollRect m_itemListScrollRect;
        /// <summary>
        /// Same node as the scroll rect: this pool supplies the recycled row objects the scroll
        /// list lays out.
        /// </summary>
        [AutoBind("./MessageBoardGroup/ScrollView", AutoBindAttribute.InitState.NotInit, false)]
        public MarchingBytes.EasyObjectPool m_itemListUIItemPool;
        [AutoBind("./MessageBoardGroup/ScrollView/ItemRoot", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_itemRoot;
        [AutoBind("./MessageBoardGroup/MessageBoarInputField", AutoBindAttribute.InitState.NotInit, false)]
        public InputField m_messageInputField;
        [AutoBind("./MessageBoardGroup/MessageBoardImage", AutoBindAttribute.InitState.NotInit, false)]
        public Button m_messageSendButton;
        private List<GuildMessageInfo> m_guildMessageList = new List<GuildMessageInfo>();

        protected override void OnBindFiledsCompleted()
        {
            this.AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();
            // The template is copied and given controllers under m_itemRoot with local layout kept
            // (worldPositionStays false), and the pool then clones this live copy rather than the
            // raw asset.
            var I = GetAssetInContainer<GameObject>(MessageItemPoolName);
            var go = UnityEngine.Object.Instantiate(I);
            go.transform.SetParent(this.m_itemRoot.transform, false);
            PrefabControllerCreater.CreateAllControllers(go);
            var poolInfo = this.m_itemListUIItemPool.GetPoolInfoByName(MessageItemPoolName);
            poolInfo.prefab = go;
            // Subscribed before CreatePools, so rows the pool creates there are wired as well.
            this.m_itemListUIItemPool.EventOnPoolObjectCreated += new Action<string, GameObject>(this.OnPoolItemCreated);
            this.m_itemListUIItemPool.CreatePools();
        }

        /// <summary>
        /// Returns the index of the first visible row, or 0 when none is in view; passing it back
        /// as startIndex to UpdateAllMessage keeps the scroll position across a refresh.
        /// </summary>
        public int GetStartIndex()
        {
            GameObject firstItemObj = this.m_itemListScrollRect.GetFirstGameObjectInViewRect();
            return firstItemObj == null ? 0 : firstItemObj.GetComponent<ScrollItemBaseUIController>().ItemIndex;
        }

        public void ClearSendText()
        {
            this.m_messageInputField.text = string.Empty;
        }

        public void UpdateAllMessage(List<GuildMessageInfo> messageInfoList, bool showAll, bool hasDeletePerMission, Dictionary<string, UnityEngine.Object> resDic, int startIndex = 0)
        {
            // Needs at least two entries: with one message the list is not stored and the Empty
            // state shows; with two, totalCount becomes 2 and the Normal state shows.
            bool hasShowMessage = messageInfoList.Count > 1;
            if (hasShowMessage)
            {
                // Stored by reference, so later changes the caller makes to this list appear the
                // next time rows are filled.
                this.m_guildMessageList = messageInfoList;
                this.m_dynamicResCacheDict = resDic;

                this.m_showAll = showAll;
                this.m_hasDeletePerMission = hasDeletePerMission;

                // totalCount is set before RefillCells so the refill knows how many rows exist,
                // and startIndex picks the row shown first.
                this.m_itemListScrollRect.totalCount = messageInfoList.Count;
                this.m_itemListScrollRect.RefillCells(startIndex);
            }
            // Runs in both cases; when Empty is shown, the previously stored list, flags and cache
            // are left as they were.
            m_messageStateCtrl.SetToUIStateExtra(hasShowMessage ? StateNormal : StateEmpty, false, true, null);
        }

        public UIProcess GetMainUIProcess(bool isShow, bool isImmediateComplete = false, bool allowToRefreshSameState = false)
        {
            // A single effect on the root state controller, choosing the "Show" or "Close" state.
            return UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel,
                new UIPlayingEffectInfo[]
                {
                    new UIPlayingEffectInfo(
                        this.m_stateCtrl,
                        isShow ? StatePanelOpen : StatePanelClose,
                        isImmediateComplete,
                        allowToRefreshSameState),
                });
        }

        /// <summary>
        /// These forwarders raise the public events only when there is a subscriber; the as cast
        /// passes null if the sender is not a GuildMessageItemUIController.
        /// </summary>
        private void OnMessageIconClick(UIControllerBase ctrl)
        {
            if (this.EventOnMessageIconClick != null)
            {
                this.EventOnMessageIconClick(ctrl as GuildMessageItemUIController);
            }
        }

        private void OnPlayerNameClick(UIControllerBase ctrl)
        {
            if(this.EventOnPlayerNameClick != null)
            {
                this.EventOnPlayerNameClick(ctrl as GuildMessageItemUIController);
            }
        }

        private void OnLoadMoreButtonClick()
        {
            if(this.EventOnLoadMoreButtonClick != null)
            {
                this.EventOnLoadMoreButtonClick();
            }
        }

        private void OnDeleteButtonClick(UIControllerBase ctrl)
        {
            if(this.EventOnDeleteButtonClick != null)
            {
                this.EventOnDeleteButtonClick(ctrl as GuildMessageItemUIController);
            }
        }
        private void OnDeleteTextButtonClick(UIControllerBase ctrl, string str)
        {
           if(this.EventOnDeleteTextButtonClick != null)
            {
                this.EventOnDeleteTextButtonClick(ctrl as GuildMessageItemUIController, str);
            }
        }

        /// <summary>
        /// Runs once per object the pool creates, not each time a row is reused, so handlers are
        /// added only once per object.
        /// </summary>
        private void OnPoolItemCreated(string poolName, GameObject item)
        {
            var guildMessageItemUIController = item.gameObject.GetComponent<GuildMessageItemUIController>();
            guildMessageItemUIController.Init();
            guildMessageItemUIController.RegisterItemNeedFillEvent(OnGuildDiplomacyItemFill);
            guildMessageItemUIController.EventOnDeleteButtonClick += OnDeleteButtonClick;
            guildMessageItemUIController.EventOnDeleteTextButtonClick += OnDeleteTextButtonClick;
            guildMessageItemUIController.EventOnLoadMoreButtonClick += OnLoadMoreButtonClick;
            guildMessageItemUIController.EventOnMessageIconClick += OnMessageIconClick;
            guildMessageItemUIController.EventOnPlayerNameClick += OnPlayerNameClick;
        }
        
        private void OnGuildDiplomacyItemFill(UIControllerBase ctrl)
        {
            var messageCtrl = ctrl as GuildMessageItemUIController;
            if (messageCtrl != null)
            {
                // GetItemIndex stays within the list because totalCount was set from the same
                // list's Count.
                messageCtrl.UpdateMessageInfo(this.m_guildMessageList[messageCtrl.GetItemIndex()], this.m_showAll, this.m_hasDeletePerMission, m_dynamicResCacheDict);
                // Rebuilds the content layout right away so the size of the newly filled row is
                // applied before the scroll list positions its rows.
                LayoutRebuilder.ForceRebuildLayoutImmediate(this.m_itemListScrollRect.content);
            }
        }

        /// <summary>
        /// Raised through the private forwarders with the clicked row's controller.
        /// </summary>
        public event Action<GuildMessageItemUIController> EventOnMessageIconClick;

        public event Action<GuildMessageItemUIController> EventOnPlayerNameClick;

        public event Action<GuildMessageItemUIController> EventOnDeleteButtonClick;

        /// <summary>
        /// Also carries the string the row passed with its delete-text click.
        /// </summary>
        public event Action<GuildMessageItemUIController, string> EventOnDeleteTextButtonClick;

        public event Action EventOnLoadMoreButtonClick;
    }
}
