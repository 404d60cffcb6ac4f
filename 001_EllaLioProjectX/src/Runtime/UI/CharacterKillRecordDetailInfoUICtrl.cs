/*
 * Shows one kill record in a detail panel: killer and victim names, guild and alliance labels,
 * captain and ship icons, time, solar system name, lost bind money and a list of lost-item rows
 * with compensation state. After auto-binding, OnBindFiledsCompleted creates the four icon
 * controllers from prefabs and wires every button and scroll handler. It has to run before
 * UpdateKillRecordDetailInfo, which uses those controllers. UpdateKillRecordDetailInfo keeps the
 * record in m_currKillRecord, fills texts and icons, starts an async solar-system lookup, picks
 * the killer panel state and the issue-button state, then reuses or grows the pooled lost-item
 * rows. Every click handler forwards to a public event, passing m_currKillRecord where the event
 * takes a record, so the owner decides what each click does.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class CharacterKillRecordDetailInfoUICtrl : UIControllerBase
    {
        /// <summary>
        /// Record most recently passed to UpdateKillRecordDetailInfo. The async solar-system
        /// callback compares against it to drop stale results, and the click handlers send it to
        /// subscribers.
        /// </summary>
        public KillRecordInfo m_currKillRecord;
        /// <summary>
        /// Winner and loser icon controllers are created in OnBindFiledsCompleted from resContainer
        /// prefabs. Winner icons sit under the KillerDetailRoot dummies and loser icons under the
        /// BeKilledDetailRoot dummies.
        /// </summary>
        public CommonItemIconUIController m_winnerShipIconCtrl;
        public CommonCaptainIconUIController m_winnerCaptainIconCtrl;
        public CommonItemIconUIController m_losserShipIconCtrl;
        public CommonCaptainIconUIController m_losserCaptainIconCtrl;
        /// <summary>
        /// Pool of lost-item row controllers. The first entry is the scene's LostItem template.
        /// UpdateLostItemListInfo adds clones when more items arrive, and the list never shrinks:
        /// surplus rows are only deactivated.
        /// </summary>
        public List<KillRecordDetaiLostItemInfoUICtrl> m_lostItemCtrlList = new List<KillRecordDetaiLostItemInfoUICtrl>();
        /// <summary>
        /// The two state names KillStateUICtrl switches between. The captain mode is chosen only
        /// when the winner has both captain name ids set.
        /// </summary>
        public const string m_normalKillMode = "Normal";
        public const string m_captainKillMode = "CaptainKill";
        /// <summary>
        /// Root state controller; CreateMainWindowProcess plays its "Show" or "Close" state.
        /// </summary>
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_panelStateCtrl;
        /// <summary>
        /// The same scroll view node is bound twice, once for its click event and once as a
        /// ScrollRect.
        /// </summary>
        [AutoBind("./DetailRoot/LostItemRoot/LostItemScrollView", AutoBindAttribute.InitState.NotInit, false)]
        public ScrollViewEventHandler ScrollViewHandler;
        [AutoBind("./DetailRoot/LostItemRoot/LostItemScrollView", AutoBindAttribute.InitState.NotInit, false)]
        public ScrollRect ScrollView;
        /// <summary>
        /// Template row for the lost-item list. Clones are parented next to it, under the same
        /// parent.
        /// </summary>
        [AutoBind("./DetailRoot/LostItemRoot/LostItemScrollView/Viewport/Content/LostItemRoot", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject LostItem;
        [AutoBind("./DetailRoot/LostItemRoot/TitleGroup/MoneyNumberText", AutoBindAttribute.InitState.NotInit, false)]
        public Text AllMoneyNumText;
        /// <summary>
        /// Supplies the icon prefabs by asset name ("CommonItemUIPrefab" and
        /// "CommonCaptainUIPrefab") during OnBindFiledsCompleted.
        /// </summary>
        [AutoBind("./DetailRoot", AutoBindAttribute.InitState.NotInit, false)]
        public PrefabResourceContainer resContainer;
        /// <summary>
        /// Cleared on each update, then filled by the async solar-system lookup if the same record
        /// is still shown.
        /// </summary>
        [AutoBind("./DetailRoot/BeKilledDetailRoot/BaseNameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text BaseNameText;
        /// <summary>
        /// Receives the formatted kill time, whatever the bound node is named.
        /// </summary>
        [AutoBind("./DetailRoot/BeKilledDetailRoot/SiteText", AutoBindAttribute.InitState.NotInit, false)]
        public Text TimeText;
        [AutoBind("./DetailRoot/BeKilledDetailRoot/ArmyNameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text BeKilledGuildNameText;
        [AutoBind("./DetailRoot/BeKilledDetailRoot/UnionNameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text BeKilledAllianceNameText;
        [AutoBind("./DetailRoot/BeKilledDetailRoot/CaptainNameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text BeKilledNameText;
        [AutoBind("./DetailRoot/BeKilledDetailRoot/CaptainDummy", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject BeKilledCaptainDummy;
        [AutoBind("./DetailRoot/BeKilledDetailRoot/ItemDummy", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject BeKilledItemDummy;
        [AutoBind("./DetailRoot/KillerDetailRoot/ArmyNameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text KillGuildNameText;
        [AutoBind("./DetailRoot/KillerDetailRoot/UnionNameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text KillAllianceNameText;
        [AutoBind("./DetailRoot/KillerDetailRoot/CaptainNameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text KillNameText;
        [AutoBind("./DetailRoot/KillerDetailRoot/CaptainDummy", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject KillCaptainDummy;
        [AutoBind("./DetailRoot/KillerDetailRoot/ItemDummy", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject KillItemDummy;
        /// <summary>
        /// Switched between m_normalKillMode and m_captainKillMode in UpdateKillRecordDetailInfo.
        /// </summary>
        [AutoBind("./DetailRoot/KillerDetailRoot", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController KillStateUICtrl;
        [AutoBind("./DetailRoot/SimpleInfoDummy", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject SimpleInfoDummy;
        [AutoBind("./DetailRoot/LostItemRoot/ItemSimpleUIPrefabDummy", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject LostItemSimpleInfoDummy;
        [AutoBind("./BGImages", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx BGButton;
        [AutoBind("./DetailRoot/CloseButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx CloseButton;
        [AutoBind("./DetailRoot/BackButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx BackButton;
        [AutoBind("./DetailRoot/ShareButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx ShareButton;
        /// <summary>
        /// Shown only when the viewer lost a non-flagship ship and compensation info is requested.
        /// IssueButtonState then picks its look.
        /// </summary>
        [AutoBind("./DetailRoot/IssueButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx IssueButton;
        [AutoBind("./DetailRoot/IssueButton", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController IssueButtonState;
        private const string GuildCodeFormat = "[{0}]";

        /// <summary>
        /// Runs once the AutoBind fields are assigned. It builds the icon controllers and registers
        /// listeners before the base completion runs.
        /// </summary>
        protected override void OnBindFiledsCompleted()
        {
            // The template row gets its controllers created, then becomes the first pool entry so
            // it is reused for the first lost item.
            if (this.LostItem != null)
            {
                PrefabControllerCreater.CreateAllControllers(this.LostItem);
                this.m_lostItemCtrlList.Add(this.LostItem.GetComponent<KillRecordDetaiLostItemInfoUICtrl>());
            }

            // Each prefab is instantiated twice, once per side. SetParent with worldPositionStays
            // false keeps the prefab's local layout inside the dummy.
            GameObject shipIconAsset = this.resContainer.GetAsset<GameObject>("CommonItemUIPrefab");
            if (shipIconAsset != null)
            {
                GameObject winnerShipObj = UnityEngine.Object.Instantiate<GameObject>(shipIconAsset);
                winnerShipObj.transform.SetParent(this.KillItemDummy.transform, false);
                PrefabControllerCreater.CreateAllControllers(winnerShipObj);
                this.m_winnerShipIconCtrl = winnerShipObj.GetComponent<CommonItemIconUIController>();
                // Each ship icon's scroll-item controller is initialised with its own icon
                // controller as owner.
                this.m_winnerShipIconCtrl.ScrollItemCtrl.Init(m_winnerShipIconCtrl, true);
                GameObject loserShipObj = UnityEngine.Object.Instantiate<GameObject>(shipIconAsset);
                loserShipObj.transform.SetParent(this.BeKilledItemDummy.transform, false);
                PrefabControllerCreater.CreateAllControllers(loserShipObj);
                this.m_losserShipIconCtrl = loserShipObj.GetComponent<CommonItemIconUIController>();
                this.m_losserShipIconCtrl.ScrollItemCtrl.Init(m_losserShipIconCtrl, true);
            }
            GameObject captainIconAsset = this.resContainer.GetAsset<GameObject>("CommonCaptainUIPrefab");
            if (captainIconAsset != null)
            {
                // Captain icons are switched to the commander UI state because they show commander
                // info from the kill record.
                GameObject winnerCaptainObj = UnityEngine.Object.Instantiate<GameObject>(captainIconAsset);
                winnerCaptainObj.transform.SetParent(this.KillCaptainDummy.transform, false);
                PrefabControllerCreater.CreateAllControllers(winnerCaptainObj);
                this.m_winnerCaptainIconCtrl = winnerCaptainObj.GetComponent<CommonCaptainIconUIController>();
                this.m_winnerCaptainIconCtrl.Init(true);
                this.m_winnerCaptainIconCtrl.SetToCommanderUIState();
                GameObject loserCaptainObj = UnityEngine.Object.Instantiate<GameObject>(captainIconAsset);
                loserCaptainObj.transform.SetParent(this.BeKilledCaptainDummy.transform, false);
                PrefabControllerCreater.CreateAllControllers(loserCaptainObj);
                this.m_losserCaptainIconCtrl = loserCaptainObj.GetComponent<CommonCaptainIconUIController>();
                this.m_losserCaptainIconCtrl.SetToCommanderUIState();
                this.m_losserCaptainIconCtrl.Init(true);
            }
            // Listeners are registered after both prefab blocks, because they attach to the
            // controllers created there.
            this.m_winnerCaptainIconCtrl.SetButtonClickListener("IconButton", new Action<UIControllerBase>(this.OnWinnerCaptainIconButtonClick));
            this.m_winnerShipIconCtrl.RegisterItemClickEvent(new Action<UIControllerBase>(this.OnWinnerShipIconButtonClick));
            this.m_losserCaptainIconCtrl.SetButtonClickListener("IconButton", new Action<UIControllerBase>(this.OnLosserCaptainIconButtonClick));
            this.m_losserShipIconCtrl.RegisterItemClickEvent(new Action<UIControllerBase>(this.OnLosserShipIconButtonClick));
            this.SetButtonClickListener("ShareButton", new Action<UIControllerBase>(this.OnSendLinkButtonClick));
            this.SetButtonClickListener("BGButton", new Action<UIControllerBase>(this.OnBGButtonClick));
            this.SetButtonClickListener("BackButton", new Action<UIControllerBase>(this.OnBackButtonClick));
            this.SetButtonClickListener("CloseButton", new Action<UIControllerBase>(this.OnCloseButtonClick));
            this.SetButtonClickListener("IssueButton", new Action<UIControllerBase>(this.OnIssueButtonClick));
            // The scroll view click is hooked only when the handler component was found.
            if (this.ScrollViewHandler != null)
                this.ScrollViewHandler.EventOnScrollViewClick += new Action(this.OnScrollViewClick);
            base.OnBindFiledsCompleted();
        }

        /// <summary>
        /// Fills the whole panel from one record. resDict carries loaded resources for the icon
        /// helpers. showCompensationInfo gates both the issue button and the per-item compensation
        /// state.
        /// </summary>
        public void UpdateKillRecordDetailInfo(
            KillRecordInfo killRecordInfo,
            bool showCompensationInfo,
            Dictionary<string, UnityEngine.Object> resDict)
        {
            // Stored first so the async callback below can tell whether this record is still the
            // one on screen.
            this.m_currKillRecord = killRecordInfo;
            this.KillNameText.text = killRecordInfo.m_winnerInfo.m_playerName;
            // A guild code "ABC" is shown as "[ABC]". A null or empty code shows the string-table
            // text for "no guild" instead. Alliance uses the same rule with its own string.
            this.KillGuildNameText.text = string.IsNullOrEmpty(killRecordInfo.m_winnerInfo.m_guildCodeName) ? StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_PlayerNotBelongToAnyGuild) : string.Format("[{0}]", killRecordInfo.m_winnerInfo.m_guildCodeName);
            this.KillAllianceNameText.text = string.IsNullOrEmpty(killRecordInfo.m_winnerInfo.m_allianceName) ? StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_NotBelongTo) : killRecordInfo.m_winnerInfo.m_allianceName;
            this.BeKilledNameText.text = killRecordInfo.m_losserInfo.m_playerName;
            this.BeKilledGuildNameText.text = string.IsNullOrEmpty(killRecordInfo.m_losserInfo.m_guildCodeName) ? StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_PlayerNotBelongToAnyGuild) : string.Format("[{0}]", killRecordInfo.m_losserInfo.m_guildCodeName);
            this.BeKilledAllianceNameText.text = string.IsNullOrEmpty(killRecordInfo.m_losserInfo.m_allianceName) ? StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_NotBelongTo) : killRecordInfo.m_losserInfo.m_allianceName;
            // Both captain icons read from the same resDict as the ship icons.
            this.m_winnerCaptainIconCtrl.SetCommanderInfo(killRecordInfo.m_winnerInfo, resDict, false);
            this.m_losserCaptainIconCtrl.SetCommanderInfo(killRecordInfo.m_losserInfo, resDict, false);
            // Ship config is fetched by ship id and cast with as, so a config of another type
            // yields null. The loser's config is reused below for the flagship check.
            ConfigDataSpaceShipInfo itemConfigData1 = ClientStoreItemBaseHelper.GetItemConfigData(StoreItemType.StoreItemType_Ship, killRecordInfo.m_winnerInfo.m_shipId) as ConfigDataSpaceShipInfo;
            CommonItemIconUICtrlHelper.UpdateCommonItemIconWithItem(StoreItemType.StoreItemType_Ship, itemConfigData1, false, false, this.m_winnerShipIconCtrl, resDict);
            ConfigDataSpaceShipInfo itemConfigData2 = ClientStoreItemBaseHelper.GetItemConfigData(StoreItemType.StoreItemType_Ship, killRecordInfo.m_losserInfo.m_shipId) as ConfigDataSpaceShipInfo;
            CommonItemIconUICtrlHelper.UpdateCommonItemIconWithItem(StoreItemType.StoreItemType_Ship, itemConfigData2, false, false, this.m_losserShipIconCtrl, resDict);
            // 24-hour date and time with seconds.
            this.TimeText.text = killRecordInfo.m_time.ToString("yyyy-MM-dd HH:mm:ss");
            // Cleared before the lookup so the previous record's system name is not left on screen
            // while loading.
            this.BaseNameText.text = string.Empty;
            ((ClientGDBDataLoader)(object)ConfigDataHelper.GDBDataLoader).GetGDBSolarSystemInfoAsync(killRecordInfo.m_solarSystemId, solarSystemInfo =>
            {
                // Reference comparison: if another record was displayed before the lookup
                // finished, or nothing was found, the result is ignored.
                if (solarSystemInfo == null || this.m_currKillRecord != killRecordInfo)
                    return;
                this.BaseNameText.text = StarMapUIHelper.GetSolarSystemName(solarSystemInfo);
            });
            this.AllMoneyNumText.text = StringFormatUtil.ConvertIntToCommaSeparatedNum(killRecordInfo.m_lostBindMoney, string.Empty);
            string stateName;
            // Both name ids must be non-zero. For example, first id 5 and last id 0 still gives
            // the Normal state.
            if (killRecordInfo.m_winnerInfo.m_captainFirstNameId != 0 && killRecordInfo.m_winnerInfo.m_captainLastNameId != 0)
            {
                stateName = m_captainKillMode;
                this.KillStateUICtrl.SetToUIStateExtra(stateName, false, true, (UIProcess)null);
            }
            else
            {
                stateName = m_normalKillMode;
                this.KillStateUICtrl.SetToUIStateExtra(stateName, false, true, (UIProcess)null);
            }
            // Null when the player context is not a ProjectXPlayerContext; the issue button is
            // then hidden.
            ProjectXPlayerContext gameManager = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // The issue button appears only if compensation info is requested, the viewer is the
            // loser and the lost ship is not a flagship.
            if (showCompensationInfo && gameManager != null && killRecordInfo.m_losserInfo.m_playerGameUserId == gameManager.m_gameUserId && itemConfigData2.Type != ShipType.ShipType_Flagship)
            {
                UnityUtil.SetGameObjectActive(this.IssueButton.gameObject, true);
                string stateExtra = string.Empty;
                LogicBlockGuildClient guildClient = gameManager.GetLBGuild();
                GuildClient selfGuild = guildClient.GetSelfGuild();
                // Without a guild the state is "CantIssue", whatever the compensation status.
                if (selfGuild == null)
                {
                    stateExtra = "CantIssue";
                }
                else
                {
                    // Maps the record's compensation status to a button state name. A status not
                    // listed here leaves the name empty.
                    switch (killRecordInfo.m_compensationStatus)
                    {
                        case CompensationStatus.NotStart:
                            stateExtra = "Issue";
                            break;
                        case CompensationStatus.Closed:
                            stateExtra = "Closed";
                            break;
                        case CompensationStatus.Ongoing:
                            stateExtra = "OnGoing";
                            break;
                    }
                }
                this.IssueButtonState.SetToUIStateExtra(stateExtra, false, true, (UIProcess)null);
            }
            else
            {
                UnityUtil.SetGameObjectActive(this.IssueButton.gameObject, false);
            }
            // Passes the loser's user id so rows can tell whether the viewer lost these items.
            this.UpdateLostItemListInfo(killRecordInfo.m_lostItemList, killRecordInfo.m_itemCompensationStatus, showCompensationInfo, killRecordInfo.m_losserInfo.m_playerGameUserId, resDict);
        }

        /// <summary>
        /// Adds up the sale price of each lost item from its id, type and count. A null list gives
        /// 0.
        /// </summary>
        protected double GetAllLostItemPrice(List<LostItemInfo> itemList)
        {
            double totalPrice = 0.0;
            if (itemList != null)
            {
                foreach (LostItemInfo lostItemInfo in itemList)
                    totalPrice += LBStoreItem.GetSaleItemPrice(lostItemInfo.m_item.m_id, lostItemInfo.m_item.m_itemType, lostItemInfo.m_item.m_count);
            }
            return totalPrice;
        }

        /// <summary>
        /// Grows the row pool to fit the items, then walks every pooled row, filling those with an
        /// item and hiding the rest.
        /// </summary>
        protected void UpdateLostItemListInfo(
            List<LostItemInfo> itemInfoList,
            List<ItemCompensationStatus> compStatus,
            bool showCompensationInfo,
            string loseUserId,
            Dictionary<string, UnityEngine.Object> resDict)
        {
            // Example: 1 pooled row and 4 items give addCount 3, so three clones of LostItem are
            // added. With 4 rows and 2 items nothing is created.
            if (this.m_lostItemCtrlList.Count < itemInfoList.Count)
            {
                int addCount = itemInfoList.Count - this.m_lostItemCtrlList.Count;
                for (int index = 0; index < addCount; ++index)
                {
                    GameObject lostItemObj = UnityEngine.Object.Instantiate<GameObject>(this.LostItem);
                    lostItemObj.transform.SetParent(this.LostItem.transform.parent.transform, false);
                    KillRecordDetaiLostItemInfoUICtrl lostItemCtrl = lostItemObj.GetComponent<KillRecordDetaiLostItemInfoUICtrl>();
                    this.m_lostItemCtrlList.Add(lostItemCtrl);
                }
            }
            // isSelfLost is true when the viewer is the player who lost the items. Only then can
            // rows show compensation controls.
            ProjectXPlayerContext gameManager = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            bool isSelfLost = gameManager.m_gameUserId == loseUserId;
            // Iterates the whole pool, not the item list, so rows left from a longer previous
            // record get hidden. With 4 rows and 2 items, rows 2 and 3 are deactivated.
            for (int index = 0; index < this.m_lostItemCtrlList.Count; ++index)
            {
                KillRecordDetaiLostItemInfoUICtrl itemInfoUiCtrl = this.m_lostItemCtrlList[index];
                if (index < itemInfoList.Count)
                {
                    itemInfoUiCtrl.gameObject.SetActive(true);
                    // The row's parent is activated as well, so the content node is visible even
                    // if it was hidden.
                    itemInfoUiCtrl.transform.parent.gameObject.SetActive(true);
                    // Defaults to NotAvailable. A status is read only with compensation info on
                    // and a status at that index. If 3 items come with 1 status, rows 1 and 2 stay
                    // NotAvailable.
                    ItemCompensationStatus compStatus1 = ItemCompensationStatus.NotAvailable;
                    if (showCompensationInfo && compStatus.Count > index)
                        compStatus1 = compStatus[index];
                    // Compensation controls on the row need both the showCompensationInfo flag and
                    // isSelfLost.
                    itemInfoUiCtrl.UpdateItemInfo(itemInfoList[index], compStatus1, showCompensationInfo && isSelfLost, resDict);
                    // Item clicks from every row go to one handler, which passes the clicked row's
                    // controller to EventOnItemClick.
                    itemInfoUiCtrl.RegItemClickEvent(new Action<UIControllerBase>(this.OnItemClick));
                }
                else
                    itemInfoUiCtrl.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// With no subscriber the click does nothing. The same null check guards every forwarding
        /// handler below.
        /// </summary>
        protected void OnBGButtonClick(UIControllerBase uCtrl)
        {
            if (this.EventOnBGButtonClick == null)
                return;
            this.EventOnBGButtonClick();
        }

        protected void OnCloseButtonClick(UIControllerBase uCtrl)
        {
            if (this.EventOnCloseButtonClick == null)
                return;
            this.EventOnCloseButtonClick();
        }

        protected void OnBackButtonClick(UIControllerBase uCtrl)
        {
            if (this.EventOnBackButtonClick == null)
                return;
            this.EventOnBackButtonClick();
        }

        /// <summary>
        /// Forwards the current record, not the clicked icon controller, so subscribers read the
        /// winner's ship from it.
        /// </summary>
        protected void OnWinnerShipIconButtonClick(UIControllerBase uCtrl)
        {
            if (this.EventOnWinnerShipIconButtonClick == null)
                return;
            this.EventOnWinnerShipIconButtonClick(this.m_currKillRecord);
        }

        /// <summary>
        /// Captain clicks pass both the clicked icon controller and the current record, so the
        /// subscriber can use the icon's position or state.
        /// </summary>
        protected void OnWinnerCaptainIconButtonClick(UIControllerBase uCtrl)
        {
            if (this.EventOnWinnerCaptainIconButtonClick == null)
                return;
            this.EventOnWinnerCaptainIconButtonClick(uCtrl, this.m_currKillRecord);
        }

        /// <summary>
        /// Same as the winner ship click, with the same record; the subscriber's event tells it
        /// this was the loser's ship.
        /// </summary>
        protected void OnLosserShipIconButtonClick(UIControllerBase uCtrl)
        {
            if (this.EventOnLosserShipIconButtonClick == null)
                return;
            this.EventOnLosserShipIconButtonClick(this.m_currKillRecord);
        }

        protected void OnLosserCaptainIconButtonClick(UIControllerBase uCtrl)
        {
            if (this.EventOnLosserCaptainIconButtonClick == null)
                return;
            this.EventOnLosserCaptainIconButtonClick(uCtrl, this.m_currKillRecord);
        }

        /// <summary>
        /// The share button is wired to this handler, which sends the current record to
        /// subscribers.
        /// </summary>
        protected void OnSendLinkButtonClick(UIControllerBase uCtrl)
        {
            if (this.EventOnSendLinkButtonClick == null)
                return;
            this.EventOnSendLinkButtonClick(this.m_currKillRecord);
        }

        /// <summary>
        /// Raised by the ScrollViewEventHandler hooked in OnBindFiledsCompleted, with no arguments.
        /// </summary>
        protected void OnScrollViewClick()
        {
            if (this.EventOnScrollViewClick == null)
                return;
            this.EventOnScrollViewClick();
        }

        /// <summary>
        /// Receives the row controller that was clicked, so the subscriber can tell which lost item
        /// was chosen.
        /// </summary>
        protected void OnItemClick(UIControllerBase uCtrl)
        {
            if (this.EventOnItemClick == null)
                return;
            this.EventOnItemClick(uCtrl);
        }

        /// <summary>
        /// Forwards the record whatever state IssueButtonState currently shows. Subscribers decide
        /// what each compensation status allows.
        /// </summary>
        protected void OnIssueButtonClick(UIControllerBase ctrl)
        {
            if (this.EventOnIssueButtonClick == null)
                return;
            this.EventOnIssueButtonClick(this.m_currKillRecord);
        }

        /// <summary>
        /// Builds a state-effect process that plays "Show" or "Close" on m_panelStateCtrl, with the
        /// given completion, refresh and execution mode settings, and returns it to the caller.
        /// </summary>
        public UIProcess CreateMainWindowProcess(
            bool isShow = true,
            bool immediateComplete = false,
            bool allowToRefreshSameState = true,
            UIProcess.ProcessExecMode mode = UIProcess.ProcessExecMode.Parallel)
        {
            UIPlayingEffectInfo playingEffectInfo = new UIPlayingEffectInfo(this.m_panelStateCtrl, isShow ? "Show" : "Close", immediateComplete, allowToRefreshSameState);
            return UIProcessFactory.CreateCommonUIStateEffectProcess(mode, playingEffectInfo);
        }

        /// <summary>
        /// Public events through which the owner handles this panel's clicks. None is raised when
        /// it has no subscriber.
        /// </summary>
        public event Action EventOnBGButtonClick;

        public event Action EventOnCloseButtonClick;

        public event Action EventOnBackButtonClick;

        public event Action<KillRecordInfo> EventOnWinnerShipIconButtonClick;

        public event Action<KillRecordInfo> EventOnLosserShipIconButtonClick;

        public event Action<UIControllerBase, KillRecordInfo> EventOnWinnerCaptainIconButtonClick;

        public event Action<UIControllerBase, KillRecordInfo> EventOnLosserCaptainIconButtonClick;

        public event Action<KillRecordInfo> EventOnSendLinkButtonClick;

        public event Action EventOnScrollViewClick;

        public event Action<UIControllerBase> EventOnItemClick;

        public event Action<KillRecordInfo> EventOnIssueButtonClick;
    }
}
