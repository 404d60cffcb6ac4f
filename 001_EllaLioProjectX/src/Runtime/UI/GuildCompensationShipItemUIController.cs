/*
 * Shows one guild loss-compensation entry in a scrollable list: the first lost item's icon, its
 * name with the ship type, the owner's name, how many items are done out of those in a case, the
 * summed lost bind money, the time since the entry was created, and a corner mark.
 * OnBindFiledsCompleted creates the icon from a prefab and finds the scroll item; Init and
 * UpdateView rely on both. Icon clicks are passed to EventOnCommonIconClick subscribers, while
 * click and fill handlers attach straight to the ScrollItemBaseUIController.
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
using System.Diagnostics;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public sealed class GuildCompensationShipItemUIController : UIControllerBase, IClickableScrollItem, IClickable, IScrollItem
    {
        /// <summary>
        /// Holds the handlers for EventOnCommonIconClick; its custom add and remove accessors below
        /// are the only code that changes it.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Action<CommonItemIconUIController> m_eventOnCommonIconClick;
        public ScrollItemBaseUIController m_scrollItem;
        public CommonItemIconUIController m_shipItemIconCtrl;
        [AutoBind("./CornerMarkGroup/ScopeText", AutoBindAttribute.InitState.NotInit, false)]
        public Text ScopeText;
        [AutoBind("./CornerMarkGroup", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController CornerMarkState;
        [AutoBind("./MoneyIconBgImage/MoneyIconImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image MoneyIconImage;
        [AutoBind("./LossNumberText", AutoBindAttribute.InitState.NotInit, false)]
        public Text LossNumberText;
        [AutoBind("./IssueNumberText", AutoBindAttribute.InitState.NotInit, false)]
        public Text IssueNumberText;
        [AutoBind("./CompensationProgressText", AutoBindAttribute.InitState.NotInit, false)]
        public Text ProgressText;
        [AutoBind("./ShipNameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text ShipNameText;
        [AutoBind("./PlayerNmaeText", AutoBindAttribute.InitState.NotInit, false)]
        public Text PlayerNmaeText;
        [AutoBind("./CommonItemUIDummy", AutoBindAttribute.InitState.NotInit, false)]
        public RectTransform ShipItemDummy;

        /// <summary>
        /// Needs OnBindFiledsCompleted to have run first, since that sets m_scrollItem and
        /// m_shipItemIconCtrl. Registering OnCommonIconClick here is what lets icon clicks reach
        /// EventOnCommonIconClick.
        /// </summary>
        public void Init()
        {
            m_scrollItem.Init(this, true);
            m_shipItemIconCtrl.Init(true);
            m_shipItemIconCtrl.RegisterItemClickEvent(new Action<UIControllerBase>(OnCommonIconClick));
        }



        public void UpdateView(LossCompensation comp, Dictionary<string, UnityEngine.Object> dict)
        {
            // The first lost item is taken as the ship to show, so an empty m_lostItemList throws
            // an ArgumentOutOfRangeException here.
            LostItem item = comp.m_lostItemList[0];
            m_shipItemIconCtrl.SetData(CommonItemIconUIController.CommonItemIconDataType.ItemInfo, item);
            this.PlayerNmaeText.text = comp.m_userName;
            // If this lookup returns null, reading Type two lines below throws.
            ConfigDataSpaceShipInfo configDataSpaceShipInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataSpaceShipInfo(item.m_item.m_item.m_id);
            SimpleItemInfoWithCount itemBasic = item.m_item.m_item;
            string shipTypeName = StoreItemUIHelper.GetShipTypeName(configDataSpaceShipInfo.Type);
            string storeItemName = ChatUIHelper.GetStoreItemName(item.m_item.m_item.m_id, item.m_item.m_item.m_itemType);
            // The item name and ship type name are joined with no separator.
            this.ShipNameText.text = storeItemName + shipTypeName;
            CommonItemIconUICtrlHelper.UpdateCommonItemIconWithItem(
               itemBasic.m_itemType,
               configDataSpaceShipInfo,
               itemBasic.m_isBind,
               itemBasic.m_isFreezing,
               m_shipItemIconCtrl,
               dict, string.Empty, false);
            // A single pass over every lost item fills in the progress counts and the money total.
            int doneCount = 0;
            int inCaseCount = 0;
            double lossMoney = 0;

            for (int i = 0; i < comp.m_lostItemList.Count; i++)
            {
                // Any non-zero status counts as in a case, and only those items add to the lost
                // money. For example, statuses [0, CompensationDone, another non-zero] give
                // inCaseCount 2, doneCount 1 and the text "1/2".
                if (comp.m_lostItemList[i].m_compensationStatus != 0)
                {
                    inCaseCount++;
                    lossMoney += comp.m_lostItemList[i].m_item.m_lostBindMoney;
                }
                if (comp.m_lostItemList[i].m_compensationStatus == ItemCompensationStatus.CompensationDone)
                {
                    doneCount++;
                }
            }
            this.ProgressText.text = doneCount + "/" + inCaseCount;
            // The cast to ulong drops the fraction, so 1234.9 shows as "1234".
            this.LossNumberText.text = ((ulong)lossMoney).ToString();
            ProjectXPlayerContext playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // Elapsed time is current server time minus creation time. If the context isn't a
            // ProjectXPlayerContext, the "as" cast gives null and this line throws.
            TimeSpan ts = playerCtx.GetCurrServerTime() - comp.m_compensationCreateTime;
            string issueTimeText = StringFormatUtil.GetTimeStringWithPostfix(ts);
            IssueNumberText.text = issueTimeText.ToString();

            // "Myself" marks the player's own entry. "Scope" marks an owner whose mothership
            // system is neither the guild base nor an occupied system. "Empty" covers all other
            // cases, including a player with no guild.
            string markState = "Empty";
            if (playerCtx.m_gameUserId == comp.m_userId)
            {
                markState = "Myself";
            }
            else
            {
                LogicBlockGuildClient logicBlockGuildClient = playerCtx.GetLBGuild();
                GuildClient guild = logicBlockGuildClient.GetSelfGuild();
                if (guild != null)
                {
                    int solarSystemId = comp.m_userMotherShipSolarSystemId;
                    List<GuildSolarSystemInfo> occupiedSolarSystemInfo = guild.GetOccupiedSolarSystemList();
                    int baseSolarSystemId = guild.GetBasicInfo().m_baseSolarSystem;
                    // The base system is checked first, and the occupied list is scanned only when
                    // the base doesn't match. The scan stops at the first match.
                    bool result = baseSolarSystemId == solarSystemId;
                    if (!result)
                    {
                        for (int i = 0; i < occupiedSolarSystemInfo.Count; i++)
                        {
                            if (occupiedSolarSystemInfo[i].m_solarSystemId == solarSystemId)
                            {
                                result = true;
                                break;
                            }
                        }
                    }
                    if (!result)
                    {
                        markState = "Scope";
                    }
                }
            }
            // The chosen state name picks the CornerMarkState display.
            this.CornerMarkState.SetToUIStateExtra(markState, false, true, null);
        }

        /// <summary>
        /// Runs once the AutoBind fields are bound. AutoInitLocalizedString is set before the base
        /// implementation runs, so that call sees it enabled.
        /// </summary>
        protected override void OnBindFiledsCompleted()
        {
            this.AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();
            GameObject assetInContainer = this.GetAssetInContainer<GameObject>("CommonItemUIPrefab");
            // The prefab comes from this controller's asset container. Its controllers are created
            // before GetComponent looks for the icon controller.
            GameObject shipItemObj = UnityEngine.Object.Instantiate<GameObject>(assetInContainer);
            PrefabControllerCreater.CreateAllControllers(shipItemObj);
            // Passing false keeps the prefab's local layout relative to ShipItemDummy rather than
            // its world position.
            shipItemObj.transform.SetParent(this.ShipItemDummy, false);
            this.m_shipItemIconCtrl = shipItemObj.GetComponent<CommonItemIconUIController>();
            this.m_shipItemIconCtrl.Init(true);
            // The scroll item must sit on this same GameObject; every register, unregister and
            // index method goes through it.
            this.m_scrollItem = base.GetComponent<ScrollItemBaseUIController>();
        }


        /// <summary>
        /// If ctrl isn't a CommonItemIconUIController, subscribers get null.
        /// </summary>
        private void OnCommonIconClick(UIControllerBase ctrl)
        {
            CommonItemIconUIController iconCtrl = ctrl as CommonItemIconUIController;
            // With no subscribers, the click does nothing.
            if (this.m_eventOnCommonIconClick != null)
            {
                this.m_eventOnCommonIconClick(iconCtrl);
            }
        }

        /// <summary>
        /// Handlers attach directly to the scroll item's event, so they receive whatever controller
        /// it passes.
        /// </summary>
        public void RegisterItemClickEvent(Action<UIControllerBase> action)
        {
            this.m_scrollItem.EventOnUIItemClick += action;
        }

        public void UnregisterItemClickEvent(Action<UIControllerBase> action)
        {
            this.m_scrollItem.EventOnUIItemClick -= action;
        }


        public void RegisterItemNeedFillEvent(Action<UIControllerBase> action)
        {
            this.m_scrollItem.EventOnUIItemNeedFill += action;
        }

        /// <summary>
        /// The body is empty, so double-click handlers are accepted but never attached.
        /// </summary>
        public void RegisterItemDoubleClickEvent(Action<UIControllerBase> action)
        {
        }

        public void UnregisterItemNeedFillEvent(Action<UIControllerBase> action)
        {
            this.m_scrollItem.EventOnUIItemNeedFill -= action;
        }

        /// <summary>
        /// The index lives on the scroll item, so it stays in step with what the scroll list
        /// assigns through SetItemIndex.
        /// </summary>
        public int GetItemIndex()
        {
            return this.m_scrollItem.ItemIndex;
        }

        public void SetItemIndex(int index)
        {
            this.m_scrollItem.ItemIndex = index;
        }

        /// <summary>
        /// Each accessor builds a new delegate list and writes it only if the field still holds the
        /// value it read. Otherwise it retries with the newer value, so concurrent adds and removes
        /// don't overwrite each other.
        /// </summary>
        public event Action<CommonItemIconUIController> EventOnCommonIconClick
        {
            add
            {
                Action<CommonItemIconUIController> action = this.m_eventOnCommonIconClick;
                Action<CommonItemIconUIController> action2;
                do
                {
                    action2 = action;
                    Action<CommonItemIconUIController> value2 = (Action<CommonItemIconUIController>)Delegate.Combine(action2, value);
                    action = System.Threading.Interlocked.CompareExchange<Action<CommonItemIconUIController>>(ref this.m_eventOnCommonIconClick, value2, action2);
                }
                while (action != action2);
            }
            // Delegate.Remove returns the list unchanged when the handler isn't in it, so removing
            // an unknown handler is a no-op.
            remove
            {
                Action<CommonItemIconUIController> action = this.m_eventOnCommonIconClick;
                Action<CommonItemIconUIController> action2;
                do
                {
                    action2 = action;
                    Action<CommonItemIconUIController> value2 = (Action<CommonItemIconUIController>)Delegate.Remove(action2, value);
                    action = System.Threading.Interlocked.CompareExchange<Action<CommonItemIconUIController>>(ref this.m_eventOnCommonIconClick, value2, action2);
                }
                while (action != action2);
            }
        }
    }
}
