/*
 * Implements personal mode of the trade screen with three tabs. The seller tab lists NPC shops
 * that sell the selected item; the purchaser tab lists buyers for a legal item; the illegal tab
 * lists buyers for an illegal item, filtered from the whole illegal list. The first cache pass
 * groups configs, builds seller rows and menu data, then restores or defaults the selection. Later
 * passes copy and sort the active rows and refresh own amounts. Clicks request a list only when
 * the cached one is stale, and a tick loop re-requests the illegal list after its refresh time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    public sealed partial class TradeUITask : UITaskBase , CommonStrikeUtil.IStrikeSrcUITask
    {

        private void OnStop_Personal()
        {
            RecordInnerData_Personal();
        }
        /// <summary>
        /// Resources are loaded only when rows are being redrawn.
        /// </summary>
        private bool IsNeedLoadDynamicRes_PersonalTrade()
        {
            if (IsPipelineStateMaskNeedUpdate(TradeUITaskUpdateMask.UpdateTradeList))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Collects, in turn, the icon of the selected item for the current tab, the icons of every
        /// personal type group, the currency icon for buyer rows, and square avatars for the NPC in
        /// each row. Paths after the item icon are checked with Contains, so duplicates are added
        /// once.
        /// </summary>
        private List<string> CollectAllDynamicResForLoad_PersonalTrade()
        {
            var result = new List<string>();

            //交易物图标
            if (m_curPersonalTradeItemId == -1 && m_curIlLegalItemId == -1)
            {
                // Nothing to load when neither a legal nor an illegal item is selected.
                return result;
            }
            if (m_curPersonalTradeTabType == TradeUITaskTabType.IlLegalInfo)
            {
                if (m_curIlLegalItemId != -1)
                {
                    var itemIconConfigIllegal = ConfigDataHelper.ConfigDataLoader.GetConfigDataNormalItemInfo(m_curIlLegalItemId);
                    var itemIconResPathIllegal = CommonLogicUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/UIImages/Item/",
                        itemIconConfigIllegal.IconResPath);
                    if (!string.IsNullOrEmpty(itemIconResPathIllegal))
                    {
                        result.Add(itemIconResPathIllegal);
                    }
                }
            }
            else if (m_curPersonalTradeTabType == TradeUITaskTabType.SellerInfo ||
                m_curPersonalTradeTabType == TradeUITaskTabType.PurchaserInfo)
            {
                if (m_curPersonalTradeItemId != -1)
                {
                    var itemIconConfig = ConfigDataHelper.ConfigDataLoader.GetConfigDataNormalItemInfo(m_curPersonalTradeItemId);
                    var itemIconResPath = CommonLogicUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/UIImages/Item/", itemIconConfig.IconResPath);
                    if (!string.IsNullOrEmpty(itemIconResPath))
                    {
                        result.Add(itemIconResPath);
                    }
                }
            }
            //左边菜单栏的界面资源图标
            var personTradeItemType = ConfigDataHelper.ConfigDataLoader.GetAllConfigDataPersonalTradeItemTypeInfo();
            // Every personal type config contributes its group icon, whether or not the group has
            // items.
            foreach (var item in personTradeItemType.ToList())
            {
                var iconResPath = CommonLogicUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/", item.Value.IconResPath);
                if (!string.IsNullOrEmpty(iconResPath) && !result.Contains(iconResPath))
                {
                    result.Add(iconResPath);
                }
            }
            //存储icon和logo
            var avatarIds = new List<int>();
            //item物图标和卖家信息的资源(NPC)
            if (m_curPersonalTradeTabType == TradeUITaskTabType.PurchaserInfo)
            {
                var iconPath = ClientStoreItemBaseHelper.GetItemIconResFullPath(StoreItemType.StoreItemType_Currency, 11);
                if (!string.IsNullOrEmpty(iconPath) && !result.Contains(iconPath))
                {
                    result.Add(iconPath);
                }
                // Buyer rows give their NPC id for the avatar lookup below.
                foreach (var info in m_tradeListItemPurchaseInfo)
                {
                    avatarIds.Add(info.m_tradeNpcDNId.NpcId);
                }
            }
            //非法交易列表界面刷新
            if (m_curPersonalTradeTabType == TradeUITaskTabType.IlLegalInfo)
            {
                foreach (var info in m_tradeListItemIlLegalInfo)
                {
                    avatarIds.Add(info.m_tradeNpcDNId.NpcId);
                }
                var iconPath = ClientStoreItemBaseHelper.GetItemIconResFullPath(StoreItemType.StoreItemType_Currency, 11);
                if (!string.IsNullOrEmpty(iconPath) && !result.Contains(iconPath))
                {
                    result.Add(iconPath);
                }
            }
            //对于出售列表界面刷新需要加上的资源item图标和卖家信息(NPC)
            else if (m_curPersonalTradeTabType == TradeUITaskTabType.SellerInfo)
            {
                // Seller rows pass the shop config's ID, which the loop below looks up as a talker
                // id; the seller dictionary must hold the selected item.
                foreach (var info in m_personTradeItemSellerDics[m_curPersonalTradeItemId])
                {
                    avatarIds.Add(info.m_tradeBuyNpcShopInfo.ID);
                }
            }
            // Each id needs talker config; its avatar's square icon path is added once.
            foreach (var iconId in avatarIds)
            {
                var charConfig = ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcTalkerInfo(iconId);
                var iconPath = CharacterUIHelper.GetSquareIconFromAvatarId(charConfig.ResId);
                if (!string.IsNullOrEmpty(iconPath) && !result.Contains(iconPath))
                {
                    result.Add(iconPath);
                }
            }
            return result;
        }

        /// <summary>
        /// Always true before the first build. After it, only list, dropdown, tree or item-state
        /// bits trigger the step; dropdown clicks set UpdateTradeList as well, so they also reach
        /// it.
        /// </summary>
        private bool IsNeedUpdateDataCache_PersonalTrade()
        {
            if (!m_isPersonalTradeInited)
            {
                return true;
            }

            //对于需要刷新的时候 就得Update  数据缓存
            if (IsPipelineStateMaskNeedUpdate(TradeUITaskUpdateMask.UpdateTradeList) ||
                IsPipelineStateMaskNeedUpdate(TradeUITaskUpdateMask.ExpandDropdown) ||
                IsPipelineStateMaskNeedUpdate(TradeUITaskUpdateMask.UpdateMenuTree) ||
                IsPipelineStateMaskNeedUpdate(TradeUITaskUpdateMask.UpdateItemState))
            {
                return true;
            }
            return false;
        }
        private void UpdateDataCache_PersonTrade()
        {
            //是否有所需要数据的信息
            if (!m_isPersonalTradeInited)
            {
                // The flag is set before building, so the grouping runs only on the first pass of
                // a task instance.
                m_isPersonalTradeInited = true;
                //对itemConfig进行分类
                var tradeList = ConfigDataHelper.ConfigDataLoader.GetAllConfigDataPersonalTradeItemTypeInfo();
                var TradeItemConfig = ConfigDataHelper.ConfigDataLoader.GetAllConfigDataTradeItemInfo();
                foreach (var tradeItem in TradeItemConfig.Values)
                {
                    var ItemInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataNormalItemInfo(tradeItem.ID);
                    // Items whose type has no personal trade type config are skipped with a
                    // warning and get no seller rows.
                    if (tradeList.ContainsKey((int)ItemInfo.NormalItemType))
                    {
                        if (!m_personalTradeItemConfigDics.ContainsKey(ItemInfo.NormalItemType))
                        {
                            m_personalTradeItemConfigDics.Add(ItemInfo.NormalItemType, new List<ConfigDataNormalItemInfo>());
                        }
                        m_personalTradeItemConfigDics[ItemInfo.NormalItemType].Add(ItemInfo);
                        // Seller rows depend only on config, so they are built here once per item.
                        m_personTradeItemSellerDics.Add(tradeItem.ID, GetPersonalTradeItemSellers(tradeItem.ID));
                    }
                    else
                    {
                        Debug.LogWarning("the type of the item in tradeItemInfos is not TradeLegalGood or TradeIllegalGood");
                    }
                }
                //生成数据
                InitPersonTradeItemMenuTreeData();
                // Restoring must come after the menu data is built, because the lookup below reads
                // the leaf dictionary.
                TryRecoverContextFromRecord_Personal();
                // Sets the group to expand from the restored item of the restored tab.
                if(m_curPersonalTradeTabType == TradeUITaskTabType.IlLegalInfo)
                {
                    m_curSelectedItemType = GetItemDataFromID_Personal(m_curIlLegalItemId).m_typeId;
                }
                else
                {
                    m_curSelectedItemType = GetItemDataFromID_Personal(m_curPersonalTradeItemId).m_typeId;
                }
            }
            else if (IsPipelineStateMaskNeedUpdate(TradeUITaskUpdateMask.UpdateAllDropDownItem))
            {
                // Later passes rebuild the dropdown only when asked; the first pass has already
                // built it while restoring.
                BuildPersonalTradeDropDownMenuDict(m_curPersonalTradeTabType);
            }
            // Refreshes own amounts for the selected group before the view reads them.
            if (IsPipelineStateMaskNeedUpdate(TradeUITaskUpdateMask.UpdateItemState))
            {
                UpdateTradeItemState_PersonalTrade();
            }
            // Any list or sort change copies the active rows again and re-sorts them, so the sort
            // always applies to fresh data.
            if (IsPipelineStateMaskNeedUpdate(TradeUITaskUpdateMask.UpdateAllDropDownItem) ||
                IsPipelineStateMaskNeedUpdate(TradeUITaskUpdateMask.UpdateSingleDropdownItem) ||
                IsPipelineStateMaskNeedUpdate(TradeUITaskUpdateMask.UpdateTradeList))
            {
                UpdateTradeListItemPurchaseInfo();
                SortPersonalTradeListItem();
            }
        }
        private void UpdateView_PersonalTrade()
        {
            SetPersonalSystemDescriptionButtonState();
            m_tradeUIController.SetTab(m_curPersonalTradeTabType);

            // The illegal tab draws the illegal group list and selects the illegal item; the other
            // tabs draw the legal groups and select the legal item. Both trees use the same leaf
            // dictionary.
            if (IsPipelineStateMaskNeedUpdate(TradeUITaskUpdateMask.UpdateMenuTree))
            {
                if (m_curPersonalTradeTabType == TradeUITaskTabType.IlLegalInfo)
                {
                    m_tradeMenuTree.UpdateMenuTree(m_personalIlLegalTradeItemTypeMenuItemDataList, 
                        m_personTradeItemMenuItemDataDic, m_dynamicResCacheDict);
                    m_tradeMenuTree.SetInitState(GetItemDataFromID_Personal(m_curIlLegalItemId));
                }
                else
                {
                    m_tradeMenuTree.UpdateMenuTree(m_personalTradeItemTypeMenuItemDataList,
                        m_personTradeItemMenuItemDataDic, m_dynamicResCacheDict);
                    m_tradeMenuTree.SetInitState(GetItemDataFromID_Personal(m_curPersonalTradeItemId));
                }
            }
            if (IsPipelineStateMaskNeedUpdate(TradeUITaskUpdateMask.UpdateItemState))
            {
                if (m_curPersonalTradeTabType == TradeUITaskTabType.IlLegalInfo)
                {
                    m_tradeMenuTree.UpdateMenuTreeItemState(GetItemDataFromID_Personal(m_curIlLegalItemId));
                }
                else
                {
                    m_tradeMenuTree.UpdateMenuTreeItemState(GetItemDataFromID_Personal(m_curPersonalTradeItemId));
                }
            }
            // Set only by group clicks, which expand m_curSelectedItemType.
            if (IsPipelineStateMaskNeedUpdate(TradeUITaskUpdateMask.ExpandTypeMenu))
            {
                m_tradeMenuTree.Expand(m_curSelectedItemType);
            }
            if (IsPipelineStateMaskNeedUpdate(TradeUITaskUpdateMask.ExpandDropdown))
            {
                m_tradeUIController.UpdateDropdownMenu(m_dropDownInfoDict, m_curPersonalTradeDropdownIndex, m_isDropdownExpand);
            }

            if (IsPipelineStateMaskNeedUpdate(TradeUITaskUpdateMask.UpdateSingleDropdownItem))
            {
                m_tradeUIController.UpdateSingleDropdownItem(m_dropDownInfoDict[m_curPersonalTradeDropdownIndex]);
            }

            // The illegal and purchaser tabs both draw buyer rows, from the illegal and the legal
            // copy; the seller tab draws the item's NPC shop rows.
            if (IsPipelineStateMaskNeedUpdate(TradeUITaskUpdateMask.UpdateTradeList))
            {
                if (m_curPersonalTradeTabType == TradeUITaskTabType.IlLegalInfo)
                {
                    if (m_curIlLegalItemId != -1)
                    {
                        var configItem = ConfigDataHelper.ConfigDataLoader.GetConfigDataNormalItemInfo(m_curIlLegalItemId);
                        m_tradeUIController.UpdatePersonalTradeListForPurchase(configItem, m_tradeListItemIlLegalInfo,m_dynamicResCacheDict);
                    }
                }
                else if (m_curPersonalTradeItemId != -1)
                {
                    var configItem = ConfigDataHelper.ConfigDataLoader.GetConfigDataNormalItemInfo(m_curPersonalTradeItemId);
                    if (m_curPersonalTradeTabType == TradeUITaskTabType.PurchaserInfo)
                    {
                        m_tradeUIController.UpdatePersonalTradeListForPurchase(configItem, m_tradeListItemPurchaseInfo, m_dynamicResCacheDict);
                    }
                    else if (m_curPersonalTradeTabType == TradeUITaskTabType.SellerInfo)
                    {
                        m_tradeUIController.UpdatePersonalTradeListForSell(configItem, m_personTradeItemSellerDics[m_curPersonalTradeItemId], m_dynamicResCacheDict);
                    }
                }
            }
        }

        private void OnTradeItemClick_PersonTrade(int tradeItemId)
        {
            // Clicking the item that is already selected for this tab is ignored.
            if (CheckItemIdIsSame(tradeItemId))
            {
                return;
            }
            // On the purchaser tab, a stale or missing legal list is fetched first, and the
            // selection moves only after that request succeeds.
            if(m_curPersonalTradeTabType == TradeUITaskTabType.PurchaserInfo)
            {
                if (IsNeedToSendTradeListInfoReq(tradeItemId))
                {
                    SendTradeListInfoReq(TradeUIHelper.IsPersonalTradeItemLegal(tradeItemId), tradeItemId, (res) => {
                        if (res)
                        {
                            m_curPersonalTradeItemId = tradeItemId;
                            m_curSelectedItemType = GetItemDataFromID_Personal(m_curPersonalTradeItemId).m_typeId;
                            EnablePipelineStateMask(TradeUITaskUpdateMask.UpdateTradeList);
                            StartUpdatePipeLine();
                        }
                    });
                }
                else
                {
                    m_curPersonalTradeItemId = tradeItemId;
                    m_curSelectedItemType = GetItemDataFromID_Personal(m_curPersonalTradeItemId).m_typeId;
                    EnablePipelineStateMask(TradeUITaskUpdateMask.UpdateTradeList);
                    StartUpdatePipeLine();
                }
            }
            else if (m_curPersonalTradeTabType == TradeUITaskTabType.SellerInfo)
            {
                // The seller and illegal tabs switch selection at once and redraw the rows.
                m_curPersonalTradeItemId = tradeItemId;
                m_curSelectedItemType = GetItemDataFromID_Personal(m_curPersonalTradeItemId).m_typeId;
                EnablePipelineStateMask(TradeUITaskUpdateMask.UpdateTradeList);
                StartUpdatePipeLine();
            }
            else if(m_curPersonalTradeTabType == TradeUITaskTabType.IlLegalInfo)
            {
                m_curIlLegalItemId = tradeItemId;
                m_curSelectedItemType = GetItemDataFromID_Personal(m_curIlLegalItemId).m_typeId;
                EnablePipelineStateMask(TradeUITaskUpdateMask.UpdateTradeList);
                StartUpdatePipeLine();
            }
        }

        private void OnTabChanged_PersonalTrade(TradeUITaskTabType tabType)
        {
            if (m_curPersonalTradeTabType == tabType)
            {
                return;
            }
            // Dropdown and item-state bits are set before any request. The dropdown bit rebuilds
            // the new tab's options, because the tab field is updated before the pipeline runs.
            EnablePipelineStateMask(TradeUITaskUpdateMask.UpdateAllDropDownItem);
            EnablePipelineStateMask(TradeUITaskUpdateMask.UpdateItemState);
            // Leaving the illegal tab also redraws the tree, so it shows the legal groups again.
            if(m_curPersonalTradeTabType == TradeUITaskTabType.IlLegalInfo)
            {
                EnablePipelineStateMask(TradeUITaskUpdateMask.UpdateMenuTree);
            }
            // The tab field changes only once its data is ready, and every switch resets the
            // dropdown to key 0, which every tab has. Example: illegal to seller sets the
            // dropdown, item-state and tree bits, then the list and expand bits, and runs at once.
            if (tabType == TradeUITaskTabType.PurchaserInfo)
            {
                if (IsNeedToSendTradeListInfoReq(m_curPersonalTradeItemId))
                {
                    SendTradeListInfoReq(true, m_curPersonalTradeItemId, (res) => {
                        if (res)
                        {
                            m_curPersonalTradeTabType = tabType;
                            m_curSelectedItemType = GetItemDataFromID_Personal(m_curPersonalTradeItemId).m_typeId;
                            EnablePipelineStateMask(TradeUITaskUpdateMask.UpdateTradeList);
                            EnablePipelineStateMask(TradeUITaskUpdateMask.ExpandDropdown);
                            m_curPersonalTradeDropdownIndex = 0;
                            StartUpdatePipeLine();
                        }
                    });
                }
                else
                {
                    m_curPersonalTradeTabType = tabType;
                    m_curSelectedItemType = GetItemDataFromID_Personal(m_curPersonalTradeItemId).m_typeId;
                    EnablePipelineStateMask(TradeUITaskUpdateMask.UpdateTradeList);
                    EnablePipelineStateMask(TradeUITaskUpdateMask.ExpandDropdown);
                    m_curPersonalTradeDropdownIndex = 0;
                    StartUpdatePipeLine();
                }
            }
            else if (tabType == TradeUITaskTabType.SellerInfo)
            {
                m_curPersonalTradeTabType = tabType;
                m_curSelectedItemType = GetItemDataFromID_Personal(m_curPersonalTradeItemId).m_typeId;
                EnablePipelineStateMask(TradeUITaskUpdateMask.UpdateTradeList);
                EnablePipelineStateMask(TradeUITaskUpdateMask.ExpandDropdown);
                m_curPersonalTradeDropdownIndex = 0;
                StartUpdatePipeLine();
            }
            else if(tabType == TradeUITaskTabType.IlLegalInfo)
            {
                if (IsNeedToSendTradeListInfoReq(m_curIlLegalItemId))
                {
                    SendTradeListInfoReq(false, m_curIlLegalItemId, (res) =>
                    {
                        if (res)
                        {
                            m_curPersonalTradeTabType = tabType;
                            m_curSelectedItemType = GetItemDataFromID_Personal(m_curIlLegalItemId).m_typeId;
                            EnablePipelineStateMask(TradeUITaskUpdateMask.ExpandDropdown);
                            EnablePipelineStateMask(TradeUITaskUpdateMask.UpdateMenuTree);
                            EnablePipelineStateMask(TradeUITaskUpdateMask.UpdateTradeList);
                            m_curPersonalTradeDropdownIndex = 0;
                            StartUpdatePipeLine();
                        }
                    });
                }
                else
                {
                    m_curPersonalTradeTabType = tabType;
                    m_curSelectedItemType = GetItemDataFromID_Personal(m_curIlLegalItemId).m_typeId;
                    EnablePipelineStateMask(TradeUITaskUpdateMask.ExpandDropdown);
                    EnablePipelineStateMask(TradeUITaskUpdateMask.UpdateMenuTree);
                    EnablePipelineStateMask(TradeUITaskUpdateMask.UpdateTradeList);
                    m_curPersonalTradeDropdownIndex = 0;
                    StartUpdatePipeLine();
                }
            }
        }

        /// <summary>
        /// Same rule as guild mode: re-clicking the active option flips its direction. The seller
        /// and purchaser tabs have keys 0 and 1; the illegal tab has only 0.
        /// </summary>
        private void OnDropdownChanged_PersonalTrade(int index)
        {
            Debug.Log(string.Format("TradeUITask_PersonalTrade OnDropdownChanged: {0}", index));
            if (m_curPersonalTradeDropdownIndex == index)
            {
                m_dropDownInfoDict[index].IsUp = !m_dropDownInfoDict[index].IsUp;
            }
            else
            {
                m_curPersonalTradeDropdownIndex = index;
            }
            EnablePipelineStateMask(TradeUITaskUpdateMask.UpdateTradeList);
            EnablePipelineStateMask(TradeUITaskUpdateMask.UpdateSingleDropdownItem);
            StartUpdatePipeLine();
        }
        /// <summary>
        /// Only personal mode reacts. A player in space aboard a guild flagship is refused. The
        /// seller tab navigates straight to the station. The other tabs navigate directly when the
        /// character stays with the mother ship; otherwise they need at least one bound, non-frozen
        /// unit of the selected item (the illegal item on the illegal tab) in the current ship's
        /// store.
        /// </summary>
        private void OnGoButtonClick(int solarSystemId, int stationId)
        {
            Debug.Log(string.Format("TradeUITask:OnGoButtonClick solarSystemId:{0},stationId:{1}", solarSystemId, stationId));

            //进入此界面需要
            //1.交易操作界面类型判定
            if (m_currMode != TradeUITaskMode_Personal)
            {
                return;
            }
            //2.当前角色是否在战船中
            //3.战船类型判定
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            var localCharacter = playerCtx.GetLBCharacter();
            if (localCharacter.IsInSpace() && playerCtx.SelfShip != null)
            {
                if (playerCtx.SelfShip.IsGuildFlagShip())
                {
                    TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_PersonalTradeGuildFlagShipNotAllow);
                    return;
                }
            }

            if (m_curPersonalTradeTabType == TradeUITaskTabType.SellerInfo)
            {
                CommonStrikeUtil.StrikeForCelestial(this, NavigationNodeType.EnterSpaceStation, stationId, solarSystemId, 0);
            }
            else
            {
                if (localCharacter.IsStayWithMotherShip())
                {
                    CommonStrikeUtil.StrikeForCelestial(this, NavigationNodeType.EnterSpaceStation, stationId, solarSystemId, 0);
                    return;
                }

                var isSelfShipInitedTradeItem = false;
                LogicBlockShipCompItemStoreClient itemStore = null;
                // In space the ship comes from the player context, in a station from the
                // character's current ship; with neither, the store check fails.
                if (localCharacter.IsInSpace())
                {
                    itemStore = playerCtx.SelfShip.GetLBShipItemStore() as LogicBlockShipCompItemStoreClient;
                }
                else if (localCharacter.GetCurrShip() != null)
                {
                    itemStore = localCharacter.GetCurrShip().GetLBShipItemStore() as LogicBlockShipCompItemStoreClient;
                }
                if (itemStore != null)
                {
                    if (m_curPersonalTradeTabType == TradeUITaskTabType.IlLegalInfo)
                    {
                        var ilLegalItem = itemStore.GetShipStoreItemByConfigId(StoreItemType.StoreItemType_Normal, m_curIlLegalItemId, isBind: true, isFreezing: false);
                        isSelfShipInitedTradeItem = ilLegalItem != null && ilLegalItem.GetItemCount() > 0;
                    }
                    else
                    {
                        var tradeItem = itemStore.GetShipStoreItemByConfigId(StoreItemType.StoreItemType_Normal, m_curPersonalTradeItemId, isBind: true, isFreezing: false);
                        isSelfShipInitedTradeItem = tradeItem != null && tradeItem.GetItemCount() > 0;
                    }

                }
                //当自己的战船物资中没有该物品
                if (!isSelfShipInitedTradeItem)
                {
                    TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_HasNotLoadTradeItemTip);
                    return;
                }
                CommonStrikeUtil.StrikeForCelestial(this, NavigationNodeType.EnterSpaceStation, stationId, solarSystemId, 0);
            }
        }

        /// <summary>
        /// In a station this opens the NPC shop with this task to return to, and pauses once the
        /// shop has started; in space it shows the enter-station message box.
        /// </summary>
        private void OnExchangeShopButtonClick(UIControllerBase controllerBase)
        {
            Debug.Log("TradeUITask:OnExchangeShopButtonClick");

            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            var localCharcter = playerCtx.GetLBCharacter();

            if (!localCharcter.IsInSpace())
            {
                NpcShopMainUITask.StartNpcShopMainUITaskWithOutDialog_Defult(NpcShopFlag.NpcShopFlag_PanGalaNpcShop, m_currIntent, () => { Pause(); }, m_backgroundManager, null);
            }
            else
            {
                MsgBoxForEnterStationUITask.ShowMsgBoxForEnterStation(false, true, () => {
                });
            }
        }

        /// <summary>
        /// Sale shops open with the selected item's legality as the flag: the legal item for the
        /// purchaser tab, the illegal item for the illegal tab. Otherwise the trade-buy NPC shop
        /// opens. In each case the shop's start callback pauses this task.
        /// </summary>
        private void OnOpenShopButtonClick()
        {
            Debug.Log("TradeUITask:OnOpenShopButtonClick");

            if (m_curPersonalTradeTabType == TradeUITaskTabType.PurchaserInfo || m_curGuildTradeTabType == TradeUITaskTabType.IlLegalInfo)
            {
                NpcShopMainUITask.StartNpcShopMainUITaskWithOutDialog_TradeSale(
                      TradeUIHelper.IsPersonalTradeItemLegal(m_curPersonalTradeItemId), m_currIntent, () => {
                          Pause();
                      }, m_backgroundManager);
            }
            else if(m_curPersonalTradeTabType == TradeUITaskTabType.IlLegalInfo)
            {
                NpcShopMainUITask.StartNpcShopMainUITaskWithOutDialog_TradeSale(
                               TradeUIHelper.IsPersonalTradeItemLegal(m_curIlLegalItemId), m_currIntent, () => {
                Pause();
            }, m_backgroundManager);
            }
            else
            {
                NpcShopMainUITask.StartNpcShopMainUITaskWithOutDialog_Defult(NpcShopFlag.NpcShopFlag_TradeBuyNpcShop,
                    m_currIntent, () => {
                        Pause();
                    }, m_backgroundManager, null);
            }
        }
        protected override void OnTick()
        {
            base.OnTick();
            TickForIllegalRefresh();
        }
        /// <summary>
        /// Runs only while personal mode's illegal tab shows a non-empty row list for a selected
        /// item. A set cooldown blocks sending: once server time reaches it, the cooldown is
        /// cleared and that tick still returns. Example: refresh time T, tick at T+1s sends and
        /// sets the cooldown to T+3s; ticks before T+3s return, and the tick at T+3s clears it.
        /// </summary>
        private void TickForIllegalRefresh()
        {
            //条件检测
            if(m_currMode != TradeUITaskMode_Personal)
            {
                return;
            }
            if(m_curPersonalTradeTabType != TradeUITaskTabType.IlLegalInfo)
            {
                return;
            }
            if (m_curIlLegalItemId == -1)
            {
                return;
            }
            if (m_tradeListItemIlLegalInfo.Count == 0)
            {
                return;
            }
            //对于发出新的请求，需要重置一下reset时间
            var playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            var currServerTime = playerContext.GetCurrServerTime();
            if(m_resetTimeRefreshReqCooldownTime != new DateTime())
            {
                if (currServerTime >= m_resetTimeRefreshReqCooldownTime)
                { 
                    m_resetTimeRefreshReqCooldownTime = new DateTime();
                }
                return;
            }
            // No request goes out while a pipeline is running.
            if (m_currPipeLineCtx.m_isRuning)
            {
                return;
            }
            //进行倒计时发送请求
            if (currServerTime > m_illegalNextRefreshTime)
            {
                // The cooldown keeps the next ticks from sending again before the answer updates
                // m_illegalNextRefreshTime through the list copy.
                m_resetTimeRefreshReqCooldownTime = currServerTime.AddSeconds(2);
                //允许发生请求
                SendTradeListInfoReq(false, m_curIlLegalItemId, (res) =>
                {
                    if (res)
                    {
                        EnablePipelineStateMask(TradeUITaskUpdateMask.UpdateTradeList);
                        StartUpdatePipeLine();
                    }
                });
            }
        }
        /// <summary>
        /// Compares against the illegal selection on the illegal tab and against the legal
        /// selection otherwise.
        /// </summary>
        private bool CheckItemIdIsSame(int itemID)
        {
            if (m_curPersonalTradeTabType == TradeUITaskTabType.IlLegalInfo)
            {
                return itemID == m_curIlLegalItemId;
            }
            return itemID == m_curPersonalTradeItemId;
        }
        /// <summary>
        /// True when the item's leaf has faction credit level 0, which
        /// InitPersonTradeItemMenuTreeData gives when the player meets the shop's credit
        /// requirement or the item has no shop.
        /// </summary>
        private bool CheckFactionCreditValid(int itemID)
        {
            return GetItemDataFromID_Personal(itemID).m_factionCreditLevel == 0;
        }
        /// <summary>
        /// Legal items need a request once server time passes the legal list refresh time, or when
        /// the logic block holds no rows for the item. Illegal items need one only by refresh time.
        /// Returns false when there is no player context.
        /// </summary>
        private bool IsNeedToSendTradeListInfoReq(int tradeItemId)
        {
            var isLegal = TradeUIHelper.IsPersonalTradeItemLegal(tradeItemId);

            var playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerContext == null)
            {
                Debug.LogError("TradeUITask_PersonalTrade:IsNeedToSendTradeListInfoReq playerContext is null");
                return false;
            }
            DateTime currServerTime = playerContext.GetCurrServerTime();

            if (isLegal)
            {
                if(currServerTime > m_lbTradeClient.GetTradeLegalListNextRefreshTime())
                {
                    return true;
                }

                if (m_lbTradeClient.GetTradeLegalListItemInfosByItemId(tradeItemId) == null)
                {
                    return true;
                }
            }
            else
            {
                if(currServerTime > m_lbTradeClient.GetTradeIlegalListNextRefreshTime())
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// onEnd runs only when the request reaches the server: true for OK, false after an error
        /// tip.
        /// </summary>
        private void SendTradeListInfoReq(bool isLegal, int tradeItemId, Action<bool> onEnd)
        {
            var task = new GetTradeListInfoReq(isLegal, tradeItemId);
            task.EventOnStop += (Task task1) => {
                var task2 = (GetTradeListInfoReq)task1;
                if (task2.IsNetworkError)
                {
                    return;
                }
                var errorCode = task2.Result;
                if (errorCode != (int)ErrorCodes.OK)
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(errorCode);
                    onEnd(false);
                }
                else
                {
                    onEnd(true);
                }
            };
            task.Start();
        }
        private void BuildPersonalTradeDropDownMenuDict(TradeUITaskTabType tabType)
        {
            TradeFilterInfo personalTradeFilter_Distance = new TradeFilterInfo();
            personalTradeFilter_Distance.SortType = TradeItemSortType.Distance;
            personalTradeFilter_Distance.ShowText = StringFormatUtil.GetStringInStringTableWithId(EllaLio.ConfigData.StringTableId.StringTableId_Distance);

            TradeFilterInfo personalTradeFilter_Price = new TradeFilterInfo();
            personalTradeFilter_Price.SortType = TradeItemSortType.Price;
            personalTradeFilter_Price.ShowText = StringFormatUtil.GetStringInStringTableWithId(EllaLio.ConfigData.StringTableId.StringTableId_Price);

            // Seller and purchaser tabs get Distance (key 0, ascending) and Price (key 1,
            // descending); the illegal tab gets only Distance; other tabs leave the dictionary
            // empty.
            m_dropDownInfoDict.Clear();
            if (tabType == TradeUITaskTabType.SellerInfo)
            {
                personalTradeFilter_Distance.Index = 0;
                personalTradeFilter_Distance.IsUp = true;
                personalTradeFilter_Price.Index = 1;
                personalTradeFilter_Price.IsUp = false;
                m_dropDownInfoDict.Add(personalTradeFilter_Distance.Index, personalTradeFilter_Distance);
                m_dropDownInfoDict.Add(personalTradeFilter_Price.Index, personalTradeFilter_Price);
            }
            else if (tabType == TradeUITaskTabType.PurchaserInfo)
            {
                personalTradeFilter_Distance.Index = 0;
                personalTradeFilter_Distance.IsUp = true;
                personalTradeFilter_Price.Index = 1;
                personalTradeFilter_Price.IsUp = false;
                m_dropDownInfoDict.Add(personalTradeFilter_Distance.Index, personalTradeFilter_Distance);
                m_dropDownInfoDict.Add(personalTradeFilter_Price.Index, personalTradeFilter_Price);
            }
            else if (tabType == TradeUITaskTabType.IlLegalInfo)
            {
                personalTradeFilter_Distance.Index = 0;
                personalTradeFilter_Distance.IsUp = true;
                m_dropDownInfoDict.Add(personalTradeFilter_Distance.Index, personalTradeFilter_Distance);
            }
        }
        /// <summary>
        /// A refresh intent requests a full rebuild; the selection itself is restored on the first
        /// cache pass.
        /// </summary>
        public void InitDataFromIntent_Personal(UIIntent intent)
        {
            UIIntentCustom customIntent = intent as UIIntentCustom;
            if (customIntent.GetStructParam<bool>(ParamKey_Refresh))
            {
                EnablePipelineStateMask(TradeUITaskUpdateMask.ExpandDropdown);
                EnablePipelineStateMask(TradeUITaskUpdateMask.UpdateMenuTree);
                EnablePipelineStateMask(TradeUITaskUpdateMask.UpdateTradeList);
                EnablePipelineStateMask(TradeUITaskUpdateMask.UpdateItemState);
                EnablePipelineStateMask(TradeUITaskUpdateMask.UpdateAllDropDownItem);
                EnablePipelineStateMask(TradeUITaskUpdateMask.IsUITaskModeChanged);
            }
        }

        /// <summary>
        /// The purchaser tab copies the legal rows for the selected item. The illegal tab filters
        /// the whole illegal list down to the selected item and stores the refresh time that the
        /// tick loop uses. The seller tab copies nothing, because its rows come from config.
        /// </summary>
        private void UpdateTradeListItemPurchaseInfo()
        {

            if (m_curPersonalTradeTabType == TradeUITaskTabType.PurchaserInfo)
            {
                m_tradeListItemPurchaseInfo.Clear();
                var infoList = m_lbTradeClient.GetTradeLegalListItemInfosByItemId(m_curPersonalTradeItemId);
                m_tradeListItemPurchaseInfo.AddRange(infoList);
                m_curPurchaseInfoVersion = m_lbTradeClient.GetTradeLegalListVersion();
            }
            if (m_curPersonalTradeTabType == TradeUITaskTabType.IlLegalInfo)
            {
                m_tradeListItemIlLegalInfo.Clear();
                var infoList = m_lbTradeClient.GetAllTradeIllegalListItemInfos();
                m_tradeListItemIlLegalInfo.AddRange(TradeUIHelper.GetTradeIllegalListItemInfosByItemId(infoList, m_curIlLegalItemId));
                m_curPurchaseInfoVersion = m_lbTradeClient.GetTradeIllegalListVersion();
                m_illegalNextRefreshTime = m_lbTradeClient.GetTradeIlegalListNextRefreshTime();
            }
        }

        /// <summary>
        /// The help button shows the buy description on the seller tab and the sale description on
        /// the purchaser tab; any other tab hides it.
        /// </summary>
        private void SetPersonalSystemDescriptionButtonState()
        {
            switch (m_curPersonalTradeTabType)
            {
                case TradeUITaskTabType.SellerInfo:
                    m_tradeUIController.m_personalSystemDescriptionCtrl.ShowOrHideButton(true);
                    m_tradeUIController.m_personalSystemDescriptionCtrl.SetCurrSystemFuncDescType(SystemFuncDescType.SystemFuncDescType_TradePersonalBuy);
                    break;
                case TradeUITaskTabType.PurchaserInfo:
                    m_tradeUIController.m_personalSystemDescriptionCtrl.ShowOrHideButton(true);
                    m_tradeUIController.m_personalSystemDescriptionCtrl.SetCurrSystemFuncDescType(SystemFuncDescType.SystemFuncDescType_TradePersonalSale);
                    break;
                default:
                    m_tradeUIController.m_personalSystemDescriptionCtrl.ShowOrHideButton(false);
                    m_tradeUIController.m_personalSystemDescriptionCtrl.SetCurrSystemFuncDescType(SystemFuncDescType.SystemFuncDescType_Invalid);
                    break;
            }
        }

        /// <summary>
        /// Only the group of m_curSelectedItemType gets fresh own amounts and the current tab.
        /// </summary>
        private void UpdateTradeItemState_PersonalTrade()
        {
            foreach (var pair in m_personTradeItemMenuItemDataDic)
            {
                if (pair.Key == m_curSelectedItemType)
                {
                    foreach (var item in pair.Value)
                    {
                        item.m_ownAmount = TradeUIHelper.GetPersonalTradeItemOwnNum(StoreItemType.StoreItemType_Normal, item.m_itemId);
                        item.m_curTab = m_curPersonalTradeTabType;
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Collapsing a group also refreshes item states; either way the tree is told to expand
        /// m_curSelectedItemType, which OnTradeTypeItemClick has just set to the clicked group.
        /// </summary>
        public void OnTradeTypeItemClick_Personal(int typeID,bool expand)
        {
            if (!expand)
            {
                EnablePipelineStateMask(TradeUITaskUpdateMask.UpdateItemState);
            }
            EnablePipelineStateMask(TradeUITaskUpdateMask.ExpandTypeMenu);
            StartUpdatePipeLine();
        }

        /// <summary>
        /// Same copy as the illegal branch of UpdateTradeListItemPurchaseInfo, skipped when no
        /// illegal item is selected.
        /// </summary>
        private void UpdateIlLegalItemInfo()
        {
            if (m_curIlLegalItemId == -1)
            {
                return;
            }

            if (m_curPersonalTradeTabType == TradeUITaskTabType.IlLegalInfo)
            {
                m_tradeListItemIlLegalInfo.Clear();
                var infoList = m_lbTradeClient.GetAllTradeIllegalListItemInfos();
                m_tradeListItemIlLegalInfo.AddRange(TradeUIHelper.GetTradeIllegalListItemInfosByItemId(infoList, m_curIlLegalItemId));
                m_curPurchaseInfoVersion = m_lbTradeClient.GetTradeIllegalListVersion();
                m_illegalNextRefreshTime = m_lbTradeClient.GetTradeIlegalListNextRefreshTime();
            }
        }

        /// <summary>
        /// Returns when no legal item is selected. The seller tab sorts the selected item's shop
        /// rows; every other tab sorts the legal buyer copy.
        /// </summary>
        void SortPersonalTradeListItem()
        {
            if (m_curPersonalTradeItemId == -1)
            {
                return;
            }
            var filterInfo = m_dropDownInfoDict[m_curPersonalTradeDropdownIndex];
            if (m_curPersonalTradeTabType == TradeUITaskTabType.SellerInfo)
            {
                var funcTradeListSellItemSorter = TradeUIHelper.GetTradeListSellItemBasicSorter(filterInfo.SortType, filterInfo.IsUp);
                m_personTradeItemSellerDics[m_curPersonalTradeItemId].InsertionSort(funcTradeListSellItemSorter);
            }
            else
            {
                var funcTradeListItemSorter = TradeUIHelper.GetTradeListItemBasicSorter(filterInfo.SortType, filterInfo.IsUp);
                m_tradeListItemPurchaseInfo.InsertionSort(funcTradeListItemSorter);
            }
        }

        /// <summary>
        /// The first normal-type entry whose config id equals the item wins; the out value stays
        /// null when nothing matches.
        /// </summary>
        bool IsNpcShopItemListInfoContain(ConfigDataNpcShopItemListInfo saleList, int tradeItemId, out ConfigDataNpcShopItemInfo correspondingNpcShopItemInfo)
        {
            correspondingNpcShopItemInfo = null;
            var isContain = false;
            foreach (var id in saleList.NPCShopItemList)
            {
                var shopItemInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcShopItemInfo(id);
                if (shopItemInfo.Type == StoreItemType.StoreItemType_Normal && shopItemInfo.ConfigID == tradeItemId)
                {
                    correspondingNpcShopItemInfo = shopItemInfo;
                    isContain = true;
                    break;
                }
            }
            return isContain;
        }

        /// <summary>
        /// Scans every trade-buy NPC shop config and adds one row, at the shop's listed price, for
        /// each shop whose list sells the item. Example: three shops, two of which list the item at
        /// 50 and 60, give two rows.
        /// </summary>
        private List<TradeListItemSellInfo> GetPersonalTradeItemSellers(int tradeItemId)
        {
            var result = new List<TradeListItemSellInfo>();

            var tradeBuyNpcShopInfos = ConfigDataHelper.ConfigDataLoader.GetAllConfigDataTradeBuyNpcShopInfo();
            foreach (var info in tradeBuyNpcShopInfos.Values)
            {
                var shopItemListId = info.ShopItemListID;
                var saleList = ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcShopItemListInfo(shopItemListId);

                if (IsNpcShopItemListInfoContain(saleList, tradeItemId, out var correspondingNpcShopItemInfo))
                {
                    var tradeListItemSellInfo = new TradeListItemSellInfo()
                    {
                        m_tradeItemId = tradeItemId,
                        m_price = correspondingNpcShopItemInfo.Price,
                        m_tradeBuyNpcShopInfo = info
                    };
                    result.Add(tradeListItemSellInfo);
                }
            }
            return result;
        }

        /// <summary>
        /// Rebuilds the seller rows for every grouped item from scratch.
        /// </summary>
        void InitPersonalTradeItemSellersDic()
        {
            m_personTradeItemSellerDics.Clear();
            foreach (var configList in m_personalTradeItemConfigDics.Values)
            {
                foreach (var configItem in configList)
                {
                    m_personTradeItemSellerDics.Add(configItem.ID, GetPersonalTradeItemSellers(configItem.ID));
                }
            }
        }

        /// <summary>
        /// Walks the personal type configs in dictionary order and returns the first item of the
        /// first type that has grouped items; returns -1 if none has any.
        /// </summary>
        int GetTheFirstPersonalTradeItemId()
        {
            var personTradeItemConfigDicInfo = ConfigDataHelper.ConfigDataLoader.GetAllConfigDataPersonalTradeItemTypeInfo();
            foreach (var typeInfo in personTradeItemConfigDicInfo)
            {
                var normalType = (NormalItemType)typeInfo.Key;
                if (m_personalTradeItemConfigDics.ContainsKey(normalType) && m_personalTradeItemConfigDics[normalType].Count !=0 )
                {
                    return m_personalTradeItemConfigDics[normalType][0].ID;
                }
            }
            return -1;
        }
        /// <summary>
        /// Returns -1 when no illegal goods were grouped.
        /// </summary>
        int GetFirstIlLegalItemId()
        {
            if (m_personalTradeItemConfigDics.ContainsKey(NormalItemType.NormalItemType_TradeIllegalGood))
            {
                return m_personalTradeItemConfigDics[NormalItemType.NormalItemType_TradeIllegalGood][0].ID;
            }
            return -1;
        }

        /// <summary>
        /// Writes all five keys, although restoring needs only tab, item, dropdown index and
        /// direction to be present.
        /// </summary>
        private void RecordInnerData_Personal()
        {
            var lbClientCustomData = (GameManager.Instance.PlayerContext as ProjectXPlayerContext).GetLBClientCustomData();
            lbClientCustomData.SetOrUpdateTradeData(CurSelectTab_P, (int)m_curPersonalTradeTabType);
            lbClientCustomData.SetOrUpdateTradeData(CurSelectIllegalItemKey_P, m_curIlLegalItemId);
            //商品In记录
            lbClientCustomData.SetOrUpdateTradeData(CurSelectItemKey_P, m_curPersonalTradeItemId);
            //dropDown记录
            lbClientCustomData.SetOrUpdateTradeData(CurSelectDropdownIndexKey_P, m_curPersonalTradeDropdownIndex);
            // Direction is stored as 1 for ascending and 0 for descending.
            lbClientCustomData.SetOrUpdateTradeData(CurSelectDropdownIsUpKey_P, m_dropDownInfoDict[m_curPersonalTradeDropdownIndex].IsUp ? 1 : 0);
        }

        /// <summary>
        /// Restores the record only when tab, item, dropdown index and direction are all present,
        /// then clears all five keys. Otherwise it falls back to the seller tab, the first legal
        /// and first illegal items, and key 0.
        /// </summary>
        private void TryRecoverContextFromRecord_Personal()
        {
            var lbClientCustomData = (GameManager.Instance.PlayerContext as ProjectXPlayerContext).GetLBClientCustomData();
            var hastabType = lbClientCustomData.TryGetTradeData(CurSelectTab_P, out var tab);
            var hasItemID = lbClientCustomData.TryGetTradeData(CurSelectItemKey_P, out var selectedItemKey);
            var hasIllegalItemId = lbClientCustomData.TryGetTradeData(CurSelectIllegalItemKey_P, out var illegalItemId);
            var hasDropdownIndex = lbClientCustomData.TryGetTradeData(CurSelectDropdownIndexKey_P, out var dropdownIndex);
            var hasIsUp = lbClientCustomData.TryGetTradeData(CurSelectDropdownIsUpKey_P, out var dropdownIsUp);

            if (hastabType && hasItemID && hasDropdownIndex && hasIsUp)
            {
                m_curPersonalTradeTabType = (TradeUITaskTabType)tab;
                m_curPersonalTradeItemId = (int)selectedItemKey;
                m_curIlLegalItemId = (int)illegalItemId;
                m_curPersonalTradeDropdownIndex = (int)dropdownIndex;
                BuildPersonalTradeDropDownMenuDict(m_curPersonalTradeTabType);
                m_dropDownInfoDict[m_curPersonalTradeDropdownIndex].IsUp = dropdownIsUp == 0 ? false : true;

                lbClientCustomData.ClearTradeData(CurSelectTab_P);
                lbClientCustomData.ClearTradeData(CurSelectItemKey_P);
                lbClientCustomData.ClearTradeData(CurSelectIllegalItemKey_P);
                lbClientCustomData.ClearTradeData(CurSelectDropdownIndexKey_P);
                lbClientCustomData.ClearTradeData(CurSelectDropdownIsUpKey_P);
            }
            else
            {
                m_curPersonalTradeTabType = TradeUITaskTabType.SellerInfo;
                m_curPersonalTradeItemId = GetTheFirstPersonalTradeItemId();
                m_curIlLegalItemId = GetFirstIlLegalItemId();
                m_curPersonalTradeDropdownIndex = 0; 
                BuildPersonalTradeDropDownMenuDict(m_curPersonalTradeTabType);
            }
        }

        /// <summary>
        /// Finds the leaf through the item's NormalItemType key in the leaf dictionary; the id must
        /// have item config and its type must be present there.
        /// </summary>
        private TradeItemMenuItemData GetItemDataFromID_Personal(int id)
        {
            var config = ConfigDataHelper.ConfigDataLoader.GetConfigDataNormalItemInfo(id);
            var tradeItemType = (int)config.NormalItemType;
            var list = m_personTradeItemMenuItemDataDic[tradeItemType];
            var item = list.FindOne(itemData => itemData.m_itemId == id);
            return item;
        }

        /// <summary>
        /// One group per grouped NormalItemType, with name, faction and icon taken from the
        /// personal trade type config; each group's leaves get current own amounts and the current
        /// tab.
        /// </summary>
        void InitPersonTradeItemMenuTreeData()
        {
            m_personalTradeItemTypeMenuItemDataList.Clear();
            m_personTradeItemMenuItemDataDic.Clear();

            var playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            var lbCharacterFaction = playerContext.GetLBCharacterFaction();
            //data需要加载
            foreach (var dataList in m_personalTradeItemConfigDics)
            {
                var tradeItemType = dataList.Key;
                var personalItemMenuTypeData = new TradeItemTypeMenuItemData();
                personalItemMenuTypeData.m_typeId = (int)tradeItemType;
                var personalTradeItemInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataPersonalTradeItemTypeInfo(personalItemMenuTypeData.m_typeId);
                personalItemMenuTypeData.m_str = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(personalTradeItemInfo.NameStrKey);
                personalItemMenuTypeData.m_factionId = personalTradeItemInfo.FactionID;
                personalItemMenuTypeData.m_iconResPath = personalTradeItemInfo.IconResPath;
                //将非法交易放到特殊的menu树中
                if (tradeItemType == NormalItemType.NormalItemType_TradeIllegalGood)
                {
                    // Illegal goods go only into the illegal tree's group list.
                    m_personalIlLegalTradeItemTypeMenuItemDataList.Add(personalItemMenuTypeData);
                }
                else
                {
                    m_personalTradeItemTypeMenuItemDataList.Add(personalItemMenuTypeData);
                }

                var personalItemMenuItemDataList = new List<TradeItemMenuItemData>();
                foreach (var item in dataList.Value)
                {
                    var temp = ConfigDataHelper.ConfigDataLoader.GetConfigDataTradeItemInfo(item.ID);
                    // Stays 0 unless the item's NPC shop entry needs more credit with its faction
                    // than the player has; it then holds the credit level of the required value.
                    // Example: 3000 required and 1200 held gives the level for 3000, while 3500
                    // held gives 0.
                    int factionCreditLevel = 0;
                    if (temp.NPCShopID != 0)
                    {
                        var configNpcShopItemInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcShopItemInfo(temp.NPCShopID);
                        var dependFactionCredit = configNpcShopItemInfo.DependFactionCredit;
                        var dependFactionId = configNpcShopItemInfo.DependFactionId;
                        var factionCredit = lbCharacterFaction.GetCreditByFactionId(dependFactionId);
                        if (dependFactionCredit > factionCredit)
                        {
                            factionCreditLevel = (int)lbCharacterFaction.GetCreditLevelByFactionCreditValue(dependFactionCredit);
                        }
                    }
                    var personalItemMenuItemData = new TradeItemMenuItemData()
                    {
                        m_itemId = item.ID,
                        m_str = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(item.NameStrKey),
                        m_typeId = (int)tradeItemType,
                        m_ownAmount = TradeUIHelper.GetPersonalTradeItemOwnNum(StoreItemType.StoreItemType_Normal, item.ID),
                        m_factionCreditLevel = factionCreditLevel,
                        m_curTab = m_curPersonalTradeTabType,
                        m_isPersonal = true
                    };
                    personalItemMenuItemDataList.Add(personalItemMenuItemData);
                }
                m_personTradeItemMenuItemDataDic.Add((int)tradeItemType, personalItemMenuItemDataList);
            }
        }
        /// <summary>
        /// A guide intent forces the seller tab and turns its own flag off in the intent, so one
        /// request starts the guide once; it also asks for the rows to be redrawn.
        /// </summary>
        private void InitRepatableUserGuideData(UIIntent intent)
        {
            m_isRepeatableUserGuide = false;
            var customIntent = intent as UIIntentCustom;
            if (customIntent != null)
            {
                m_isRepeatableUserGuide = customIntent.GetStructParam<bool>(ParamKeyIsRepatebleUserGuide);
                if (m_isRepeatableUserGuide)
                {
                    m_curPersonalTradeTabType = TradeUITaskTabType.SellerInfo;
                    customIntent.SetParam(ParamKeyIsRepatebleUserGuide, false);
                    GetPipeLineCtx();
                    EnablePipelineStateMask(TradeUITaskUpdateMask.UpdateTradeList);
                }
            }
        }
        /// <summary>
        /// The guide is dropped while another user guide is running. Otherwise input is disabled,
        /// and after five ticks the custom guide starts pointing at the first trade item and input
        /// comes back; the guide's end callback clears the flag.
        /// </summary>
        private void StartRepeatableUserGuide()
        {
            if (!m_isRepeatableUserGuide)
            {
                return;
            }
            if (UserGuideUITask.IsInUserGuide())
            {
                StopRepeatableUserGuide();
                return;
            }
            EnableUIInput(false, false);
            ExecAfterTicks(() =>
            {
                CustomUserGuideUITask.StartCustomUserGuideUITask(SystemFuncDescType.SystemFuncDescType_TradePersonalBuy, new List<string>() { GetFristTradeItemPath() }, StopRepeatableUserGuide);
                EnableUIInput(true, true);
            }, 5);
        }
        private void StopRepeatableUserGuide()
        {
            m_isRepeatableUserGuide = false;
        }
        /// <summary>
        /// Path of the first row, taken relative to the main controller's game object, for the
        /// guide to highlight.
        /// </summary>
        public string GetFristTradeItemPath()
        {
            return UserGuideUITask.GetGameObjectPath(m_tradeUIController.GetFristTradeItem(), m_tradeUIController.gameObject, true);
        }
    }
}
