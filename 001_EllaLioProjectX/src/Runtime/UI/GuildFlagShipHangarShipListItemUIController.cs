/*
 * Drives one row of a scrolling list of guild hangar slots, showing either a flag ship or an
 * empty, addable or locked slot. Callers run Init, then one of the public update overloads; both
 * store the ship data and hand off to a shared private routine. That routine picks a UI state name
 * from the slot index, the unlocked slot count and the ship's condition, then fills icons, rank
 * and name from config data and a caller-supplied sprite cache. While a ship is inside its unpack
 * preparation window, a flag, a completion time and a next-redraw time are set, and Update counts
 * down against server time until it switches the row to "Normal" and raises the completion event.
 * Clicks, fill requests and the item index are forwarded to the ScrollItemBaseUIController on the
 * same GameObject.
 */
namespace EllaLio.ProjectX.Runtime.UI
{
    using EllaLio.ZendaNex.Runtime;
    using EllaLio.ZendaNex.Runtime.Prefab;
    using EllaLio.ZendaNex.Runtime.UI;
    using EllaLio.ConfigData;
    using EllaLio.ProjectX.Common;
    using EllaLio.ProjectX.Common.Client;
    using static EllaLio.ProjectX.Common.ConfigDataHelper;
    using EllaLio.ProjectX.PlayerContext;
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;

    public sealed class GuildFlagShipHangarShipListItemUIController : UIControllerBase, IClickableScrollItem, IClickable, IScrollItem
    {
        /// <summary>
        /// Scroll-item component on the same GameObject, fetched in OnBindFiledsCompleted; it holds
        /// the item index and the click and fill events that the interface methods forward to.
        /// </summary>
        public ScrollItemBaseUIController m_scrollCtrl;
        /// <summary>
        /// Ship data for this slot; null selects the empty, add, no-permission or locked states and
        /// the tier-based rank icon and name.
        /// </summary>
        private IStaticFlagShipDataContainer m_shipInfo;
        /// <summary>
        /// True only while an unpack countdown is running; Update does nothing otherwise, and every
        /// refresh clears it before deciding again.
        /// </summary>
        private bool m_deloying;
        /// <summary>
        /// Server time at or after which Update redraws the countdown text; UpdateUnpackingTime
        /// sets it to the redraw time plus m_refreshIntervalTime.
        /// </summary>
        private DateTime m_nextRefreshDeloyingTime;
        /// <summary>
        /// Unpack time plus the config's UnpackPrepareTime seconds; once server time reaches it,
        /// Update ends the countdown.
        /// </summary>
        private DateTime m_deloyCompleteTime;
        private const string ShipStateNormal = "Normal";
        private const string ShipStateEmpty = "Empty";
        private const string ShipStateAdd = "Add";
        private const string ShipStateNoPermission = "NoPermission";
        private const string ShipStateLocked = "Unlock";
        private const string ShipStateDestroy = "Damage";
        private const string ShipStateDeploy = "Deploy";
        private const string ShipStateLeave = "Leave";
        private const string ShipStateName = "Name";
        private const string SelectedState = "Show";
        private const string UnselectedState = "Close";
        [AutoBind("./BGImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image BGImage;
        [AutoBind("./ShipIconImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image ShipIconImage;
        [AutoBind("./ClickFrameImage", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController SelectedStateCtrl;
        [AutoBind("./EnergyBgImage/EnergyBarImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image EnergyBarImage;
        [AutoBind("./DeployGroup/DeployTimeText", AutoBindAttribute.InitState.NotInit, false)]
        public FrequentChangeText DeployTimeTex;
        [AutoBind("./SlotTypeBGImage/ShipTypeImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image ShipTypeImage;
        [AutoBind("./UnlockCondition/UnLock/Text", AutoBindAttribute.InitState.NotInit, false)]
        public Text UnLockText;
        [AutoBind("./RankImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image RankImage;
        [AutoBind("./NameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text NameText;
        /// <summary>
        /// State controller on the item root; each refresh and the end of a countdown set its state
        /// by name.
        /// </summary>
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController ItemStateCtrl;
        [AutoBind("./NameImage/NameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text CaptainNameText;
        /// <summary>
        /// Seconds between countdown redraws, so the text changes at most once per second of server
        /// time.
        /// </summary>
        private float m_refreshIntervalTime = 1f;

        /// <summary>
        /// Raised once from Update when a running countdown reaches its completion time; Init
        /// assigns it, replacing any earlier handler.
        /// </summary>
        public event Action<UIControllerBase> EventOnShipUnpackingComplete;

        /// <summary>
        /// Before the completion time, redraws only when the refresh time is reached. Example:
        /// completion 12:00:05, now 12:00:03.4, next refresh 12:00:03 gives a redraw showing 1.6 s
        /// and a next refresh of 12:00:04.4.
        /// </summary>
        private void Update()
        {
            if (this.m_deloying)
            {
                DateTime currServerTime = this.PlayerCtx.GetCurrServerTime();
                if (this.m_deloyCompleteTime > currServerTime)
                {
                    if (currServerTime >= this.m_nextRefreshDeloyingTime)
                    {
                        this.UpdateUnpackingTime(this.PlayerCtx.GetCurrServerTime());
                    }
                }
                else
                {
                    // The flag is only set in the ship branch, so m_shipInfo is non-null here and
                    // the fuel bar can be read.
                    this.m_deloying = false;
                    this.ItemStateCtrl.SetToUIStateExtra("Normal", false, false, null);
                    this.UpdateFuelCount();
                    if (this.EventOnShipUnpackingComplete != null)
                    {
                        this.EventOnShipUnpackingComplete(this);
                    }
                }
            }
        }

        /// <summary>
        /// Passes this item and careButtonClick to the scroll controller, which must already be
        /// bound, and resets the countdown flag.
        /// </summary>
        public void Init(bool careButtonClick = true, Action<UIControllerBase> onShipUnpackingComplete = null)
        {
            this.m_scrollCtrl.Init(this, careButtonClick);
            this.EventOnShipUnpackingComplete = onShipUnpackingComplete;
            this.m_deloying = false;
        }

        public void UpdateGuildFlagShipHangarShipListItemInfo(ILBStaticFlagShip hangarShip, Dictionary<string, UnityEngine.Object> dynamicResCacheDict, int unlockSlotCount, int buildingLevel, bool addWhenEmpty = false)
        {
            // The container is cast with as, so a null ship or a container of another type both
            // leave m_shipInfo null and render an empty slot.
            this.m_shipInfo = (hangarShip != null) ? (hangarShip.GetShipDataContainer() as IStaticFlagShipDataContainer) : null;
            this.UpdateGuildFlagShipHangarShipListItemInfo(dynamicResCacheDict, unlockSlotCount, buildingLevel, addWhenEmpty);
        }

        public void UpdateGuildFlagShipHangarShipListItemInfo(IStaticFlagShipDataContainer hangarShip, Dictionary<string, UnityEngine.Object> dynamicResCacheDict, int unlockSlotCount, int buildingLevel, bool addWhenEmpty = false)
        {
            this.m_shipInfo = hangarShip;
            this.UpdateGuildFlagShipHangarShipListItemInfo(dynamicResCacheDict, unlockSlotCount, buildingLevel, addWhenEmpty);
        }

        /// <summary>
        /// Slots whose index is below unlockSlotCount are open; the rest are locked. Example:
        /// unlockSlotCount 3 locks indices 3 and up. For an occupied slot the checks run in order:
        /// destroyed, in space with a player, captain assigned, then the unpack timer.
        /// </summary>
        private void UpdateGuildFlagShipHangarShipListItemInfo(Dictionary<string, UnityEngine.Object> dynamicResCacheDict, int unlockSlotCount, int buildingLevel, bool addWhenEmpty)
        {
            this.m_deloying = false;
            string shipState = "Normal";
            if (unlockSlotCount > this.GetItemIndex())
            {
                if (this.m_shipInfo == null)
                {
                    // With no ship, addWhenEmpty chooses between Add and NoPermission by the
                    // player's flag ship manage permission; otherwise the slot is just Empty.
                    shipState = addWhenEmpty ? (this.PlayerCtx.GetLBGuild().CheckGuildPermission(GuildPermission.GuildPermission_FlagShipManage) ? "Add" : "NoPermission") : "Empty";
                }
                else if (this.m_shipInfo.IsFlagShipDestroyed())
                {
                    shipState = "Damage";
                }
                else if (this.m_shipInfo.GetShipState() == ShipState.InSpaceWithPlayer)
                {
                    shipState = "Leave";
                }
                else if (this.m_shipInfo.GetFlagShipCaptainInfo() != null)
                {
                    // With a captain assigned the row shows the captain's name and fuel and starts
                    // no countdown.
                    shipState = "Name";
                    this.CaptainNameText.text = this.m_shipInfo.GetFlagShipCaptainInfo().m_name;
                    this.UpdateFuelCount();
                }
                else
                {
                    DateTime unpackTime = this.m_shipInfo.GetUnpackTime();
                    // Preparation ends UnpackPrepareTime seconds after the unpack time; example:
                    // unpacked at 10:00:00 with 600 ends at 10:10:00, and before then the row
                    // shows Deploy with a countdown.
                    if (unpackTime.AddSeconds(m_shipInfo.GetConfRelativeData().UnpackPrepareTime) > this.PlayerCtx.GetCurrServerTime())
                    {
                        shipState = "Deploy";
                        this.m_deloying = true;
                        unpackTime = this.m_shipInfo.GetUnpackTime();
                        this.m_deloyCompleteTime = unpackTime.AddSeconds(m_shipInfo.GetConfRelativeData().UnpackPrepareTime);
                        this.UpdateUnpackingTime(this.PlayerCtx.GetCurrServerTime());
                    }
                    else
                    {
                        this.UpdateFuelCount();
                    }
                }
            }
            else
            {
                shipState = "Unlock";
                // Reads the guild building config entry with id 9 and scans its level entries from
                // index buildingLevel upward for the first whose first logic effect has P2 above
                // this slot's index, displaying that index plus one; if none match, the level
                // count is shown. Example: buildingLevel 2, slot index 4, entry 3 has P2 5, so
                // unlockLevel is 4.
                ConfigDataGuildBuildingInfo configDataGuildBuildingInfo = ConfigDataLoader.GetConfigDataGuildBuildingInfo(9);
                int unlockLevel = configDataGuildBuildingInfo.LevelDetailInfoList.Count;
                int levelIndex = buildingLevel;
                while (levelIndex < configDataGuildBuildingInfo.LevelDetailInfoList.Count)
                {
                    ConfigDataGuildBuildingLevelDetailInfo configDataGuildBuildingLevelDetailInfo = ConfigDataLoader.GetConfigDataGuildBuildingLevelDetailInfo(configDataGuildBuildingInfo.LevelDetailInfoList[levelIndex]);
                    if ((configDataGuildBuildingLevelDetailInfo != null) && ((configDataGuildBuildingLevelDetailInfo.GuildLogicEffectList.Count > 0) && (configDataGuildBuildingLevelDetailInfo.GuildLogicEffectList[0].P2 > this.GetItemIndex())))
                    {
                        unlockLevel = levelIndex + 1;
                        break;
                    }
                    levelIndex++;
                }
                this.UnLockText.text = string.Format(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_GuildFlagShipHangarSlotUnlockCondition, new object[0]), unlockLevel);
            }
            // Set after the branch so the countdown text, captain name and unlock text are already
            // filled when the state changes.
            this.ItemStateCtrl.SetToUIStateExtra(shipState, false, false, null);
            if (this.m_shipInfo == null)
            {
                // Slots 0 to 2 use tier T1 and later slots T2; ship icon, type and background
                // images are not touched here and keep their previous sprites.
                RankType rank = (this.GetItemIndex() < 3) ? RankType.RankType_T1 : RankType.RankType_T2;
                string itemRankLevelResFullPath = ClientStoreItemBaseHelper.GetItemRankLevelResFullPath(rank);
                this.RankImage.sprite = CommonUIUtil.GetSpriteFromCache(dynamicResCacheDict, itemRankLevelResFullPath, true);
                RankType slotRank = rank;
                if (slotRank == RankType.RankType_T1)
                {
                    this.NameText.text = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_GuildFlagShipHangarT1Slot, new object[0]);
                }
                else if (slotRank == RankType.RankType_T2)
                {
                    this.NameText.text = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_GuildFlagShipHangarT2Slot, new object[0]);
                }
                else
                {
                    this.NameText.text = string.Empty;
                }
            }
            else
            {
                // If the ship config is missing, none of the images or the name are updated.
                ConfigDataSpaceShipInfo configDataSpaceShipInfo = ConfigDataLoader.GetConfigDataSpaceShipInfo(this.m_shipInfo.GetShipConfId());
                if (configDataSpaceShipInfo != null)
                {
                    string icon = CommonLogicUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/UIImages/ShipLargeIcon/", configDataSpaceShipInfo.IconResPath);
                    this.ShipIconImage.sprite = CommonUIUtil.GetSpriteFromCache(dynamicResCacheDict, icon, true);
                    string shipTypeIconByShipType = ClientStoreItemBaseHelper.GetShipTypeIconByShipType(configDataSpaceShipInfo.Type);
                    this.ShipTypeImage.sprite = CommonUIUtil.GetSpriteFromCache(dynamicResCacheDict, shipTypeIconByShipType, true);
                    string itemRankLevelResFullPath = ClientStoreItemBaseHelper.GetItemRankLevelResFullPath(configDataSpaceShipInfo.Rank);
                    this.RankImage.sprite = CommonUIUtil.GetSpriteFromCache(dynamicResCacheDict, itemRankLevelResFullPath, true);
                    this.BGImage.sprite = CommonUIUtil.GetSpriteFromCache(dynamicResCacheDict, StoreItemUIHelper.GetShipBGIconPathByFaction(configDataSpaceShipInfo.GrandFaction), true);
                    // A player-set ship name wins; otherwise the config's default name from the
                    // string table is shown.
                    if (!string.IsNullOrEmpty(this.m_shipInfo.GetShipName()))
                    {
                        this.NameText.text = this.m_shipInfo.GetShipName();
                    }
                    else
                    {
                        this.NameText.text = StringTableProvider.GetStringInDefaultStringTable(configDataSpaceShipInfo.NameStrKey);
                    }
                }
            }
        }

        public void SetSelectState(bool selected)
        {
            // Only this selection frame changes; the root state set by the refresh is left as it
            // is.
            this.SelectedStateCtrl.SetToUIStateExtra(selected ? "Show" : "Close", false, true, null);
        }

        public void RegisterItemClickEvent(Action<UIControllerBase> action)
        {
            this.m_scrollCtrl.EventOnUIItemClick += action;
        }

        public void RegisterItemDoubleClickEvent(Action<UIControllerBase> action)
        {
        }

        public void UnregisterItemClickEvent(Action<UIControllerBase> action)
        {
            this.m_scrollCtrl.EventOnUIItemClick -= action;
        }

        public void RegisterItemNeedFillEvent(Action<UIControllerBase> action)
        {
            this.m_scrollCtrl.EventOnUIItemNeedFill += action;
        }

        public void UnregisterItemNeedFillEvent(Action<UIControllerBase> action)
        {
            this.m_scrollCtrl.EventOnUIItemNeedFill -= action;
        }

        /// <summary>
        /// The index lives on the scroll controller; the refresh uses it for the unlock check, the
        /// unlock level scan and the tier choice.
        /// </summary>
        public int GetItemIndex()
        {
            return this.m_scrollCtrl.ItemIndex;
        }

        public void SetItemIndex(int itemIndex)
        {
            this.m_scrollCtrl.ItemIndex = itemIndex;
        }

        protected override void OnBindFiledsCompleted()
        {
            // Sets AutoInitLocalizedString before calling the base, then fetches the scroll-item
            // component; m_scrollCtrl stays null until this runs.
            this.AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();
            this.m_scrollCtrl = base.gameObject.GetComponent<ScrollItemBaseUIController>();
        }

        private void UpdateFuelCount()
        {
            // Fill fraction is current fuel over EnergyPackageStoreSize, computed in floating
            // point; example: 30 of 120 gives 0.25, and Unity clamps fillAmount to the 0 to 1
            // range.
            this.EnergyBarImage.fillAmount = ((float) this.m_shipInfo.GetCurrShipFuel()) / this.m_shipInfo.GetConfRelativeData().EnergyPackageStoreSize;
        }

        private void UpdateUnpackingTime(DateTime currTime)
        {
            // Shows the time left until completion measured from currTime and schedules the next
            // redraw m_refreshIntervalTime seconds later.
            this.DeployTimeTex.SetDateTime(this.m_deloyCompleteTime - currTime, FrequentChangeText.TimeFormat.TimeSpan);
            this.m_nextRefreshDeloyingTime = currTime.AddSeconds(m_refreshIntervalTime);
        }

        private ProjectXPlayerContext PlayerCtx
        {
            get
            {
                // Cast with as, so this is null when the game's player context is of another type.
                return (GameManager.Instance.PlayerContext as ProjectXPlayerContext);
            }
        }
    }
}
