/*
 * Shows a faction's credit standing in two panels: a main panel that lists credit NPCs per credit
 * level with the player's credit and currency, and an agreement panel for claiming the next
 * credit-level reward. StartFactionCreditItemUITask puts the faction id and an optional background
 * manager into the intent. OnStart and OnResume read them and set pipeline mask bits.
 * UpdateDataCache, CollectAllDynamicResForLoad and UpdateView then each act only on the bits that
 * are set, and UpdateView reads lists that UpdateDataCache fills. Button handlers set bits and
 * call StartUpdatePipeLine, and the selected level and NPC index per faction live in a static
 * dictionary that is wiped when the player's game user id changes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// Besides the UI pipeline overrides, the class implements the strike-source callbacks
    /// (OnStrikeEnd, BeforeChooseShipForStrike, BeforeEnterSpaceStationUITask) that
    /// CommonStrikeUtil calls when travel starts from this task.
    /// </summary>
    public class FactionCreditDetailUITask : UITaskBase, CommonStrikeUtil.IStrikeSrcUITask
    {
        /// <summary>
        /// Static, so it outlives each task instance and keeps the selected level and NPC index per
        /// faction id between openings. It is emptied in InitFromStartOrResum only when the stored
        /// game user id is empty or differs from the current player's.
        /// </summary>
        private static Dictionary<int, FactionCreditDetailUITask.SelectFactionCreditUIData> m_TempSelectFactionCreditUIData = new Dictionary<int, FactionCreditDetailUITask.SelectFactionCreditUIData>();
        /// <summary>
        /// Handle to the item popup opened from the agreement panel. OnDropItemClick compares
        /// against it to decide whether a click closes the popup or opens a new one.
        /// </summary>
        private ItemSimpleInfoUITask m_itemSimpleInfoUITask;
        /// <summary>
        /// Id of the reward config the agreement panel is centred on.
        /// GetEnouthCreditLevelRewardInfo sets it to the first unclaimed reward, or to the config
        /// count once all are claimed.
        /// </summary>
        private int m_WaitedCreditInfoId;
        /// <summary>
        /// Derived from m_WaitedCreditInfoId by GetPreLevelReardInfoID, never below 1.
        /// </summary>
        private int m_PreWaitedInfoId;
        /// <summary>
        /// Derived from m_WaitedCreditInfoId by GetNextLevelReardInfoID, capped at a record or
        /// config count.
        /// </summary>
        private int m_NextWaitedCreditInfoId;
        /// <summary>
        /// Starts true in the constructor and in each reward scan. Any reward config without a
        /// claimed record sets it false.
        /// </summary>
        private bool m_IsCreditedAll;
        /// <summary>
        /// True when the current credit reaches the CreditNeed of the waited reward. It is false
        /// whenever every reward has been claimed.
        /// </summary>
        private bool m_CurrentCreditCanSign;
        /// <summary>
        /// Rewards that are claimable and whose CreditNeed the current credit already meets. Only
        /// its Count reaches the main panel.
        /// </summary>
        private List<ConfigDataFactionCreditLevelRewardInfo> m_EnoughLevelRewardInfoList;
        /// <summary>
        /// Rewards whose CreditNeed falls inside the current level's MinValue..MaxValue range.
        /// GetReardListByFactionLv appends to it, and ClearContextOnPause empties it.
        /// </summary>
        private List<ConfigDataFactionCreditLevelRewardInfo> m_CurLevelRewardInfoList;
        /// <summary>
        /// Ids of reward configs whose player record has m_bRewardGet set. Its Count is shown on
        /// the agreement panel.
        /// </summary>
        private List<int> m_CreditedLevelRewardInfoList;
        /// <summary>
        /// Shop items whose dependency matches this faction and the waited reward's CreditNeed.
        /// They are shown as drops on the agreement panel, and their icons are preloaded.
        /// </summary>
        private List<ConfigDataNpcShopItemInfo> m_NpcWaitedItemInfoList;
        /// <summary>
        /// Parent faction id, then credit level, then the NPC configs at that level. It is built on
        /// the init pipeline and emptied in OnStop.
        /// </summary>
        private Dictionary<int, Dictionary<FactionCreditLevel, List<ConfigDataFactionCreditNpcInfo>>> m_NpcInfoByFactionIDAndCreditLevel;
        /// <summary>
        /// Read from the intent on every start or resume, and forwarded to strike, shop and NPC
        /// dialog tasks.
        /// </summary>
        private IUIBackgroundManager m_backgroundManager;
        /// <summary>
        /// Reset to 0 on pause and stop. The next start or resume then sees a different id and
        /// raises FactionIdChanged, unless the new id is also 0.
        /// </summary>
        private int m_FactionId;
        /// <summary>
        /// Holds the level clamped by GetFactionLevelByFactionIDProxy, so it is never below
        /// Neutral.
        /// </summary>
        private FactionCreditLevel m_FactionLevel;
        /// <summary>
        /// Game user id for which the static selection cache was last reset. A different player id
        /// on an init or resume pass clears the cache.
        /// </summary>
        private static string m_tempGameUserIdForFaction;
        /// <summary>
        /// Intent key for the optional IUIBackgroundManager. It is stored as a class param and read
        /// back with GetClassParam.
        /// </summary>
        public const string ParamKey_BackgroundManager = "BackgroundManager";
        public static string InitAllOverviewMode = "InitAllOverviewMode";
        /// <summary>
        /// Intent key for the faction id. It is stored with SetParam&lt;int&gt; and read back with
        /// GetStructParam&lt;int&gt;.
        /// </summary>
        public static string ParamKey_FactionID = "ParamKey_FactionId";
        /// <summary>
        /// Taken from m_uiCtrlArray[0], matching the first entry of m_uiCtrlDescArray.
        /// </summary>
        private FactionCreditDetailUIController m_mainCtrl;
        /// <summary>
        /// Taken from m_uiCtrlArray[1]. It drives the agreement panel that is attached under the
        /// main prefab.
        /// </summary>
        private FactionCreditFactionDetailInfoUIController m_FactionDetailUICtrl;
        public const string TaskName = "FactionCreditDetailUITask";
        /// <summary>
        /// One layer, returned through LayerDescArray.
        /// </summary>
        private UITaskBase.LayerDesc[] m_layerDescArray;
        /// <summary>
        /// Two controller descriptors, returned through UICtrlDescArray. InitAllUIControllers
        /// relies on their order.
        /// </summary>
        private UITaskBase.UIControllerDesc[] m_uiCtrlDescArray;

        /// <summary>
        /// Sets the starting reward state (all claimed, level Neutral) and describes the single UI
        /// layer and its two controllers for the base class to load.
        /// </summary>
        public FactionCreditDetailUITask(string name)
          : base(name)
        {
          m_IsCreditedAll = true;
          m_FactionLevel = FactionCreditLevel.FactionCreditLevel_Neutral;
          // The layer name ties the layer to both controller descriptors through
          // m_attachLayerName.
          m_layerDescArray = new UITaskBase.LayerDesc[1]
          {
            new UITaskBase.LayerDesc() { m_layerName = "FactionCreditDetailUILayer", m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/InMS_ABS/Activity/FactionCreditContractUIPrefab.prefab", m_isUILayer = true }
          };
          // The main controller comes first and the agreement controller second.
          // InitAllUIControllers reads them by index 0 and 1, so reordering this array swaps the
          // controllers.
          m_uiCtrlDescArray = new UITaskBase.UIControllerDesc[2]
          {
            new UITaskBase.UIControllerDesc() { m_attachLayerName = "FactionCreditDetailUILayer", m_attachPath = "FactionCreditContractUIPrefab", m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.FactionCreditDetailUIController"), m_ctrlName = "FactionCreditUIController" },
            new UITaskBase.UIControllerDesc() { m_attachLayerName = "FactionCreditDetailUILayer", m_attachPath = "FactionCreditContractUIPrefab/FactionCreditAgreement", m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.FactionCreditFactionDetailInfoUIController"), m_ctrlName = "FactionCreditFactionDetailInfoUIController" }
          };
        }

        /// <summary>
        /// Called when a strike started from this task ends. Only a successful strike does
        /// anything: the task pauses if it is not already paused, and a character in space is sent
        /// back to the solar system UI.
        /// </summary>
        public void OnStrikeEnd(bool success)
        {
          ProjectXPlayerContext gameManagerPlayerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
          if (success)
          {
            if (this.State != Task.TaskState.Paused)
              this.Pause();
            // The context cast can yield null, so the in-space check is skipped in that case.
            if (gameManagerPlayerContext != null && gameManagerPlayerContext.GetLBCharacter().IsInSpace())
              CommonStrikeUtil.ReturnToSolarSystemUITask();
          }
        }

        /// <summary>
        /// Pauses first, then hands the current intent back with false so the strike flow can come
        /// back to this task.
        /// </summary>
        public void BeforeChooseShipForStrike(Action<UIIntent, bool> onEnd)
        {
          this.Pause();
          onEnd(this.CurrentIntent, false);
        }

        /// <summary>
        /// Pauses before the space station UI takes over. The callback is optional and is only
        /// invoked when given.
        /// </summary>
        public void BeforeEnterSpaceStationUITask(Action onEnd)
        {
          this.Pause();
          if (onEnd == null)
            return;
          onEnd();
        }

        /// <summary>
        /// Builds a returnable intent back to returnToIntent and stores the faction id and
        /// background manager in it. It returns true when UIManager gives back a task, and onEnd
        /// goes to the pipeline end.
        /// </summary>
        public static bool StartFactionCreditItemUITask(
          UIIntent returnToIntent,
          int factionId,
          Action<bool> onEnd = null,
          IUIBackgroundManager backgroundManager = null)
        {
          // The name must equal TaskName so that UIManager resolves this task type.
          UIIntentReturnable uiIntent = new UIIntentReturnable(returnToIntent, "FactionCreditDetailUITask", null);
          uiIntent.SetParam<int>(FactionCreditDetailUITask.ParamKey_FactionID, factionId);
          uiIntent.SetParam(FactionCreditDetailUITask.ParamKey_BackgroundManager, (object) backgroundManager);
          return UIManager.Instance.StartUITask(uiIntent, true, false, null, onEnd) != null;
        }

        /// <summary>
        /// The intent is read before the base start runs its pipeline, so the faction id and mask
        /// bits are in place for the first data and view pass.
        /// </summary>
        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
          this.InitFromStartOrResum(intent);
          return base.OnStart(intent, onPipelineEnd);
        }

        /// <summary>
        /// A paused task's layer may have left the scene stack, so it is pushed again before the
        /// resumed pipeline draws into it.
        /// </summary>
        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
          if (this.MainLayer.State != SceneLayerBase.LayerState.InStack)
            SceneManager.Instance.PushLayer(this.MainLayer);
          this.InitFromStartOrResum(intent);
          return base.OnResume(intent, onPipelineEnd);
        }

        /// <summary>
        /// Shared by start and resume. It caches the pipeline context, picks up the faction id,
        /// level and background manager, and marks every panel for refresh. The explicit casts to
        /// UIIntentCustom throw if the intent is of another type.
        /// </summary>
        private void InitFromStartOrResum(UIIntent intent)
        {
          this.m_currPipeLineCtx = this.GetPipeLineCtx();
          int structParam = ((UIIntentCustom) intent).GetStructParam<int>(FactionCreditDetailUITask.ParamKey_FactionID);
          // Example: OnPause sets m_FactionId to 0, and a resume with faction 12 sees 12 != 0, so
          // the FactionIdChanged bit is set and the NPC icons and reward ranges are rebuilt.
          if (this.m_FactionId != structParam)
          {
            this.m_FactionId = structParam;
            this.EnablePipelineStateMask(FactionCreditDetailUITask.PipeLineStateMaskType.FactionIdChanged);
          }
          // Read again on every start or resume, because the standing may have changed while the
          // task was paused.
          this.m_FactionLevel = FactionCreditDetailUITask.GetFactionLevelByFactionIDProxy(this.m_FactionId, false);
          this.m_backgroundManager = ((UIIntentCustom) intent).GetClassParam<IUIBackgroundManager>(FactionCreditDetailUITask.ParamKey_BackgroundManager);
          // These three bits are set unconditionally, so every start or resume refreshes the level
          // list, the main panel and the level buttons.
          this.EnablePipelineStateMask(FactionCreditDetailUITask.PipeLineStateMaskType.FactionLevelChanged);
          this.EnablePipelineStateMask(FactionCreditDetailUITask.PipeLineStateMaskType.MainPanel);
          this.EnablePipelineStateMask(FactionCreditDetailUITask.PipeLineStateMaskType.Init);
          // Blur only applies when the character is not in space. OnPause and OnStop turn it off
          // under the same test.
          if (!this.PlayerCtx.GetLBCharacter().IsInSpace())
            SceneManager.Instance.Enable3DLayerBlur(true);
          // Returns unless this is an init or resume pass. It also returns when the stored game
          // user id is non-empty and equals the current one. So the static cache is reset only on
          // such a pass for a new or different player.
          if (!this.m_currPipeLineCtx.m_isInitPipeLine && !this.m_currPipeLineCtx.m_isTaskResume || (!string.IsNullOrEmpty(FactionCreditDetailUITask.m_tempGameUserIdForFaction) && FactionCreditDetailUITask.m_tempGameUserIdForFaction.Equals(this.PlayerCtx.m_gameUserId)))
            return;
          FactionCreditDetailUITask.m_tempGameUserIdForFaction = this.PlayerCtx.m_gameUserId;
          // Each entry's index map is cleared before the dictionary itself is emptied.
          foreach (KeyValuePair<int, FactionCreditDetailUITask.SelectFactionCreditUIData> keyValuePair in FactionCreditDetailUITask.m_TempSelectFactionCreditUIData)
            keyValuePair.Value.Clear();
          FactionCreditDetailUITask.m_TempSelectFactionCreditUIData.Clear();
        }

        /// <summary>
        /// Removes the blur and writes the current mode back into the intent. It zeroes the faction
        /// id so the next resume treats its faction as changed.
        /// </summary>
        protected override void OnPause()
        {
          if (!this.PlayerCtx.GetLBCharacter().IsInSpace())
            SceneManager.Instance.Enable3DLayerBlur(false);
          this.m_currIntent.TargetMode = this.m_currMode;
          this.m_FactionId = 0;
          base.OnPause();
        }

        /// <summary>
        /// Does the same as OnPause and also empties the NPC map.
        /// InitFactionLevelToNpcInfoByFactionID refills that map only on a later init pipeline.
        /// </summary>
        protected override void OnStop()
        {
          if (!this.PlayerCtx.GetLBCharacter().IsInSpace())
            SceneManager.Instance.Enable3DLayerBlur(false);
          this.ClearFactionLevelToNpcInfo();
          this.m_currIntent.TargetMode = this.m_currMode;
          this.m_FactionId = 0;
          base.OnStop();
        }

        /// <summary>
        /// The enum value is passed to the pipeline context as an int. The result tells whether
        /// that part of the UI was marked for this pass.
        /// </summary>
        protected bool IsPipelineStateMaskNeedUpdate(
          FactionCreditDetailUITask.PipeLineStateMaskType state)
        {
          return this.m_currPipeLineCtx.IsNeedUpdate((int) state);
        }

        /// <summary>
        /// Adds the bit to the current pipeline context. The context must have been cached in
        /// InitFromStartOrResum first.
        /// </summary>
        protected void EnablePipelineStateMask(FactionCreditDetailUITask.PipeLineStateMaskType state)
        {
          this.m_currPipeLineCtx.AddUpdateMask((int) state);
        }

        /// <summary>
        /// Reward status is recomputed on every pass. The NPC map is built only on the init
        /// pipeline, and the level's reward range only when the faction changed. The neighbouring
        /// reward ids and unlockable shop items are computed only when the agreement panel is
        /// requested.
        /// </summary>
        protected override void UpdateDataCache()
        {
          this.GetEnouthCreditLevelRewardInfo(this.m_FactionLevel);
          if (this.m_currPipeLineCtx.m_isInitPipeLine)
            this.InitFactionLevelToNpcInfoByFactionID();
          if (this.IsPipelineStateMaskNeedUpdate(FactionCreditDetailUITask.PipeLineStateMaskType.FactionIdChanged))
            this.GetReardListByFactionLv(this.m_FactionLevel);
          if (!this.IsPipelineStateMaskNeedUpdate(FactionCreditDetailUITask.PipeLineStateMaskType.AgreementPanel))
            return;
          // These use the m_WaitedCreditInfoId just set by GetEnouthCreditLevelRewardInfo above,
          // so this step must follow that call.
          this.m_PreWaitedInfoId = this.GetPreLevelReardInfoID(this.m_WaitedCreditInfoId);
          this.m_NextWaitedCreditInfoId = this.GetNextLevelReardInfoID(this.m_IsCreditedAll, this.m_WaitedCreditInfoId);
          // Looks up the waited reward config by id to find its CreditNeed, which selects the shop
          // items.
          this.GetUnlockShopData(ConfigDataHelper.ConfigDataLoader.GetConfigDataFactionCreditLevelRewardInfo(this.m_WaitedCreditInfoId));
        }

        /// <summary>
        /// Draws only the parts whose mask bits are set: level buttons, NPC list, show animation,
        /// main panel data, then the agreement panel.
        /// </summary>
        protected override void UpdateView()
        {
          // Level buttons are set up from the clamped faction level and the selection stored for
          // this faction.
          if (this.IsPipelineStateMaskNeedUpdate(FactionCreditDetailUITask.PipeLineStateMaskType.Init))
            this.m_mainCtrl.InitCreditLevelButtonState(this.m_FactionLevel, this.m_CurSelectedCreditLevel);
          // The list is resized to the number of NPCs at the selected level. Each row is filled
          // later through OnTablRewardItemFill.
          if (this.IsPipelineStateMaskNeedUpdate(FactionCreditDetailUITask.PipeLineStateMaskType.FactionLevelChanged))
          {
            List<ConfigDataFactionCreditNpcInfo> creditNpcInfoList = this.GetFactionCreditNpcInfoList(this.m_FactionId, this.m_CurSelectedCreditLevel);
            this.m_mainCtrl.Refill(creditNpcInfoList.Count);
            // On the first pipeline only, the Neutral choose flag is set after a 0.1 second delay
            // through PostDelayTimeExecuteAction.
            if (this.m_currPipeLineCtx.m_isInitPipeLine)
              this.PostDelayTimeExecuteAction(() => this.m_mainCtrl.SetChooseFlag(FactionCreditLevel.FactionCreditLevel_Neutral), 0.1f);
          }
          // The register call is paired with the unregister in the completion callback, so the
          // show animation counts as a playing effect until it finishes.
          if (this.IsPipelineStateMaskNeedUpdate(FactionCreditDetailUITask.PipeLineStateMaskType.FactionIdChanged))
          {
            this.RegUpdateViewPlayingEffect(null, 0, null);
            CommonUIStateEffectProcess stateEffectProcess = this.GetHideOrShowActionMainUIProcess(true, false);
            this.PlayUIProcess(stateEffectProcess, true, (Process, bo) => this.UnregUpdateViewPlayingEffect(null, false), false);
          }
          // A missing credit value counts as 0. The currency is the one tied to the faction's
          // grand faction and is read as a long.
          if (this.IsPipelineStateMaskNeedUpdate(FactionCreditDetailUITask.PipeLineStateMaskType.MainPanel) || this.IsPipelineStateMaskNeedUpdate(FactionCreditDetailUITask.PipeLineStateMaskType.FactionIdChanged))
          {
            LogicBlockCharacterFactionBase logicBlockCharacterFaction = this.PlayerCtx.GetLBCharacterFaction();
            ICharacterFactionDataContainer factionDataContainer = this.PlayerCtx.GetCharacterFactionDC();
            float? creditByFactionId = factionDataContainer.GetCreditByFactionId(this.m_FactionId);
            float credit = !creditByFactionId.HasValue ? 0.0f : creditByFactionId.Value;
            GrandFaction grandFactionByFactionId = logicBlockCharacterFaction.GetGrandFactionByFactionId(this.m_FactionId);
            CurrencyType factionCurrencyByGrandFaction = logicBlockCharacterFaction.GetFactionCurrencyByGrandFaction(grandFactionByFactionId);
            long currencyByCurrencyType = (long) this.PlayerCtx.GetLBCharacter().GetCreditCurrencyByCurrencyType(factionCurrencyByGrandFaction);
            ConfigDataFactionCreditLevelInfo factionCreditLevelInfo = this.GetFactionCreditLevelInfo(this.m_FactionLevel);
            // The grand faction enum name without its "GrandFaction_" prefix is used as the flag
            // UI state name, so a member GrandFaction_Abc selects state "Abc".
            this.m_mainCtrl.FactionFlagGroupState.SetToUIStateExtra(grandFactionByFactionId.ToString().Replace("GrandFaction_", string.Empty), false, true, (Action<UIControllerBase>) null);
            List<ConfigDataFactionCreditNpcInfo> creditNpcInfoList = this.GetFactionCreditNpcInfoList(this.m_FactionId, this.m_CurSelectedCreditLevel);
            this.m_mainCtrl.UpdateView(this.m_FactionLevel, this.m_FactionId, factionCreditLevelInfo, credit, currencyByCurrencyType, creditNpcInfoList, this.m_CurLevelRewardInfoList, this.m_EnoughLevelRewardInfoList.Count, this.m_dynamicResCacheDict);
          }
          // The rest runs only when the agreement panel is requested. It closes the main panel and
          // fills the agreement controller.
          if (!this.IsPipelineStateMaskNeedUpdate(FactionCreditDetailUITask.PipeLineStateMaskType.AgreementPanel))
            return;
          // Switches to "Close" unless the current state is already named "Close". A null state is
          // also switched.
          if (this.m_mainCtrl.PanelUIState.GetCurrentUIState() == null || this.m_mainCtrl.PanelUIState.GetCurrentUIState() != null && !this.m_mainCtrl.PanelUIState.GetCurrentUIState().StateName.Equals("Close"))
            this.m_mainCtrl.PanelUIState.SetToUIStateExtra("Close", false, true, (Action<UIControllerBase>) null);
          GrandFaction agreementGrandFaction = this.PlayerCtx.GetLBCharacterFaction().GetGrandFactionByFactionId(this.m_FactionId);
          // Uses the same prefix stripping as the main panel flag, so both panels use the same
          // state name for a faction.
          string grandFactionStateName = agreementGrandFaction.ToString().Replace("GrandFaction_", string.Empty);
          this.m_FactionDetailUICtrl.UpdateView(this.m_FactionId, grandFactionStateName, this.m_CreditedLevelRewardInfoList.Count, this.m_IsCreditedAll, this.m_CurrentCreditCanSign, this.m_WaitedCreditInfoId, this.m_PreWaitedInfoId, this.m_NextWaitedCreditInfoId, this.m_NpcWaitedItemInfoList, this.m_dynamicResCacheDict);
        }

        /// <summary>
        /// Returning true makes the base pipeline gather and load the paths from
        /// CollectAllDynamicResForLoad.
        /// </summary>
        protected override bool IsNeedLoadDynamicRes()
        {
          return true;
        }

        /// <summary>
        /// Collects sprite paths for this pass. Each path is checked with Contains so it appears
        /// once, and empty paths are skipped.
        /// </summary>
        protected override List<string> CollectAllDynamicResForLoad()
        {
          List<string> stringList = new List<string>();
          if (this.IsPipelineStateMaskNeedUpdate(FactionCreditDetailUITask.PipeLineStateMaskType.FactionIdChanged))
          {
            // Goes over every credit level of the faction. The overload with one argument returns
            // the whole level map, or an empty map after logging an error.
            foreach (KeyValuePair<FactionCreditLevel, List<ConfigDataFactionCreditNpcInfo>> levelNpcs in this.GetFactionCreditNpcInfoList(this.m_FactionId))
            {
              // Levels above the player's clamped level are skipped, so only icons for reachable
              // NPC tiers are loaded.
              if (this.m_FactionLevel < levelNpcs.Key)
                continue;
              foreach (ConfigDataFactionCreditNpcInfo npcInfo in levelNpcs.Value)
              {
                // Loads three icons per NPC: its parent faction icon, its own faction icon, and
                // the square portrait from its talker resource.
                ConfigDataFactionInfo npcFactionInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataFactionInfo(npcInfo.FactionID);
                ConfigDataFactionInfo parentFactionInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataFactionInfo(npcFactionInfo.ParentFaction);
                string parentFactionIconPath = CommonUIUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/FunUIImages/FactionCredit/", parentFactionInfo.IconResPath);
                if (!string.IsNullOrEmpty(parentFactionIconPath) && !stringList.Contains(parentFactionIconPath))
                  stringList.Add(parentFactionIconPath);
                string npcFactionIconPath = CommonUIUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/FunUIImages/FactionCredit/", npcFactionInfo.IconResPath);
                if (!string.IsNullOrEmpty(npcFactionIconPath) && !stringList.Contains(npcFactionIconPath))
                  stringList.Add(npcFactionIconPath);
                ConfigDataNpcTalkerResInfo configDataNpcTalkerResInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcTalkerResInfo(ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcTalkerInfo(npcInfo.NpcId).ResId);
                string squareIconSpriteResFullPath = NpcUIHelper.GetSquareIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/UIImages/Character/", configDataNpcTalkerResInfo.ResPath);
                if (!string.IsNullOrEmpty(squareIconSpriteResFullPath) && !stringList.Contains(squareIconSpriteResFullPath))
                  stringList.Add(squareIconSpriteResFullPath);
              }
            }
          }
          // Icons for the drop items of the waited reward. The list is null until
          // GetUnlockShopData has run once.
          if (this.IsPipelineStateMaskNeedUpdate(FactionCreditDetailUITask.PipeLineStateMaskType.AgreementPanel) && this.m_NpcWaitedItemInfoList != null)
          {
            foreach (ConfigDataNpcShopItemInfo shopItem in this.m_NpcWaitedItemInfoList)
            {
              StoreItemType type = shopItem.Type;
              object itemConfigData = ClientStoreItemBaseHelper.GetItemConfigData(shopItem.Type, shopItem.ConfigID);
              string itemIconResFullPath1 = ClientStoreItemBaseHelper.GetItemIconResFullPathWithConfigInfo(type, itemConfigData);
              if (!string.IsNullOrEmpty(itemIconResFullPath1) && !stringList.Contains(itemIconResFullPath1))
                stringList.Add(itemIconResFullPath1);
              string itemLeftBottomIconResFullPath = ClientStoreItemBaseHelper.GetItemLeftBottomIconResFullPath(type, itemConfigData);
              if (!string.IsNullOrEmpty(itemLeftBottomIconResFullPath) && !stringList.Contains(itemLeftBottomIconResFullPath))
                stringList.Add(itemLeftBottomIconResFullPath);
              RankType itemRankLevel = ClientStoreItemBaseHelper.GetItemRankLevel(itemConfigData);
              string itemRankLevelResFullPath = ClientStoreItemBaseHelper.GetItemRankLevelResFullPath(itemRankLevel);
              if (!string.IsNullOrEmpty(itemRankLevelResFullPath) && !stringList.Contains(itemRankLevelResFullPath))
                stringList.Add(itemRankLevelResFullPath);
              SubRankType itemSubRankLevel = ClientStoreItemBaseHelper.GetItemSubRankLevel(itemConfigData);
              string itemSubRankLevelResFullPath = ClientStoreItemBaseHelper.GetItemSubRankLevelResFullPath(itemSubRankLevel);
              if (!string.IsNullOrEmpty(itemSubRankLevelResFullPath) && !stringList.Contains(itemSubRankLevelResFullPath))
                stringList.Add(itemSubRankLevelResFullPath);
              ShipSizeType itemSizeType = ClientStoreItemBaseHelper.GetItemSizeType(type, itemConfigData);
              string itemSizeTypeResFullPath = ClientStoreItemBaseHelper.GetItemSizeTypeResFullPath(itemSizeType);
              if (!string.IsNullOrEmpty(itemSizeTypeResFullPath) && !stringList.Contains(itemSizeTypeResFullPath))
                stringList.Add(itemSizeTypeResFullPath);
              string itemIconResFullPath2 = ClientStoreItemBaseHelper.GetItemIconResFullPathWithConfigInfo(type, itemConfigData);
              if (!string.IsNullOrEmpty(itemIconResFullPath2))
                stringList.Add(itemIconResFullPath2);
            }
          }
          return stringList;
        }

        /// <summary>
        /// After the base creates the controllers, they are taken by index in descriptor order. The
        /// agreement panel starts closed, and the event handlers are bound last.
        /// </summary>
        protected override void InitAllUIControllers()
        {
          base.InitAllUIControllers();
          // A non-empty array is treated as holding both controllers, since index 1 is read here
          // as well.
          if (this.m_uiCtrlArray.Length != 0)
          {
            this.m_mainCtrl = this.m_uiCtrlArray[0] as FactionCreditDetailUIController;
            this.m_FactionDetailUICtrl = this.m_uiCtrlArray[1] as FactionCreditFactionDetailInfoUIController;
            this.m_FactionDetailUICtrl.PanelUIState.SetToUIStateExtra("Close", false, true, (Action<UIControllerBase>) null);
          }
          this.RegisterUIEvent();
        }

        /// <summary>
        /// Binds the buttons by name on both controllers. CloseButton on the agreement panel shares
        /// the main close handler. The four grade toggles map to Neutral, P1, P2 and P3. The events
        /// use +=, so each call adds one more subscription.
        /// </summary>
        protected void RegisterUIEvent()
        {
          this.m_mainCtrl.SetButtonClickListener("BackButton", new Action<UIControllerBase>(this.OnMainBackButtonClick));
          this.m_mainCtrl.SetButtonClickListener("CloseButton", new Action<UIControllerBase>(this.OnMainCloseButtonClick));
          this.m_mainCtrl.SetButtonClickListener("ShopButton", new Action<UIControllerBase>(this.OnMainShopButtonClick));
          this.m_mainCtrl.SetButtonClickListener("LeaveButton", new Action<UIControllerBase>(this.OnMainLeaveButtonClick));
          this.m_mainCtrl.SetButtonClickListener("AgreementButton", new Action<UIControllerBase>(this.OnAgreementButtonClick));
          this.m_mainCtrl.SetButtonClickListener("PlaceTextToStartMap", new Action<UIControllerBase>(this.OnGoToStarMapButtonClick));
          this.m_FactionDetailUICtrl.SetButtonClickListener("BackButton", new Action<UIControllerBase>(this.OnAgreementButtonBackClick));
          this.m_FactionDetailUICtrl.SetButtonClickListener("CloseButton", new Action<UIControllerBase>(this.OnMainCloseButtonClick));
          this.m_FactionDetailUICtrl.SetButtonClickListener("SignButton", new Action<UIControllerBase>(this.OnAgreementSignButtonClick));
          this.m_mainCtrl.SetButtonClickListener("Grade01Toggle", ctr => this.OnAgreementNpcClick(FactionCreditLevel.FactionCreditLevel_Neutral, ctr));
          this.m_mainCtrl.SetButtonClickListener("Grade02Toggle", ctr => this.OnAgreementNpcClick(FactionCreditLevel.FactionCreditLevel_P1, ctr));
          this.m_mainCtrl.SetButtonClickListener("Grade03Toggle", ctr => this.OnAgreementNpcClick(FactionCreditLevel.FactionCreditLevel_P2, ctr));
          this.m_mainCtrl.SetButtonClickListener("Grade04Toggle", ctr => this.OnAgreementNpcClick(FactionCreditLevel.FactionCreditLevel_P3, ctr));
          this.m_mainCtrl.OnEventLittleNpcFlagClick += new Action<int, FactionCreditLevel, int>(this.OnLittleFactionButtonClick);
          // This binds the two-argument overload, which returns the stored NPC index for a faction
          // and level.
          this.m_mainCtrl.OnEventGetLittleNpcFlag += new Func<int, FactionCreditLevel, int>(this.GetSelectFactionCreditUIData);
          this.m_FactionDetailUICtrl.EventOnDropItemClick += new Action<ConfigDataNpcShopItemInfo, int>(this.OnDropItemClick);
          this.m_mainCtrl.OnEventNpcInfoMenuItem += new Action<UIControllerBase>(this.OnTablRewardItemFill);
        }

        /// <summary>
        /// Fills one list row with the NPC at its index for the selected level. Rows past the end
        /// of the list are left untouched.
        /// </summary>
        private void OnTablRewardItemFill(UIControllerBase ctrl)
        {
          FactionCreditNpcInfoMenuItemUIController itemUiController = ctrl as FactionCreditNpcInfoMenuItemUIController;
          int itemIndex = itemUiController.GetItemIndex();
          List<ConfigDataFactionCreditNpcInfo> creditNpcInfoList = this.GetFactionCreditNpcInfoList(this.m_FactionId, this.m_CurSelectedCreditLevel);
          if (itemIndex >= creditNpcInfoList.Count)
            return;
          // After a level change the first row is shown as chosen and the others as normal. On
          // other passes every row is set to normal.
          if (this.IsPipelineStateMaskNeedUpdate(FactionCreditDetailUITask.PipeLineStateMaskType.FactionLevelChanged))
            itemUiController.PanelUIState.SetToUIStateExtra(itemIndex == 0 ? "Choose" : "Normal", false, true, (Action<UIControllerBase>) null);
          else
            itemUiController.PanelUIState.SetToUIStateExtra("Normal", false, true, (Action<UIControllerBase>) null);
          itemUiController.UpdateView(creditNpcInfoList[itemIndex], this.m_dynamicResCacheDict);
        }

        /// <summary>
        /// Returning true makes every pipeline pass call UpdateDataCache.
        /// </summary>
        protected override bool IsNeedUpdateDataCache()
        {
          return true;
        }

        /// <summary>
        /// Clicking the item that the popup already shows drops the popup handle. Any other item
        /// opens a popup at the zero position on the right. Clicks are ignored while UI input is
        /// disabled.
        /// </summary>
        private void OnDropItemClick(ConfigDataNpcShopItemInfo itemInfo, int itemIndex)
        {
          if (!this.IsUIInputEnable)
            return;
          Vector3 zero = Vector3.zero;
          ItemSimpleInfoUITask.PositionType type = ItemSimpleInfoUITask.PositionType.OnRight;
          if (this.m_itemSimpleInfoUITask != null && this.m_itemSimpleInfoUITask.IsTheSameItem(itemInfo.Type, itemInfo.ConfigID))
          {
            this.CloseItemSimpleInfoPanel();
          }
          else
          {
            ItemInfo selectedItemInfo = new ItemInfo() { m_configId = itemInfo.ConfigID, m_type = itemInfo.Type };
            this.ShowItemSimpleInfoPanel(selectedItemInfo, zero, type);
          }
        }

        /// <summary>
        /// Only clears the handle, so the next click on the same item opens the popup again.
        /// </summary>
        protected void CloseItemSimpleInfoPanel()
        {
          this.m_itemSimpleInfoUITask = null;
        }

        /// <summary>
        /// Wraps the config id and type in a FakeLBStoreItem and starts the popup task. All of the
        /// popup's events are unregistered when it starts.
        /// </summary>
        protected void ShowItemSimpleInfoPanel(
          ItemInfo itemInfo,
          Vector3 pos,
          ItemSimpleInfoUITask.PositionType type)
        {
          if (itemInfo == null)
            return;
          FakeLBStoreItem fakeLbStoreItem = new FakeLBStoreItem(itemInfo);
          string itemButtonParams = "NoButton";
          // Both branches leave the parameter as "NoButton".
          if (!ClientStoreItemBaseHelper.IsItemHasDetailInfo(fakeLbStoreItem))
          {
            itemButtonParams = "NoButton";
          }
          this.m_itemSimpleInfoUITask = ItemSimpleInfoUITask.StartItemSimpleInfoUITask(fakeLbStoreItem, this.CurrentIntent, true, pos, itemButtonParams, type, false, null, null, true, true, true);
          if (this.m_itemSimpleInfoUITask == null)
            return;
          this.m_itemSimpleInfoUITask.UnregisterAllEvent();
        }

        /// <summary>
        /// Only sets the agreement bit and reruns the pipeline. UpdateDataCache and UpdateView then
        /// compute and show the agreement data.
        /// </summary>
        private void OnAgreementButtonClick(UIControllerBase ctr)
        {
          this.EnablePipelineStateMask(FactionCreditDetailUITask.PipeLineStateMaskType.AgreementPanel);
          this.StartUpdatePipeLine(null, false, false, true, null);
        }

        /// <summary>
        /// Empties the reward and shop lists so the next pass rebuilds them, then resets the level
        /// buttons through ClearLevelButtonState with P5 and true.
        /// </summary>
        protected override void ClearContextOnPause()
        {
          base.ClearContextOnPause();
          if (this.m_EnoughLevelRewardInfoList != null)
            this.m_EnoughLevelRewardInfoList.Clear();
          if (this.m_CurLevelRewardInfoList != null)
            this.m_CurLevelRewardInfoList.Clear();
          if (this.m_CreditedLevelRewardInfoList != null)
            this.m_CreditedLevelRewardInfoList.Clear();
          if (this.m_NpcWaitedItemInfoList != null)
            this.m_NpcWaitedItemInfoList.Clear();
          // Runs on each pause and assumes m_mainCtrl has already been assigned.
          this.m_mainCtrl.ClearLevelButtonState(FactionCreditLevel.FactionCreditLevel_P5, true);
        }

        /// <summary>
        /// Closes the agreement panel, refreshes the main panel data, then switches the main panel
        /// back to "Show".
        /// </summary>
        private void OnAgreementButtonBackClick(UIControllerBase ctr)
        {
          this.m_FactionDetailUICtrl.PanelUIState.SetToUIStateExtra("Close", false, true, (Action<UIControllerBase>) null);
          this.EnablePipelineStateMask(FactionCreditDetailUITask.PipeLineStateMaskType.MainPanel);
          this.StartUpdatePipeLine(null, false, false, true, null);
          this.m_mainCtrl.PanelUIState.SetToUIStateExtra("Show", false, true, (Action<UIControllerBase>) null);
        }

        /// <summary>
        /// Claims the waited reward. It does nothing once every reward is claimed. Without enough
        /// credit it shows a tip with the needed credit. Otherwise it sends the claim request and
        /// refreshes the agreement panel when the request succeeds.
        /// </summary>
        private void OnAgreementSignButtonClick(UIControllerBase ctr)
        {
          if (this.m_IsCreditedAll)
            return;
          if (this.m_CurrentCreditCanSign)
          {
            GrandFaction factionGrandFaction = this.PlayerCtx.GetLBCharacterFaction().GetGrandFactionByFactionId(this.m_FactionId);
            // The grand faction is sent as its integer value with the reward id. The request
            // starts only after the stop handler has been attached.
            FactionCreditLevelRewarReqTask reqTask = new FactionCreditLevelRewarReqTask(this.m_WaitedCreditInfoId, (int) factionGrandFaction);
            reqTask.EventOnStop += task =>
            {
              FactionCreditLevelRewarReqTask creditLevelRewarReqTask = task as FactionCreditLevelRewarReqTask;
              // A network error is only logged. A non-zero result code shows the matching error
              // tip. Only a zero result goes on to the success tips and the refresh.
              if (creditLevelRewarReqTask.IsNetworkError)
                Debug.LogError(string.Format("FactionCreditLevelRewarReqTask return error !! errorCode:{0}", creditLevelRewarReqTask.SetReqResult));
              else if (creditLevelRewarReqTask.SetReqResult != 0)
              {
                TipWindowUITask.ShowTipWindowWithErrorCode(creditLevelRewarReqTask.SetReqResult, true);
              }
              else
              {
                ConfigDataFactionCreditLevelRewardInfo rewardInfoById = ConfigDataHelper.ConfigDataLoader.GetConfigDataFactionCreditLevelRewardInfo(this.m_WaitedCreditInfoId);
                string inDefaultStringTable = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(rewardInfoById.NameStrKey);
                string formatWithId = string.Format(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_FactionCreditGetDealTip, new object[0]), inDefaultStringTable);
                TipWindowUITask.ShowTipWindow(formatWithId);
                // Reward items that belong to other factions are not announced.
                foreach (CreditRewardItemInfo storeItem in rewardInfoById.StoreItemList)
                {
                  if (storeItem.FactionId == this.m_FactionId)
                    TipWindowUITask.ShowTipWindow(StringFormatUtil.GetCreditRewardItemInfoString(storeItem));
                }
                // The level is read again after signing. If it differs from the cached level, a
                // level-up tip with the new level name is shown, and m_FactionLevel takes the new
                // level.
                FactionCreditLevel lv = FactionCreditDetailUITask.GetFactionLevelByFactionIDProxy(this.m_FactionId, false);
                if (this.m_FactionLevel != lv)
                {
                  this.m_FactionLevel = lv;
                  ConfigDataFactionInfo configDataFactionInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataFactionInfo(this.m_FactionId);
                  string factionName = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(configDataFactionInfo.NameStrKey);
                  ConfigDataFactionCreditLevelInfo factionCreditLevelInfo = this.GetFactionCreditLevelInfo(lv);
                  string levelName = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(factionCreditLevelInfo.NameStrKey);
                  string stringInStringTableWithId = string.Format(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_FactionCreditLevelCurTip, new object[0]), factionName, levelName);
                  TipWindowUITask.ShowTipWindow(stringInStringTableWithId);
                }
                // Refreshing the agreement panel reruns the reward scan, which moves
                // m_WaitedCreditInfoId to the next unclaimed reward.
                this.EnablePipelineStateMask(FactionCreditDetailUITask.PipeLineStateMaskType.AgreementPanel);
                this.StartUpdatePipeLine(null, false, false, true, null);
              }
            };
            reqTask.Start(null, null);
          }
          else
          {
            // The tip's format argument is the waited reward's CreditNeed.
            ConfigDataFactionCreditLevelRewardInfo waitedRewardInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataFactionCreditLevelRewardInfo(this.m_WaitedCreditInfoId);
            TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_FactionCreditLevelForTradePurchase, new object[1]
            {
              waitedRewardInfo.CreditNeed
            }));
          }
        }

        /// <summary>
        /// With real false, any level below Neutral is raised to Neutral, so a negative standing
        /// shows as Neutral. With real true the level comes back as read. It needs a
        /// ProjectXPlayerContext in GameManager.
        /// </summary>
        public static FactionCreditLevel GetFactionLevelByFactionIDProxy(
          int factionId,
          bool real = false)
        {
          ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
          FactionCreditLevel factionCreditLevel = playerContext.GetLBCharacterFaction().GetCreditLevelByFactionId(factionId);
          return !real ? (factionCreditLevel >= FactionCreditLevel.FactionCreditLevel_Neutral ? factionCreditLevel : FactionCreditLevel.FactionCreditLevel_Neutral) : factionCreditLevel;
        }

        /// <summary>
        /// Stores which NPC was picked for that faction and level in the static cache, then redraws
        /// the main panel so the choice shows.
        /// </summary>
        private void OnLittleFactionButtonClick(int factionId, FactionCreditLevel lv, int itemIndex)
        {
          this.SetSelectFactionCreditUIData(factionId, lv, itemIndex);
          this.EnablePipelineStateMask(FactionCreditDetailUITask.PipeLineStateMaskType.MainPanel);
          this.StartUpdatePipeLine(null, false, false, true, null);
        }

        /// <summary>
        /// A level at or below the player's level becomes the new selection, unless it is already
        /// selected. A higher level shows a tip naming the required level.
        /// </summary>
        private void OnAgreementNpcClick(FactionCreditLevel cl, UIControllerBase ctr)
        {
          if (cl <= this.m_FactionLevel)
          {
            if (cl == this.m_CurSelectedCreditLevel)
              return;
            // Goes through the m_CurSelectedCreditLevel setter, so the choice is written into the
            // static cache for this faction.
            this.m_CurSelectedCreditLevel = cl;
            this.m_mainCtrl.SetCreditLevelButtonChooseState(cl, this.m_FactionLevel);
            this.EnablePipelineStateMask(FactionCreditDetailUITask.PipeLineStateMaskType.FactionLevelChanged);
            this.EnablePipelineStateMask(FactionCreditDetailUITask.PipeLineStateMaskType.MainPanel);
            this.StartUpdatePipeLine(null, false, false, true, null);
          }
          else
          {
            ConfigDataFactionCreditLevelInfo factionCreditLevelInfo = this.GetFactionCreditLevelInfo(cl);
            string levelName = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(factionCreditLevelInfo.NameStrKey);
            TipWindowUITask.ShowTipWindow(string.Format(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_FactionCreditLevelRequireTip, new object[0]), levelName));
          }
        }

        /// <summary>
        /// Pauses first, then returns to the previous intent. Nothing is returned to when the
        /// intent is not returnable.
        /// </summary>
        private void OnMainBackButtonClick(UIControllerBase ctr)
        {
          this.Pause();
          UIIntentReturnable currIntent = this.m_currIntent as UIIntentReturnable;
          if (currIntent == null)
            return;
          UIManager.Instance.ReturnUITask(currIntent.PrevTaskIntent, null);
        }

        /// <summary>
        /// Plays the hide animation first. When it ends, the task pauses and returns two steps
        /// back, to the intent before the previous one.
        /// </summary>
        private void OnMainCloseButtonClick(UIControllerBase ctr)
        {
          Debug.Log("ActionPlanManagerUITask::OnCloseButtonClick");
          this.PlayUIProcess(this.GetHideOrShowActionMainUIProcess(false, false), true, (process, result) =>
          {
            this.Pause();
            UIIntent prevTaskIntent = (this.m_currIntent as UIIntentReturnable).PrevTaskIntent;
            if (prevTaskIntent == null)
              return;
            UIManager.Instance.ReturnUITask((prevTaskIntent as UIIntentReturnable).PrevTaskIntent, null);
          }, false);
        }

        /// <summary>
        /// State 0 means shop.
        /// </summary>
        private void OnMainShopButtonClick(UIControllerBase ctr)
        {
          this.EnterOutSideByState(0);
        }

        /// <summary>
        /// State 1 means leave.
        /// </summary>
        private void OnMainLeaveButtonClick(UIControllerBase ctr)
        {
          this.EnterOutSideByState(1);
        }

        /// <summary>
        /// Acts on the NPC chosen at the selected level. In space it flies to the NPC's station.
        /// When docked at that same station it opens the faction shop (0) or the NPC list dialog
        /// (1). Otherwise it strikes to the station.
        /// </summary>
        private void EnterOutSideByState(int enterState)
        {
          List<ConfigDataFactionCreditNpcInfo> npcInfoList = this.GetFactionCreditNpcInfoList(this.m_FactionId, this.m_CurSelectedCreditLevel);
          if (npcInfoList.Count <= 0)
            return;
          // The index comes from the main controller's choose flag for the selected level.
          ConfigDataFactionCreditNpcInfo factionCreditNpcInfo = npcInfoList[this.m_mainCtrl.GetChooseFlagItemIndex(this.m_CurSelectedCreditLevel)];
          if (factionCreditNpcInfo == null)
            return;
          int solarSystemId = this.PlayerCtx.GetLBCharacter().GetSolarSystemId();
          int spaceStationId = this.PlayerCtx.GetLBCharacter().GetSpaceStationId();
          // In space, a target in the current solar system uses StrikeInSpace. A target in another
          // system uses StrikeForCelestial with this task as the strike source.
          if (this.PlayerCtx.GetLBCharacter().IsInSpace())
          {
            if (solarSystemId == factionCreditNpcInfo.SolarSystemId)
            {
              this.Pause();
              CommonStrikeUtil.StrikeInSpace(NavigationNodeType.EnterSpaceStation, factionCreditNpcInfo.SolarSystemId, factionCreditNpcInfo.SpaceStationId, 0UL, 0, 0U, null, null, null);
            }
            else
            {
              this.Pause();
              CommonStrikeUtil.StrikeForCelestial(this, NavigationNodeType.EnterSpaceStation, factionCreditNpcInfo.SpaceStationId, factionCreditNpcInfo.SolarSystemId, 0U, this.m_backgroundManager);
            }
          }
          else
          {
            if (solarSystemId == factionCreditNpcInfo.SolarSystemId && spaceStationId == factionCreditNpcInfo.SpaceStationId)
            {
              // Here the task is paused through the shop's callback, not before the shop opens.
              if (enterState == 0)
                NpcShopMainUITask.StartNpcShopMainUITaskWithOutDialog_Defult(NpcShopFlag.NpcShopFlag_FactionNpcShow, this.m_currIntent, () => this.Pause(), this.m_backgroundManager, null);
              if (enterState == 1)
                NpcListDialogUITask.ShowNpcListDialog(SpaceStationRoomType.SpaceStationRoomType_HeadQuarter, this.m_currIntent, factionCreditNpcInfo.NpcId, end =>
                {
                  if (!end)
                    return;
                  this.Pause();
                }, this.m_backgroundManager);
            }
            else
            {
              this.Pause();
              CommonStrikeUtil.StrikeForCelestial(this, NavigationNodeType.EnterSpaceStation, factionCreditNpcInfo.SpaceStationId, factionCreditNpcInfo.SolarSystemId, 0U, this.m_backgroundManager);
            }
          }
        }

        /// <summary>
        /// Opens the star map on the chosen NPC's solar system, coloured by security level, with
        /// the player's current system as the start.
        /// </summary>
        private void OnGoToStarMapButtonClick(UIControllerBase controllerBase)
        {
          List<ConfigDataFactionCreditNpcInfo> npcInfoList = this.GetFactionCreditNpcInfoList(this.m_FactionId, this.m_CurSelectedCreditLevel);
          if (npcInfoList.Count <= 0)
            return;
          ConfigDataFactionCreditNpcInfo factionCreditNpcInfo = npcInfoList[this.m_mainCtrl.GetChooseFlagItemIndex(this.m_CurSelectedCreditLevel)];
          if (factionCreditNpcInfo == null)
            return;
          StarMapManagerUITask.StartStarMapForStarfieldUITask(this.m_currIntent, factionCreditNpcInfo.SolarSystemId, this.PlayerCtx.CurrSolarSystemId, factionCreditNpcInfo.SolarSystemId, GEBrushType.GEBrushType_SecurityLevel, null, 0, false, null, false, 0, 0UL, null);
        }

        /// <summary>
        /// Wraps the main controller's show or hide process in a parallel process, so callers can
        /// play it and get one completion callback.
        /// </summary>
        private CommonUIStateEffectProcess GetHideOrShowActionMainUIProcess(
          bool isShow,
          bool isImmeditae)
        {
          CommonUIStateEffectProcess stateEffectProcess = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, new UIPlayingEffectInfo[0]);
          UIProcess panelShowOrHideProcess = this.m_mainCtrl.GetPanelShowOrHideProcess(isShow, isImmeditae);
          stateEffectProcess.AddChild(panelShowOrHideProcess);
          return stateEffectProcess;
        }

        /// <summary>
        /// Groups every credit NPC config under the parent faction of its faction, then by the
        /// NPC's level. Each level bucket is created even when its NPC is filtered out, so later
        /// lookups find an empty list instead of logging an error.
        /// </summary>
        private void InitFactionLevelToNpcInfoByFactionID()
        {
          foreach (KeyValuePair<int, ConfigDataFactionCreditNpcInfo> current in ConfigDataHelper.ConfigDataLoader.GetAllConfigDataFactionCreditNpcInfo())
          {
            ConfigDataFactionInfo configDataFactionInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataFactionInfo(current.Value.FactionID);
            int key = configDataFactionInfo.ParentFaction;
            if (this.m_NpcInfoByFactionIDAndCreditLevel == null)
              this.m_NpcInfoByFactionIDAndCreditLevel = new Dictionary<int, Dictionary<FactionCreditLevel, List<ConfigDataFactionCreditNpcInfo>>>();
            if (!this.m_NpcInfoByFactionIDAndCreditLevel.ContainsKey(key))
              this.m_NpcInfoByFactionIDAndCreditLevel.Add(key, new Dictionary<FactionCreditLevel, List<ConfigDataFactionCreditNpcInfo>>());
            if (!this.m_NpcInfoByFactionIDAndCreditLevel[key].ContainsKey(current.Value.Level))
              this.m_NpcInfoByFactionIDAndCreditLevel[key].Add(current.Value.Level, new List<ConfigDataFactionCreditNpcInfo>());
            // An NPC is kept when the grand faction's integer value is at most 5, or when its
            // level is P3 or below. Higher-level NPCs of other grand factions are dropped.
            if ((int) this.PlayerCtx.GetLBCharacterFaction().GetGrandFactionByFactionId(key) <= 5 || current.Value.Level <= FactionCreditLevel.FactionCreditLevel_P3)
              this.m_NpcInfoByFactionIDAndCreditLevel[key][current.Value.Level].Add(current.Value);
          }
        }

        /// <summary>
        /// Returns the stored list for a faction and level. When the faction or level is missing,
        /// it logs an error and returns a new empty list that is not stored in the map.
        /// </summary>
        private List<ConfigDataFactionCreditNpcInfo> GetFactionCreditNpcInfoList(
          int factionId,
          FactionCreditLevel curLevel)
        {
          if (this.m_NpcInfoByFactionIDAndCreditLevel.ContainsKey(factionId))
          {
            if (this.m_NpcInfoByFactionIDAndCreditLevel[factionId].ContainsKey(curLevel))
              return this.m_NpcInfoByFactionIDAndCreditLevel[factionId][curLevel];
            Debug.LogError(" FactionCreditNpcInfoConfig is Null " + factionId + "  " + curLevel);
            return new List<ConfigDataFactionCreditNpcInfo>();
          }
          Debug.LogError(" FactionCreditNpcInfoConfig is Null " + factionId);
          return new List<ConfigDataFactionCreditNpcInfo>();
        }

        /// <summary>
        /// Returns the whole level map of a faction, or an empty map after logging an error.
        /// </summary>
        private Dictionary<FactionCreditLevel, List<ConfigDataFactionCreditNpcInfo>> GetFactionCreditNpcInfoList(
          int factionId)
        {
          if (this.m_NpcInfoByFactionIDAndCreditLevel.ContainsKey(factionId))
            return this.m_NpcInfoByFactionIDAndCreditLevel[factionId];
          Debug.LogError(" FactionCreditNpcInfoConfig is Null " + factionId);
          return new Dictionary<FactionCreditLevel, List<ConfigDataFactionCreditNpcInfo>>();
        }

        /// <summary>
        /// The inner lists and maps are cleared before the outer dictionary, so nothing still
        /// refers to stale NPC data.
        /// </summary>
        private void ClearFactionLevelToNpcInfo()
        {
          foreach (Dictionary<FactionCreditLevel, List<ConfigDataFactionCreditNpcInfo>> npcInfoByLevel in this.m_NpcInfoByFactionIDAndCreditLevel.Values)
          {
            foreach (List<ConfigDataFactionCreditNpcInfo> configDataFactionCreditNpcInfoList in npcInfoByLevel.Values)
              configDataFactionCreditNpcInfoList.Clear();
            npcInfoByLevel.Clear();
          }
          this.m_NpcInfoByFactionIDAndCreditLevel.Clear();
        }

        /// <summary>
        /// Recomputes reward state for m_FactionId: which rewards are claimed, which are claimable
        /// and affordable, the first unclaimed reward, and whether it can be signed now. A missing
        /// credit value counts as 0. The factionLv argument only selects the level info whose
        /// MaxValue limits claimability.
        /// </summary>
        private void GetEnouthCreditLevelRewardInfo(FactionCreditLevel factionLv)
        {
          if (this.m_EnoughLevelRewardInfoList == null)
            this.m_EnoughLevelRewardInfoList = new List<ConfigDataFactionCreditLevelRewardInfo>();
          this.m_EnoughLevelRewardInfoList.Clear();
          if (this.m_CreditedLevelRewardInfoList == null)
            this.m_CreditedLevelRewardInfoList = new List<int>();
          this.m_CreditedLevelRewardInfoList.Clear();
          ICharacterFactionDataContainer characterFactionDc = this.PlayerCtx.GetCharacterFactionDC();
          float? creditByFactionId = characterFactionDc.GetCreditByFactionId(this.m_FactionId);
          float credit = !creditByFactionId.HasValue ? 0.0f : creditByFactionId.Value;
          Dictionary<int, FactionCreditLevelRewardInfo> factionCreditLevelRewardInfo = this.PlayerCtx.GetCharacterFactionDC().GetFactionCreditLevelRewardInfo(this.m_FactionId);
          Dictionary<int, ConfigDataFactionCreditLevelRewardInfo> creditLevelRewardInfo = ConfigDataHelper.ConfigDataLoader.GetAllConfigDataFactionCreditLevelRewardInfo();
          ConfigDataFactionCreditLevelInfo factionCreditLevelInfo = this.GetFactionCreditLevelInfo(factionLv);
          this.m_IsCreditedAll = true;
          bool isWaitedIdFound = false;
          // Example: rewards 1, 2, 3 need 100, 200 and 300, records are {1 claimed, 2 unclaimed},
          // credit is 250 and MaxValue is 299. Reward 1 goes to the claimed list. Reward 2 becomes
          // the waited reward and is affordable. Reward 3 has no record and is claimable but costs
          // too much. So there is one affordable reward, and signing is allowed because 200 ≤ 250.
          bool isClaimable = false;
          // Reward configs are walked in dictionary enumeration order. The first entry that has no
          // player record, or that has a record not yet claimed, becomes m_WaitedCreditInfoId.
          // isClaimable is reset for each config. A config whose isClaimable is true and whose CreditNeed is
          // at most the current credit goes into m_EnoughLevelRewardInfoList.
          foreach (KeyValuePair<int, ConfigDataFactionCreditLevelRewardInfo> current in creditLevelRewardInfo)
          {
            isClaimable = false;
            if (factionCreditLevelRewardInfo != null && factionCreditLevelRewardInfo.Count > 0)
            {
              if (!factionCreditLevelRewardInfo.ContainsKey(current.Key))
              {
                isClaimable = true;
                this.m_IsCreditedAll = false;
                if (!isWaitedIdFound)
                {
                  isWaitedIdFound = true;
                  this.m_WaitedCreditInfoId = current.Key;
                }
              }
              else
              {
                bool bRewardGet = factionCreditLevelRewardInfo[current.Key].m_bRewardGet;
                if (bRewardGet)
                {
                  this.m_CreditedLevelRewardInfoList.Add(current.Key);
                }
                else
                {
                  this.m_IsCreditedAll = false;
                  // An unclaimed record only raises isClaimable when its CreditNeed is within the
                  // current standing level's MaxValue. A missing record raises it regardless.
                  if (current.Value.CreditNeed <= factionCreditLevelInfo.MaxValue)
                    isClaimable = true;
                  if (!isWaitedIdFound)
                  {
                    isWaitedIdFound = true;
                    this.m_WaitedCreditInfoId = current.Key;
                  }
                }
              }
            }
            else
            {
              // With no player records at all, every config is claimable and the waited id is set
              // to 1 on each pass through the loop.
              this.m_WaitedCreditInfoId = 1;
              this.m_IsCreditedAll = false;
              isClaimable = true;
            }
            if (isClaimable && current.Value.CreditNeed <= credit)
              this.m_EnoughLevelRewardInfoList.Add(current.Value);
          }
          // When all rewards are claimed, the waited id becomes the config count, for example 5
          // for five configs. Otherwise CanSign looks up the waited id in the config dictionary
          // and compares its CreditNeed with the credit.
          if (this.m_IsCreditedAll)
          {
            this.m_CurrentCreditCanSign = false;
            this.m_WaitedCreditInfoId = creditLevelRewardInfo.Count;
          }
          else
            this.m_CurrentCreditCanSign = creditLevelRewardInfo[this.m_WaitedCreditInfoId].CreditNeed <= credit;
        }

        /// <summary>
        /// Example: 3 gives 2, and both 1 and 0 give 1, so the result is never below 1.
        /// </summary>
        private int GetPreLevelReardInfoID(int currId)
        {
          return currId - 1 > 0 ? currId - 1 : 1;
        }

        /// <summary>
        /// With result true the cap is the number of player reward records. Otherwise the cap is
        /// the number of reward configs. Example: id 4 with 4 configs stays 4, and id 2 gives 3.
        /// </summary>
        private int GetNextLevelReardInfoID(bool result, int currId)
        {
          if (result)
          {
            Dictionary<int, FactionCreditLevelRewardInfo> factionCreditLevelRewardInfo = this.PlayerCtx.GetCharacterFactionDC().GetFactionCreditLevelRewardInfo(this.m_FactionId);
            return currId + 1 > factionCreditLevelRewardInfo.Count ? factionCreditLevelRewardInfo.Count : currId + 1;
          }
          Dictionary<int, ConfigDataFactionCreditLevelRewardInfo> levelRewardInfo = ConfigDataHelper.ConfigDataLoader.GetAllConfigDataFactionCreditLevelRewardInfo();
          return currId + 1 > levelRewardInfo.Count ? levelRewardInfo.Count : currId + 1;
        }

        /// <summary>
        /// Linear search over the level configs. It returns null when no config has that level, and
        /// callers read MinValue, MaxValue or NameStrKey from the result.
        /// </summary>
        private ConfigDataFactionCreditLevelInfo GetFactionCreditLevelInfo(FactionCreditLevel lv)
        {
          foreach (KeyValuePair<int, ConfigDataFactionCreditLevelInfo> current in ConfigDataHelper.ConfigDataLoader.GetAllConfigDataFactionCreditLevelInfo())
          {
            if (current.Value.FactionCreditLevel == lv)
              return current.Value;
          }
          return null;
        }

        /// <summary>
        /// Collects the shop items tied to this faction whose required credit equals the reward's
        /// CreditNeed. Both sides are compared as long. It returns the same list instance kept in
        /// m_NpcWaitedItemInfoList.
        /// </summary>
        private List<ConfigDataNpcShopItemInfo> GetUnlockShopData(
          ConfigDataFactionCreditLevelRewardInfo info)
        {
          if (this.m_NpcWaitedItemInfoList == null)
            this.m_NpcWaitedItemInfoList = new List<ConfigDataNpcShopItemInfo>();
          this.m_NpcWaitedItemInfoList.Clear();
          foreach (KeyValuePair<int, ConfigDataNpcShopItemInfo> current in ConfigDataHelper.ConfigDataLoader.GetAllConfigDataNpcShopItemInfo())
          {
            if (current.Value.DependFactionId == (long) this.m_FactionId && current.Value.DependFactionCredit == (long) info.CreditNeed)
              this.m_NpcWaitedItemInfoList.Add(current.Value);
          }
          return this.m_NpcWaitedItemInfoList;
        }

        /// <summary>
        /// Appends every reward whose CreditNeed lies in the level's inclusive MinValue..MaxValue
        /// range. For example, a range 0..999 takes rewards needing 0 and 999.
        /// </summary>
        private void GetReardListByFactionLv(FactionCreditLevel lv)
        {
          if (this.m_CurLevelRewardInfoList == null)
            this.m_CurLevelRewardInfoList = new List<ConfigDataFactionCreditLevelRewardInfo>();
          ConfigDataFactionCreditLevelInfo creditLevelInfo = this.GetFactionCreditLevelInfo(lv);
          foreach (KeyValuePair<int, ConfigDataFactionCreditLevelRewardInfo> current in ConfigDataHelper.ConfigDataLoader.GetAllConfigDataFactionCreditLevelRewardInfo())
          {
            if (current.Value.CreditNeed >= creditLevelInfo.MinValue && current.Value.CreditNeed <= creditLevelInfo.MaxValue)
              this.m_CurLevelRewardInfoList.Add(current.Value);
          }
        }

        /// <summary>
        /// Static count of rewards for a grand faction that are claimable and already affordable.
        /// Unlike the instance scan, an unclaimed record counts here without the MaxValue limit.
        /// Example: records {1 claimed}, configs 1..3 needing 100, 200 and 300, and credit 250 give
        /// a count of 1 (reward 2).
        /// </summary>
        public static int GetEnouthCreditLevelRewardInfo(GrandFaction gFaction)
        {
          ProjectXPlayerContext projectXplayerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
          int factionIdByGrandFaction = projectXplayerContext.GetLBCharacterFaction().GetFactionIdByGrandFaction(gFaction);
          int claimableCount = 0;
          ProjectXPlayerContext gameManagerPlayerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
          FactionCreditLevel factionLevelByFactionIdProxy = FactionCreditDetailUITask.GetFactionLevelByFactionIDProxy(factionIdByGrandFaction, false);
          ICharacterFactionDataContainer factionDc = gameManagerPlayerContext.GetCharacterFactionDC();
          float? creditByFactionId = factionDc.GetCreditByFactionId(factionIdByGrandFaction);
          float credit = !creditByFactionId.HasValue ? 0.0f : creditByFactionId.Value;
          Dictionary<int, FactionCreditLevelRewardInfo> factionCreditLevelRewardInfo = gameManagerPlayerContext.GetCharacterFactionDC().GetFactionCreditLevelRewardInfo(factionIdByGrandFaction);
          Dictionary<int, ConfigDataFactionCreditLevelRewardInfo> creditLevelRewardInfo = ConfigDataHelper.ConfigDataLoader.GetAllConfigDataFactionCreditLevelRewardInfo();
          ConfigDataFactionCreditLevelInfo factionCreditLevelInfo = null;
          foreach (KeyValuePair<int, ConfigDataFactionCreditLevelInfo> keyValuePair in ConfigDataHelper.ConfigDataLoader.GetAllConfigDataFactionCreditLevelInfo())
          {
            if (keyValuePair.Value.FactionCreditLevel == factionLevelByFactionIdProxy)
            {
              factionCreditLevelInfo = keyValuePair.Value;
              break;
            }
          }
          foreach (KeyValuePair<int, ConfigDataFactionCreditLevelRewardInfo> current in creditLevelRewardInfo)
          {
            bool isClaimable = false;
            if (factionCreditLevelRewardInfo == null || factionCreditLevelRewardInfo.Count <= 0)
              isClaimable = true;
            // No records means every config is claimable. Otherwise a config is claimable when it
            // has no record or its record is not yet claimed.
            if (factionCreditLevelRewardInfo != null && factionCreditLevelRewardInfo.Count > 0)
              isClaimable = !factionCreditLevelRewardInfo.ContainsKey(current.Key) ? true : !factionCreditLevelRewardInfo[current.Key].m_bRewardGet;
            if (isClaimable && current.Value.CreditNeed <= credit)
              ++claimableCount;
          }
          return claimableCount;
        }

        /// <summary>
        /// Reads and writes the selected level for the current faction in the static cache. The
        /// getter creates a default Neutral entry when none exists.
        /// </summary>
        private FactionCreditLevel m_CurSelectedCreditLevel
        {
          get { return this.GetSelectFactionCreditUIData(this.m_FactionId); }
          set { this.SetSelectFactionCreditUIData(this.m_FactionId, value); }
        }

        /// <summary>
        /// Creates the faction's entry on first use, then stores the NPC row index for that level.
        /// </summary>
        public void SetSelectFactionCreditUIData(
          int factionId,
          FactionCreditLevel lv,
          int itemIndex)
        {
          if (!FactionCreditDetailUITask.m_TempSelectFactionCreditUIData.ContainsKey(factionId))
            FactionCreditDetailUITask.m_TempSelectFactionCreditUIData[factionId] = new FactionCreditDetailUITask.SelectFactionCreditUIData(factionId);
          FactionCreditDetailUITask.m_TempSelectFactionCreditUIData[factionId].UpdateNpcItemIndex(lv, itemIndex);
        }

        /// <summary>
        /// Creates the faction's entry on first use, then stores the selected level.
        /// </summary>
        public void SetSelectFactionCreditUIData(int factionId, FactionCreditLevel lv)
        {
          if (!FactionCreditDetailUITask.m_TempSelectFactionCreditUIData.ContainsKey(factionId))
            FactionCreditDetailUITask.m_TempSelectFactionCreditUIData[factionId] = new FactionCreditDetailUITask.SelectFactionCreditUIData(factionId);
          FactionCreditDetailUITask.m_TempSelectFactionCreditUIData[factionId].SelCreditLEvel = lv;
        }

        /// <summary>
        /// An unknown faction first gets an entry with Neutral mapped to row 0. A level with no
        /// stored row returns 0.
        /// </summary>
        public int GetSelectFactionCreditUIData(int factionId, FactionCreditLevel lv)
        {
          if (!FactionCreditDetailUITask.m_TempSelectFactionCreditUIData.ContainsKey(factionId))
            this.SetSelectFactionCreditUIData(factionId, FactionCreditLevel.FactionCreditLevel_Neutral, 0);
          return FactionCreditDetailUITask.m_TempSelectFactionCreditUIData[factionId].GetNpcItemIndex(lv);
        }

        /// <summary>
        /// Returns Neutral for a faction seen for the first time, since the default entry starts at
        /// Neutral.
        /// </summary>
        public FactionCreditLevel GetSelectFactionCreditUIData(int factionId)
        {
          if (!FactionCreditDetailUITask.m_TempSelectFactionCreditUIData.ContainsKey(factionId))
            this.SetSelectFactionCreditUIData(factionId, FactionCreditLevel.FactionCreditLevel_Neutral, 0);
          return FactionCreditDetailUITask.m_TempSelectFactionCreditUIData[factionId].SelCreditLEvel;
        }

        /// <summary>
        /// Cast again on each access. Members that use it assume the game's context is a
        /// ProjectXPlayerContext.
        /// </summary>
        private ProjectXPlayerContext PlayerCtx
        {
          get { return GameManager.Instance.PlayerContext as ProjectXPlayerContext; }
        }

        protected override UITaskBase.LayerDesc[] LayerDescArray
        {
          get { return this.m_layerDescArray; }
        }

        protected override UITaskBase.UIControllerDesc[] UICtrlDescArray
        {
          get { return this.m_uiCtrlDescArray; }
        }

        /// <summary>
        /// Finds the active list row whose index equals the Neutral choose index. It returns that
        /// row's path relative to the main controller for the user guide.
        /// </summary>
        public string GetFristNpcItemPath()
        {
          FactionCreditNpcInfoMenuItemUIController folattenScrollRectChild = null;
          List<GameObject> contextInListByGameObject = this.m_mainCtrl.LoopScrollView.GetActiveGameObjectListInContext(null);
          for (int index = 0; index < contextInListByGameObject.Count; ++index)
          {
            FactionCreditNpcInfoMenuItemUIController npcMenuItemCtrl = contextInListByGameObject[index].GetComponent<FactionCreditNpcInfoMenuItemUIController>();
            if (npcMenuItemCtrl.GetItemIndex() == this.m_mainCtrl.GetChooseFlagItemIndex(FactionCreditLevel.FactionCreditLevel_Neutral))
            {
              folattenScrollRectChild = npcMenuItemCtrl;
              break;
            }
          }
          return UserGuideUITask.GetGameObjectPath(folattenScrollRectChild.gameObject, m_mainCtrl.gameObject, true);
        }

        /// <summary>
        /// The enter trigger for the user guide fires only on init and resume passes, not on the
        /// refreshes that button clicks cause.
        /// </summary>
        protected override void PostUpdateViewBeforeClearContext()
        {
          base.PostUpdateViewBeforeClearContext();
          if (!this.m_currPipeLineCtx.m_isInitPipeLine && !this.m_currPipeLineCtx.m_isTaskResume)
            return;
          UserGuideUITask.ExecuteUserGuideTriggerPoint(this, UserGuideTriggerPoint.UserGuideTriggerPoint_EnterFactionNpcUI, new object[0]);
        }

        /// <summary>
        /// Each value is passed as an int to the pipeline context's update mask. Changing a value
        /// changes which mask entry that part of the UI uses.
        /// </summary>
        protected enum PipeLineStateMaskType
        {
            MainPanel = 0,
            AgreementPanel = 1,
            FactionIdChanged = 2,
            FactionLevelChanged = 3,
            Init = 4
        }

        /// <summary>
        /// Per-faction selection state: the chosen credit level and, for each level, which NPC row
        /// was chosen. It is kept in the static cache.
        /// </summary>
        private class SelectFactionCreditUIData
        {
          private int m_FactionID;
          private readonly Dictionary<FactionCreditLevel, int> DetailNpcIndex;

          public SelectFactionCreditUIData(int factionId)
          {
            this.m_FactionID = factionId;
            this.DetailNpcIndex = new Dictionary<FactionCreditLevel, int>();
            this.SelCreditLEvel = FactionCreditLevel.FactionCreditLevel_Neutral;
          }

          public FactionCreditLevel SelCreditLEvel { get; set; }

          /// <summary>
          /// Overwrites any earlier index for that level.
          /// </summary>
          public void UpdateNpcItemIndex(FactionCreditLevel lv, int itemIndex)
          {
            this.DetailNpcIndex[lv] = itemIndex;
          }

          /// <summary>
          /// A level never set is stored as 0 before it is returned, so the map grows with each
          /// level that is read.
          /// </summary>
          public int GetNpcItemIndex(FactionCreditLevel lv)
          {
            if (!this.DetailNpcIndex.ContainsKey(lv))
              this.DetailNpcIndex[lv] = 0;
            return this.DetailNpcIndex[lv];
          }

          /// <summary>
          /// Clears only the level-to-index map. SelCreditLEvel is left unchanged.
          /// </summary>
          public void Clear()
          {
            this.DetailNpcIndex.Clear();
          }
        }
    }
}
