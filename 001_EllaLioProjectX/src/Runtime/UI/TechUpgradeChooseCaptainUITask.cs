/*
 * Runs a picker where the player chooses one hired captain to help with either a tech upgrade or a
 * blueprint production run. A static starter builds an intent that carries the tech id, or the
 * blueprint id and count. On each full pipeline pass, UpdateDataCache reads those params for the
 * current mode, collects every captain not working in a station, computes a reduction triple per
 * captain and sorts the list best first. CollectAllDynamicResForLoad then gathers the icons, and
 * UpdateView hands everything to the controller. A captain click only moves the selection and
 * reruns the pipeline under a mask that skips data and resource work. Confirm writes the chosen
 * instance id into the previous task's intent and returns to it.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime.Scene;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// Both modes share the same captain list, effect dictionary and selection index; m_currMode
    /// decides which data path and which id feed them.
    /// </summary>
    public class TechUpgradeChooseCaptainUITask : UITaskBase
    {
        /// <summary>
        /// The mode names serve as the intent mode passed by the static starters and as the keys
        /// switched on in UpdateDataCache and UpdateView.
        /// </summary>
        public const string UIMode_UpgradeTechMode = "UpgradeTech";
        public const string UIMode_ProduceMode = "Produce";

        /// <summary>
        /// These keys are written by the static starters and read back in UpdateDataCache_TechMode
        /// and UpdateDataCache_ProduceMode.
        /// </summary>
        public const string ParamKey_UpgradeTechId = "UpgradeTechId";
        public const string ParamKey_ProduceBlueprintId = "ProduceBlueprintId";
        public const string ParamKey_ProduceBlueprintCount = "ProduceBlueprintCount";

        private TechUpgradeChooseCaptainUIController m_mainCtrl;
        private int m_techId;
        private int m_produceBlueprintId;
        private int m_produceBlueprintCount;

        /// <summary>
        /// Holds the free captains in display order, best assist first; m_currentSelectionIndex and
        /// the indices raised by the controller are positions in this list.
        /// </summary>
        private List<LBStaticHiredCaptain> m_captainListCache = new List<LBStaticHiredCaptain>();
        /// <summary>
        /// Keyed by captain instance id. Each triple holds the fractional saving in time, currency
        /// and material cost computed by the GetAssitEffectValue methods, and the sum of the three
        /// drives the sort order.
        /// </summary>
        private Dictionary<ulong, Turple<float, float, float>> m_captainAssistEffectValueDict = new Dictionary<ulong, Turple<float, float, float>>();
        /// <summary>
        /// Position in m_captainListCache, with -1 meaning no captain is chosen; ClearDataCache
        /// resets it to -1 on every full data rebuild and on pause.
        /// </summary>
        private int m_currentSelectionIndex;

        private List<Turple<LBNpcCaptainFeats, bool, bool>> m_captainFeatList = new List<Turple<LBNpcCaptainFeats, bool, bool>>();

        /// <summary>
        /// One UI layer is built from the prefab and its single controller is attached at the
        /// prefab root; InitAllUIControllers relies on that controller being element 0.
        /// </summary>
        private LayerDesc[] m_layerDescArray = { new LayerDesc("TechUpgradeChooseCaptainUILayer", "Assets/GameProject/RuntimeAssets/UI/Prefabs/InMS_ABS/Tech/TechUpgradeChooseCaptainUIPrefab.prefab") { m_isUILayer = true } };
        private UIControllerDesc[] m_uiCtrlDescArray = { new UIControllerDesc("TechUpgradeChooseCaptainUILayer", "TechUpgradeChooseCaptainUIController") { m_attachPath = "./" } };

        protected override LayerDesc[] LayerDescArray
        {
            get
            {
                return m_layerDescArray;
            }
        }
        protected override UIControllerDesc[] UICtrlDescArray
        {
            get
            {
                return m_uiCtrlDescArray;
            }
        }

        #region Task Overrides
        public TechUpgradeChooseCaptainUITask(string name)
            : base(typeof(TechUpgradeChooseCaptainUITask).Name)
        {
        }

        /// <summary>
        /// Opens the picker for a tech upgrade. The intent is always returnable, so Confirm and
        /// Close can go back to mainIntent's task, and the tech id travels as an intent param. If
        /// the manager does not start a task of this type, the error is logged and null is
        /// returned.
        /// </summary>
        public static TechUpgradeChooseCaptainUITask StartChooseCaptainUITask(UIIntent mainIntent, int techId)
        {
            var intent = new UIIntentReturnable(mainIntent, "TechUpgradeChooseCaptainUITask", UIMode_UpgradeTechMode);
            intent.SetParam(ParamKey_UpgradeTechId, techId);
            var task = UIManager.Instance.StartUITask(intent) as TechUpgradeChooseCaptainUITask;
            if (task == null)
            {
                Debug.LogError("Start SignalStrikeUITask fail");
            }
            return task;
        }

        /// <summary>
        /// Opens the picker for production. With a returnIntent the intent is returnable and
        /// Confirm passes the chosen captain back. Without one it is a plain custom intent, so
        /// Confirm and Close only pause the task and hand nothing back.
        /// </summary>
        public static TechUpgradeChooseCaptainUITask StartChooseCaptainUITaskInProduceUITask(int blueprintId, int count, UIIntent returnIntent = null)
        {
            UIIntentCustom intent;
            if (returnIntent != null)
            {
                intent = new UIIntentReturnable(returnIntent, "TechUpgradeChooseCaptainUITask", UIMode_ProduceMode);
            }
            else
            {
                intent = new UIIntentCustom("TechUpgradeChooseCaptainUITask", UIMode_ProduceMode);
            }
            
            intent.SetParam(ParamKey_ProduceBlueprintId, blueprintId);
            intent.SetParam(ParamKey_ProduceBlueprintCount, count);
            var task = UIManager.Instance.StartUITask(intent) as TechUpgradeChooseCaptainUITask;
            if (task == null)
            {
                Debug.LogError("Start SignalStrikeUITask fail");
            }
            return task;
        }

        /// <summary>
        /// Returns true as soon as one hired captain is not working in a station; a null or empty
        /// captain list gives false.
        /// </summary>
        public static bool HasCanUsedCaptain()
        {
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            var captainList = playerCtx.GetLBHiredCaptainManagement().GetCaptainList();
            if (captainList != null && captainList.Count > 0)
            {
                foreach (var captain in captainList)
                {
                    if (!captain.IsInStationWorking())
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Picks the free captain whose summed time, currency and material saving for the next tech
        /// level is largest. The first free captain seeds the maximum, and later ones replace it
        /// only when strictly greater, so ties keep the earlier captain in list order. Returns 0
        /// for techId 0 or when no captain is free.
        /// </summary>
        public static ulong GetMaxEffectCaptainForTech(int techId)
        {
            if (techId == 0)
                return 0;

            ulong effectCaptainInsId = 0;
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            var captainList = playerCtx.GetLBHiredCaptainManagement().GetCaptainList();
            if (captainList != null && captainList.Count > 0)
            {
                float maxAssistTotalValue = 0f;
                foreach (var captain in captainList)
                {
                    if (!captain.IsInStationWorking())
                    {
                        if (effectCaptainInsId == 0)
                        {
                            effectCaptainInsId = captain.GetInstanceId();
                            // The next-level info depends only on techId, yet it is looked up
                            // again for every captain here and on the else branch.
                            var value = GetAssitEffectValueWithCaptainAndTech(captain, techId, GetNextTechLevelInfo(techId));
                            maxAssistTotalValue = value.Elem1 + value.Elem2 + value.Elem3;
                        }
                        else
                        {
                            var value = GetAssitEffectValueWithCaptainAndTech(captain, techId, GetNextTechLevelInfo(techId));
                            var totalValue = value.Elem1 + value.Elem2 + value.Elem3;
                            if (totalValue > maxAssistTotalValue)
                            {
                                effectCaptainInsId = captain.GetInstanceId();
                                maxAssistTotalValue = totalValue;
                            }
                        }
                    }
                }
            }
            return effectCaptainInsId;
        }

        /// <summary>
        /// Uses the same seed-and-replace selection as GetMaxEffectCaptainForTech, but each captain
        /// is scored for a single unit of the blueprint (count 1) rather than the caller's batch
        /// size.
        /// </summary>
        public static ulong GetMaxEffectCaptainForProduce(int blueprintId)
        {
            if (blueprintId == 0)
                return 0;

            ulong effectCaptainInsId = 0;
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            var captainList = playerCtx.GetLBHiredCaptainManagement().GetCaptainList();
            if (captainList != null && captainList.Count > 0)
            {
                float maxAssistTotalValue = 0f;
                foreach (var captain in captainList)
                {
                    if (!captain.IsInStationWorking())
                    {
                        if (effectCaptainInsId == 0)
                        {
                            effectCaptainInsId = captain.GetInstanceId();
                            var value = GetAssitEffectValueForProduceMode(captain, blueprintId, 1);
                            maxAssistTotalValue = value.Elem1 + value.Elem2 + value.Elem3;
                        }
                        else
                        {
                            var value = GetAssitEffectValueForProduceMode(captain, blueprintId, 1);
                            var totalValue = value.Elem1 + value.Elem2 + value.Elem3;
                            if (totalValue > maxAssistTotalValue)
                            {
                                effectCaptainInsId = captain.GetInstanceId();
                                maxAssistTotalValue = totalValue;
                            }
                        }
                    }
                }
            }
            return effectCaptainInsId;
        }

        public override void InitlizeBeforeManagerStartIt()
        {
            base.InitlizeBeforeManagerStartIt();
            RegisterModesDefine(UIMode_UpgradeTechMode, new string[] { UIMode_ProduceMode });

        }

        protected override void OnPause()
        {
            // Dropping the cached list and selection on pause means a resumed task rebuilds them
            // from its intent on the next full pipeline pass.
            ClearDataCache();
            base.OnPause();
        }

        //重建UI
        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            // If the main layer left the stack while the task was paused, it is pushed back before
            // the base resume runs the pipeline, so the rebuilt view has a layer to show in.
            if (MainLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(MainLayer);
            }
            return base.OnResume(intent, onPipelineEnd);
        }

        protected override void OnStop()
        {
            // The button handlers are set to null and the item event is unsubscribed, so the
            // controller holds no delegates that point back into a stopped task.
            ClearDataCache();
            if (m_mainCtrl != null)
            {
                m_mainCtrl.SetButtonClickListener("CloseButton", null);
                m_mainCtrl.SetButtonClickListener("ConfirmButton", null);
                m_mainCtrl.SetButtonClickListener("BGButton", null);
                m_mainCtrl.EventOnCaptainInfoUIItemClick -= OnCaptainItemClicked;
            }
            base.OnStop();
        }

        protected override bool IsNeedUpdateDataCache()
        {
            //选择新的舰长了不用更新数据，只需要更新界面即可
            if(IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsCaptainSelectionChanged))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Chooses the rebuild path by mode; any other mode leaves the caches as they were.
        /// </summary>
        protected override void UpdateDataCache()
        {
            switch (m_currMode)
            {
                case UIMode_UpgradeTechMode:
                    UpdateDataCache_TechMode();
                    break;
                case UIMode_ProduceMode:
                    UpdateDataCache_ProduceMode();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// The player's current level of the tech is used directly as the index into
        /// LevelInfoIdList. An unlearned tech (level 0) reads entry 0, and a tech at level 2 reads
        /// entry 2, the third one, which is treated as the level about to be reached.
        /// </summary>
        public static ConfigDataTechLevelInfo GetNextTechLevelInfo(int techId)
        {
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            var techInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataTechInfo(techId);
            var techLogicItem = playerCtx.GetLBTech().GetTechById(techId);
            var techCurrentLevel = techLogicItem == null ? 0 : techLogicItem.GetLevel();
            return ConfigDataHelper.ConfigDataLoader.GetConfigDataTechLevelInfo(techInfo.LevelInfoIdList[techCurrentLevel]);
        }

        protected override bool IsNeedLoadDynamicRes()
        {
            //选择新的舰长了不用加载资源，只需要更新界面即可
            if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsCaptainSelectionChanged))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Builds the resource path list for every cached captain: avatar, profession icon,
        /// sub-rank icon, and the icons of the initial and additional feats. Empty paths are
        /// dropped, and the Contains check adds each path only once. It reads m_captainListCache,
        /// so it has to follow UpdateDataCache in the pipeline.
        /// </summary>
        protected override List<string> CollectAllDynamicResForLoad()
        {
            var retList = new List<string>();

            foreach (var captain in m_captainListCache)
            {
                var resId = captain.GetResId();
                var talkerResInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcTalkerResInfo(resId);
                var avatarResPath = CommonLogicUtil.GetSquareIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/UIImages/Character/", talkerResInfo.ResPath);
                //头像资源
                if (!string.IsNullOrEmpty(avatarResPath) && !retList.Contains(avatarResPath))
                {
                    retList.Add(avatarResPath);
                }
                //船长专业Icon资源
                var professionResPath = NpcUIHelper.GetNpcProfessionIconResPath(captain.GetProfession());
                if (!string.IsNullOrEmpty(professionResPath) && !retList.Contains(professionResPath))
                {
                    retList.Add(professionResPath);
                }
                //船长军衔资源
                var subRankResPath = ClientStoreItemBaseHelper.GetItemSubRankLevelResFullPath(captain.GetSubRank());
                if (!string.IsNullOrEmpty(subRankResPath) && !retList.Contains(subRankResPath))
                {
                    retList.Add(subRankResPath);
                }

                //初始特性
                var captainInfo = captain.GetNpcCaptainInfo();
                foreach (var feat in captainInfo.m_dynamicInfo.m_initFeats)
                {
                    var featInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcCaptainFeatsInfo(feat.ID);
                    var iconResPath = CommonLogicUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/UIImages/PassiveSkill/", featInfo.IconResPath);
                    if (!string.IsNullOrEmpty(iconResPath) && !retList.Contains(iconResPath))
                    {
                        retList.Add(iconResPath);
                    }
                }
                //额外特性
                foreach (var feat in captainInfo.m_dynamicInfo.m_additionFeats)
                {
                    var featInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcCaptainFeatsInfo(feat.ID);
                    var iconResPath = CommonLogicUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/UIImages/PassiveSkill/", featInfo.IconResPath);
                    if (!string.IsNullOrEmpty(iconResPath) && !retList.Contains(iconResPath))
                    {
                        retList.Add(iconResPath);
                    }
                }
            }

            // The error icon is always appended, without a duplicate check, so the list is never
            // empty even when no captain is free.
            retList.Add("Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/Group02_ABS/Icon_Item_Error.png@Icon_Item_Error");

            return retList;
        }

        /// <summary>
        /// Only the first controller is taken. If it is not a TechUpgradeChooseCaptainUIController,
        /// m_mainCtrl stays null and no handlers are wired.
        /// </summary>
        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();
            if (m_uiCtrlArray.Length > 0)
            {
                m_mainCtrl = m_uiCtrlArray[0] as TechUpgradeChooseCaptainUIController;
            }
            if (m_mainCtrl != null)
            {
                m_mainCtrl.SetButtonClickListener("CloseButton", OnCloseButtonClick);
                m_mainCtrl.SetButtonClickListener("ConfirmButton", OnConfirmButtonClick);
                m_mainCtrl.SetButtonClickListener("BGButton", OnBGButtonClick);
                m_mainCtrl.EventOnCaptainInfoUIItemClick += OnCaptainItemClicked;
            }
        }

        protected override void UpdateView()
        {
            //只更新选中状态
            if(IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsCaptainSelectionChanged))
            {
                // Selection-only passes skip UpdateAssistCaptainInfo, so the list contents and
                // order stay as they were last built and only the highlight moves.
                m_mainCtrl.UpdateCaptainItemSelectState(m_currentSelectionIndex);
            }
            //全面更新
            else
            {
                switch (m_currMode)
                {
                    case UIMode_UpgradeTechMode:
                        // Both modes use the same controller call; the tech id or the blueprint id
                        // fills the same parameter, and the start index keeps the selected item
                        // near the top of the visible range.
                        m_mainCtrl.UpdateAssistCaptainInfo(m_currMode, m_techId, m_captainListCache, m_captainAssistEffectValueDict, m_dynamicResCacheDict,  GetSuitableCaptainInfoItemStartIndex(), m_currentSelectionIndex);
                        break;
                    case UIMode_ProduceMode:
                        m_mainCtrl.UpdateAssistCaptainInfo(m_currMode, m_produceBlueprintId, m_captainListCache, m_captainAssistEffectValueDict, m_dynamicResCacheDict,  GetSuitableCaptainInfoItemStartIndex(), m_currentSelectionIndex);
                        break;
                    default:
                        break;
                }
            }

            //刚跳转进来播放个UIEffect表现
            if (m_currPipeLineCtx.m_isInitPipeLine || m_currPipeLineCtx.m_isTaskResume)
            {
                // The Show state effect plays only on the first pipeline run or on a resume, never
                // on a selection change, so clicking captains does not replay the entrance.
                var eff = new UIPlayingEffectInfo(m_mainCtrl.m_commonUIStateCtrl, "Show", false, true);
                var process = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, eff);
                PlayUIProcess(process, true);
            }
        }
        #endregion

        #region Task Data
        /// <summary>
        /// Resets the per-run state, with -1 for no selection; it is called at the start of both
        /// data paths as well as from OnPause and OnStop.
        /// </summary>
        protected void ClearDataCache()
        {
            m_techId = 0;
            m_produceBlueprintId = 0;
            m_captainListCache.Clear();
            m_currentSelectionIndex = -1;
            m_captainFeatList.Clear();
        }

        /// <summary>
        /// Reads the blueprint id and count from the intent, scores every free captain over the
        /// whole batch count, and sorts the list by that score.
        /// </summary>
        protected void UpdateDataCache_ProduceMode()
        {
            ClearDataCache();

            UIIntentCustom intent = CurrentIntent as UIIntentCustom;
            if (intent != null)
            {
                object paramObj = null;
                if (intent.TryGetParam(ParamKey_ProduceBlueprintId, out paramObj))
                {
                    // The cast assumes the starter stored an int; if the key is missing,
                    // m_produceBlueprintId keeps the 0 set by ClearDataCache.
                    m_produceBlueprintId = (int)paramObj;
                }
                paramObj = null;
                if (intent.TryGetParam(ParamKey_ProduceBlueprintCount, out paramObj))
                {
                    m_produceBlueprintCount = (int)paramObj;
                }

            }
            m_captainListCache.Clear();
            m_captainAssistEffectValueDict.Clear();

            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            var captainMgr = playerCtx.GetLBHiredCaptainManagement() as LogicBlockHiredCaptainManagementClient;
            var captainList = captainMgr.GetCaptainList();
            //设定舰长列表，从高到低排列，不包括正在驻防的舰长
            foreach (var captain in captainList)
            {
                if (!captain.IsInStationWorking())
                {
                    // Dictionary.Add throws if two captains share an instance id, so ids have to
                    // be unique within the hired list.
                    m_captainListCache.Add(captain);
                    //舰长对该次生产的效果加成
                    m_captainAssistEffectValueDict.Add(captain.GetInstanceId(), GetAssitEffectValueForProduceMode(captain, m_produceBlueprintId, m_produceBlueprintCount));
                }
            }
            //排序
            // The comparer's tie-break reads positions in m_captainListCache, so a copy is sorted.
            List<LBStaticHiredCaptain> sortedList = new List<LBStaticHiredCaptain>(m_captainListCache);
            // List.Sort is not stable, so the index tie-break in CaptainAssistValueComparer is
            // what keeps equal-scoring captains in their hired-list order.
            sortedList.Sort(CaptainAssistValueComparer);
            m_captainListCache.Clear();
            m_captainListCache.AddRange(sortedList);
        }

        /// <summary>
        /// Follows the same flow as the produce path, but the next level info is resolved once
        /// before the loop, and each free captain is scored with
        /// GetAssitEffectValueWithCaptainAndTech.
        /// </summary>
        protected void UpdateDataCache_TechMode()
        {
            ClearDataCache();

            UIIntentCustom intent = CurrentIntent as UIIntentCustom;
            if (intent != null)
            {
                object paramObj = null;
                if (intent.TryGetParam(ParamKey_UpgradeTechId, out paramObj))
                {
                    // If the key is missing, m_techId keeps the 0 set by ClearDataCache.
                    m_techId = (int)paramObj;
                }
            }
            ConfigDataTechLevelInfo nextLevelInfo = GetNextTechLevelInfo(m_techId);
            m_captainListCache.Clear();
            m_captainAssistEffectValueDict.Clear();

            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            var captainMgr = playerCtx.GetLBHiredCaptainManagement() as LogicBlockHiredCaptainManagementClient;
            var captainList = captainMgr.GetCaptainList();
            //设定舰长列表，从高到低排列，不包括正在驻防的舰长
            foreach (var captain in captainList)
            {
                if (!captain.IsInStationWorking())
                {
                    m_captainListCache.Add(captain);
                    //舰长对该次升级的效果加成
                    m_captainAssistEffectValueDict.Add(captain.GetInstanceId(), GetAssitEffectValueWithCaptainAndTech(captain, m_techId, nextLevelInfo));
                }
            }
            //排序
            // The comparer's tie-break reads positions in m_captainListCache, so a copy is sorted.
            List<LBStaticHiredCaptain> sortedList = new List<LBStaticHiredCaptain>(m_captainListCache);
            sortedList.Sort(CaptainAssistValueComparer);
            m_captainListCache.Clear();
            m_captainListCache.AddRange(sortedList);
        }

        #endregion

        #region Proc Functions

        /// <summary>
        /// Starts the visible item range two places before the selection, clamped at 0: selection 5
        /// gives 3, while selections -1, 0 and 1 all give 0.
        /// </summary>
        protected int GetSuitableCaptainInfoItemStartIndex()
        {
            var startIndex = m_currentSelectionIndex - 2;
            if (startIndex < 0)
                startIndex = 0;
            return startIndex;
        }

        /// <summary>
        /// Each element is the fraction of the no-captain cost that the captain saves, (base - with
        /// captain) / base. With TimeCost 60 and count 3, the base is 180; if
        /// CalcProductionTimeCost returns 144, the time value is 36 / 180 = 0.2. A zero base yields
        /// 0 instead of dividing by zero.
        /// </summary>
        private static Turple<float, float, float> GetAssitEffectValueForProduceMode(LBStaticHiredCaptain captain, int blueprintId, int count)
        {
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            var blueprintInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataProduceBlueprintInfo(blueprintId);
            var timeCostWithoutCaptainFactor = blueprintInfo.TimeCost * count;
            int baseCurrencyCost = 0;
            int baseMaterialCost = 0;
            // Currency entries add their P2 and item entries their P3, and other cost types are
            // ignored; the totals are then scaled by count to match the batch-level real cost.
            foreach (var costInfo in blueprintInfo.CostList)
            {
                switch (costInfo.CostType)
                {
                    case CostType.CostType_Currency:
                        baseCurrencyCost += costInfo.P2;
                        break;
                    case CostType.CostType_Item:
                        baseMaterialCost += costInfo.P3;
                        break;
                    default:
                        break;
                }
            }
            baseCurrencyCost *= count;
            baseMaterialCost *= count;

            var timeCostWithCaptainFactor = playerCtx.GetLBProduce().CalcProductionTimeCost(blueprintInfo, count, captain);
            var costListWithCaptainFactor = playerCtx.GetLBProduce().CalcProductionRealCost(blueprintInfo, count, captain);
            // The difference is taken in integers and cast before dividing, so the ratio keeps its
            // fraction; a captain whose cost comes out higher than the base gives a negative
            // value.
            var timeValue = timeCostWithoutCaptainFactor == 0 ? 0 : (float)(timeCostWithoutCaptainFactor - timeCostWithCaptainFactor) / timeCostWithoutCaptainFactor;
            int currencyCost =0;
            int materialCost=0;
            foreach (var costInfo in costListWithCaptainFactor)
            {
                switch (costInfo.CostType)
                {
                    case CostType.CostType_Currency:
                        currencyCost += costInfo.P2;
                        break;
                    case CostType.CostType_Item:
                        materialCost += costInfo.P3;
                        break;
                    default:
                        break;
                }
            }
            var currencyValue = baseCurrencyCost == 0 ? 0 : (float)(baseCurrencyCost - currencyCost) / baseCurrencyCost;
            var resourceValue = baseMaterialCost == 0 ? 0 : (float)(baseMaterialCost - materialCost) / baseMaterialCost;

            return new Turple<float, float, float>(timeValue, currencyValue, resourceValue);
        }

        /// <summary>
        /// Scores a captain for one tech level the same way as the produce version. Time comes from
        /// CalcTechUpgradeTime, called once with null and once with the captain, and costs compare
        /// nextLevelInfo.CostList with CalcTechUpgradeRealCost. Item costs are summed over P3,
        /// while each currency entry overwrites the running currency value, so only the last P2
        /// counts.
        /// </summary>
        private static Turple<float, float, float> GetAssitEffectValueWithCaptainAndTech(LBStaticHiredCaptain captain, int techId, ConfigDataTechLevelInfo nextLevelInfo)
        {
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            var techInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataTechInfo(techId);
            var timeCostWithoutCaptainFactor = playerCtx.GetLBTech().CalcTechUpgradeTime(nextLevelInfo, techInfo, null);
            int baseCurrencyCost = 0;
            int baseMaterialCost = 0;
            //基础消耗
            foreach (var costInfo in nextLevelInfo.CostList)
            {
                switch (costInfo.CostType)
                {
                    case CostType.CostType_Currency:
                        baseCurrencyCost = costInfo.P2;
                        break;
                    case CostType.CostType_Item:
                        baseMaterialCost += costInfo.P3;
                        break;
                    default:
                        break;
                }
            }
            //抵消舰长技能后消耗
            var timeCostWithCaptainFactor = playerCtx.GetLBTech().CalcTechUpgradeTime(nextLevelInfo, techInfo, captain);
            var costListWithCaptainFactor = playerCtx.GetLBTech().CalcTechUpgradeRealCost(techId, nextLevelInfo.Level, captain);
            var timeValue = timeCostWithoutCaptainFactor == 0 ? 0 : (float)(timeCostWithoutCaptainFactor - timeCostWithCaptainFactor) / timeCostWithoutCaptainFactor;
            int currencyCost = 0;
            int materialCost = 0;
            foreach (var costInfo in costListWithCaptainFactor)
            {
                switch (costInfo.CostType)
                {
                    case CostType.CostType_Currency:
                        currencyCost = costInfo.P2;
                        break;
                    case CostType.CostType_Item:
                        materialCost += costInfo.P3;
                        break;
                    default:
                        break;
                }
            }
            var currencyValue = baseCurrencyCost == 0 ? 0 : (float)(baseCurrencyCost - currencyCost) / baseCurrencyCost;
            var resourceValue = baseMaterialCost == 0 ? 0 : (float)(baseMaterialCost - materialCost) / baseMaterialCost;

            return new Turple<float, float, float>(timeValue, currencyValue, resourceValue);

        }

        //舰长效果数值大的排在前面，其次是舰长
        private int CaptainAssistValueComparer(LBStaticHiredCaptain capA, LBStaticHiredCaptain capB)
        {
            // A larger summed triple sorts first: if A sums to 0.5 and B to 0.2, dif is 0.3 and
            // the result is -1, putting A ahead. Mathf.Epsilon is the smallest positive float, so
            // only sums that are practically identical fall through to the list-position
            // tie-break.
            var assistValueA = m_captainAssistEffectValueDict[capA.GetInstanceId()];
            var assistValueB = m_captainAssistEffectValueDict[capB.GetInstanceId()];
            var dif = assistValueA.Elem1 + assistValueA.Elem2 + assistValueA.Elem3 -
                    (assistValueB.Elem1 + assistValueB.Elem2 + assistValueB.Elem3);
            if (Mathf.Abs(dif) < Mathf.Epsilon)
            {
                return m_captainListCache.IndexOf(capA) - m_captainListCache.IndexOf(capB);
            }
            else
            {
                if (dif < 0)
                {
                    return 1;
                }
                else
                {
                    return -1;
                }
            }
        }

        #endregion

        #region UI Event Handlers

        /// <summary>
        /// Input is disabled before the Close effect plays, so repeated clicks cannot start it
        /// twice. When the effect ends, the task pauses and, if the intent is returnable, returns
        /// to the previous task; otherwise it only pauses.
        /// </summary>
        void OnCloseButtonClick(UIControllerBase ctrl)
        {
            Debug.Log("OnCloseButtonClick");
            if (!IsUIInputEnable)
            {
                return;
            }

            EnableUIInput(false);

            var ui_effect = new UIPlayingEffectInfo(m_mainCtrl.m_commonUIStateCtrl, "Close", false, true);

            var process = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, ui_effect);
            PlayUIProcess(process,
                true,
                (UIProcess currProcess, bool isCompleted) => {
                    Pause();

                    UIIntentReturnable retIntent = m_currIntent as UIIntentReturnable;
                    if (retIntent != null)
                    {
                        UIManager.Instance.ReturnUITask(retIntent.PrevTaskIntent);
                    }
                    
                },
                false);
        }

        /// <summary>
        /// With no selection, the id sent back is 0. The id is read before Pause, because OnPause
        /// clears the list and the selection it comes from. Only a returnable intent passes the
        /// value on, as the AssistCaptainInsId param on the previous task's intent.
        /// </summary>
        void OnConfirmButtonClick(UIControllerBase ctrl)
        {
            Debug.Log("OnConfirmButtonClick");
            if (!IsUIInputEnable)
            {
                return;
            }

            ulong effectCaptainInsId = 0;
            if (m_currentSelectionIndex >= 0)
            {
                effectCaptainInsId = m_captainListCache[m_currentSelectionIndex].GetInstanceId();
            }
            Pause();
            var retIntent = m_currIntent as UIIntentReturnable;
            if (retIntent != null)
            {
                var customIntent = retIntent.PrevTaskIntent as UIIntentCustom;
                customIntent.SetParam("AssistCaptainInsId", effectCaptainInsId);
                UIManager.Instance.ReturnUITask(customIntent);
            }
        }

        void OnBGButtonClick(UIControllerBase ctrl)
        {

        }

        /// <summary>
        /// Clicking the current selection does nothing, and an index past the end of the list is
        /// logged and ignored. A valid click sets the selection mask before starting the pipeline,
        /// so that pass skips data and resource work and UpdateView only moves the highlight.
        /// </summary>
        private void OnCaptainItemClicked(int idx)
        {
            if (!IsUIInputEnable)
            {
                return;
            }
            if (m_currentSelectionIndex == idx)
            {
                return;
            }

            if (idx >= m_captainListCache.Count)
            {
                Debug.LogError("Captain index out of range");
                return;
            }

            m_currentSelectionIndex = idx;

            EnablePipelineStateMask(PipeLineStateMaskType.IsCaptainSelectionChanged);
            StartUpdatePipeLine();
        }
        #endregion

        #region Pipeline Mask 处理相关

        /// 更新管线阶段的掩码类型
        protected enum PipeLineStateMaskType : int
        {
            IsCaptainSelectionChanged,//舰长选择状态改变
        }

        /// 判断某个类型的更新是否需要做
        protected bool IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType state)
        {
            // The enum value is used as the integer key into the current pipeline context's mask,
            // so each new enum member must keep a distinct value.
            return m_currPipeLineCtx.IsNeedUpdate((int)state);
        }

        /// 添加更新掩码(用于下一次更新中跳过某个类型的执行)
        protected void EnablePipelineStateMask(PipeLineStateMaskType state)
        {
            m_currPipeLineCtx.AddUpdateMask((int)state);
        }

        #endregion
    }
}
