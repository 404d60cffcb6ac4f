/*
 * Builds a purchase order panel from a ship template by resolving the ship and each slot's
 * equipment and ammo to auction item ids. Guild-purchasable items are merged with their count for
 * one ship, and every other item becomes an unpurchasable entry. SetContent fills a reusable pool
 * of PurchaseItemUIController rows, placing purchasable rows first so that price sums over the
 * first m_id2CountDict.Count rows cover exactly those items. A shared ship count can be edited by
 * text, plus/minus buttons or long press, and each change scales every purchasable row by its
 * per-ship count, then refreshes m_selectedItemCount and the total price. Detail requests from
 * rows are forwarded through OnItemDetailOpen.
 */
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

// ReSharper disable once CheckNamespace

namespace EllaLio.ProjectX.Runtime.UI
{
    // ReSharper disable once ClassNeverInstantiated.Global
    public sealed class PurchaseOrderFormBoxUIController : UIControllerBase
    {
        /// <summary>
        /// Root state controller, switched between the Show and Close states by WindowOpen and
        /// WindowClose.
        /// </summary>
        [AutoBind("./")]
        public CommonUIStateController m_mainPanel;

        [AutoBind("./DetailInfoPanel")]
        public CommonUIStateController m_tipInfo;

        [AutoBind("./DealParticularsButton")]
        public ButtonEx m_infoBtn;

        [AutoBind("./DetailInfoPanel/BackBtn")]
        public ButtonEx m_backImgBtn;

        [AutoBind("./ContentGroup/Buttons/ConfirmButton")]
        public ButtonEx m_confirmBtn;

        [AutoBind("./ContentGroup/Buttons/CancelButton")]
        public ButtonEx m_cancelBtn;

        [AutoBind("./ContentGroup/STitleMoneyGroup/MoneyNumberText")]
        public FrequentChangeText m_totalGuildMoney;

        [AutoBind("./ContentGroup/STitleMoneyGroup/AddButton")]
        public ButtonEx m_addGuildMoneyBtn;

        [AutoBind("./ContentGroup/PurchasePanel/NumberImage")]
        public InputField m_totalCount;

        [AutoBind("./ContentGroup/PurchasePanel/RemoveButton")]
        public ButtonEx m_totalRemoveBtn;

        [AutoBind("./ContentGroup/PurchasePanel/AddButton")]
        public ButtonEx m_totalAddBtn;

        [AutoBind("./ContentGroup/PurchasePanel/ItemCountText")]
        public FrequentChangeText m_totalPrice;

        /// <summary>
        /// Template row, which SetContent reuses as the first pooled row and clones when more rows
        /// are needed.
        /// </summary>
        [AutoBind("./ContentGroup/Scroll View/Viewport/Content/PurchaseItemGroup")]
        public PurchaseItemUIController m_purchaseItem;

        /// <summary>
        /// State names passed to SetToUIStateExtra, which must match states defined on the bound
        /// state controllers.
        /// </summary>
        private const string Show = "Show";
        private const string Close = "Close";

        private const string PanelOpen = "PanelOpen";
        private const string PanelClose = "PanelClose";

        /// <summary>
        /// Last applied ship count; ChangeAllItemCount receives deltas measured against it.
        /// </summary>
        private long m_totalInputValue;
        private readonly int m_defaultCount;
        /// <summary>
        /// Maps an auction item id to the count needed for one ship, summed when the id recurs,
        /// e.g. two high slots with 100 of the same ammo give 200.
        /// </summary>
        private readonly Dictionary<int, int> m_id2CountDict = new Dictionary<int, int>();
        /// <summary>
        /// Config info for each key of m_id2CountDict, written only when the key is first inserted.
        /// </summary>
        private readonly Dictionary<int, ConfigDataAuctionItemInfo> m_id2InfoDict = new Dictionary<int, ConfigDataAuctionItemInfo>();
        /// <summary>
        /// Items shown without a purchase count: those with no auction id, or whose auction config
        /// is not flagged IsGuildPurchase.
        /// </summary>
        private readonly List<ItemTypeId> m_unpurchasedItems = new List<ItemTypeId>();
        /// <summary>
        /// Row pool, where position in the list is display order and the index passed to Init.
        /// </summary>
        private readonly List<PurchaseItemUIController> m_itemList = new List<PurchaseItemUIController>();
        /// <summary>
        /// Readable result: auction item id to the count currently chosen on each purchasable row.
        /// </summary>
        public readonly Dictionary<int, int> m_selectedItemCount = new Dictionary<int, int>();

        public void WindowOpen(Action<bool> onFinish = null)
        {
            m_mainPanel.SetToUIStateExtra(Show, false, true, onFinish);
        }

        public void WindowClose(Action<bool> onFinish = null)
        {
            m_mainPanel.SetToUIStateExtra(Close, false, true, onFinish);
        }

        public void SetInfoTipsState(bool isOpen, bool immediatly = false)
        {
            // The immediatly flag is passed straight through, so callers can switch the tip panel
            // without a transition.
            m_tipInfo.SetToUIStateExtra(isOpen ? PanelOpen : PanelClose, immediatly, true);
        }

        /// <summary>
        /// Rebuilds everything from scratch, clearing all four collections first so a second call
        /// does not mix items from the previous template; it resolves the ship, high slots (item
        /// then ammo), middle slots and low slots, in that order.
        /// </summary>
        public void SetContent(ShipCustomTemplateInfo templateInfo, ProjectXPlayerContext context, Dictionary<string, Object> resDict)
        {
            m_id2CountDict.Clear();
            m_id2InfoDict.Clear();
            m_selectedItemCount.Clear();
            m_unpurchasedItems.Clear();

            // A trade id of 0 means the item is not sold at auction, while a config id of 0 is an
            // empty slot, which is skipped entirely.
            var shipTradeId = GetShipTradeId(templateInfo.m_shipConfId, context);
            if (shipTradeId == 0)
            {
                if (templateInfo.m_shipConfId != 0)
                {
                    m_unpurchasedItems.Add(new ItemTypeId
                    {
                        m_type = StoreItemType.StoreItemType_Ship,
                        m_id = templateInfo.m_shipConfId
                    });
                }
            }
            else
            {
                // A ship counts as one per ordered ship.
                AddItemIntoDict(shipTradeId, 1);
            }
            foreach (var item in templateInfo.m_highSlot)
            {
                var itemTradeId = GetItemTradeId(item.ItemType, item.ItemId, context);
                if (itemTradeId == 0)
                {
                    if (item.ItemId != 0)
                    {
                        m_unpurchasedItems.Add(new ItemTypeId
                        {
                            m_type = item.ItemType,
                            m_id = item.ItemId
                        });
                    }
                }
                else
                {
                    AddItemIntoDict(itemTradeId, 1);
                }
                // Ammo is resolved separately from its weapon, and its per-ship amount is
                // AmmoCount rather than 1.
                var itemAmoTradeId = GetItemTradeId(item.AmmoItemType, item.AmmoItemId, context);
                if (itemAmoTradeId == 0)
                {
                    if (item.AmmoItemId != 0)
                    {
                        m_unpurchasedItems.Add(new ItemTypeId
                        {
                            m_type = item.AmmoItemType,
                            m_id = item.AmmoItemId
                        });
                    }
                }
                else
                {
                    AddItemIntoDict(itemAmoTradeId, item.AmmoCount);
                }
            }
            foreach (var item in templateInfo.m_middleSlot)
            {
                var itemTradeId = GetItemTradeId(StoreItemType.StoreItemType_Equip, item, context);
                if (itemTradeId == 0)
                {
                    if (item != 0)
                    {
                        m_unpurchasedItems.Add(new ItemTypeId
                        {
                            m_type = StoreItemType.StoreItemType_Equip,
                            m_id = item
                        });
                    }
                }
                else
                {
                    AddItemIntoDict(itemTradeId, 1);
                }
            }
            foreach (var item in templateInfo.m_lowSlot)
            {
                var itemTradeId = GetItemTradeId(StoreItemType.StoreItemType_Equip, item, context);
                if (itemTradeId == 0)
                {
                    if (item != 0)
                    {
                        m_unpurchasedItems.Add(new ItemTypeId
                        {
                            m_type = StoreItemType.StoreItemType_Equip,
                            m_id = item
                        });
                    }
                }
                else
                {
                    AddItemIntoDict(itemTradeId, 1);
                }
            }

            // On the first call the template row itself becomes pool entry 0, so it is reused
            // instead of left hidden.
            if (m_itemList.Count == 0)
            {
                m_itemList.Add(m_purchaseItem);
            }

            // Text and m_totalInputValue start equal, so the first edit's delta is measured from
            // the value actually shown.
            m_totalCount.text = $"{m_defaultCount}";
            m_totalInputValue = m_defaultCount;
            // Each row receives its own instance of this prefab for its icon.
            var itemPrefab = GetAssetInContainer("CommonItemUIPrefab") as GameObject;
            var index = 0;
            // Dictionary entries take indices 0 to Count-1, which ChangeAllItemCount,
            // RecalculatePrice and the count handler rely on.
            foreach (var idCount in m_id2CountDict)
            {
                // Clones copy the template's name, parent, scale and local position so they land
                // in the same layout group.
                while (m_itemList.Count <= index)
                {
                    var temp = Object.Instantiate(m_purchaseItem.gameObject);
                    temp.name = m_purchaseItem.name;
                    temp.transform.SetParent(m_purchaseItem.transform.parent);
                    temp.transform.localScale = m_purchaseItem.transform.localScale;
                    temp.transform.localPosition = m_purchaseItem.transform.localPosition;
                    var tempController = temp.GetComponent<PurchaseItemUIController>();
                    m_itemList.Add(tempController);
                }

                m_itemList[index].Init(index);
                // Only purchasable rows are subscribed, so unpurchasable rows never feed the price
                // or selection.
                m_itemList[index].OnCountChanged += PurchaseOrderFormBoxUIController_OnCountChanged;
                // Passes the per-ship count and the starting ship count.
                m_itemList[index].SetInfo(m_id2InfoDict[idCount.Key], idCount.Value, m_defaultCount, context);
                // Shows how many of this item the guild already holds.
                m_itemList[index].SetGuildHasCount(context.GetLBGuild().GetGuildItemCountByItemId(m_id2InfoDict[idCount.Key].ItemType, m_id2InfoDict[idCount.Key].ItemId));
                m_itemList[index].SetIcon(Object.Instantiate(itemPrefab), resDict, new ItemInfo()
                {
                    m_type = m_id2InfoDict[idCount.Key].ItemType,
                    m_configId = m_id2InfoDict[idCount.Key].ItemId
                }, transform.position);
                m_itemList[index].SetItemDetailOpenEvent(OpenDetail);
                // Each purchasable item starts selected at the default ship count.
                m_selectedItemCount[idCount.Key] = m_defaultCount;
                index++;
            }

            foreach (var unpurchasedItem in m_unpurchasedItems)
            {
                while (m_itemList.Count <= index)
                {
                    var temp = Object.Instantiate(m_purchaseItem.gameObject);
                    temp.name = m_purchaseItem.name;
                    temp.transform.SetParent(m_purchaseItem.transform.parent);
                    temp.transform.localScale = m_purchaseItem.transform.localScale;
                    temp.transform.localPosition = m_purchaseItem.transform.localPosition;
                    var tempController = temp.GetComponent<PurchaseItemUIController>();
                    m_itemList.Add(tempController);
                }

                m_itemList[index].Init(index);
                // This overload takes no count, since these rows cannot be ordered.
                m_itemList[index].SetInfo(unpurchasedItem, context);
                m_itemList[index].SetGuildHasCount(0);
                m_itemList[index].SetIcon(Object.Instantiate(itemPrefab), resDict, new ItemInfo()
                {
                    m_type = unpurchasedItem.m_type,
                    m_configId = unpurchasedItem.m_id
                }, transform.position);
                m_itemList[index].SetItemDetailOpenEvent(OpenDetail);
                index++;
            }
            // Rows left over from a larger earlier template are hidden and lose their detail
            // callback, but stay in the pool for reuse.
            for (var i = index; i < m_itemList.Count; i++)
            {
                m_itemList[i].gameObject.SetActive(false);
                m_itemList[i].SetItemDetailOpenEvent(null);
            }
        }

        /// <summary>
        /// Explicit backing delegate for the event, so ResetEvents can drop every subscriber at
        /// once.
        /// </summary>
        private Action<FakeLBStoreItem, Vector3> m_itemDetailOpen;

        public event Action<FakeLBStoreItem, Vector3> OnItemDetailOpen
        {
            add { m_itemDetailOpen += value; }
            remove { m_itemDetailOpen -= value; }
        }

        private void OpenDetail(FakeLBStoreItem item, Vector3 pos)
        {
            m_itemDetailOpen?.Invoke(item, pos);
        }

        /// <summary>
        /// Sums m_cost over the purchasable rows into the total price, then records the changed
        /// row's new count under that row's m_itemId.
        /// </summary>
        private void PurchaseOrderFormBoxUIController_OnCountChanged(int count, int index)
        {
            var totalCost = 0L;
            for (var i = 0; i < m_id2CountDict.Count; i++)
            {
                totalCost += m_itemList[i].m_cost.IntValue;
            }

            m_totalPrice.SetNumber(totalCost);
            UpdateSelectedCount(m_itemList[index].m_itemId, count);
        }

        private void UpdateSelectedCount(int itemId, int count)
        {
            m_selectedItemCount[itemId] = count;
        }

        /// <summary>
        /// The delta is in ships: each row moves by delta times m_count4OneShip, computed as long
        /// and clamped to 0..int.MaxValue, e.g. count 200, per-ship 100, delta -3 gives -100,
        /// stored as 0.
        /// </summary>
        private void ChangeAllItemCount(int deltaTotalCount)
        {
            for (var i = 0; i < m_id2CountDict.Count; i++)
            {
                m_itemList[i].SetCount((int) Math.Min(int.MaxValue, Math.Max(0L, m_itemList[i].m_count + (long) deltaTotalCount * m_itemList[i].m_count4OneShip)));
                UpdateSelectedCount(m_itemList[i].m_itemId, m_itemList[i].m_count);
            }
        }

        /// <summary>
        /// An id of 0 is ignored and an id with no config is dropped silently; non-guild items are
        /// listed using the config's item type and id, not the auction id.
        /// </summary>
        private void AddItemIntoDict(int itemId, int count)
        {
            if (itemId != 0)
            {
                var itemInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataAuctionItemInfo(itemId);
                if (itemInfo == null)
                {
                    return;
                }

                if (itemInfo.IsGuildPurchase)
                {
                    if (m_id2CountDict.ContainsKey(itemId))
                    {
                        m_id2CountDict[itemId] += count;
                    }
                    else
                    {
                        m_id2CountDict[itemId] = count;
                        m_id2InfoDict[itemId] = itemInfo;
                    }
                }
                else
                {
                    m_unpurchasedItems.Add(new ItemTypeId
                    {
                        m_type = itemInfo.ItemType,
                        m_id = itemInfo.ItemId
                    });
                }
            }
        }

        private int GetShipTradeId(int shipId, ProjectXPlayerContext context)
        {
            // Returns the auction item id for the ship, or 0 when it is not an auction item, which
            // SetContent treats as unpurchasable.
            if (((LogicBlockAuctionClient)context.GetLBAuction()).IsItemIsAuctionItem(StoreItemType.StoreItemType_Ship, shipId))
            {
                return ((LogicBlockAuctionClient)context.GetLBAuction())
                    .GetAuctionItemIdByStoreItemInfo(StoreItemType.StoreItemType_Ship, shipId);
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Same lookup as GetShipTradeId but for any store item type, used for slot equipment and
        /// ammo.
        /// </summary>
        private int GetItemTradeId(StoreItemType itemType, int itemId, ProjectXPlayerContext context)
        {
            if (((LogicBlockAuctionClient)context.GetLBAuction()).IsItemIsAuctionItem(itemType, itemId))
            {
                return ((LogicBlockAuctionClient)context.GetLBAuction()).GetAuctionItemIdByStoreItemInfo(itemType, itemId);
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Click and long press call the same step methods, so holding a button repeats single
        /// steps.
        /// </summary>
        protected override void OnBindFiledsCompleted()
        {
            AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();
            m_totalRemoveBtn.onClick.AddListener(MinusTotalCount);
            m_totalAddBtn.onClick.AddListener(AddTotalCount);
            m_totalRemoveBtn.onLongPressing.AddListener(MinusTotalCount);
            m_totalAddBtn.onLongPressing.AddListener(AddTotalCount);
            m_totalCount.keyboardType = TouchScreenKeyboardType.NumberPad;
            // Listening on onEndEdit recalculates once when editing finishes rather than on each
            // keystroke.
            m_totalCount.onEndEdit.AddListener(OnNumberInputChanged);
        }

        private void OnNumberInputChanged(string value)
        {
            // Empty, non-numeric or out-of-range text takes the reset path.
            if (string.IsNullOrEmpty(value) || !long.TryParse(value, out var parsedValue) || parsedValue < 0)
            {
                // Applying the negative of the previous total brings each row down by previous
                // times per-ship, clamped at zero.
                m_totalCount.text = "0";
                ChangeAllItemCount(-(int) m_totalInputValue);
                m_totalInputValue = 0;
            }
            else
            {
                // TryParse has already accepted the text; values above int.MaxValue are clamped
                // and written back, e.g. previous 2 and input 5 give delta 3, so each row gains 3
                // times its per-ship count.
                var inputV = Convert.ToInt64(value);
                if (inputV > int.MaxValue)
                {
                    inputV = int.MaxValue;
                    m_totalCount.text = inputV.ToString();
                }

                ChangeAllItemCount((int)(inputV - m_totalInputValue));
                m_totalInputValue = inputV;
            }
            
            RecalculatePrice();
        }

        private void AddTotalCount()
        {
            // Re-reads the field text, so stepping continues from the displayed number.
            m_totalInputValue = Convert.ToInt64(m_totalCount.text);
            // Stepping up stops at int.MaxValue so the count stays within int.
            if (m_totalInputValue < int.MaxValue)
            {
                ChangeAllItemCount(1);
                m_totalCount.text = $"{++m_totalInputValue}";
                RecalculatePrice();
            }
        }

        private void MinusTotalCount()
        {
            m_totalInputValue = Convert.ToInt64(m_totalCount.text);
            // Stepping down stops at 0, so the button never produces a negative count.
            if (m_totalInputValue > 0)
            {
                ChangeAllItemCount(-1);
                m_totalCount.text = $"{--m_totalInputValue}";
                RecalculatePrice();
            }
        }

        /// <summary>
        /// Same sum as the count-changed handler, but m_selectedItemCount is left unchanged.
        /// </summary>
        private void RecalculatePrice()
        {
            var totalCost = 0L;
            for (var i = 0; i < m_id2CountDict.Count; i++)
            {
                totalCost += m_itemList[i].m_cost.IntValue;
            }

            m_totalPrice.SetNumber(totalCost);
        }

        /// <summary>
        /// Clears every OnItemDetailOpen subscriber; rows keep pointing at OpenDetail, which then
        /// invokes nothing.
        /// </summary>
        public void ResetEvents()
        {
            m_itemDetailOpen = null;
        }
    }
}
