/*
 * Drives one row of a purchase list: it shows an item's name and icon, the guild's held count and
 * an editable purchase count, and displays count times unit price as the cost. Init wires the
 * minus and add buttons (click and long press) and the number field, and it should run before
 * SetInfo and SetIcon fill the row. Each change the user makes to the count updates m_count,
 * rewrites the field text, recomputes the cost and raises OnCountChanged with the row index, so
 * the list owner can track every row separately.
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
    public sealed class PurchaseItemUIController : UIControllerBase
    {
        public int m_itemId;
        public event Action<int, int> OnCountChanged;
        /// <summary>
        /// Unit price used by SetPriceWithCost; it is only assigned by the auction-item SetInfo
        /// overload.
        /// </summary>
        private long m_price4One;
        private GameObject m_icon;
        /// <summary>
        /// Row position passed back through OnCountChanged so the listener knows which row changed.
        /// </summary>
        private int m_itemIndex;
        public int m_count;
        public int m_count4OneShip;
        public event Action<FakeLBStoreItem, Vector3> OnItemDetailOpen;
        /// <summary>
        /// UI state names passed to m_state; the two SetInfo overloads pick one each.
        /// </summary>
        private const string Normal = "Normal";
        private const string NoAcquisition = "NoAcquisition";

        /// <summary>
        /// The "./" path binds the state controller on this row's own root object.
        /// </summary>
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_state;
        [AutoBind("./DonatePanel/NumberImage", AutoBindAttribute.InitState.NotInit, false)]
        public InputField m_totalCount;
        [AutoBind("./DonatePanel/RemoveButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_totalRemoveBtn;
        [AutoBind("./DonatePanel/AddButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_totalAddBtn;
        [AutoBind("./NameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_nameLabel;
        [AutoBind("./OwnTitleText/OwnText", AutoBindAttribute.InitState.NotInit, false)]
        public FrequentChangeText m_guildHasCount;
        [AutoBind("./DonatePanel/ItemCountText", AutoBindAttribute.InitState.NotInit, false)]
        public FrequentChangeText m_cost;
        [AutoBind("./CommonItemDummy", AutoBindAttribute.InitState.NotInit, false)]
        public Transform m_iconDummy;

        protected override void OnBindFiledsCompleted()
        {
            AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();
        }

        /// <summary>
        /// Existing listeners and OnCountChanged subscribers are cleared before new ones are added,
        /// so calling Init again on a reused row does not stack handlers and fire them twice.
        /// </summary>
        public void Init(int itemIndex)
        {
            m_itemIndex = itemIndex;
            m_totalRemoveBtn.onClick.RemoveAllListeners();
            m_totalAddBtn.onClick.RemoveAllListeners();
            m_totalRemoveBtn.onLongPressing.RemoveAllListeners();
            m_totalAddBtn.onLongPressing.RemoveAllListeners();
            m_totalCount.onEndEdit.RemoveAllListeners();
            OnCountChanged = null;
            m_totalRemoveBtn.onClick.AddListener(MinusCount);
            m_totalAddBtn.onClick.AddListener(AddCount);
            m_totalRemoveBtn.onLongPressing.AddListener(MinusCount);
            m_totalAddBtn.onLongPressing.AddListener(AddCount);
            this.m_totalCount.onEndEdit.AddListener(OnNumberInputChanged);
            // Moves the row to the end of its parent's sibling order.
            transform.SetAsLastSibling();
        }

        private void OnNumberInputChanged(string value)
        {
            // An empty field, a negative number, text that is not a number or a value past the
            // long range resets the count to zero.
            long parsed;
            if (string.IsNullOrEmpty(value) || !long.TryParse(value, out parsed) || parsed < 0)
            {
                m_totalCount.text = "0";
                m_count = 0;
                SetPriceWithCost(m_count);
                if (OnCountChanged != null)
                {
                    OnCountChanged(m_count, m_itemIndex);
                }
            }
            else
            {
                // Typed values above int.MaxValue are clamped to int.MaxValue rather than wrapped
                // by the cast.
                m_count = parsed > int.MaxValue ? int.MaxValue : (int)parsed;
                // Writes the normalized value back, so "007" shows as "7" and an oversized entry
                // shows the clamped maximum.
                m_totalCount.text = m_count.ToString();
                SetPriceWithCost(m_count);
                if (OnCountChanged != null)
                {
                    OnCountChanged(m_count, m_itemIndex);
                }
            }
        }

        public void SetInfo(ConfigDataAuctionItemInfo info, int count4OneGroup, int groupCount, ProjectXPlayerContext context)
        {
            m_state.SetToUIStateExtra(Normal, false, true, null);
            m_itemId = info.ID;
            var guildPrice = context.GetLBGuild().GetGuildPrice(m_itemId);
            // A guild price of -1 means none is set, so the item's market price is used instead.
            m_price4One = guildPrice == -1 ? info.MarketPrice : guildPrice;
            m_count4OneShip = count4OneGroup;
            // Initial count is the group size times the number of groups, e.g. 10 per group and 3
            // groups give 30.
            m_count = count4OneGroup * groupCount;
            m_totalCount.text = m_count.ToString();
            SetPriceWithCost(m_count);
            var itemConfigData = ClientStoreItemBaseHelper.GetItemConfigData(info.ItemType, info.ItemId);
            var name = ClientStoreItemBaseHelper.GetItemNameStringKey(info.ItemType, itemConfigData);
            m_nameLabel.text = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(name);
        }

        /// <summary>
        /// Sets only the id and name under the NoAcquisition state; the count and price are left as
        /// they were.
        /// </summary>
        public void SetInfo(ItemTypeId typeId, ProjectXPlayerContext context)
        {
            m_state.SetToUIStateExtra(NoAcquisition, false, true, null);
            m_itemId = typeId.m_id;
            var itemConfigData = ClientStoreItemBaseHelper.GetItemConfigData(typeId.m_type, typeId.m_id);
            var name = ClientStoreItemBaseHelper.GetItemNameStringKey(typeId.m_type, itemConfigData);
            m_nameLabel.text = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(name);
        }

        public void SetGuildHasCount(int count)
        {
            m_guildHasCount.SetNumber(count, null, FrequentChangeText.PreMark.None);
        }

        /// <summary>
        /// Unlike the button and text-field paths, this does not raise OnCountChanged, so the
        /// caller is expected to already know the new value.
        /// </summary>
        public void SetCount(int count)
        {
            m_count = count;
            m_totalCount.text = m_count.ToString();
            SetPriceWithCost(count);
        }

        public void SetIcon(GameObject icon, Dictionary<string, UnityEngine.Object> resDict, ItemInfo itemInfo, Vector3 tipsPosition)
        {
            // Any earlier icon is destroyed so a reused row holds only one icon under the dummy.
            if (m_icon != null)
            {
                Destroy(m_icon);
            }
            m_icon = icon;
            // After reparenting, the local position and scale are reset so the icon sits centred
            // at its own size in the dummy slot.
            icon.transform.SetParent(m_iconDummy);
            icon.transform.localPosition = Vector3.zero;
            icon.transform.localScale = Vector3.one;
            // Controllers must be created before GetComponent below can find
            // CommonItemIconUIController.
            PrefabControllerCreater.CreateAllControllers(icon);
            var ctrl = icon.GetComponent<CommonItemIconUIController>();
            ctrl.GetComponent<ScrollItemBaseUIController>().Init(ctrl, true);
            // On click, the clicked icon's item data is wrapped as a FakeLBStoreItem and passed
            // with the tips position captured when SetIcon was called.
            ctrl.RegisterItemClickEvent(ctrl2 =>
            {
                var item = new FakeLBStoreItem((ItemInfo)((CommonItemIconUIController)ctrl2).ItemData);
                if (OnItemDetailOpen != null)
                {
                    OnItemDetailOpen(item, tipsPosition);
                }
            });
            ctrl.SetData(CommonItemIconUIController.CommonItemIconDataType.ItemInfo, itemInfo);
            CommonItemIconUICtrlHelper.UpdateCommonItemIconWithItem(new FakeLBStoreItem(itemInfo), ctrl, resDict, false, false);
        }

        private void SetPriceWithCost(int count)
        {
            // int times long is computed as long, so e.g. a count of 3 at a unit price of 250
            // shows 750 without int overflow.
            m_cost.SetNumber(count * m_price4One, null, FrequentChangeText.PreMark.None);
        }

        /// <summary>
        /// The count is capped at int.MaxValue; at the cap a press, or a long press, does nothing
        /// and raises no event.
        /// </summary>
        private void AddCount()
        {
            if (m_count < int.MaxValue)
            {
                m_totalCount.text = (++m_count).ToString();
                SetPriceWithCost(m_count);
                if (OnCountChanged != null)
                {
                    OnCountChanged(m_count, m_itemIndex);
                }
            }
        }

        /// <summary>
        /// The count never goes below zero; at zero a press changes nothing and raises no event.
        /// </summary>
        private void MinusCount()
        {
            if (m_count > 0)
            {
                m_totalCount.text = (--m_count).ToString();
                SetPriceWithCost(m_count);
                if (OnCountChanged != null)
                {
                    OnCountChanged(m_count, m_itemIndex);
                }
            }
        }

        /// <summary>
        /// Replaces any earlier handler instead of adding one; passing null leaves no handler, so
        /// icon clicks are ignored.
        /// </summary>
        public void SetItemDetailOpenEvent(Action<FakeLBStoreItem, Vector3> action)
        {
            OnItemDetailOpen = null;
            if (action != null)
            {
                OnItemDetailOpen += action;
            }
        }
    }
}
