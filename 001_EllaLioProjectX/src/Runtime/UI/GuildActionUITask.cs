/*
 * Drives a guild action panel that lists the guild's underway actions and the action configs that
 * can be issued in the solar system the task was opened for, and turns clicks into network
 * requests, strikes and star-map jumps. Static helpers start the task or fetch action info, and
 * PrepareForStartOrResume waits on that fetch before the pipeline runs. Each pipeline pass goes
 * through UpdateDataCache, which rebuilds m_underwayDics and m_issueInfos from the guild client
 * and config data unless a view-only mask is set, then CollectAllDynamicResForLoad for icons, then
 * UpdateView, which hands all cached selection state to the single GuildActionUIController. Click
 * handlers change that selection state and restart the pipeline with an update mask. To leave the
 * panel they use the guild-manager pause handler registered by RegiserPauseGuildManagerUITask in
 * guild-manager mode, or Pause in star-map mode.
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
using System.Linq;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// CommonStrikeUtil.StrikeForGuildAction receives this task as the strike source, and
    /// OnStrikeEnd reacts when the strike finishes.
    /// </summary>
    public sealed class GuildActionUITask : GuildUITaskBase, CommonStrikeUtil.IStrikeSrcUITask
    {
        /// <summary>
        /// Underway actions per solar system id, rebuilt by UpdateDataCache in ascending jump
        /// distance from the character's current solar system; the controller, the resource
        /// collector and GetActionInfoByInstanceId all read this cache, so instance IDs resolve
        /// only against the last rebuild.
        /// </summary>
        private Dictionary<int, List<GuildActionInfo>> m_underwayDics = new Dictionary<int, List<GuildActionInfo>>();
        /// <summary>
        /// Action configs whose required sovereignty level equals the guild's flourish level in
        /// m_curEnterSolarSysId; replaced with a new list on each data refresh and left empty when
        /// the guild client has no own guild.
        /// </summary>
        private List<ConfigDataGuildActionInfo> m_issueInfos;
        private GuildActionUITask.Tab m_curTab;
        /// <summary>
        /// This field, m_curUndewayInstanceID and m_curSolarSysId use int.MaxValue or
        /// ulong.MaxValue to mean nothing is selected, as set by InitDefaultData.
        /// </summary>
        private int m_curIssueConfigId;
        private ulong m_curUndewayInstanceID;
        private int m_curSolarSysId;
        /// <summary>
        /// Solar system the panel was opened for, read from the CurSolarSysId intent parameter;
        /// issue filtering, issue checks and issue reward icons all use it, not the character's
        /// current system.
        /// </summary>
        private int m_curEnterSolarSysId;
        /// <summary>
        /// Optional callback from the intent, cleared by OnPause and OnStop, so it only survives
        /// while the task is running.
        /// </summary>
        private Action BeforeChangeToStarMapAction;
        /// <summary>
        /// Reference to the open item tooltip task, used to toggle it off when the same item is
        /// clicked again.
        /// </summary>
        private ItemSimpleInfoUITask m_itemSimpleInfoUITask;
        private GuildActionUIController m_guildActionUIController;
        private IUIBackgroundManager m_backgroundManager;
        /// <summary>
        /// Built once in the constructor and exposed through LayerDescArray and UICtrlDescArray.
        /// </summary>
        private readonly LayerDesc[] m_layerDescArray;
        private readonly UIControllerDesc[] m_uiCtrlDescArray;
        public const string ParamKey_BackgroundManager = "BackgroundManager";
        public const string ModeInStarMap = "ModeInStarMap";
        public const string ModeInGuildManager = "ModeInGuildManager";
        /// <summary>
        /// The key string differs from the constant's name; both start helpers and
        /// InitDataFromIntent use the constant, so they stay in step.
        /// </summary>
        public const string CurStaySolarSysId = "CurSolarSysId";
        public const string BeforeChangeToStarMap = "BeforeChangeToStarMap";
        public const string TaskName = "GuildActionUITask";

        /// <summary>
        /// Describes one UI layer loaded from the prefab and one controller attached at that
        /// layer's root, which AutomationInitUIControllers later reads as m_uiCtrlArray[0].
        /// </summary>
        public GuildActionUITask(string name) : base(typeof(GuildActionUITask).Name)
        {
            m_layerDescArray = new LayerDesc[] { new LayerDesc("GuildActionUILayer", "Assets/GameProject/RuntimeAssets/UI/Prefabs/Guild_ABS/Action/GuildActionUIPrefab.prefab") { m_isUILayer = true } };
            m_uiCtrlDescArray = new UIControllerDesc[] { new UIControllerDesc("GuildActionUILayer", "GuildActionUIController") { m_attachPath = "./" } };
        }

        /// <summary>
        /// Starts the task through the manager's prepare path with a returnable intent whose
        /// previous intent is parentIntent, so closing returns there; unlike StartTask it also
        /// passes the before-star-map callback and reports pipeline end through onPipelineEnd.
        /// </summary>
        public static void StartTaskWithPrepare(string mode, UIIntent parentIntent, int solarSystemId, Action beforeChangToStarMap = null, Action<bool> onPipelineEnd = null, IUIBackgroundManager backgroundManager = null)
        {
            var intent = new UIIntentReturnable(parentIntent, GuildActionUITask.TaskName, mode);
            intent.SetParam(GuildActionUITask.CurStaySolarSysId, solarSystemId);
            intent.SetParam(GuildActionUITask.BeforeChangeToStarMap, beforeChangToStarMap);
            intent.SetParam(GuildActionUITask.ParamKey_BackgroundManager, backgroundManager);

            UIManager.Instance.StartUITaskWithPrepare(intent, null, true, onPipelineEnd, null);
        }

        /// <summary>
        /// Starts the task directly and returns it cast to GuildActionUITask, or null if the
        /// manager returns anything else; no before-star-map callback is set in the intent, so
        /// InitDataFromIntent leaves that field as it is.
        /// </summary>
        public static GuildActionUITask StartTask(string mode, UIIntent parentIntent, int solarSystemId, Action onResLoadEnd = null, IUIBackgroundManager backgroundManager = null)
        {
            var intent = new UIIntentReturnable(parentIntent, GuildActionUITask.TaskName, mode);
            intent.SetParam(GuildActionUITask.CurStaySolarSysId, solarSystemId);
            intent.SetParam(GuildActionUITask.ParamKey_BackgroundManager, backgroundManager);
            return UIManager.Instance.StartUITask(intent, true, false, onResLoadEnd, null) as GuildActionUITask;
        }

        /// <summary>
        /// Restarts this same task by rewriting its current returnable intent in place (mode,
        /// previous intent, solar system and background manager) rather than building a new one;
        /// parameters not overwritten here, such as the before-star-map callback, keep whatever the
        /// intent already held.
        /// </summary>
        public void StartGuidActionUITask(string mode, int solarSystemId, UIIntent preIntent, Action<bool> onPipeLineEnd = null, IUIBackgroundManager backgroundManager = null)
        {
            UIIntentReturnable currIntent = this.CurrentIntent as UIIntentReturnable;
            if (currIntent != null)
            {
                currIntent.TargetMode = mode;
                currIntent.PrevTaskIntent = preIntent;

                currIntent.SetParam(GuildActionUITask.CurStaySolarSysId, solarSystemId);
                currIntent.SetParam(GuildActionUITask.ParamKey_BackgroundManager, backgroundManager);
                UIManager.Instance.StartUITask(currIntent, true, false, null, onPipeLineEnd);
            }
            else
            {
                UnityEngine.Debug.Log("GuildActionUITask::StartGuideInfoUITask() Fail !");
            }
        }

        public void CloseActionPanel(bool immedite, Action<bool> onEnd)
        {
            // When the task is not running there is nothing to hide, so the callback reports
            // success at once.
            if (base.State != Task.TaskState.Running)
            {
                if (onEnd != null)
                {
                    onEnd(true);
                }
            }
            else if (this.m_guildActionUIController != null)
            {
                // Same controller process that UpdateView plays on entry, but with the second flag
                // false and the immediate flag passed through; Pause runs only after the process
                // finishes, just before onEnd sees its result.
                UIProcess process = this.m_guildActionUIController.GetProcess(UIProcess.ProcessExecMode.Parallel, false, immedite);
                base.PlayUIProcess(process, true, delegate (UIProcess p, bool result) {
                    this.Pause();
                    if (onEnd != null)
                    {
                        onEnd(result);
                    }
                }, false);
            }
            else
            {
                // Without a controller the panel is just paused and success is reported, so
                // callers still continue.
                UnityEngine.Debug.LogWarning("GuildActionUITask.Show m_guildActionUIController==null");
                this.Pause();
                if (onEnd != null)
                {
                    onEnd(true);
                }
            }
        }

        /// <summary>
        /// Sends a GuildActionInfoReq and maps its stop event to a bool: false if the stopped task
        /// is not that request type or the ack result is non-zero (with an error tip unless
        /// showErrorTip is false), true only for result 0. Callers then read the refreshed data
        /// from the guild client, as UpdateDataCache does.
        /// </summary>
        public static void RequestGuildActionInfo(Action<bool> onAckEnd, bool showErrorTip = true)
        {
            GuildActionInfoReq req = new GuildActionInfoReq();
            req.EventOnStop += delegate (Task task) {
                GuildActionInfoReq infoReq = task as GuildActionInfoReq;
                if (infoReq == null)
                {
                    if (onAckEnd != null)
                    {
                        onAckEnd(false);
                    }
                }
                else if (infoReq.ActionInfoAck.Result != 0)
                {
                    if (showErrorTip)
                    {
                        TipWindowUITask.ShowTipWindowWithErrorCode(infoReq.ActionInfoAck.Result, true);
                    }
                    if (onAckEnd != null)
                    {
                        onAckEnd(false);
                    }
                }
                else if (onAckEnd != null)
                {
                    onAckEnd(true);
                }
            };
            req.Start(null, null);
        }

        /// <summary>
        /// Writes errCode only on failure and leaves it untouched on success, so callers can chain
        /// checks and keep the first failure's code; fails when the guild client is missing or the
        /// player's jobs lack the guild action admin permission.
        /// </summary>
        public static bool IsPerssionFit(ref int errCode)
        {
            ProjectXPlayerContext context = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            LogicBlockGuildClient client = context.GetLBGuild();
            if (client == null)
            {
                errCode = -1805;
                return false;
            }
            List<GuildJobType> jobs = client.GetGuildJob();
            if (!GuildMemberBase.HasPermission(jobs, GuildPermission.GuildPermission_GuildActionAdmin))
            {
                errCode = -1807;
                return false;
            }
            return true;
        }

        /// <summary>
        /// An action counts as failed once its expiry time is strictly before the current server
        /// time, or when its fail flag is set; for example expiry 1000 against server time 1001 is
        /// failed, while 1000 against 1000 is not.
        /// </summary>
        public static bool IsActionFailed(GuildActionInfo action)
        {
            ProjectXPlayerContext context = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            bool isFailed = action.m_expiryTime < context.GetCurrServerTime();
            return (isFailed || action.m_isFail);
        }

        /// <summary>
        /// Passes straight through to the own guild's check, with the same errCode chaining as the
        /// other checks.
        /// </summary>
        public static bool IsSovereignFit(int guildConfigId, int solarSystemId, ref int errCode)
        {
            ProjectXPlayerContext context = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            LogicBlockGuildClient client = context.GetLBGuild();
            GuildClient guild = client.GetSelfGuild();
            bool result = guild.IsSovereignFit(guildConfigId, solarSystemId, ref errCode);
            return result;
        }

        /// <summary>
        /// Same pattern, but returns false with the same error code as a missing guild client when
        /// the guild client has no own guild.
        /// </summary>
        public static bool IsSolarSystemSovereignLevelFit(int guildConfigId, int solarSystemId, ref int errCode)
        {
            ProjectXPlayerContext context = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            LogicBlockGuildClient client = context.GetLBGuild();
            GuildClient guild = client.GetSelfGuild();
            if (guild == null)
            {
                errCode = -1805;
                return false;
            }
            return guild.IsSolarSystemSovereignLevelFit(guildConfigId, solarSystemId, ref errCode);
        }

        /// <summary>
        /// Finds the first guild benefit config of the action sub type whose two condition
        /// parameters are this action's ID and the given difficulty level, so CondParameterList
        /// [12, 3] matches action 12 at level 3, and reports the icon path and amount of that
        /// config's first currency reward.
        /// </summary>
        public static void GetGuildActionSelfCurrencyReward(ConfigDataGuildActionInfo actionInfo, int systemDifficultLevel, out string currencyIconPath, out int currencyCount)
        {
            // Defaults returned when no config matches or the match has no currency reward.
            currencyIconPath = null;
            currencyCount = 0;
            Dictionary<int, ConfigDataGuildBenefitsConfigInfo>.ValueCollection.Enumerator enumerator = ConfigDataHelper.ConfigDataLoader.GetAllConfigDataGuildBenefitsConfigInfo().Values.GetEnumerator();
            while (enumerator.MoveNext())
            {
                ConfigDataGuildBenefitsConfigInfo info = enumerator.Current;
                // Configs with any other number of condition parameters are skipped, so index 1 is
                // always in range here.
                if (((info.SubType == GuildBenefitsSubType.GuildBenefitsSubType_Action) && (info.CondParameterList.Count == 2)) && ((actionInfo.ID == info.CondParameterList[0]) && (systemDifficultLevel == info.CondParameterList[1])))
                {
                    using (List<QuestRewardInfo>.Enumerator enumerator2 = info.Benefits.GetEnumerator())
                    {
                        while (enumerator2.MoveNext())
                        {
                            QuestRewardInfo desc = enumerator2.Current;
                            if (desc.RewardType == QuestRewardType.QuestRewardType_Currency)
                            {
                                currencyIconPath = ClientStoreItemBaseHelper.GetItemIconResFullPath(StoreItemType.StoreItemType_Currency, desc.P1);
                                currencyCount = desc.P2;
                                break;
                            }
                        }
                    }
                    // Stops at the first matching config even if it held no currency reward, so at
                    // most one config is used.
                    break;
                }
            }
        }

        public override void InitlizeBeforeManagerStartIt()
        {
            base.InitlizeBeforeManagerStartIt();
            // Registers the two mode names this task understands with the base class.
            base.RegisterModesDefine(GuildActionUITask.ModeInGuildManager, new string[] { GuildActionUITask.ModeInStarMap });
        }

        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            // Intent parameters are read before the base start runs, so the pipeline it triggers
            // already sees the entered solar system and background manager.
            this.InitDataFromIntent(intent);
            return base.OnStart(intent, onPipelineEnd);
        }

        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            this.InitDataFromIntent(intent);
            // On resume the main layer may have been popped while paused, so it is pushed back
            // before the base resume redraws it.
            if (this.MainLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(this.MainLayer);
            }
            return base.OnResume(intent, onPipelineEnd);
        }

        protected override void OnStop()
        {
            // Drops the before-star-map callback so a stopped task cannot invoke a stale caller
            // action.
            this.BeforeChangeToStarMapAction = null;
            base.OnStop();
        }

        protected override void OnPause()
        {
            // Same as OnStop; OnStarMapButtonClick copies the callback to a local before calling
            // CloseActionPanel, because that close ends in Pause and would clear this field.
            this.BeforeChangeToStarMapAction = null;
            base.OnPause();
        }

        public override void PrepareForStartOrResume(UIIntent intent, Action<bool> onPrepareEnd)
        {
            base.PrepareForStartOrResume(intent, onPrepareEnd);
            // The preparation's result is the result of the guild action info fetch, so a failed
            // fetch reports false to the caller.
            RequestGuildActionInfo(delegate (bool ret) {
                if (onPrepareEnd != null)
                {
                    onPrepareEnd(ret);
                }
            }, true);
        }

        protected override bool IsNeedUpdateDataCache()
        {
            // Always true, so every pipeline pass calls UpdateDataCache, which decides from the
            // masks what to refresh.
            return true;
        }

        protected override void UpdateDataCache()
        {
            UITaskPipeLineCtx pipe = this.GetPipeLineCtx();
            // Masks 0 to 3 mean only a view change, so the whole refresh is skipped and the cached
            // lists stay as they were.
            if (!pipe.IsNeedUpdate(0) && (!pipe.IsNeedUpdate(1) && (!pipe.IsNeedUpdate(2) && !pipe.IsNeedUpdate(3))))
            {
                // Without masks 4, 5 or 7 the tab is reset by mode: guild-manager mode opens on
                // Underway and star-map mode on Issue.
                if (!pipe.IsNeedUpdate(4) && (!pipe.IsNeedUpdate(5) && !pipe.IsNeedUpdate(7)))
                {
                    if (this.m_currMode == GuildActionUITask.ModeInGuildManager)
                    {
                        this.m_curTab = GuildActionUITask.Tab.Underway;
                    }
                    else if (this.m_currMode == GuildActionUITask.ModeInStarMap)
                    {
                        this.m_curTab = GuildActionUITask.Tab.Issue;
                    }
                }
                ProjectXPlayerContext context = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                LogicBlockGuildClient guild = context.GetLBGuild();
                Dictionary<int, List<GuildActionInfo>> actioninfos = guild.GetGuildActionInfos();
                // After mask 7 in star-map mode with no underway actions left, the Issue tab is
                // forced, as the Underway tab would be empty.
                if (pipe.IsNeedUpdate(7) && (this.m_currMode == GuildActionUITask.ModeInStarMap))
                {
                    if ((actioninfos == null) || (actioninfos.Count == 0))
                    {
                        this.m_curTab = GuildActionUITask.Tab.Issue;
                    }
                }
                // Cleared before refilling so removed actions do not linger.
                this.m_underwayDics.Clear();
                if ((actioninfos != null) && (actioninfos.Count > 0))
                {
                    List<Tuple<int, int>> listTemp = new List<Tuple<int, int>>();
                    foreach (int key in actioninfos.Keys)
                    {
                        // The key is the action's solar system id; its jump distance from the
                        // character's current solar system is the sort key.
                        int distance = context.GetGDBHelper().CalcSolarSystemJumpDistance(context.GetLBCharacter().GetSolarSystemId(), key);
                        Tuple<int, int> tuple = new Tuple<int, int>(key, distance);
                        listTemp.Add(tuple);
                    }
                    // Ascending by distance; equal distances compare as 0, and List.Sort is not
                    // stable, so tied systems may come out in any order. For keys 3001 at 4 jumps
                    // and 3002 at 1 jump, 3002 is added first.
                    listTemp.Sort(delegate (Tuple<int, int> lhs, Tuple<int, int> rhs) {
                        if (lhs.P2 > rhs.P2)
                        {
                            return 1;
                        }
                        if (lhs.P2 < rhs.P2)
                        {
                            return -1;
                        }
                        return 0;
                    });
                    // Entries are inserted nearest first into the emptied dictionary, so insertion
                    // order follows jump distance.
                    for (int i = 0; i < listTemp.Count; i++)
                    {
                        this.m_underwayDics.Add(listTemp[i].P1, actioninfos[listTemp[i].P1]);
                    }
                }
                Dictionary<int, ConfigDataGuildActionInfo> allActionDic = ConfigDataHelper.ConfigDataLoader.GetAllConfigDataGuildActionInfo();
                List<ConfigDataGuildActionInfo> allActionList = allActionDic.Values.ToList<ConfigDataGuildActionInfo>();
                GuildClient selfGuild = guild.GetSelfGuild();
                this.m_issueInfos = new List<ConfigDataGuildActionInfo>();
                // With no own guild the issue list stays empty and the Issue tab shows nothing.
                if (selfGuild != null)
                {
                    foreach (ConfigDataGuildActionInfo info in allActionList)
                    {
                        int flourishLevel = selfGuild.GetFlourishLevel(this.m_curEnterSolarSysId);
                        // Exact match only: with flourish level 2, a config needing level 1 or 3
                        // is left out.
                        if (flourishLevel == info.NeedSolarSystemSovereignLevel)
                        {
                            this.m_issueInfos.Add(info);
                        }
                    }
                }
                // Selection defaults are reset on the first pipeline and on resume, and on the
                // Underway tab after masks 6 or 7, when the selected action may be gone; otherwise
                // the user's selections survive a refresh.
                if ((pipe.m_isInitPipeLine || pipe.m_isTaskResume) || ((this.m_curTab == GuildActionUITask.Tab.Underway) && (pipe.IsNeedUpdate(7) || pipe.IsNeedUpdate(6))))
                {
                    this.InitDefaultData();
                }
            }
        }

        protected override bool IsNeedLoadDynamicRes()
        {
            UITaskPipeLineCtx pipe = this.GetPipeLineCtx();
            // Masks 0 to 5 only change what is shown from data already loaded, so no icons are
            // loaded; all other passes collect them again.
            if ((pipe.IsNeedUpdate(0) || (pipe.IsNeedUpdate(1) || (pipe.IsNeedUpdate(2) || pipe.IsNeedUpdate(3)))) || (pipe.IsNeedUpdate(4) || pipe.IsNeedUpdate(5)))
            {
                return false;
            }
            return true;
        }

        protected override List<string> CollectAllDynamicResForLoad()
        {
            List<string> resPaths = new List<string>();
            // Issue configs are listed only in star-map mode, so their images are loaded only
            // there; underway items are loaded in both modes.
            if (this.m_currMode == GuildActionUITask.ModeInStarMap)
            {
                using (List<ConfigDataGuildActionInfo>.Enumerator enumerator = this.m_issueInfos.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        ConfigDataGuildActionInfo current = enumerator.Current;
                        // Picture and action icon paths are added without a duplicate check,
                        // unlike the paths from the two reward helpers.
                        string item = CommonLogicUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/FunUIImages/ActivityImage/", current.PicResString);
                        resPaths.Add(item);
                        string iconPath = CommonLogicUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/FunUIImages/ActivityImage/", current.ActionIcon);
                        resPaths.Add(iconPath);
                        // Reward icons for an issue config use the entered solar system, since
                        // that is where it would be issued.
                        this.GetGuildMineralResPath(this.m_curEnterSolarSysId, current.RewardListId, resPaths);
                        this.GetGuildRewardResPath(current.DropReward, resPaths);
                    }
                }
            }
            foreach (List<GuildActionInfo> list in this.m_underwayDics.Values)
            {
                foreach (GuildActionInfo actionInfo in list)
                {
                    ConfigDataGuildActionInfo configDataGuildActionInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataGuildActionInfo(actionInfo.m_configId);
                    string picPath = CommonLogicUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/FunUIImages/ActivityImage/", configDataGuildActionInfo.PicResString);
                    resPaths.Add(picPath);
                    string actionIconPath = CommonLogicUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/FunUIImages/ActivityImage/", configDataGuildActionInfo.ActionIcon);
                    resPaths.Add(actionIconPath);
                    ConfigDataGuildActionInfo actionConfig = ConfigDataHelper.ConfigDataLoader.GetConfigDataGuildActionInfo(actionInfo.m_configId);
                    // Underway actions use their own solar system for the difficulty-based reward,
                    // not the entered one.
                    this.GetGuildMineralResPath(actionInfo.m_solarSystemId, actionConfig.RewardListId, resPaths);
                    this.GetGuildRewardResPath(actionConfig.DropReward, resPaths);
                }
            }
            // Common item and currency icons are collected only on the first pipeline.
            if (base.m_currPipeLineCtx.m_isInitPipeLine)
            {
                StoreItemUIHelper.CollectCommonItemIconCommonResPath(resPaths);
                StoreItemUIHelper.CollectCurrecyIconResPath(resPaths);
            }
            return resPaths;
        }

        /// <summary>
        /// Looks up the extra reward for the solar system's difficulty level, which indexes
        /// AdditionRewardList directly: with difficulty 2 the reward ID is AdditionRewardList[2].
        /// Each reward adds its quest-reward icon, except guild mineral rewards, which add the item
        /// icon of every special mineral of the solar system instead; empty and already listed
        /// paths are skipped.
        /// </summary>
        private void GetGuildMineralResPath(int solarSysId, int rewardListId, List<string> resPaths)
        {
            int solarSystemDifficultLevel = CommonLogicUtil.GetSolarSystemDifficultLevel(solarSysId, null);
            ConfigDataGuildActionAdditionRewardListInfo actionListInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataGuildActionAdditionRewardListInfo(rewardListId);
            int rewardId = actionListInfo.AdditionRewardList[solarSystemDifficultLevel];
            ConfigDataGuildActionAdditionRewardInfo rewardInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataGuildActionAdditionRewardInfo(rewardId);
            for (int j = 0; j < rewardInfo.RewardList.Count; j++)
            {
                QuestRewardInfo reward = rewardInfo.RewardList[j];
                if (reward.RewardType != QuestRewardType.QuestRewardType_SolarSystemGuildMineral)
                {
                    string questRewardIconResPathWithInfo = QuestUIHelper.GetQuestRewardIconResPathWithInfo(reward);
                    if (!(string.IsNullOrEmpty(questRewardIconResPathWithInfo) || resPaths.Contains(questRewardIconResPathWithInfo)))
                    {
                        resPaths.Add(questRewardIconResPathWithInfo);
                    }
                }
                else
                {
                    GDBSolarSystemSimpleInfo staticInfo = ConfigDataHelper.GDBDataLoader.GetGDBSolarSystemSimpleInfo(solarSysId);
                    foreach (IdWeightInfo weightInfo in staticInfo.SpecialMineralList)
                    {
                        string iconPath = ClientStoreItemBaseHelper.GetItemIconResFullPath(StoreItemType.StoreItemType_Normal, weightInfo.Id);
                        if (!(string.IsNullOrEmpty(iconPath) || resPaths.Contains(iconPath)))
                        {
                            resPaths.Add(iconPath);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds the item icon of each UI show entry of the drop config, skipping empty and already
        /// listed paths.
        /// </summary>
        private void GetGuildRewardResPath(int dropRewardId, List<string> resPaths)
        {
            ConfigDataItemDropInfo info = ConfigDataHelper.ConfigDataLoader.GetConfigDataItemDropInfo(dropRewardId);
            for (int i = 0; i < info.UIShowItemList.Count; i++)
            {
                ItemDropInfoUIShowItemList list = info.UIShowItemList[i];
                string itemIconResFullPath = ClientStoreItemBaseHelper.GetItemIconResFullPath(list.type, list.configId);
                // A warning is logged when the path contains this fragment, but the path is still
                // added below.
                if ((itemIconResFullPath != null) && itemIconResFullPath.Contains("Group02_ABS/Icon_Item_Weapon_2"))
                {
                    UnityEngine.Debug.LogWarning("icon mission");
                }
                if (!(string.IsNullOrEmpty(itemIconResFullPath) || resPaths.Contains(itemIconResFullPath)))
                {
                    resPaths.Add(itemIconResFullPath);
                }
            }
        }

        protected override void InitAllUIControllers()
        {
            // The base creates the controllers first; only then can the typed controller be taken
            // from the array.
            base.InitAllUIControllers();
            this.AutomationInitUIControllers();
        }

        private void AutomationInitUIControllers()
        {
            // The single controller described in the constructor; if the cast yields null, no
            // listener below is attached.
            this.m_guildActionUIController = this.m_uiCtrlArray[0] as GuildActionUIController;
            if (this.m_guildActionUIController != null)
            {
                this.m_guildActionUIController.SetButtonClickListener("CloseButton", new Action<UIControllerBase>(this.OnCloseButtonClick));
                this.m_guildActionUIController.SetButtonClickListener("UnderwayTabBtn", new Action<UIControllerBase>(this.OnUnderwayTabBtnClick));
                this.m_guildActionUIController.SetButtonClickListener("IssueTabBtn", new Action<UIControllerBase>(this.OnIssueTabBtnClick));
                this.m_guildActionUIController.SetButtonClickListener("GoIssueButton", new Action<UIControllerBase>(this.OnGoIssueButtonClick));
                // Galaxy clicks pass a solar system id, issue clicks a config id, and underway,
                // strike and star-map clicks an action instance id.
                this.m_guildActionUIController.EventOnGalaxyClick += new Action<int>(this.OnSolarSysItemClick);
                this.m_guildActionUIController.EventOnUnderwayQuestItemClick += new Action<ulong>(this.OnUnderwayQuestItemClick);
                this.m_guildActionUIController.EventOnIssueQuestItemClick += new Action<int>(this.OnIssueQuestItemClick);
                this.m_guildActionUIController.EventOnIssueConfirmClick += new Action<int>(this.OnIssueBtnClick);
                this.m_guildActionUIController.EventOnStrikeBtnClick += new Action<ulong>(this.OnGoButtonClick);
                this.m_guildActionUIController.EventOnRewardItemClick += new Action<CommonItemIconUIController>(this.OnRewardItemClick);
                this.m_guildActionUIController.EventOnStarMapBtnClick += new Action<ulong>(this.OnStarMapButtonClick);
                this.m_guildActionUIController.EventOnLossWarningClick += new Action(this.OnLossWarningClick);
                this.m_guildActionUIController.EventOnShowIssueHintCtrlClick += new Action(this.OnShowIssueHintCtrlClick);
            }
        }

        protected override void UpdateView()
        {
            UITaskPipeLineCtx pipe = this.GetPipeLineCtx();
            // In guild-manager mode the first pass only pauses the task, so the panel is created
            // hidden and first drawn on a later pass.
            if (pipe.m_isInitPipeLine && (this.m_currMode == GuildActionUITask.ModeInGuildManager))
            {
                this.Pause();
            }
            else
            {
                // Passes every piece of cached state at once; the controller gets the loaded icons
                // through m_dynamicResCacheDict.
                this.m_guildActionUIController.UpdateView(this.m_underwayDics, this.m_issueInfos, this.m_currMode, this.m_curTab, this.m_curEnterSolarSysId, this.m_curIssueConfigId, this.m_curUndewayInstanceID, this.m_curSolarSysId, this.m_dynamicResCacheDict);
                // The entry process plays only when the panel first appears or resumes, not on
                // refreshes such as tab changes.
                if (pipe.m_isInitPipeLine || pipe.m_isTaskResume)
                {
                    UIProcess process = this.m_guildActionUIController.GetProcess(UIProcess.ProcessExecMode.Parallel, true, false);
                    base.PlayUIProcess(process, true, null, false);
                }
            }
        }

        /// <summary>
        /// Runs the checks in order (permission, sovereignty, sovereignty level, then enough info
        /// points for the guild's shortest jump distance to the entered system), each only when the
        /// previous one passed, so errCode holds the first failure's code for the tip.
        /// </summary>
        private void OnIssueBtnClick(int configId)
        {
            ProjectXPlayerContext context = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            LogicBlockGuildClient client = context.GetLBGuild();
            GuildClient guild = client.GetSelfGuild();
            int errCode = 0;
            bool isFit = IsPerssionFit(ref errCode);
            if (isFit)
            {
                isFit = IsSovereignFit(configId, this.m_curEnterSolarSysId, ref errCode);
            }
            if (isFit)
            {
                isFit = IsSolarSystemSovereignLevelFit(configId, this.m_curEnterSolarSysId, ref errCode);
            }
            if (isFit)
            {
                int distance = guild.CalcGuildMinJumpDistance2TargetSolarSystem(context.GDBHelper, this.m_curEnterSolarSysId);
                isFit = guild.IsEnoughInfoPoint(configId, this.m_curEnterSolarSysId, distance, ref errCode);
            }
            if (!isFit)
            {
                TipWindowUITask.ShowTipWindowWithErrorCode(errCode, true);
            }
            else
            {
                // Asks the server to create the action in the entered solar system; on result 0
                // the pipeline is restarted without adding a mask, so the action lists are
                // rebuilt.
                GuildActionCreateReq req = new GuildActionCreateReq(configId, this.m_curEnterSolarSysId);
                req.EventOnStop += delegate (Task task) {
                    GuildActionCreateReq createReq = task as GuildActionCreateReq;
                    if (createReq != null)
                    {
                        if (createReq.ActionCreateAck.Result != 0)
                        {
                            TipWindowUITask.ShowTipWindowWithErrorCode(createReq.ActionCreateAck.Result, true);
                        }
                        else
                        {
                            this.StartUpdatePipeLine(base.CurrentIntent, false, false, true, null);
                        }
                    }
                };
                req.Start(null, null);
            }
        }

        /// <summary>
        /// For an action that has failed or expired the button forgets it with a delete request;
        /// otherwise it first asks the server to update that action and only strikes toward it when
        /// the update returns 0.
        /// </summary>
        private void OnGoButtonClick(ulong actionInstanceId)
        {
            // Taken at click time and used inside the request callbacks to add the update masks.
            UITaskPipeLineCtx pipe = this.GetPipeLineCtx();
            GuildActionInfo info = this.GetActionInfoByInstanceId(actionInstanceId);
            if (info != null)
            {
                if (GuildActionUITask.IsActionFailed(info))
                {
                    GuildActionDeleteReq req = new GuildActionDeleteReq(actionInstanceId);
                    req.EventOnStop += delegate (Task deleteTask) {
                        GuildActionDeleteReq deleteReq = deleteTask as GuildActionDeleteReq;
                        if (deleteReq != null)
                        {
                            if (deleteReq.ActionCreateAck.Result != 0)
                            {
                                TipWindowUITask.ShowTipWindowWithErrorCode(deleteReq.ActionCreateAck.Result, true);
                            }
                            else
                            {
                                TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_GuildActionForgetSucess, new object[0]);
                                // Mask 7 makes UpdateDataCache keep the tab, switch star-map mode
                                // to Issue if nothing is underway, and reset the selection on the
                                // Underway tab.
                                pipe.AddUpdateMask(7);
                                this.StartUpdatePipeLine(base.CurrentIntent, false, false, true, null);
                            }
                        }
                    };
                    req.Start(null, null);
                }
                else
                {
                    GuildActionInfoUpdateReqNetTask req = new GuildActionInfoUpdateReqNetTask(actionInstanceId);
                    req.EventOnStop += delegate (Task task) {
                        GuildActionInfoUpdateReqNetTask updateReq = task as GuildActionInfoUpdateReqNetTask;
                        if (updateReq != null)
                        {
                            if (updateReq.Ack.Result != 0)
                            {
                                TipWindowUITask.ShowTipWindowWithErrorCode(updateReq.Ack.Result, true);
                                // Result -1949 is shown as a tip like other errors, but it also
                                // refreshes the panel below.
                                if (updateReq.Ack.Result != -1949)
                                {
                                    return;
                                }
                            }
                            if (updateReq.Ack.Result == -1949)
                            {
                                // Mask 4 when the ack holds no action info, mask 5 when it holds
                                // one; either keeps the current tab during the refresh.
                                if (updateReq.Ack.GuildActionInfo == null)
                                {
                                    pipe.AddUpdateMask(4);
                                }
                                else
                                {
                                    pipe.AddUpdateMask(5);
                                }
                                this.StartUpdatePipeLine(base.CurrentIntent, false, false, true, null);
                            }
                            else
                            {
                                ProjectXPlayerContext context = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                                // When the character is in space the strike gets a callback that
                                // returns to the basic UI task; from a station no callback is
                                // passed.
                                if ((context != null) && context.GetLBCharacter().IsInSpace())
                                {
                                    CommonStrikeUtil.StrikeForGuildAction(this, info.m_solarSystemId, actionInstanceId, this.m_backgroundManager, delegate {
                                        CommonUITaskHelper.ReturnToBasicUITask(null);
                                    }, null);
                                }
                                else
                                {
                                    CommonStrikeUtil.StrikeForGuildAction(this, info.m_solarSystemId, actionInstanceId, this.m_backgroundManager, null, null);
                                }
                            }
                        }
                    };
                    req.Start(null, null);
                }
            }
        }

        /// <summary>
        /// Jumps to the star map at the action's solar system; ignored while UI input is disabled
        /// or when the instance ID is not in the current underway cache.
        /// </summary>
        private void OnStarMapButtonClick(ulong instanceId)
        {
            if (base.IsUIInputEnable)
            {
                GuildActionInfo actionInfo = this.GetActionInfoByInstanceId(instanceId);
                if (actionInfo != null)
                {
                    switch (this.m_currMode)
                    {
                        case GuildActionUITask.ModeInGuildManager:
                            if (this.EventOnPauseGuildManagerUITask != null)
                            {
                                // The guild manager pauses first and then runs this continuation,
                                // which opens the star map under the guild manager's previous
                                // intent.
                                this.EventOnPauseGuildManagerUITask(() => {
                                    ProjectXPlayerContext context = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                                    UIIntentReturnable returnIntent = base.CurrentIntent as UIIntentReturnable;
                                    UIIntent preIntent = returnIntent.PrevTaskIntent;
                                    // Records on the previous intent whether the station
                                    // background was paused, so it can be resumed when that task
                                    // comes back.
                                    bool pause = SpaceStationBGTask.PauseStationBgTask();
                                    ((UIIntentCustom)preIntent).SetParam("ResumeStationBgWhenResume", pause);
                                    // An action in the current solar system opens the solar-system
                                    // view; otherwise the starfield map opens focused on the
                                    // action's system.
                                    if (context.CurrSolarSystemId == actionInfo.m_solarSystemId)
                                    {
                                        StarMapManagerUITask.StartStarMapForSolarSystemUITask("StarMapForSolarSystemMode_NormalMode", actionInfo.m_solarSystemId, preIntent, null, null, null, null);
                                    }
                                    else
                                    {
                                        StarMapManagerUITask.StartStarMapForStarfieldUITask(preIntent, actionInfo.m_solarSystemId, context.CurrSolarSystemId, actionInfo.m_solarSystemId, GEBrushType.GEBrushType_SecurityLevel, null, 0, true, null, false, 0, 0UL, null);
                                    }
                                }, false);
                            }
                            return;

                        case GuildActionUITask.ModeInStarMap:
                            {
                                // Captured here because CloseActionPanel ends by pausing this
                                // task, and OnPause clears the field before the callback below
                                // runs.
                                Action beforeChangeToStarMap = this.BeforeChangeToStarMapAction;
                                this.CloseActionPanel(false, delegate (bool ret) {
                                    if (ret)
                                    {
                                        ProjectXPlayerContext context = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                                        // If the action is in the system the panel was opened for,
                                        // closing just returns to the previous task; otherwise the
                                        // caller's callback runs and the starfield opens under the
                                        // previous task's own previous intent.
                                        if (this.m_curEnterSolarSysId == actionInfo.m_solarSystemId)
                                        {
                                            UIIntentReturnable returnIntent = base.CurrentIntent as UIIntentReturnable;
                                            UIManager.Instance.ReturnUITask(returnIntent.PrevTaskIntent, null);
                                        }
                                        else
                                        {
                                            if (beforeChangeToStarMap != null)
                                            {
                                                beforeChangeToStarMap();
                                            }
                                            UIIntentReturnable currIntent = base.CurrentIntent as UIIntentReturnable;
                                            UIIntentReturnable prevTaskIntent = currIntent.PrevTaskIntent as UIIntentReturnable;
                                            StarMapManagerUITask.StartStarMapForStarfieldUITask(prevTaskIntent.PrevTaskIntent, actionInfo.m_solarSystemId, context.CurrSolarSystemId, actionInfo.m_solarSystemId, GEBrushType.GEBrushType_SecurityLevel, null, 0, true, null, false, 0, 0UL, null);
                                        }
                                    }
                                });
                                return;
                            }
                    }
                }
            }
        }

        private void OnCloseButtonClick(UIControllerBase controllerBase)
        {
            // Returns to the previous task after the close process, whatever its result.
            this.CloseActionPanel(false, delegate (bool ret) {
                UIIntentReturnable currIntent = base.CurrentIntent as UIIntentReturnable;
                UIManager.Instance.ReturnUITask(currIntent.PrevTaskIntent, null);
            });
        }

        private void OnIssueTabBtnClick(UIControllerBase ctrl)
        {
            if (this.m_curTab != GuildActionUITask.Tab.Issue)
            {
                UITaskPipeLineCtx pipe = this.GetPipeLineCtx();
                this.m_curTab = GuildActionUITask.Tab.Issue;
                // Mask 0 makes UpdateDataCache and resource loading skip, so only the view is
                // redrawn with the new tab.
                pipe.AddUpdateMask(0);
                this.StartUpdatePipeLine(this.m_currIntent, false, false, true, null);
            }
        }

        private void OnUnderwayTabBtnClick(UIControllerBase ctrl)
        {
            // With nothing underway the tab is refused with a tip instead of showing an empty
            // list.
            if (this.m_underwayDics.Count == 0)
            {
                TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_NoUnderwayGuildAaction, new object[0]);
            }
            else if (this.m_curTab != GuildActionUITask.Tab.Underway)
            {
                UITaskPipeLineCtx pipe = this.GetPipeLineCtx();
                this.m_curTab = GuildActionUITask.Tab.Underway;
                pipe.AddUpdateMask(0);
                this.StartUpdatePipeLine(this.m_currIntent, false, false, true, null);
            }
        }

        private void OnSolarSysItemClick(int galaxyId)
        {
            // Updates only the controller's item state; no pipeline pass runs.
            this.m_curSolarSysId = galaxyId;
            this.m_guildActionUIController.ChangeSolarSysItemState(this.m_curSolarSysId);
        }

        private void OnUnderwayQuestItemClick(ulong instanceId)
        {
            // Clicking the already selected item does nothing.
            if (instanceId != this.m_curUndewayInstanceID)
            {
                this.m_curUndewayInstanceID = instanceId;
                this.m_guildActionUIController.SetUnderwaySelectedQuest(instanceId);
            }
        }

        private void OnIssueQuestItemClick(int configId)
        {
            int errorCode = 0;
            // Configs the guild cannot issue in the entered system show the error and are not
            // selected.
            if (!IsSovereignFit(configId, this.m_curEnterSolarSysId, ref errorCode))
            {
                TipWindowUITask.ShowTipWindowWithErrorCode(errorCode, true);
            }
            else if (configId != this.m_curIssueConfigId)
            {
                this.m_curIssueConfigId = configId;
                this.m_guildActionUIController.SetIssueSelectedQuest(configId);
            }
        }

        private void OnGoIssueButtonClick(UIControllerBase ctrl)
        {
            ProjectXPlayerContext context = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            LogicBlockCharacterBase character = context.GetLBCharacter();
            // A missing character is treated like being in space, so issuing is only offered from
            // a station.
            bool isInSpace = (character == null) || character.IsInSpace();
            if (isInSpace)
            {
                TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_BackToStationBeforeIssueGuildAction, new object[0]);
            }
            else
            {
                LogicBlockGuildClient guild = context.GetLBGuild();
                if (!guild.CheckGuildPermission(GuildPermission.GuildPermission_GuildActionAdmin))
                {
                    TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_NoPermissionIssueGuildAction, new object[0]);
                }
                else if (this.EventOnPauseGuildManagerUITask != null)
                {
                    // After the guild manager pauses, the guild star map opens on its action sub
                    // panel under the guild manager's previous intent, recording whether the
                    // station background was paused as OnStarMapButtonClick does.
                    this.EventOnPauseGuildManagerUITask(() => {
                        UIIntent preIntent = (base.CurrentIntent as UIIntentReturnable).PrevTaskIntent;
                        bool pause = SpaceStationBGTask.PauseStationBgTask();
                        ((UIIntentCustom)preIntent).SetParam("ResumeStationBgWhenResume", pause);
                        StarMapManagerUITask.StartStarMapForGuildUITask(preIntent, context.CurrSolarSystemId, false, StarMapForGuildUITask.SubTaskPanel.Action, null);
                    }, false);
                }
            }
        }

        private void OnRewardItemClick(CommonItemIconUIController commonItemIconCtrl)
        {
            if (base.IsUIInputEnable)
            {
                ItemInfo itemData = commonItemIconCtrl.ItemData as ItemInfo;
                // Clicking the item whose tooltip is already open toggles it off.
                if ((this.m_itemSimpleInfoUITask != null) && this.m_itemSimpleInfoUITask.IsTheSameItem(itemData.m_type, itemData.m_configId))
                {
                    this.CloseItemSimpleInfoPanel();
                }
                else
                {
                    Vector2 rectTransformWorldSize = CommonUIUtil.GetRectTransformWorldSize(commonItemIconCtrl.transform as RectTransform);
                    Vector3 position = commonItemIconCtrl.transform.position;
                    float y = this.m_guildActionUIController.ItemDummy.position.y;
                    // Anchors the tooltip at the icon's left edge, at the height of the
                    // controller's item dummy: an icon at x 10 with world width 2 gives x 9.
                    this.ShowItemSimpleInfoPanel(itemData, new Vector3(position.x - (rectTransformWorldSize.x * 0.5f), y, position.z), ItemSimpleInfoUITask.PositionType.OnLeft);
                }
            }
        }

        private void OnLossWarningClick()
        {
            // Shows the loss warning window at the detail controller's warning dummy position.
            LossWarningWindowUITask.ShowLossWarningWindowUITask(true, this.m_guildActionUIController.m_questDetailCtrl.m_lossWarningDummy.position, Vector2.zero, 0f, LossWarningWindowUITask.LossWarningWindowPos.UseInput, null);
        }

        private void OnShowIssueHintCtrlClick()
        {
            // Fetches the guild money info first, then shows the hint whatever the fetch result.
            GuildStoreUITask.SendGuildMoneyInfoReq(delegate (bool ret) {
                this.m_guildActionUIController.ShowIssueHintCtrl();
            }, true, false);
        }

        private void CloseItemSimpleInfoPanel()
        {
            // Only drops the reference, so the next click on an item opens a new tooltip.
            this.m_itemSimpleInfoUITask = null;
        }

        /// <summary>
        /// Linear search over every cached underway list; returns null when the ID is not in the
        /// last rebuild.
        /// </summary>
        private GuildActionInfo GetActionInfoByInstanceId(ulong instanceId)
        {
            using (Dictionary<int, List<GuildActionInfo>>.ValueCollection.Enumerator enumerator = this.m_underwayDics.Values.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    using (List<GuildActionInfo>.Enumerator enumerator2 = enumerator.Current.GetEnumerator())
                    {
                        while (enumerator2.MoveNext())
                        {
                            GuildActionInfo current = enumerator2.Current;
                            if (current.m_instanceId == instanceId)
                            {
                                return current;
                            }
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Items with detail info open in OnlyDetail mode, others in NoButton mode.
        /// </summary>
        private void ShowItemSimpleInfoPanel(ItemInfo itemInfo, Vector3 pos, ItemSimpleInfoUITask.PositionType type)
        {
            if (itemInfo != null)
            {
                FakeLBStoreItem item = new FakeLBStoreItem(itemInfo);
                string showType = "OnlyDetail";
                if (!ClientStoreItemBaseHelper.IsItemHasDetailInfo(item))
                {
                    showType = "NoButton";
                }
                UIIntent prevIntent = this.m_currIntent;
                // In guild-manager mode the tooltip is parented to the guild manager's previous
                // intent rather than this task's intent.
                if (GuildActionUITask.ModeInGuildManager == this.m_currMode)
                {
                    prevIntent = (this.m_currIntent as UIIntentReturnable).PrevTaskIntent;
                }
                this.m_itemSimpleInfoUITask = ItemSimpleInfoUITask.StartItemSimpleInfoUITask(item, prevIntent, true, pos, showType, type, false, null, null, true, true, true);
                if (this.m_itemSimpleInfoUITask != null)
                {
                    // Clears listeners set elsewhere so only the handler below reacts; when the
                    // tooltip moves into another task, this panel pauses itself in star-map mode,
                    // or asks the guild manager to pause otherwise.
                    this.m_itemSimpleInfoUITask.UnregisterAllEvent();
                    this.m_itemSimpleInfoUITask.EventOnEnterAnotherTask += delegate (string str) {
                        this.m_itemSimpleInfoUITask = null;
                        if (this.m_currMode == GuildActionUITask.ModeInStarMap)
                        {
                            this.Pause();
                        }
                        else if (this.EventOnPauseGuildManagerUITask != null)
                        {
                            this.EventOnPauseGuildManagerUITask(null, false);
                        }
                    };
                }
            }
        }

        /// <summary>
        /// Picks default selections after a data rebuild, using int.MaxValue and ulong.MaxValue as
        /// none.
        /// </summary>
        private void InitDefaultData()
        {
            this.m_curIssueConfigId = 0x7fffffff;
            // The first issue config, in m_issueInfos order, that passes the sovereignty check
            // becomes selected.
            for (int i = 0; i < this.m_issueInfos.Count; i++)
            {
                int errCode = 0;
                if (IsSovereignFit(this.m_issueInfos[i].ID, this.m_curEnterSolarSysId, ref errCode))
                {
                    this.m_curIssueConfigId = this.m_issueInfos[i].ID;
                    break;
                }
            }
            this.m_curSolarSysId = 0x7fffffff;
            this.m_curUndewayInstanceID = 0xffffffffffffffffUL;
            // Guild-manager mode selects the first action that has not failed, nearest solar
            // system first; the inner break leaves the list and the outer one stops once a system
            // was found.
            if (this.m_currMode == GuildActionUITask.ModeInGuildManager)
            {
                using (Dictionary<int, List<GuildActionInfo>>.ValueCollection.Enumerator enumerator = this.m_underwayDics.Values.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        List<GuildActionInfo> current = enumerator.Current;
                        for (int i = 0; i < current.Count; i++)
                        {
                            if (!IsActionFailed(current[i]))
                            {
                                this.m_curSolarSysId = current[i].m_solarSystemId;
                                this.m_curUndewayInstanceID = current[i].m_instanceId;
                                break;
                            }
                        }
                        if (this.m_curSolarSysId != 0x7fffffff)
                        {
                            break;
                        }
                    }
                }
            }
            else if (this.m_underwayDics.Count > 0)
            {
                KeyValuePair<int, List<GuildActionInfo>> info = this.m_underwayDics.First<KeyValuePair<int, List<GuildActionInfo>>>();
                this.m_curSolarSysId = info.Value[0].m_solarSystemId;
                this.m_curUndewayInstanceID = info.Value[0].m_instanceId;
            }
        }

        /// <summary>
        /// Reads the entered solar system, the optional before-star-map callback and the background
        /// manager from a custom intent; the callback is overwritten only when the parameter
        /// exists.
        /// </summary>
        private void InitDataFromIntent(UIIntent intent)
        {
            UIIntentCustom customIntent = intent as UIIntentCustom;
            this.m_curEnterSolarSysId = customIntent.GetStructParam<int>(GuildActionUITask.CurStaySolarSysId);
            object paramObj = null;
            if (customIntent.TryGetParam(GuildActionUITask.BeforeChangeToStarMap, out paramObj))
            {
                this.BeforeChangeToStarMapAction = (Action) paramObj;
            }
            this.m_backgroundManager = customIntent.GetClassParam<IUIBackgroundManager>(GuildActionUITask.ParamKey_BackgroundManager);
        }

        /// <summary>
        /// Runs when a strike ends and does nothing on failure. On success the panel is hidden
        /// unless already paused, and if the character is in space the solar system UI task is
        /// returned to.
        /// </summary>
        public void OnStrikeEnd(bool success)
        {
            ProjectXPlayerContext context = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (success)
            {
                if (base.State == Task.TaskState.Paused)
                {
                    if (context.GetLBCharacter().IsInSpace())
                    {
                        CommonStrikeUtil.ReturnToSolarSystemUITask();
                    }
                }
                else
                {
                    // In guild-manager mode the pause and return run only after the guild manager
                    // has paused.
                    if (this.m_currMode == GuildActionUITask.ModeInGuildManager)
                    {
                        if (this.EventOnPauseGuildManagerUITask != null)
                        {
                            this.EventOnPauseGuildManagerUITask(() => {
                                this.Pause();
                                if (context.GetLBCharacter().IsInSpace())
                                {
                                    CommonStrikeUtil.ReturnToSolarSystemUITask();
                                }
                            }, false);
                        }
                    }
                    else if (this.m_currMode == GuildActionUITask.ModeInStarMap)
                    {
                        // Star-map mode pauses directly, with no guild manager involved.
                        this.Pause();
                        if (context.GetLBCharacter().IsInSpace())
                        {
                            CommonStrikeUtil.ReturnToSolarSystemUITask();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Hides the panel before a space station task opens, then runs onEnd; in guild-manager
        /// mode this happens through the guild manager's pause handler.
        /// </summary>
        public void BeforeEnterSpaceStationUITask(Action onEnd)
        {
            if (this.m_currMode == GuildActionUITask.ModeInGuildManager)
            {
                if (this.EventOnPauseGuildManagerUITask != null)
                {
                    this.EventOnPauseGuildManagerUITask(() => {
                        if (onEnd != null)
                        {
                            onEnd();
                        }
                    }, false);
                }
            }
            else if (this.m_currMode == GuildActionUITask.ModeInStarMap)
            {
                this.Pause();
                if (onEnd != null)
                {
                    onEnd();
                }
            }
        }

        /// <summary>
        /// Hides the panel before ship choice and passes on the previous intent; the bool is true
        /// in guild-manager mode and false in star-map mode.
        /// </summary>
        public void BeforeChooseShipForStrike(Action<UIIntent, bool> onEnd)
        {
            UIIntent preIntent = (this.CurrentIntent as UIIntentReturnable).PrevTaskIntent;
            if (this.m_currMode == GuildActionUITask.ModeInGuildManager)
            {
                this.EventOnPauseGuildManagerUITask(delegate {
                    if (onEnd != null)
                    {
                        onEnd(preIntent, true);
                    }
                }, false);
            }
            else if (this.m_currMode == GuildActionUITask.ModeInStarMap)
            {
                this.Pause();
                if (onEnd != null)
                {
                    onEnd(preIntent, false);
                }
            }
        }

        /// <summary>
        /// Set by the guild manager; lets this task ask it to pause and then continue with a
        /// callback.
        /// </summary>
        private event Action<Action, bool> EventOnPauseGuildManagerUITask;

        /// <summary>
        /// Replaces any earlier handler, so at most one handler is subscribed.
        /// </summary>
        public void RegiserPauseGuildManagerUITask(Action<Action, bool> pauseEvent)
        {
            this.EventOnPauseGuildManagerUITask = null;
            this.EventOnPauseGuildManagerUITask += pauseEvent;
        }

        protected override LayerDesc[] LayerDescArray
        {
            get
            {
                return this.m_layerDescArray;
            }
        }

        protected override UIControllerDesc[] UICtrlDescArray
        {
            get
            {
                return this.m_uiCtrlDescArray;
            }
        }

        /// <summary>
        /// Inside this class the name Tuple refers to this nested pair, not System.Tuple, and its
        /// parts are read as P1 and P2.
        /// </summary>
        private class Tuple<T1, T2>
        {
            public Tuple(T1 p1, T2 p2)
            {
                this.P1 = p1;
                this.P2 = p2;
            }

            public T1 P1 { get; set; }

            public T2 P2 { get; set; }
        }

        /// <summary>
        /// Values take the default ordinals 0 to 7, the same range as the integer masks this class
        /// passes to IsNeedUpdate and AddUpdateMask.
        /// </summary>
        public enum Pipeline
        {
            ChangeTab,
            ChangeIssueSelected,
            ChangeGalaxySelected,
            ChangeGalaxyQuestSelected,
            HasActionComplete,
            HasActionFailed,
            SelectActionIsComplete,
            GiveUpAction
        }

        /// <summary>
        /// Issue is 0, the enum default.
        /// </summary>
        public enum Tab
        {
            Issue,
            Underway
        }
    }
}
