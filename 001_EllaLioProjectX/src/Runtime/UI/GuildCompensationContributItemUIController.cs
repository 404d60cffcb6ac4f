/*
 * Shows one row of a guild compensation list, where a lost item can be donated by a guild member.
 * Init copies an item icon template into the row and wires up the donate button and the icon
 * click. UpdateView then fills in the name, icon and owned count, and picks a donate-button state
 * from the compensation status. Both clicks are raised again as this controller's events, and the
 * scroll-list members forward to the ScrollItemBaseUIController fetched in OnBindFiledsCompleted.
 * Binding must therefore finish before Init, and Init must run before UpdateView because
 * UpdateView uses the icon controller that Init creates.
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
    /// <summary>
    /// 公会补偿物品捐赠的item
    /// </summary>
    public sealed class GuildCompensationContributItemUIController : UIControllerBase
        , IClickableScrollItem
        , IClickable
        , IScrollItem
    {
        /// <summary>
        /// Fetched from the same GameObject once binding completes; every scroll-item interface
        /// member below reads or writes through it.
        /// </summary>
        public ScrollItemBaseUIController m_scrollItem;

        public CommonItemIconUIController m_itemIconCtrl;

        public LostItem m_lostItemInfo;

        [AutoBind("./CommonItemDummy", AutoBindAttribute.InitState.NotInit, false)]
        public RectTransform CommonItemDummy;

        [AutoBind("./DonateNameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text DonateNameText;

        [AutoBind("./OwnNumberText", AutoBindAttribute.InitState.NotInit, false)]
        public Text OwnNumberText;

        [AutoBind("./NameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text NameText;

        [AutoBind("./DonateButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx DonateButton;

        /// <summary>
        /// Bound to the same child as DonateButton; UpdateView switches it between named UI states.
        /// </summary>
        [AutoBind("./DonateButton", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController DonateButtonState;

        protected override void OnBindFiledsCompleted()
        {
            AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();

            // 补充 scrollItem 的控制器引用
            m_scrollItem = GetComponent<ScrollItemBaseUIController>();
        }

        /// <summary>
        /// Meant to run once per row: a second call would add another click listener and parent a
        /// second icon copy under the dummy.
        /// </summary>
        public void Init(GameObject itemIconObj)
        {
            DonateButton.onClick.AddListener(OnDonateBtnClick);
            m_scrollItem.Init(this, false);

            // itemIconObj is only a template; setting the parent with worldPositionStays false,
            // then zeroing the position and resetting the scale, places the copy exactly in the
            // dummy slot whatever the template's own transform was.
            var iconObj = GameObject.Instantiate(itemIconObj);
            iconObj.transform.SetParent(CommonItemDummy, false);
            iconObj.transform.localPosition = Vector3.zero;
            iconObj.transform.localScale = Vector3.one;

            m_itemIconCtrl = iconObj.GetComponent<CommonItemIconUIController>();
            m_itemIconCtrl.Init(true);
            m_itemIconCtrl.RegisterItemClickEvent(OnCommonIconClick);
        }

        /// <summary>
        /// comp supplies the item id, type, required count and status; isSelf only matters while
        /// the item is waiting for compensation, where it blocks donating; dict is handed through
        /// to the icon helper.
        /// </summary>
        public void UpdateView(LostItem comp, bool isSelf, Dictionary<string, UnityEngine.Object> dict)
        {
            var itemId = comp.m_item.m_item.m_id;
            var itemType = comp.m_item.m_item.m_itemType;

            var itemConfigData = ClientStoreItemBaseHelper.GetItemConfigData(itemType, itemId);
            m_itemIconCtrl.SetData(CommonItemIconUIController.CommonItemIconDataType.ItemInfo, comp);

            NameText.text = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(ClientStoreItemBaseHelper.GetItemNameStringKey(itemType, itemConfigData));

            // The count shown on the icon is the count the compensation asks for, not the count
            // the player owns.
            CommonItemIconUICtrlHelper.UpdateCommonItemIconWithItem(itemType, itemConfigData, false, false, m_itemIconCtrl, dict, comp.m_item.m_item.m_count);

            var statusString = string.Empty;

            // Each status maps to a state name for the donate button; an unlisted status leaves
            // the empty string as the state.
            switch (comp.m_compensationStatus)
            {
                case ItemCompensationStatus.NotAvailable:
                    statusString = "CantDonate";
                    break;
                case ItemCompensationStatus.WaitForCompensation:
                    statusString = "CanDonate";
                    var playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                    var itemStoreCtx = playerContext.GetLBItemStore() as LogicBlockItemStoreClient;

                    var lbStoreItem = itemStoreCtx.GetMSStoreItemById(itemType, itemId, comp.m_item.m_item.m_isBind);

                    // When the store has no entry for this id, type and bind flag, the player is
                    // treated as owning zero.
                    var onwNumber = lbStoreItem == null ? 0 : lbStoreItem.GetItemCount();
                    
                    OwnNumberText.text = onwNumber.ToString();
                    // For example, if 5 are needed and the player owns 3, the button shows
                    // CantDonate; if the player owns 5 but isSelf is true, it still shows
                    // CantDonate.
                    if (onwNumber < comp.m_item.m_item.m_count || isSelf)
                    {
                        statusString = "CantDonate";
                    }
                    break;
                case ItemCompensationStatus.CompensationDone:
                    statusString = "Supplemented";
                    //根据名字和类型配置 决定显示
                    var donateText = comp.m_compensationDonatorName;
                    // Entries donated by the system show a localized string-table label instead of
                    // the stored donator name.
                    if (comp.m_compensationDonatorType == GuildCompensationDonatorType.Sys)
                    {
                        donateText = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_GuildCompensation);
                    }

                    DonateNameText.text = donateText;
                    break;
                default:
                    break;
            }

            DonateButtonState.SetToUIStateExtra(statusString, false, true, null);
            // Set again after the icon helper has run, so the icon stays centred in its slot.
            m_itemIconCtrl.transform.localPosition = Vector3.zero;
        }

        /// <summary>
        /// The row itself is passed along, so a single listener can tell which row's button was
        /// pressed.
        /// </summary>
        private void OnDonateBtnClick()
        {
            if (EventOnDonateBtnClick != null)
            {
                EventOnDonateBtnClick(this);
            }
        }

        private void OnCommonIconClick(UIControllerBase ctrl)
        {
            if (EventOnCommonIconClick != null)
            {
                EventOnCommonIconClick(ctrl);
            }
        }

        public event System.Action<UIControllerBase> EventOnDonateBtnClick;
        public event System.Action<UIControllerBase> EventOnCommonIconClick;

        /// <summary>
        /// Whole-row clicks come from the scroll item's event, separately from DonateButton and
        /// icon clicks.
        /// </summary>
        public void RegisterItemClickEvent(Action<UIControllerBase> action)
        {
            m_scrollItem.EventOnUIItemClick += action;
        }

        public void UnregisterItemClickEvent(Action<UIControllerBase> action)
        {
            m_scrollItem.EventOnUIItemClick -= action;
        }

        public void RegisterItemNeedFillEvent(Action<UIControllerBase> action)
        {
            m_scrollItem.EventOnUIItemNeedFill += action;
        }

        public void RegisterItemDoubleClickEvent(Action<UIControllerBase> action)
        {
            
        }

        public void UnregisterItemNeedFillEvent(Action<UIControllerBase> action)
        {
            m_scrollItem.EventOnUIItemNeedFill -= action;
        }

        /// <summary>
        /// The index lives on the scroll item and is assigned by the list through SetItemIndex.
        /// </summary>
        public int GetItemIndex()
        {
            return m_scrollItem.ItemIndex;
        }

        public void SetItemIndex(int index)
        {
            m_scrollItem.ItemIndex = index;
        }

    }

}
