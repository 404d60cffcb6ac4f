/*
 * Runs a UI screen for putting a character chip into one chip slot. It lists the player's chips
 * that fit the slot, shows the selected chip beside the equipped one, and sends the exchange
 * request to the server. The base class drives the screen through a pipeline. Update-mask flags
 * set in OnStart, OnResume and the click handlers decide which parts UpdateDataCache reloads from
 * the intent and the item store. Next, CollectAllDynamicResForLoad names the icons to load, and
 * UpdateView then fills the controllers from those cached fields. Closing and a successful
 * exchange both hide the panels, pause the task and return to the previous task's intent.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// A UI task tied to one chip slot. The slot index and the selected list index come in as
    /// parameters of the current UIIntentReturnable, so the task's state can be rebuilt from the
    /// intent on each pipeline run.
    /// </summary>
    public class CharacterChipSetUITask : UITaskBase
    {
        /// <summary>
        /// Uses `new` to hide the base class's TaskName constant, so lookups through this type see
        /// this task's name.
        /// </summary>
        public new const string TaskName = "CharacterChipSetUITask";

        /// <summary>
        /// UpdateView and UpdateView_ShowAllUIWindows switch on this same text as a literal. That
        /// is needed because a static field is not a constant, so changing this value also means
        /// changing both case labels, or no mode branch will match.
        /// </summary>
        public static string CharacterChipSetUITaskMode_Normal = "CharacterChipSetUITaskMode_Normal";

        private CharacterChipSetUIController m_mainCtrl;

        /// <summary>
        /// The single layer this task loads. Its name must match m_attachLayerName in the
        /// controller descriptor below, or the controller has nothing to attach to.
        /// </summary>
        private UITaskBase.LayerDesc[] m_layerDescArray = new UITaskBase.LayerDesc[]
        {
            new UITaskBase.LayerDesc
            {
                m_layerName = "CharacterChipExchangeUILayer",
                m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/Commander_ABS/CharacterChipExchangeUIPrefab.prefab",
                m_isUILayer = true
            }
        };

        private UITaskBase.UIControllerDesc[] m_uiCtrlDescArray = new UITaskBase.UIControllerDesc[]
        {
            new UITaskBase.UIControllerDesc
            {
                // The controller type is given as an assembly name and a full type name joined by
                // '@'. InitAllUIControllers expects the first created controller to cast to
                // CharacterChipSetUIController.
                m_attachLayerName = "CharacterChipExchangeUILayer",
                m_attachPath = "./",
                m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.CharacterChipSetUIController"),
                m_ctrlName = "CharacterChipSetUIController"
            }
        };

        /// <summary>
        /// Update-mask indexes used with AddUpdateMask and IsNeedUpdate. Index 0 (the default)
        /// means a full init of slot and selection, 1 means only the selection changed, and 2 means
        /// the chip list must be rebuilt.
        /// </summary>
        private int m_initWindowFlagIndex;
        private int m_needRefreshChipItemSelectedStateFlagIndex = 1;
        private int m_needRefreshChipItemList = 2;
        /// <summary>
        /// Resolved from the "ChipSlotIndex" intent parameter on each init pass. Most view and
        /// resource methods dereference it without a null check, so the intent must carry a valid
        /// index.
        /// </summary>
        private LBCharChipSlot m_charChipSlot;
        /// <summary>
        /// Chips that fit the slot's category, sorted for display. List indexes from the UI and
        /// from m_currSelectItemIndex refer to this order.
        /// </summary>
        private List<ILBStoreItemClient> m_availableChipItemList = new List<ILBStoreItemClient>();
        private int m_currSelectItemIndex;
        /// <summary>
        /// Holds the item store's LastItemStoreUpdateTime from the last time the list was rebuilt.
        /// Before the first rebuild it is DateTime.MinValue.
        /// </summary>
        private DateTime m_cacheItemStoreUpdateTime = DateTime.MinValue;

        public CharacterChipSetUITask(string name)
            : base(name)
        {
        }

        /// <summary>
        /// The mode has to be registered before the manager starts the task, because UpdateView
        /// only works in a registered mode.
        /// </summary>
        public override void InitlizeBeforeManagerStartIt()
        {
            base.InitlizeBeforeManagerStartIt();

            RegisterModesDefine(CharacterChipSetUITaskMode_Normal);
        }

        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            // Both the init and the list-refresh masks are set, so the first run resolves the
            // slot, resets the selection to 0 and builds the list before any resources are
            // collected.
            m_currPipeLineCtx = GetPipeLineCtx();
            m_currPipeLineCtx.AddUpdateMask(m_initWindowFlagIndex);
            m_currPipeLineCtx.AddUpdateMask(m_needRefreshChipItemList);
            // The 3D scene behind this screen is blurred while it is active. OnPause and OnStop
            // turn the blur off again.
            SceneManager.Instance.Enable3DLayerBlur(true);
            return StartUpdatePipeLine(intent, false, false, true, onPipelineEnd);
        }

        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            // A resume rebuilds slot, selection and list as a first start does, because the item
            // store may have changed while the task was paused.
            this.m_currPipeLineCtx.AddUpdateMask(m_initWindowFlagIndex);
            this.m_currPipeLineCtx.AddUpdateMask(m_needRefreshChipItemList);
            // Pausing may have taken the layer off the scene stack. It is pushed back only when it
            // is not already there.
            if (this.MainLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(this.MainLayer);
            }
            SceneManager.Instance.Enable3DLayerBlur(true);
            return base.OnResume(intent, onPipelineEnd);
        }

        protected override void OnPause()
        {
            SceneManager.Instance.Enable3DLayerBlur(false);
            base.OnPause();
        }

        protected override void OnStop()
        {
            // m_mainCtrl is only assigned once controllers have been created, so a task stopped
            // before that has nothing to clear.
            if (this.m_mainCtrl != null)
            {
                this.m_mainCtrl.Clear();
            }
            SceneManager.Instance.Enable3DLayerBlur(false);
            base.OnStop();
        }

        /// <summary>
        /// Always true, so UpdateDataCache runs on every pipeline pass. Each part of it is guarded
        /// by its own mask.
        /// </summary>
        protected override bool IsNeedUpdateDataCache()
        {
            return true;
        }

        protected override void UpdateDataCache()
        {
            // Assumes the intent is a UIIntentReturnable. Both parameter reads and the return path
            // in the close and exchange handlers rely on that.
            UIIntentReturnable uiintentReturnable = this.m_currIntent as UIIntentReturnable;
            object paramValue;
            if (this.m_currPipeLineCtx.IsNeedUpdate(this.m_initWindowFlagIndex))
            {
                // Cleared first, so a missing "ChipSlotIndex" parameter leaves the slot null
                // rather than keeping the slot from an earlier run.
                this.m_charChipSlot = null;
                if (uiintentReturnable.TryGetParam("ChipSlotIndex", out paramValue))
                {
                    this.m_charChipSlot = this.LBChipClient.GetSlotByIndex((int)paramValue);
                }
            }
            // A selection-only pass comes from OnChipListItemClick, which has just written
            // "SelectedIndex" into the intent. A missing parameter falls back to the first item.
            if (this.m_currPipeLineCtx.IsNeedUpdate(this.m_needRefreshChipItemSelectedStateFlagIndex))
            {
                this.m_currSelectItemIndex = 0;
                if (uiintentReturnable.TryGetParam("SelectedIndex", out paramValue))
                {
                    this.m_currSelectItemIndex = (int)paramValue;
                }
            }
            // Runs after the selection read on purpose. On an init or resume pass the selection
            // goes back to 0 even if an old "SelectedIndex" is still stored in the intent.
            if (this.m_currPipeLineCtx.IsNeedUpdate(this.m_initWindowFlagIndex))
            {
                this.m_currSelectItemIndex = 0;
            }
            if (this.m_currPipeLineCtx.IsNeedUpdate(this.m_needRefreshChipItemList))
            {
                this.UpdateDataCache_ChipStoreItemList();
            }
        }

        /// <summary>
        /// Rebuilds the list from the item store with one filter, then sorts it. Recommend-marked
        /// chips come first, then higher rank, then higher sub-rank. For example, with an unmarked
        /// chip of rank 3 and a marked chip of rank 1, the marked one is listed first. Between two
        /// unmarked chips of equal rank, the one with sub-rank 2 comes before the one with sub-rank
        /// 1.
        /// </summary>
        protected void UpdateDataCache_ChipStoreItemList()
        {
            LogicBlockItemStoreClient logicBlockItemStoreClient = this.PlayerCtx.GetLBItemStore() as LogicBlockItemStoreClient;
            List<Func<ILBStoreItemClient, bool>> filterArray = new List<Func<ILBStoreItemClient, bool>>
            {
                new Func<ILBStoreItemClient, bool>(this.FilterForSelectChipStoreItemList)
            };
            this.m_availableChipItemList = logicBlockItemStoreClient.GetFilteredItemList(filterArray);
            // List.Sort is not a stable sort, so chips equal on all three keys can end up in any
            // order relative to each other.
            this.m_availableChipItemList.Sort(delegate (ILBStoreItemClient itemA, ILBStoreItemClient itemB)
            {
                // The recommend check is given the chip's config ID and bind-on-pick flag. Two
                // copies of the same chip config therefore always get the same result here.
                var itemAAlreadyHaveRecommendMark = logicBlockItemStoreClient.
                IsStoreItemAlreadyHaveRecommendMark(itemA.GetItemType(), itemA.GetConfigInfo<ConfigDataCharChipInfo>().ID, itemA.GetConfigInfo<ConfigDataCharChipInfo>().IsBindOnPick, false);

                var itemBAlreadyHaveRecommendMark = logicBlockItemStoreClient.
                IsStoreItemAlreadyHaveRecommendMark(itemB.GetItemType(), itemB.GetConfigInfo<ConfigDataCharChipInfo>().ID, itemB.GetConfigInfo<ConfigDataCharChipInfo>().IsBindOnPick, false);
                if (itemAAlreadyHaveRecommendMark && !itemBAlreadyHaveRecommendMark)
                {
                    return -1;
                }
                else if (!itemAAlreadyHaveRecommendMark && itemBAlreadyHaveRecommendMark)
                {
                    return 1;
                }

                if (ClientStoreItemBaseHelper.GetItemRankLevel(itemA) > ClientStoreItemBaseHelper.GetItemRankLevel(itemB))
                {
                    return -1;
                }
                if (ClientStoreItemBaseHelper.GetItemRankLevel(itemA) < ClientStoreItemBaseHelper.GetItemRankLevel(itemB))
                {
                    return 1;
                }
                if (ClientStoreItemBaseHelper.GetItemSubRankLevel(itemA) > ClientStoreItemBaseHelper.GetItemSubRankLevel(itemB))
                {
                    return -1;
                }
                if (ClientStoreItemBaseHelper.GetItemSubRankLevel(itemA) < ClientStoreItemBaseHelper.GetItemSubRankLevel(itemB))
                {
                    return 1;
                }
                return 0;
            });
            // Records when the store data used for this list was last updated.
            this.m_cacheItemStoreUpdateTime = logicBlockItemStoreClient.LastItemStoreUpdateTime;
        }

        protected override bool IsNeedLoadDynamicRes()
        {
            return true;
        }

        /// <summary>
        /// The equipped chip's icon and every listed chip's icon are collected first, without
        /// duplicates. A fixed set of images follows, added on every pass whatever the list holds.
        /// </summary>
        protected override List<string> CollectAllDynamicResForLoad()
        {
            List<string> resPathList = new List<string>();
            this.CollectAllDynamicResForLoad_EquippedChip(resPathList);
            this.CollectAllDynamicResForLoad_AllChipItemList(resPathList);
            // These fixed paths are added without a duplicate check, unlike the per-item icons.
            resPathList.Add("Assets/GameProject/RuntimeAssets/UI/UIImages/ItemStore/Group01_ABS/T1.png@T1");
            resPathList.Add("Assets/GameProject/RuntimeAssets/UI/UIImages/ItemStore/Group01_ABS/T2.png@T2");
            resPathList.Add("Assets/GameProject/RuntimeAssets/UI/UIImages/ItemStore/Group01_ABS/T3.png@T3");
            resPathList.Add("Assets/GameProject/RuntimeAssets/UI/UIImages/ItemStore/Group01_ABS/R1.png@R1");
            resPathList.Add("Assets/GameProject/RuntimeAssets/UI/UIImages/ItemStore/Group01_ABS/R2.png@R2");
            resPathList.Add("Assets/GameProject/RuntimeAssets/UI/UIImages/ItemStore/Group01_ABS/R3.png@R3");
            resPathList.Add("Assets/GameProject/RuntimeAssets/UI/UIImages/ItemStore/Group01_ABS/R4.png@R4");
            resPathList.Add("Assets/GameProject/RuntimeAssets/UI/UIImages/ItemStore/Group01_ABS/R5.png@R5");
            return resPathList;
        }

        /// <summary>
        /// Adds the icon of the chip already in the slot, if there is one. An empty or null path is
        /// skipped.
        /// </summary>
        protected void CollectAllDynamicResForLoad_EquippedChip(List<string> resList)
        {
            ConfigDataCharChipInfo chip = this.m_charChipSlot.GetChipConfInfo();
            if (chip != null)
            {
                string itemIconResFullPathWithConfigInfo = ClientStoreItemBaseHelper.GetItemIconResFullPathWithConfigInfo(StoreItemType.StoreItemType_Chip, chip);
                if (!string.IsNullOrEmpty(itemIconResFullPathWithConfigInfo) && !resList.Contains(itemIconResFullPathWithConfigInfo))
                {
                    resList.Add(itemIconResFullPathWithConfigInfo);
                }
            }
        }

        protected void CollectAllDynamicResForLoad_AllChipItemList(List<string> resList)
        {
            // Several chips can share an icon. The Contains check keeps each path once.
            foreach (ILBStoreItemClient ilbstoreItemClient in this.m_availableChipItemList)
            {
                string itemIconResFullPathWithConfigInfo = ClientStoreItemBaseHelper.GetItemIconResFullPathWithConfigInfo(StoreItemType.StoreItemType_Chip, ilbstoreItemClient.GetConfigInfo<ConfigDataCharChipInfo>());
                if (!string.IsNullOrEmpty(itemIconResFullPathWithConfigInfo) && !resList.Contains(itemIconResFullPathWithConfigInfo))
                {
                    resList.Add(itemIconResFullPathWithConfigInfo);
                }
            }
            // The shared icon frame resources are only needed on the first pipeline run. Later
            // runs reuse what is already loaded.
            if (this.m_currPipeLineCtx.m_isInitPipeLine)
            {
                StoreItemUIHelper.CollectCommonItemIconCommonResPath(resList);
            }
        }

        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();
            // The event hookups only happen when at least one controller was created. m_mainCtrl
            // stays null otherwise.
            if (this.m_uiCtrlArray.Length > 0)
            {
                this.m_mainCtrl = (this.m_uiCtrlArray[0] as CharacterChipSetUIController);
                this.m_mainCtrl.m_itemStoreListUICtrl.EventOnItemClicked += new Action<int>(this.OnChipListItemClick);
                this.m_mainCtrl.EventOnCloseButtonClick += new Action(this.OnCloseButtonClick);
                // The exchange and close events each get two handlers. Delegates run in the order
                // they were added, so the request is started or the screen is hidden before the
                // recommend marks are cleared. ClearAllRecomendFlag runs even when the first
                // handler returns early because input is disabled.
                this.m_mainCtrl.m_selectedChipInfoCtrl.EventOnExchangeChipButtonClick += new Action(this.OnChipExchangeConfirmButtonClick);
                this.m_mainCtrl.m_itemStoreListUICtrl.EventOnItemFilled += new Action<ILBStoreItemClient, CommonItemIconUIController>(this.OnItemFilled);
                this.m_mainCtrl.m_selectedChipInfoCtrl.EventOnExchangeChipButtonClick += this.ClearAllRecomendFlag;
                this.m_mainCtrl.EventOnCloseButtonClick += this.ClearAllRecomendFlag;
            }
        }

        protected override void UpdateView()
        {
            // Only the normal mode has view logic. Any other mode skips straight to showing the
            // windows.
            switch (this.m_currMode)
            {
                case "CharacterChipSetUITaskMode_Normal":
                    this.UpdateView_NormalMode();
                    break;
            }
            this.UpdateView_ShowAllUIWindows();
        }

        /// <summary>
        /// Title, list, selected chip and equipped chip are filled in this order. All of them read
        /// the cache built by UpdateDataCache in the same pass.
        /// </summary>
        protected void UpdateView_NormalMode()
        {
            this.UpdateView_NormalMode_UpdateTitle();
            this.UpdateView_NormalMode_UpdateChipItemList();
            this.UpdateView_NormalMode_UpdateSelectedChip();
            this.UpdateView_NormalMode_UpdateCurrChip();
        }

        /// <summary>
        /// The title depends only on the slot's category, so it is set on the first run and on
        /// resume only.
        /// </summary>
        protected void UpdateView_NormalMode_UpdateTitle()
        {
            if (this.m_currPipeLineCtx.m_isInitPipeLine || this.m_currPipeLineCtx.m_isTaskResume)
            {
                // The title is the area name of the category this slot takes.
                this.m_mainCtrl.SetChipItemStoreTitle(CharacterUIHelper.GetChipAreaName(this.m_charChipSlot.GetChipSlotConfInfo().ChipCategory));
            }
        }

        protected void UpdateView_NormalMode_UpdateChipItemList()
        {
            if (this.m_currPipeLineCtx.m_isInitPipeLine || this.m_currPipeLineCtx.m_isTaskResume)
            {
                // When the list is empty, the background button and the empty-chip tip are turned
                // on.
                base.PlayUIProcess(this.m_mainCtrl.m_itemStoreListUICtrl.CreateUIShowOrHideProcess(true, false), true, null, false);
                this.m_mainCtrl.SetBackGroundButtonActive(this.m_availableChipItemList.Count == 0);
                this.m_mainCtrl.SetEmptyChipTipState(this.m_availableChipItemList.Count == 0);
            }
            // The list cells are refilled only on passes that rebuilt the list. Selection-only
            // passes keep the existing cells.
            if (this.m_currPipeLineCtx.IsNeedUpdate(this.m_needRefreshChipItemList))
            {
                this.m_mainCtrl.m_itemStoreListUICtrl.UpdateItemStoreList(this.m_availableChipItemList, this.m_dynamicResCacheDict, 0, -1);
            }
        }

        /// <summary>
        /// Shows the detail panel for the list entry at m_currSelectItemIndex. That index must lie
        /// inside the current list, because it is used directly as an index.
        /// </summary>
        protected void UpdateView_NormalMode_UpdateSelectedChip()
        {
            if (this.m_currPipeLineCtx.IsNeedUpdate(this.m_needRefreshChipItemSelectedStateFlagIndex))
            {
                this.m_mainCtrl.m_itemStoreListUICtrl.UpdateSingleSelectItem(this.m_currSelectItemIndex);
            }
            // On an init pass the highlight is only set when the list has items, because index 0
            // would point at nothing otherwise.
            if (this.m_currPipeLineCtx.IsNeedUpdate(this.m_initWindowFlagIndex) && this.m_availableChipItemList.Count > 0)
            {
                this.m_mainCtrl.m_itemStoreListUICtrl.UpdateSingleSelectItem(this.m_currSelectItemIndex);
            }
            ILBStoreItemClient ilbstoreItemClient = (this.m_availableChipItemList.Count > 0) ? this.m_availableChipItemList[this.m_currSelectItemIndex] : null;
            if (ilbstoreItemClient != null)
            {
                ConfigDataCharChipInfo chipConfInfo = ilbstoreItemClient.GetConfigInfo<ConfigDataCharChipInfo>();
                // The confirm button state depends only on whether the slot already holds a chip,
                // not on which chip is selected.
                this.m_mainCtrl.m_selectedChipInfoCtrl.SetConfirmButtonState(this.m_charChipSlot.GetChip() != null);
                this.m_mainCtrl.m_selectedChipInfoCtrl.SetIsEquippedInfo(false);
                string stringInDefaultStringTable = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(chipConfInfo.NameStrKey);
                this.m_mainCtrl.m_selectedChipInfoCtrl.SetChipName(stringInDefaultStringTable);
                string nameForPropertyCategory = StringFormatUtil.GetNameForPropertyCategory(chipConfInfo.Category);
                this.m_mainCtrl.m_selectedChipInfoCtrl.SetChipType(nameForPropertyCategory);
                string itemRankLevelResFullPathWithoutShadow = ClientStoreItemBaseHelper.GetItemRankLevelResFullPathWithoutShadow(chipConfInfo.Rank);
                Sprite spriteFromCache = CommonUIUtil.GetSpriteFromCache(this.m_dynamicResCacheDict, itemRankLevelResFullPathWithoutShadow, true);
                this.m_mainCtrl.m_selectedChipInfoCtrl.SetChipRank(spriteFromCache);
                string itemSubRankLevelResFullPathWithOutShadow = ClientStoreItemBaseHelper.GetItemSubRankLevelResFullPathWithOutShadow(chipConfInfo.SubRank);
                Sprite subRankSprite = CommonUIUtil.GetSpriteFromCache(this.m_dynamicResCacheDict, itemSubRankLevelResFullPathWithOutShadow, true);
                this.m_mainCtrl.m_selectedChipInfoCtrl.SetChipSubRank(subRankSprite, chipConfInfo.SubRank.ToString());
                this.m_mainCtrl.m_selectedChipInfoCtrl.SetChipItemIcon(chipConfInfo, ilbstoreItemClient.IsBind(), ilbstoreItemClient.IsFreezing(), this.m_dynamicResCacheDict);
                this.UpdateChipBasicPropertyInfoToUI(chipConfInfo, this.m_mainCtrl.m_selectedChipInfoCtrl);
                // Only T2 and T3 chips show the placeholder extra-property line. Their real extra
                // property comes from the slot once equipped, as UpdateChipExtraPropertyInfoToUI
                // shows. Other ranks hide the line.
                bool isHaveExtraProp = chipConfInfo.Rank == RankType.RankType_T2 || chipConfInfo.Rank == RankType.RankType_T3;
                this.UpdateDefaultChipExtraPropertyInfoToUI(this.m_mainCtrl.m_selectedChipInfoCtrl, isHaveExtraProp);
                this.UpdateChipSuitPropertyInfoToUI(chipConfInfo, this.m_mainCtrl.m_selectedChipInfoCtrl);
            }
        }

        /// <summary>
        /// Fills the panel for the chip already in the slot. An empty slot leaves this panel
        /// untouched, and ShowNecessaryWindows hides it instead.
        /// </summary>
        protected void UpdateView_NormalMode_UpdateCurrChip()
        {
            LBCharChip chip = this.m_charChipSlot.GetChip();
            if (chip != null)
            {
                ConfigDataCharChipInfo chipConfInfo = chip.GetChipConfInfo();
                this.m_mainCtrl.m_currChipInfoCtrl.SetIsEquippedInfo(true);
                string stringInDefaultStringTable = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(chipConfInfo.NameStrKey);
                this.m_mainCtrl.m_currChipInfoCtrl.SetChipName(stringInDefaultStringTable);
                string nameForPropertyCategory = StringFormatUtil.GetNameForPropertyCategory(chipConfInfo.Category);
                this.m_mainCtrl.m_currChipInfoCtrl.SetChipType(nameForPropertyCategory);
                // The equipped chip's icon is always drawn as bound and not frozen.
                this.m_mainCtrl.m_currChipInfoCtrl.SetChipItemIcon(chipConfInfo, true, false, this.m_dynamicResCacheDict);
                string itemRankLevelResFullPathWithoutShadow = ClientStoreItemBaseHelper.GetItemRankLevelResFullPathWithoutShadow(chipConfInfo.Rank);
                Sprite spriteFromCache = CommonUIUtil.GetSpriteFromCache(this.m_dynamicResCacheDict, itemRankLevelResFullPathWithoutShadow, true);
                this.m_mainCtrl.m_currChipInfoCtrl.SetChipRank(spriteFromCache);
                string itemSubRankLevelResFullPathWithOutShadow = ClientStoreItemBaseHelper.GetItemSubRankLevelResFullPathWithOutShadow(chipConfInfo.SubRank);
                Sprite subRankSprite = CommonUIUtil.GetSpriteFromCache(this.m_dynamicResCacheDict, itemSubRankLevelResFullPathWithOutShadow, true);
                this.m_mainCtrl.m_currChipInfoCtrl.SetChipSubRank(subRankSprite, chipConfInfo.SubRank.ToString());
                this.UpdateChipBasicPropertyInfoToUI(chipConfInfo, this.m_mainCtrl.m_currChipInfoCtrl);
                // Unlike the selected panel, the extra property here comes from the slot's random
                // buf, not from the chip's rank.
                this.UpdateChipExtraPropertyInfoToUI(this.m_charChipSlot, this.m_mainCtrl.m_currChipInfoCtrl);
                this.UpdateChipSuitPropertyInfoToUI(chipConfInfo, this.m_mainCtrl.m_currChipInfoCtrl);
            }
        }

        protected void UpdateView_ShowAllUIWindows()
        {
            switch (this.m_currMode)
            {
                case "CharacterChipSetUITaskMode_Normal":
                    this.ShowNecessaryWindows(null);
                    break;
            }
        }
        /// <summary>
        /// Ignored while input is disabled, for example while windows are animating or a request is
        /// pending. Pause and return happen only after the hide animation ends, so the panels do
        /// not disappear suddenly.
        /// </summary>
        private void OnCloseButtonClick()
        {
            if (!this.IsUIInputEnable)
            {
                return;
            }
            this.HideWindows(delegate ()
            {
                this.Pause();
                UIIntentReturnable uiintentReturnable = this.m_currIntent as UIIntentReturnable;
                // Returns to the intent stored as PrevTaskIntent, so whatever opened this screen
                // is shown again.
                UIManager.Instance.ReturnUITask(uiintentReturnable.PrevTaskIntent, null);
            });
        }

        protected void OnChipListItemClick(int index)
        {
            if (!this.IsUIInputEnable)
            {
                return;
            }
            // Clicking the already selected item does nothing, which avoids a pointless pipeline
            // run.
            if (this.m_currSelectItemIndex == index)
            {
                return;
            }
            // Only the selection mask is set. The list is not rebuilt, and the init reset of the
            // selection does not run, so the stored index is kept.
            this.m_currPipeLineCtx.AddUpdateMask(this.m_needRefreshChipItemSelectedStateFlagIndex);
            UIIntentReturnable uiintentReturnable = this.m_currIntent as UIIntentReturnable;
            // The index goes through the intent rather than straight into m_currSelectItemIndex,
            // so UpdateDataCache remains the only place that sets the selection.
            uiintentReturnable.SetParam("SelectedIndex", index);
            this.StartUpdatePipeLine(uiintentReturnable, false, false, true, null);
        }

        /// <summary>
        /// Sends the request to put the selected chip into the slot. Input stays disabled until the
        /// reply comes, so the request cannot be sent twice. The list must not be empty, because
        /// the current index is used directly.
        /// </summary>
        protected void OnChipExchangeConfirmButtonClick()
        {
            if (!this.IsUIInputEnable)
            {
                return;
            }
            this.EnableUIInput(false);
            ILBStoreItemClient ilbstoreItemClient = this.m_availableChipItemList[this.m_currSelectItemIndex];
            CharChipSetReqNetTask charChipSetReqNetTask = new CharChipSetReqNetTask(ilbstoreItemClient.GetStoreItemIndex(), this.m_charChipSlot.GetSlotIndex());
            charChipSetReqNetTask.EventOnStop += delegate (Task task)
            {
                // On a network error the handler returns at once and does not look at the result.
                if ((task as CharChipSetReqNetTask).IsNetworkError)
                {
                    return;
                }
                int result = (task as CharChipSetReqNetTask).m_result;
                // A result of 0 means success. Any other value is an error code for the tip
                // window, and input is turned back on so the player can try again.
                if (result == 0)
                {
                    this.HideWindows(delegate ()
                    {
                        this.Pause();
                        UIIntentReturnable uiintentReturnable = this.m_currIntent as UIIntentReturnable;
                        UIIntent prevTaskIntent = uiintentReturnable.PrevTaskIntent;
                        // Only a CharacterInfoUITask opened through a UIIntentCustom is told about
                        // the successful set. Other previous tasks are returned to unchanged.
                        if (prevTaskIntent.TargetTaskName == "CharacterInfoUITask" && prevTaskIntent is UIIntentCustom)
                        {
                            (prevTaskIntent as UIIntentCustom).SetParam(CharacterInfoUITask.ParamKey_ChipSetSucceed, true);
                        }
                        UIManager.Instance.ReturnUITask(prevTaskIntent, null);

                        // The put-in sound plays after the return call, inside the hide-animation
                        // callback.
                        PlayLogicalSoundUtil.PlaySoundIndependently(
                                  LogicalSoundResTableID.LogicalSoundResTableID_Chip_PutIn, null, 1f);
                    });
                }
                else
                {
                    this.EnableUIInput(true);
                    TipWindowUITask.ShowTipWindowWithErrorCode(result, true);
                }
            };
            charChipSetReqNetTask.Start(null, null);
        }
        protected override UITaskBase.LayerDesc[] LayerDescArray
        {
            get
            {
                return this.m_layerDescArray;
            }
        }

        protected override UITaskBase.UIControllerDesc[] UICtrlDescArray
        {
            get
            {
                return this.m_uiCtrlDescArray;
            }
        }
        /// <summary>
        /// A store item passes only if it is a chip and its category equals the category the slot
        /// takes. A chip with no config is rejected.
        /// </summary>
        private bool FilterForSelectChipStoreItemList(ILBStoreItemClient storeItem)
        {
            if (storeItem.GetItemType() == StoreItemType.StoreItemType_Chip)
            {
                ConfigDataCharChipInfo configInfo = storeItem.GetConfigInfo<ConfigDataCharChipInfo>();
                if (configInfo != null && configInfo.Category == this.m_charChipSlot.GetChipSlotConfInfo().ChipCategory)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Builds two parallel lists, one entry per property of the chip's buf, so a name and its
        /// formatted value share an index.
        /// </summary>
        private void UpdateChipBasicPropertyInfoToUI(ConfigDataCharChipInfo chipConfInfo, CharacterChipInfoItemUIController uiCtrl)
        {
            List<string> propertyNameList = new List<string>();
            List<string> propertyValueList = new List<string>();
            ConfigDataBufInfo configDataBufInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataBufInfo(chipConfInfo.BufId);
            foreach (CommonPropertyInfo commonPropertyInfo in configDataBufInfo.PropertiesList)
            {
                string propertyNameById = CommonPropertyUtil.GetPropertyNameById(commonPropertyInfo.Id);
                string propertyValueFormatStrByIdAndBaseValue = CommonPropertyUtil.GetPropertyValueFormatStrByIdAndBaseValue(commonPropertyInfo.Id, commonPropertyInfo.Value);
                propertyNameList.Add(propertyNameById);
                propertyValueList.Add(propertyValueFormatStrByIdAndBaseValue);
            }
            uiCtrl.SetBasePropertyModifyInfo(propertyNameList, propertyValueList);
        }

        /// <summary>
        /// With the flag set, a fixed string-table text is shown as the property name with an empty
        /// value. Otherwise the extra-property line is hidden.
        /// </summary>
        private void UpdateDefaultChipExtraPropertyInfoToUI(CharacterChipInfoItemUIController uiCtrl, bool isHaveExtraProp)
        {
            if (isHaveExtraProp)
            {
                string valueStrKey = ConfigDataHelper.ConfigDataLoader.GetConfigDataStringTable(168).ValueStrKey;
                string stringInDefaultStringTable = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(valueStrKey);
                uiCtrl.SetExtraPropertyModifyInfo(stringInDefaultStringTable, string.Empty);
            }
            else
            {
                this.HideChipExtraPropertyInfo(uiCtrl);
            }
        }

        private void HideChipExtraPropertyInfo(CharacterChipInfoItemUIController uiCtrl)
        {
            uiCtrl.HideExtraPropertyModifyInfo();
        }

        /// <summary>
        /// Falls back to hiding the line when the slot has no chip or its random buf has no config.
        /// Otherwise it shows only the first property of that buf.
        /// </summary>
        private void UpdateChipExtraPropertyInfoToUI(LBCharChipSlot chipSlot, CharacterChipInfoItemUIController uiCtrl)
        {
            if (chipSlot.GetChip() == null)
            {
                this.UpdateDefaultChipExtraPropertyInfoToUI(uiCtrl, false);
                return;
            }
            ConfigDataBufInfo configDataBufInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataBufInfo(chipSlot.GetChipSlotRandomBuf());
            if (configDataBufInfo == null)
            {
                this.HideChipExtraPropertyInfo(uiCtrl);
                return;
            }
            int id = configDataBufInfo.PropertiesList[0].Id;
            float value = configDataBufInfo.PropertiesList[0].Value;
            string propertyNameById = CommonPropertyUtil.GetPropertyNameById(id);
            string propertyValueFormatStrByIdAndBaseValue = CommonPropertyUtil.GetPropertyValueFormatStrByIdAndBaseValue(id, value);
            uiCtrl.SetExtraPropertyModifyInfo(propertyNameById, propertyValueFormatStrByIdAndBaseValue);
        }

        /// <summary>
        /// Shows the suit the chip belongs to. A chip with no suit config has the suit section
        /// turned off. The bonus shown is the first buf with a non-zero ID in the suit's list. For
        /// example, a list {0, 0, 501, 0} shows buf 501, and the count is shown out of 4.
        /// </summary>
        private void UpdateChipSuitPropertyInfoToUI(ConfigDataCharChipInfo chipConfInfo, CharacterChipInfoItemUIController uiCtrl)
        {
            ConfigDataCharChipSuitInfo configDataCharChipSuitInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataCharChipSuitInfo(chipConfInfo.ChipSuitId);
            if (configDataCharChipSuitInfo == null)
            {
                uiCtrl.SetSuitEffectExist(false);
                return;
            }
            // List.Find returns 0 when every entry is 0, so this lookup then asks for buf 0.
            int bufId = configDataCharChipSuitInfo.BufIdList.Find((int elem) => elem != 0);
            ConfigDataBufInfo configDataBufInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataBufInfo(bufId);
            string propertyNameById = CommonPropertyUtil.GetPropertyNameById(configDataBufInfo.PropertiesList[0].Id);
            string propertyValueFormatStrByIdAndBaseValue = CommonPropertyUtil.GetPropertyValueFormatStrByIdAndBaseValue(configDataBufInfo.PropertiesList[0].Id, configDataBufInfo.PropertiesList[0].Value);
            string stringInDefaultStringTable = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(configDataCharChipSuitInfo.NameStrKey);
            uiCtrl.SetSuitNameInfo(stringInDefaultStringTable);
            // No active suit record means none of this suit's chips are equipped: count shows 0 over
            // the suit's size and the bonus is drawn inactive.
            LBCharChipActiveSuit charChipActiveSuit = this.LBChipClient.GetCharChipActiveSuit(chipConfInfo.ChipSuitId);
            if (charChipActiveSuit == null)
            {
                uiCtrl.SetSuitEquippedCount(0, configDataCharChipSuitInfo.BufIdList.Count);
                uiCtrl.SetSuitPropertyModifyInfo(propertyNameById, propertyValueFormatStrByIdAndBaseValue, false);
                return;
            }
            // With an active suit, the equipped count comes from the chip client and the bonus is
            // drawn as active. The count is again shown out of the suit list's size.
            uiCtrl.SetSuitEquippedCount(this.LBChipClient.GetEquippedChipCountBySuitId(charChipActiveSuit.GetConfInfo().ID), charChipActiveSuit.GetConfInfo().BufIdList.Count);
            uiCtrl.SetSuitPropertyModifyInfo(propertyNameById, propertyValueFormatStrByIdAndBaseValue, true);
        }

        /// <summary>
        /// Plays the store panel's show animation with both info panels as children, all in
        /// parallel. A panel is animated in only if it has content, and hidden otherwise. The arrow
        /// between the panels is shown only when there is both an equipped chip and a chip to
        /// choose.
        /// </summary>
        private void ShowNecessaryWindows(Action onShownEnd = null)
        {
            bool isSlotEmpty = (this.m_charChipSlot.GetChip() == null);
            bool isAvailableItemEmpty = (this.m_availableChipItemList.Count == 0);
            this.m_mainCtrl.SetArrowActive(!isSlotEmpty && !isAvailableItemEmpty);
            UIProcess uiprocess = this.m_mainCtrl.CreatStorePanelAnimtionProcess(true, false, false, UIProcess.ProcessExecMode.Parallel);
            if (!isSlotEmpty)
            {
                uiprocess.AddChild(this.m_mainCtrl.m_currChipInfoCtrl.CreatPanelAnimtionProcess(true, false, false, UIProcess.ProcessExecMode.Parallel));
            }
            else
            {
                uiprocess.AddChild(this.m_mainCtrl.m_currChipInfoCtrl.CreatPanelAnimtionProcess(false, false, false, UIProcess.ProcessExecMode.Parallel));
                this.m_mainCtrl.SetArrowActive(false);
            }
            if (!isAvailableItemEmpty)
            {
                uiprocess.AddChild(this.m_mainCtrl.m_selectedChipInfoCtrl.CreatPanelAnimtionProcess(true, false, false, UIProcess.ProcessExecMode.Parallel));
            }
            else
            {
                uiprocess.AddChild(this.m_mainCtrl.m_selectedChipInfoCtrl.CreatPanelAnimtionProcess(false, false, false, UIProcess.ProcessExecMode.Parallel));
                this.m_mainCtrl.SetArrowActive(false);
            }
            // The callback is wrapped so a null onShownEnd, the default that
            // UpdateView_ShowAllUIWindows uses, is never invoked.
            base.PlayUIProcess(uiprocess, true, delegate
            {
                if (onShownEnd != null)
                {
                    onShownEnd();
                }
            }, false);
        }

        /// <summary>
        /// Disables input first and does not turn it back on. Both callers pause the task and
        /// return inside onShownEnd.
        /// </summary>
        private void HideWindows(Action onShownEnd = null)
        {
            this.EnableUIInput(false);
            // A panel that is already inactive is not given a hide animation, so hiding it again
            // is avoided.
            bool isCurrChipInfoHidden = !this.m_mainCtrl.m_currChipInfoCtrl.gameObject.activeSelf;
            bool isSelectedChipInfoHidden = !this.m_mainCtrl.m_selectedChipInfoCtrl.gameObject.activeSelf;
            UIProcess uiprocess = this.m_mainCtrl.CreatStorePanelAnimtionProcess(false, false, false, UIProcess.ProcessExecMode.Parallel);
            if (!isCurrChipInfoHidden)
            {
                uiprocess.AddChild(this.m_mainCtrl.m_currChipInfoCtrl.CreatPanelAnimtionProcess(false, false, false, UIProcess.ProcessExecMode.Parallel));
            }
            if (!isSelectedChipInfoHidden)
            {
                uiprocess.AddChild(this.m_mainCtrl.m_selectedChipInfoCtrl.CreatPanelAnimtionProcess(false, false, false, UIProcess.ProcessExecMode.Parallel));
            }
            base.PlayUIProcess(uiprocess, true, delegate
            {
                if (onShownEnd != null)
                {
                    onShownEnd();
                }
            }, false);
        }

        /// <summary>
        /// Sets the flag passed by reference to true. onEnd runs only if both check flags are
        /// already true, which lets several callbacks join on one completion.
        /// </summary>
        private void WindowShownHideEndCallback(ref bool updateFlag, ref bool checkFlag1, ref bool checkFlag2, Action onEnd)
        {
            updateFlag = true;
            if (checkFlag1 && checkFlag2 && onEnd != null)
            {
                onEnd();
            }
        }

        /// <summary>
        /// Called for each list cell as it is filled. A cell gets the recommend mark only when the
        /// store reports one for that item and the slot already holds a chip, so an empty slot
        /// never shows recommendations.
        /// </summary>
        private void OnItemFilled(ILBStoreItemClient item, CommonItemIconUIController ctr)
        {
            if (this.m_charChipSlot != null)
            {
                int itemConfigId = ClientStoreItemBaseHelper.GetItemConfigId(item.GetItemType(), item.GetConfigInfo<object>());
                LogicBlockItemStoreClient logicBlockItemStoreClient = this.PlayerCtx.GetLBItemStore() as LogicBlockItemStoreClient;
                bool hasRecommendMark = logicBlockItemStoreClient.IsStoreItemAlreadyHaveRecommendMark(item.GetItemType(), itemConfigId, item.IsBind(), false);
                ctr.SetRecommendItemFlag(hasRecommendMark && this.m_charChipSlot.GetChip() != null);
            }
        }

        /// <summary>
        /// Marks as visited every chip recommend mark tied to the equipped chip's config ID.
        /// Nothing happens while the slot is empty.
        /// </summary>
        private void ClearAllRecomendFlag()
        {
            if (this.m_charChipSlot != null && this.m_charChipSlot.GetChip() != null)
            {
                ProjectXPlayerContext playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                LogicBlockItemStoreClient logicBlockItemStoreClient = playerCtx.GetLBItemStore() as LogicBlockItemStoreClient;
                logicBlockItemStoreClient.SetAllRecommendMarkVisitedForCertainItem(StoreItemType.StoreItemType_Chip, this.m_charChipSlot.GetChipConfInfo().ID);
            }
        }
        /// <summary>
        /// Looked up from GameManager on each access rather than cached. The `as` cast gives null
        /// if the context has a different type.
        /// </summary>
        private ProjectXPlayerContext PlayerCtx
        {
            get
            {
                return GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            }
        }

        /// <summary>
        /// Goes through PlayerCtx on each access, so it always reflects the current player context.
        /// </summary>
        private LogicBlockCharacterChipClient LBChipClient
        {
            get
            {
                return this.PlayerCtx.GetLBCharacterChip() as LogicBlockCharacterChipClient;
            }
        }
    }
}
