/*
 * Runs the guild production screen: it loads guild data, keeps a sorted list of the guild's
 * production lines, tracks which line and template are selected, and drives six UI controllers
 * plus a separate 3D background task. Before start or resume, PrepareForStartOrResume sends four
 * server requests and reports only after all four answer. Each refresh is a pipeline pass tagged
 * with PipeLineMaskType bits. UpdateDataCache sorts the lines, reads intent params, picks a line,
 * works out its state and starts the background; dynamic icons then load and UpdateView draws.
 * Button handlers call the guild logic and server, then run a NetworkAck pass on success.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using static EllaLio.ProjectX.Common.ConfigDataHelper;
using EllaLio.ProjectX.PlayerContext;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    public sealed class GuildProduceUITask : GuildUITaskBase
    {
        /// <summary>
        /// Bit values passed to AddUpdateMask and tested with IsNeedUpdate; each names why a
        /// pipeline pass runs. OnStart adds Init and OnResume adds Resume. TempleteChanged is added
        /// when the template param changes or the template is deleted, ItemSelected on a queue
        /// click or UpdateViewByAppointId, NetworkAck after a successful server reply, and
        /// ItemComplete when the selected line finishes. In this class ServerDataSync is only read
        /// by the two IsNeedUpdate helpers.
        /// </summary>
        public enum PipeLineMaskType
        {
            Init = 0,
            Resume = 1,
            TempleteChanged = 2,
            ItemSelected = 3,
            NetworkAck = 4,
            ItemComplete = 5,
            ServerDataSync = 6
        }

        /// <summary>
        /// Template chosen for an idle line, 0 for none. A nonzero value turns an idle line's state
        /// into PutIn, adds that template's icons to the dynamic load and is the template
        /// StartProduce sends.
        /// </summary>
        private int m_selectTempleteId;
        /// <summary>
        /// Set while the close animation plays, so a second ClosePanel call during it does nothing.
        /// </summary>
        private bool m_inPanelClosing;
        /// <summary>
        /// Taken from the intent on Init or Resume and cleared there. While set,
        /// UpdateDataCache_UpdateSelectLine picks the first idle cached line once, then clears it.
        /// </summary>
        protected bool m_isAutoSetProduceTempleteMode;
        /// <summary>
        /// The four ...DataGet flags hold whether each prepare request succeeded.
        /// IsAllDataPerpareEnd reads them once every matching ...AckRec flag is set.
        /// </summary>
        private bool m_isGuildProductionDataGet;
        private bool m_isGuildItemStoreDataGet;
        private bool m_isGuildSolarSystemDataGet;
        private bool m_isGuildCurrceyDataGet;
        /// <summary>
        /// The four ...AckRec flags mark that a request has answered, whatever its result.
        /// IsAllPerpareAckReceive joins them, so the fourth answer to arrive triggers the
        /// completion callback.
        /// </summary>
        private bool m_isGuildCurrencyAckRec;
        private bool m_isGuildProductionAckRec;
        private bool m_isGuildItemStoreAckRec;
        private bool m_isGuildSolarSystemAckRec;
        /// <summary>
        /// Item tip window opened from a material icon. Kept so that clicking the same item while
        /// it runs does not open it again, and so it can be raised above this task's layer after
        /// resources load.
        /// </summary>
        private ItemSimpleInfoUITask m_itemSimpleInfoUiTask;

        /// <summary>
        /// Set on the init pass when a new background task had to be started.
        /// PostOnLoadAllResCompleted then lets that task finish its redirected pipeline.
        /// </summary>
        private bool m_isNeedRedirect;
        /// <summary>
        /// Second condition of IsLoadAllResCompleted. It is set by the background task's load
        /// callback, or right away when an already loaded background task is reused.
        /// </summary>
        private bool m_isProduceBgTaskResLoadCompleted;
        /// <summary>
        /// When true, OnPause clears the template selection and intent params. Handlers that pause
        /// to open a child task they will come back from set it false first. OnPause sets it back
        /// to true after every pause, so each keep-selection request lasts for one pause only.
        /// </summary>
        private bool m_isNeedClearCacheOnPause;
        /// <summary>
        /// When true, a Resume, Init or NetworkAck pass replaces a missing or idle selection with
        /// the first cached line. An intent param can set it false to keep the selection for one
        /// pass, after which it becomes true again.
        /// </summary>
        private bool m_isNeedAutoResetSelectProduceLine;
        /// <summary>
        /// Recomputed each pass by UpdateDataCache_UpdateSelectLineState and read by the UpdateView
        /// switch.
        /// </summary>
        private ProduceLineState m_currProduceLineState;
        /// <summary>
        /// Line id requested through the intent. It is read only on Init or Resume passes and reset
        /// to 0 once UpdateDataCache_UpdateSelectLine has tried to select it.
        /// </summary>
        private ulong m_wantSelectProduceLineId;
        /// <summary>
        /// Currently selected line, or null. Many handlers read its fields without a null test.
        /// </summary>
        private GuildProductionLineInfo m_selectedProduceLine;
        private ProduceUIController m_mainCtrl;
        /// <summary>
        /// Lines in display order, rebuilt from GuildProductionLineListSort at the start of every
        /// cache update. Selection, auto-selection and icon collection all walk this list.
        /// </summary>
        private readonly List<GuildProductionLineInfo> m_produceLineCache;
        /// <summary>
        /// 3D background task shared with the non-guild produce screen. It is found by name or
        /// started on the init pass, then resumed, paused and stopped together with this task.
        /// </summary>
        private ProduceThreeDBGUITask m_produceBgUITask;

        /// <summary>
        /// Codes passed as the first argument of onPrepareEnd in
        /// StartGuildProduceUITask2PointTempleteWithPrepare; 0 means the task started.
        /// </summary>
        public const int StartGuildProductionUIErrorNotFindIdleLine = -1;
        public const int StartGuildProductionUIErrorConditionFail = -2;
        public const int StartGuildProductionUIErrorDestTempleteNotFind = -3;
        public const int StartGuildProdcutionUIErrorTaskPrepareFail = -4;
        /// <summary>
        /// Intent param keys. The line id is stored as ulong, the template id as int and the reset
        /// flag as bool, and the readers cast to exactly these types.
        /// </summary>
        public const string SelectProduceLineIdKey = "ProduceLineId";
        public const string SelectProduceTempleteKey = "TempleteId";
        public const string ResetSelectProduceLineKey = "ResetSelectProduceLine";
        public const string ParamKey_IsAutoSetProduceTempleteMode = "IsAutoSetProduceTempleteMode";
        // The same keys under the names the produce item store gives them.
        public const string ParamKey_TempleteId = SelectProduceTempleteKey;
        public const string ParamKey_ResetSelectProduceLine = ResetSelectProduceLineKey;
        /// <summary>
        /// One UI layer loaded from the produce prefab; returned by the LayerDescArray override.
        /// </summary>
        private readonly UITaskBase.LayerDesc[] m_layerDescArray;
        private readonly UITaskBase.UIControllerDesc[] m_uiCtrlDescArray;
        /// <summary>
        /// Same value as the task name literal used when this class builds its UIIntentReturnable
        /// intents.
        /// </summary>
        public const string TaskName = "GuildProduceUITask";

        /// <summary>
        /// Sets the default flags and describes one layer and six controllers. InitAllUIControllers
        /// reads m_uiCtrlArray by position 0 to 5 and casts each entry to the type listed here, so
        /// reordering these entries changes which controller ends up in which slot.
        /// </summary>
        public GuildProduceUITask(string name)
            : base(name)
        {
            m_isNeedClearCacheOnPause = true;
            m_isNeedAutoResetSelectProduceLine = true;
            m_produceLineCache = new List<GuildProductionLineInfo>();
            m_layerDescArray = new UITaskBase.LayerDesc[] { new UITaskBase.LayerDesc {
                m_layerName = "GuildProduceLayer", 
                m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/InMS_ABS/Manufacture/ProduceUIPrefab.prefab", 
                m_isUILayer = true } };
            // Attach paths are relative to the layer prefab. Entry 0 is the main controller, and
            // the other five become its child controller properties.
            m_uiCtrlDescArray = new UITaskBase.UIControllerDesc[] {
                new UITaskBase.UIControllerDesc {
                m_attachLayerName = "GuildProduceLayer",
                m_attachPath = "ProduceUIPrefab",
                m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.ProduceUIController"),
                m_ctrlName = "ProduceUIController" },
                new UITaskBase.UIControllerDesc {
                m_attachLayerName = "GuildProduceLayer",
                m_attachPath = "ProduceUIPrefab/Margin/ProduceItemListPanel",
                m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.ProduceQueueUIController"),
                m_ctrlName = "ProduceQueueUICtrl" },
                new UITaskBase.UIControllerDesc {
                m_attachLayerName = "GuildProduceLayer",
                m_attachPath = "ProduceUIPrefab/DrawingAndMaterialsPanel",
                m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.ProduceMaterialCostInfoUIController"),
                m_ctrlName = "ProduceMaterialCostInfoUICtrl" },
                new UITaskBase.UIControllerDesc {
                m_attachLayerName = "GuildProduceLayer",
                m_attachPath = "ProduceUIPrefab/Margin/CaptainProduceStatePanel/ProduceStatePanel",
                m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.ProduceStateInfoUIController"),
                m_ctrlName = "ProduceStateInfoUICtrl" },
                new UITaskBase.UIControllerDesc {
                m_attachLayerName = "GuildProduceLayer",
                m_attachPath = "ProduceUIPrefab/Margin/CaptainProduceStatePanel/AssignCaptainPanel",
                m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.ProduceSupCaptionUIController"),
                m_ctrlName = "ProduceSupCaptionUICtrl" },
                new UITaskBase.UIControllerDesc {
                m_attachLayerName = "GuildProduceLayer",
                m_attachPath = "ProduceUIPrefab/BGImages",
                m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.ProduceBGUIController"),
                m_ctrlName = "ProduceBGUICtrl" } };
        }

        /// <summary>
        /// Starts the task through UIManager's prepare path with a returnable intent. If a building
        /// instance id is given, the first guild line whose factory instance id equals it is passed
        /// as SelectProduceLineIdKey. When no line matches, or the player context is not the
        /// expected type, no param is set and the default selection applies. onPrepareEnd is handed
        /// to UIManager unchanged.
        /// </summary>
        public static void StartGuildProduceUITaskWithPrepare(UIIntent return2Intent = null, Action<bool> onPrepareEnd = null, ulong buildingInsId = 0uL)
        {
            UIIntentReturnable returnable = new UIIntentReturnable(return2Intent, "GuildProduceUITask", null);

            // 0 stands for no building, so no line lookup is done.
            if (buildingInsId != 0)
            {
                ProjectXPlayerContext playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                if (playerCtx != null)
                {
                    List<GuildProductionLineInfo> lineInfos = playerCtx.GetLBGuild().GetGuildProductionLineList();
                    ulong lineId = 0uL;

                    foreach (GuildProductionLineInfo lineInfo in lineInfos)
                    {
                        if (lineInfo.m_factoryInstanceId == buildingInsId)
                        {
                            lineId = lineInfo.m_productionLineId;
                            break;
                        }
                    }

                    // lineId stays 0 when no line matched, and 0 is also the value the task treats
                    // as no requested line.
                    if (lineId != 0)
                    {
                        returnable.SetParam(SelectProduceLineIdKey, lineId);
                    }
                }
            }

            UIManager.Instance.StartUITaskWithPrepare(returnable, onPrepareEnd);
        }

        /// <summary>
        /// Opens the screen ready to produce one item. It finds the template whose category and
        /// product id match, refreshes production data, chooses the first idle line that is not
        /// lost, checks the template's unlock condition, and starts the task with that line and
        /// template preset. onPrepareEnd receives a code and the template id. For example, no
        /// matching template gives (-3, 0), and no idle line gives (-1, templeteInfo.ID).
        /// </summary>
        public static void StartGuildProduceUITask2PointTempleteWithPrepare(StoreItemType type, int configId, UIIntent return2Intent = null, Action<int, int> onPrepareEnd = null)
        {
            ProjectXPlayerContext playerCtx = (ProjectXPlayerContext)GameManager.Instance.PlayerContext;
            LogicBlockGuildClient lbGuild = playerCtx.GetLBGuild();
            ConfigDataGuildProduceTempleteInfo templeteInfo = null;
            Dictionary<int, ConfigDataGuildProduceTempleteInfo> templeteConfigInfos = ConfigDataLoader.GetAllConfigDataGuildProduceTempleteInfo();

            // The first match in dictionary iteration wins, so the template found depends on the
            // config dictionary if two templates make the same product.
            foreach (KeyValuePair<int, ConfigDataGuildProduceTempleteInfo> kp in templeteConfigInfos)
            {
                if (kp.Value.ProduceCategory == type && kp.Value.ProductId == configId)
                {
                    templeteInfo = kp.Value;
                    break;
                }
            }

            if (templeteInfo == null)
            {
                if (onPrepareEnd != null)
                {
                    onPrepareEnd(StartGuildProductionUIErrorDestTempleteNotFind, 0);
                }

                return;
            }

            // The stop callback does not check the request's result. It reads whatever line list
            // the guild logic block holds at that point.
            GetGuildProductionInfoReqNetTask netTask = new GetGuildProductionInfoReqNetTask(lbGuild.GetGuildProductionDataVersion());
            netTask.EventOnStop += (Task task) =>
            {
                // Uses the sorted order, so built-in lines are tried before factory lines, and
                // earlier-started lines before later ones.
                List<GuildProductionLineInfo> lineInfos = GuildProductionLineListSort();

                GuildProductionLineInfo selectedLine = null;

                foreach (GuildProductionLineInfo lineInfo in lineInfos)
                {
                    // Lines with a lost report are never chosen, even if they report idle.
                    if (lineInfo.m_reportId != 0)
                    {
                        continue;
                    }

                    if (lineInfo.IsIdle())
                    {
                        selectedLine = lineInfo;
                        break;
                    }
                }

                if (selectedLine == null)
                {
                    if (onPrepareEnd != null)
                    {
                        onPrepareEnd(StartGuildProductionUIErrorNotFindIdleLine, templeteInfo.ID);
                    }

                    return;
                }
                else
                {
                    int failReason;

                    // The unlock check comes after the line search, so a guild with no idle line
                    // gets -1 even for a locked template.
                    if (!lbGuild.CheckProduceTempleteUnlockCondition(templeteInfo, out failReason))
                    {
                        if (onPrepareEnd != null)
                        {
                            onPrepareEnd(StartGuildProductionUIErrorConditionFail, templeteInfo.ID);
                        }

                        return;
                    }

                    // The intent carries both the line id and the template id, which
                    // UpdateDataCache_GetParamInfo reads on the Init pass.
                    UIIntentReturnable returnable = new UIIntentReturnable(return2Intent, "GuildProduceUITask", null);
                    returnable.SetParam(SelectProduceLineIdKey, selectedLine.m_productionLineId);
                    returnable.SetParam(SelectProduceTempleteKey, templeteInfo.ID);
                    UIManager.Instance.StartUITaskWithPrepare(returnable, (bool ret) =>
                    {
                        if (onPrepareEnd != null)
                        {
                            // Maps UIManager's bool to 0 on success or -4 on prepare failure.
                            onPrepareEnd(ret ? 0 : StartGuildProdcutionUIErrorTaskPrepareFail, templeteInfo.ID);
                        }
                    });
                }
            };

            netTask.Start();
        }

        /// <summary>
        /// Lets a running task jump to the template for a given item. It rewrites the current
        /// intent to keep the current line, select the matching template and skip the one-shot auto
        /// reset, then runs an ItemSelected pass. If no template matches, the params stay as they
        /// were but the pass still runs. The current intent must be a UIIntentCustom, or nothing
        /// happens.
        /// </summary>
        public void UpdateViewByAppointId(StoreItemType type, int configId)
        {
            UIIntentCustom intent = m_currIntent as UIIntentCustom;

            if (intent != null)
            {
                Dictionary<int, ConfigDataGuildProduceTempleteInfo> templeteConfigInfos = ConfigDataLoader.GetAllConfigDataGuildProduceTempleteInfo();

                foreach (KeyValuePair<int, ConfigDataGuildProduceTempleteInfo> kp in templeteConfigInfos)
                {
                    if (kp.Value.ProduceCategory == type && kp.Value.ProductId == configId)
                    {
                        intent.SetParam(SelectProduceLineIdKey, m_selectedProduceLine.m_productionLineId);
                        intent.SetParam(SelectProduceTempleteKey, kp.Value.ID);
                        intent.SetParam(ResetSelectProduceLineKey, false);
                        break;
                    }
                }

                // ItemSelected makes IsNeedUpdateMidAndRightUI true, so the new template param is
                // read in UpdateDataCache_GetParamInfo. The line id param is read only on a later
                // Init or Resume pass.
                m_currPipeLineCtx.AddUpdateMask((int)PipeLineMaskType.ItemSelected);
                StartUpdatePipeLine(intent, false, false, true, null);
            }
        }

        /// <summary>
        /// Sends the production, solar system, item store and currency requests at once. Each
        /// callback marks its ack and result. Whichever answer completes the set of four calls
        /// onPrepareEnd once, with true only if all four data flags are true. This relies on the
        /// ack flags being false beforehand, which the field defaults and ClearForNetWorkReq in
        /// OnPause provide. The item store and currency helpers report true on any answer.
        /// </summary>
        public override void PrepareForStartOrResume(UIIntent intent, Action<bool> onPrepareEnd)
        {
            GetGuildProductionData((bool result) =>
            {
                m_isGuildProductionAckRec = true;
                m_isGuildProductionDataGet = result;

                if (IsAllPerpareAckReceive() && onPrepareEnd != null)
                {
                    onPrepareEnd(IsAllDataPerpareEnd());
                }
            });
            GetGuildSolarSystemData((bool result) =>
            {
                m_isGuildSolarSystemAckRec = true;
                m_isGuildSolarSystemDataGet = result;

                if (IsAllPerpareAckReceive() && onPrepareEnd != null)
                {
                    onPrepareEnd(IsAllDataPerpareEnd());
                }
            });
            GetGuildItemStoreInfoData((bool result) =>
            {
                m_isGuildItemStoreAckRec = true;
                // The item store data flag is set true here without looking at result.
                m_isGuildItemStoreDataGet = true;

                if (IsAllPerpareAckReceive() && onPrepareEnd != null)
                {
                    onPrepareEnd(IsAllDataPerpareEnd());
                }
            });
            GetGuildCurrencyInfoData((bool result) =>
            {
                m_isGuildCurrencyAckRec = true;
                m_isGuildCurrceyDataGet = result;

                if (IsAllPerpareAckReceive() && onPrepareEnd != null)
                {
                    onPrepareEnd(IsAllDataPerpareEnd());
                }
            });
        }

        /// <summary>
        /// Fetches a pipeline context, marks it Init and runs the first pass.
        /// UpdateDataCache_InitStartBgTask and SetSystemDescriptionButtonState act only when that
        /// context has m_isInitPipeLine set.
        /// </summary>
        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            m_currPipeLineCtx = GetPipeLineCtx();
            m_currPipeLineCtx.AddUpdateMask((int)PipeLineMaskType.Init);

            UIIntent intent2 = intent;
            Action<bool> onPipelineEnd2 = onPipelineEnd;

            return StartUpdatePipeLine(intent2, false, false, true, onPipelineEnd2);
        }

        /// <summary>
        /// Puts the main layer back on the scene stack, resumes the background task in panel mode,
        /// and hooks again the network events that OnPause removed. It then marks Resume before the
        /// base resume pass, which makes the pass read the intent params again and replay the show
        /// animation.
        /// </summary>
        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            InitLayerStateOnResume();

            if (m_produceBgUITask != null)
            {
                if (m_produceBgUITask.CurrIntent != null)
                {
                    m_produceBgUITask.CurrIntent.SetParam("PanelUIMode", true);
                }

                m_produceBgUITask.Resume();
            }

            RegisterNetWorkEvent();
            m_currPipeLineCtx.AddUpdateMask((int)PipeLineMaskType.Resume);

            return base.OnResume(intent, onPipelineEnd);
        }

        /// <summary>
        /// Clears the selection unless a handler asked to keep it, then restores the default so the
        /// next pause clears. It also stops produce sounds, unhooks network events and resets all
        /// eight request flags, so the next prepare starts from a clean state.
        /// </summary>
        protected override void OnPause()
        {
            if (m_isNeedClearCacheOnPause)
            {
                ClearSelectContext();
            }

            m_isNeedClearCacheOnPause = true;
            StopSound4ProduceUI();
            UnRegisterNetWorkEvent();
            ClearForNetWorkReq();
            base.OnPause();
        }

        /// <summary>
        /// Stops the background task too, since this task started it or took it over on the init
        /// pass.
        /// </summary>
        protected override void OnStop()
        {
            if (m_produceBgUITask != null)
            {
                m_produceBgUITask.Stop();
            }

            StopSound4ProduceUI();
            UnRegisterNetWorkEvent();
            base.OnStop();
        }

        /// <summary>
        /// After the base creates the controllers, it links the five child controllers into the
        /// main one by array position, sets the initial panel state, switches the queue to guild
        /// mode and hides the captain panel. Linking and event hookup happen only when the base
        /// produced exactly as many controllers as there are descriptions.
        /// </summary>
        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();

            if (m_uiCtrlArray != null && m_uiCtrlArray.Length == m_uiCtrlDescArray.Length)
            {
                m_mainCtrl = m_uiCtrlArray[0] as ProduceUIController;

                if (m_mainCtrl != null)
                {
                    m_mainCtrl.ProduceQueueCtrl = m_uiCtrlArray[1] as ProduceQueueUIController;
                    m_mainCtrl.ProduceMaterialCostCtrl = m_uiCtrlArray[2] as ProduceMaterialCostInfoUIController;
                    m_mainCtrl.ProduceStateCtrl = m_uiCtrlArray[3] as ProduceStateInfoUIController;
                    m_mainCtrl.ProduceSupCaptainCtrl = m_uiCtrlArray[4] as ProduceSupCaptionUIController;
                    m_mainCtrl.ProduceBGUICtrl = m_uiCtrlArray[5] as ProduceBGUIController;

                    m_mainCtrl.InitPanelState(isShow: true);

                    if (m_mainCtrl.ProduceQueueCtrl != null)
                    {
                        m_mainCtrl.ProduceQueueCtrl.InitForGuildProduceMode();
                    }

                    if (m_mainCtrl.ProduceSupCaptainCtrl != null)
                    {
                        m_mainCtrl.ProduceSupCaptainCtrl.ShowOrHidePanel(false);
                    }
                }

                RegisterUIEvent();
                RegisterNetWorkEvent();
            }
        }

        /// <summary>
        /// A player without a guild id skips the cache update, so the screen keeps its last data.
        /// </summary>
        protected override bool IsNeedUpdateDataCache()
        {
            return HasGuild();
        }

        /// <summary>
        /// The pass waits both for this task's own resources and for the background task's load
        /// callback.
        /// </summary>
        protected override bool IsLoadAllResCompleted()
        {
            return base.IsLoadAllResCompleted() && m_isProduceBgTaskResLoadCompleted;
        }

        /// <summary>
        /// The order matters. The line cache must be rebuilt before selection searches it. Params
        /// must be read before selection uses m_wantSelectProduceLineId. State follows selection,
        /// and the background task starts last because it looks at the selected line.
        /// </summary>
        protected override void UpdateDataCache()
        {
            UpdateDataCache_ProduceLineSort();
            UpdateDataCache_GetParamInfo();
            UpdateDataCache_UpdateSelectLine();
            UpdateDataCache_UpdateSelectLineState();
            UpdateDataCache_InitStartBgTask();
        }

        /// <summary>
        /// On Init or Resume passes it takes the requested line id and auto-template mode from the
        /// intent and writes 0 and false back, so a later resume does not apply them again. On any
        /// pass that refreshes the middle and right panels, it reads the template and reset params.
        /// For example, with 0 selected and a param of 3001, TempleteChanged is added and
        /// m_selectTempleteId becomes 3001. A param of 0 leaves the current template as it is.
        /// </summary>
        private void UpdateDataCache_GetParamInfo()
        {
            if (m_currPipeLineCtx.IsNeedUpdate((int)PipeLineMaskType.Init) || m_currPipeLineCtx.IsNeedUpdate((int)PipeLineMaskType.Resume))
            {
                UIIntentCustom intent = m_currIntent as UIIntentCustom;

                if (intent != null)
                {
                    m_wantSelectProduceLineId = intent.GetStructParam<ulong>(SelectProduceLineIdKey);
                    intent.SetParam(SelectProduceLineIdKey, (ulong)0);

                    m_isAutoSetProduceTempleteMode = intent.GetStructParam<bool>(ParamKey_IsAutoSetProduceTempleteMode);
                    intent.SetParam(ParamKey_IsAutoSetProduceTempleteMode, false);
                }
            }

            if (IsNeedUpdateMidAndRightUI())
            {
                UIIntentCustom intent = m_currIntent as UIIntentCustom;

                if (intent != null)
                {
                    object templeteId;

                    if (intent.TryGetParam(SelectProduceTempleteKey, out templeteId))
                    {
                        // An unboxing cast, so the param must hold an int. Every writer in this
                        // class stores an int.
                        int paramTempleteId = (int)templeteId;

                        if (paramTempleteId != 0)
                        {
                            if (m_selectTempleteId != paramTempleteId)
                            {
                                // The mask is added during the pass so that UpdateView, later in
                                // the same pass, sees TempleteChanged.
                                m_currPipeLineCtx.AddUpdateMask((int)PipeLineMaskType.TempleteChanged);
                            }

                            m_selectTempleteId = paramTempleteId;
                        }
                    }

                    object needResetSelectProduceLine;

                    if (intent.TryGetParam(ResetSelectProduceLineKey, out needResetSelectProduceLine))
                    {
                        m_isNeedAutoResetSelectProduceLine = (bool)needResetSelectProduceLine;
                    }
                }
            }
        }

        private void UpdateDataCache_UpdateSelectLine()
        {
            if (m_currPipeLineCtx.IsNeedUpdate((int)PipeLineMaskType.Resume) || m_currPipeLineCtx.IsNeedUpdate((int)PipeLineMaskType.Init))
            {
                bool findInCache = false;

                if (m_selectedProduceLine != null)
                {
                    // Once the selection is set to null here, the loop below cannot match, so a
                    // lost line also clears the template.
                    if (m_selectedProduceLine.m_reportId != 0)
                    {
                        m_selectedProduceLine = null;
                    }

                    // Matching is by id only. The old object stays selected, not the new cache
                    // entry with the same id.
                    foreach (GuildProductionLineInfo produceLine in m_produceLineCache)
                    {
                        if (produceLine.m_reportId == 0 && m_selectedProduceLine != null && m_selectedProduceLine.m_productionLineId == produceLine.m_productionLineId)
                        {
                            findInCache = true;
                            break;
                        }
                    }

                    if (!findInCache)
                    {
                        m_selectTempleteId = 0;
                        m_selectedProduceLine = null;
                    }
                }

                // A requested id replaces any selection. If the id is not in the cache or the line
                // is lost, the selection is left null.
                if (m_wantSelectProduceLineId != 0)
                {
                    m_selectedProduceLine = null;

                    foreach (GuildProductionLineInfo produceLine in m_produceLineCache)
                    {
                        if (produceLine.m_reportId == 0 && produceLine.m_productionLineId == m_wantSelectProduceLineId)
                        {
                            m_selectedProduceLine = produceLine;
                            break;
                        }
                    }

                    m_wantSelectProduceLineId = 0;

                    // A requested line that was found ends the method here, so auto-template mode
                    // and the auto reset do not change it this pass.
                    if (m_selectedProduceLine != null)
                    {
                        return;
                    }
                }
            }

            // The flag is cleared before the search. If no line is idle, the selection stays as it
            // was.
            if (m_isAutoSetProduceTempleteMode)
            {
                m_isAutoSetProduceTempleteMode = false;

                foreach (GuildProductionLineInfo lineInfo in m_produceLineCache)
                {
                    if (lineInfo.IsIdle())
                    {
                        m_selectedProduceLine = lineInfo;
                        break;
                    }
                }
            }

            if (m_currPipeLineCtx.IsNeedUpdate((int)PipeLineMaskType.Resume) ||
                m_currPipeLineCtx.IsNeedUpdate((int)PipeLineMaskType.Init) ||
                m_currPipeLineCtx.IsNeedUpdate((int)PipeLineMaskType.NetworkAck))
            {
                // Busy or lost selections are kept. Only a missing selection, or an idle line
                // without a lost report, is open to the reset.
                if (m_selectedProduceLine == null || (m_selectedProduceLine.m_reportId == 0 && m_selectedProduceLine.IsIdle()))
                {
                    if (m_isNeedAutoResetSelectProduceLine && m_produceLineCache.Count != 0)
                    {
                        m_selectedProduceLine = m_produceLineCache[0];
                    }
                    else
                    {
                        m_isNeedAutoResetSelectProduceLine = true;
                    }
                }
            }
        }

        /// <summary>
        /// Reads the guild logic block on every pass, so the cache always reflects its current
        /// data.
        /// </summary>
        private void UpdateDataCache_ProduceLineSort()
        {
            m_produceLineCache.Clear();
            m_produceLineCache.AddRange(GuildProductionLineListSort());
        }

        /// <summary>
        /// Runs only on the init pass. It reuses a running background task that is ready for guild
        /// mode by resuming it in panel mode and marking its load done. Otherwise it starts a new
        /// one, with Producing or ProduceComplete when the selected line is busy and Normal with
        /// template 0 in any other case, including an idle line with a chosen template. The new
        /// task's load callback then sets m_isProduceBgTaskResLoadCompleted.
        /// </summary>
        private void UpdateDataCache_InitStartBgTask()
        {
            if (m_currPipeLineCtx.m_isInitPipeLine)
            {
                m_produceBgUITask = UIManager.Instance.FindUITaskWithName("ProduceThreeDBGUITask", true) as ProduceThreeDBGUITask;

                if (m_produceBgUITask == null || m_produceBgUITask.State == Task.TaskState.Stopped || !m_produceBgUITask.IsInitEnd4GuildProduce())
                {
                    m_isNeedRedirect = true;
                    GuildProductionLineInfo selectedInfo = m_selectedProduceLine;

                    if (selectedInfo != null && !selectedInfo.IsIdle())
                    {
                        ProduceLineState lineState = selectedInfo.IsProduceCompleted(PlayerCtx.GetCurrServerTime()) ?
                            ProduceLineState.ProduceComplete : ProduceLineState.Producing;
                        m_produceBgUITask = ProduceThreeDBGUITask.StartProduce3DBackgroundUITask(lineState, selectedInfo.m_productionTempleteId, true, OnProduceBGUITaskAllResourceLoadComplete);
                    }
                    else
                    {
                        m_produceBgUITask = ProduceThreeDBGUITask.StartProduce3DBackgroundUITask(ProduceLineState.Normal, 0, true, OnProduceBGUITaskAllResourceLoadComplete);
                    }
                }
                else
                {
                    m_isNeedRedirect = false;
                    m_isProduceBgTaskResLoadCompleted = true;

                    if (m_produceBgUITask.CurrIntent != null)
                    {
                        m_produceBgUITask.CurrIntent.SetParam("PanelUIMode", true);
                    }

                    m_produceBgUITask.Resume();
                }
            }
        }

        /// <summary>
        /// Gives the state as follows: no selection is Normal, a line with a lost report is Lost,
        /// an idle line is PutIn when a template is chosen and Normal otherwise, and a busy line is
        /// ProduceComplete if it has finished at the current server time and Producing otherwise.
        /// </summary>
        private void UpdateDataCache_UpdateSelectLineState()
        {
            if (m_selectedProduceLine != null)
            {
                if (m_selectedProduceLine.m_reportId == 0)
                {
                    GuildProductionLineInfo lineInfo = m_selectedProduceLine;

                    if (lineInfo.IsIdle())
                    {
                        m_currProduceLineState = m_selectTempleteId == 0 ? ProduceLineState.Normal : ProduceLineState.PutIn;
                    }
                    else
                    {
                        m_currProduceLineState = lineInfo.IsProduceCompleted(PlayerCtx.GetCurrServerTime()) ?
                            ProduceLineState.ProduceComplete : ProduceLineState.Producing;
                    }
                }
                else
                {
                    m_currProduceLineState = ProduceLineState.Lost;
                }
            }
            else
            {
                m_currProduceLineState = ProduceLineState.Normal;
            }
        }

        /// <summary>
        /// Always true, so CollectAllDynamicResForLoad runs on every pass.
        /// </summary>
        protected override bool IsNeedLoadDynamicRes()
        {
            return true;
        }


        /// <summary>
        /// Builds the list of icon paths to load on every pass. For each non-lost line with a
        /// running template it adds the product icon, the icon of every item-type cost, and the
        /// finished item sprite. It then adds the same for the selected template, and finally the
        /// common item icon resources. Paths are not de-duplicated. When the line cache is empty,
        /// even the selected template's icons are skipped. The controllers later draw from
        /// m_dynamicResCacheDict.
        /// </summary>
        protected override List<string> CollectAllDynamicResForLoad()
        {
            List<string> resPathCache = new List<string>();

            if (m_produceLineCache != null && m_produceLineCache.Count != 0)
            {
                foreach (GuildProductionLineInfo produceLine in m_produceLineCache)
                {
                    if (produceLine.m_reportId != 0)
                    {
                        continue;
                    }

                    GuildProductionLineInfo produceLineInfo = produceLine;

                    if (produceLineInfo.m_productionTempleteId != 0)
                    {
                        ConfigDataGuildProduceTempleteInfo templeteInfo = ConfigDataLoader.GetConfigDataGuildProduceTempleteInfo(produceLineInfo.m_productionTempleteId);
                        object itemConfInfo = ClientStoreItemBaseHelper.GetItemConfigData(templeteInfo.ProduceCategory, templeteInfo.ProductId);
                        string iconfullpath = ClientStoreItemBaseHelper.GetItemIconResFullPathWithConfigInfo(templeteInfo.ProduceCategory, itemConfInfo);

                        if (!string.IsNullOrEmpty(iconfullpath))
                        {
                            resPathCache.Add(iconfullpath);
                        }

                        // A running line's costs come from its own m_costList. For an item cost,
                        // P1 is cast to the store item type and P2 is used as the config id.
                        foreach (CostInfo costInfo in produceLineInfo.m_costList)
                        {
                            if (costInfo.CostType == CostType.CostType_Item)
                            {
                                object dropitemConfInfo = ClientStoreItemBaseHelper.GetItemConfigData((StoreItemType)costInfo.P1, costInfo.P2);
                                string dropfullpath = ClientStoreItemBaseHelper.GetItemIconResFullPathWithConfigInfo((StoreItemType)costInfo.P1, dropitemConfInfo);

                                if (!string.IsNullOrEmpty(dropfullpath))
                                {
                                    resPathCache.Add(dropfullpath);
                                }
                            }
                        }

                        // Show Finished Item's Icon
                        string finisheditemFullPath = CommonLogicUtil.GetIconSpriteResFullPath(
                            "Assets/GameProject/RuntimeAssets/UI/UIImages/Item/",
                            templeteInfo.IconResPath);

                        if (!string.IsNullOrEmpty(finisheditemFullPath))
                        {
                            resPathCache.Add(finisheditemFullPath);
                        }
                    }
                }

                // A chosen template is not yet on any line while in PutIn, so its icons are
                // collected from the template config's CostList.
                if (m_selectTempleteId != 0)
                {
                    ConfigDataGuildProduceTempleteInfo templeteInfo = ConfigDataLoader.GetConfigDataGuildProduceTempleteInfo(m_selectTempleteId);
                    object itemConfInfo = ClientStoreItemBaseHelper.GetItemConfigData(templeteInfo.ProduceCategory, templeteInfo.ProductId);
                    string iconfullpath = ClientStoreItemBaseHelper.GetItemIconResFullPathWithConfigInfo(templeteInfo.ProduceCategory, itemConfInfo);

                    if (!string.IsNullOrEmpty(iconfullpath))
                    {
                        resPathCache.Add(iconfullpath);
                    }

                    foreach (CostInfo costInfo in templeteInfo.CostList)
                    {
                        if (costInfo.CostType == CostType.CostType_Item)
                        {
                            object dropitemConfInfo = ClientStoreItemBaseHelper.GetItemConfigData((StoreItemType)costInfo.P1, costInfo.P2);
                            string dropfullpath = ClientStoreItemBaseHelper.GetItemIconResFullPathWithConfigInfo((StoreItemType)costInfo.P1, dropitemConfInfo);

                            if (!string.IsNullOrEmpty(dropfullpath))
                            {
                                resPathCache.Add(dropfullpath);
                            }
                        }
                    }

                    // Show Finished Item's Icon
                    string finisheditemFullPath = CommonLogicUtil.GetIconSpriteResFullPath(
                        "Assets/GameProject/RuntimeAssets/UI/UIImages/Item/",
                        templeteInfo.IconResPath);

                    if (!string.IsNullOrEmpty(finisheditemFullPath))
                    {
                        resPathCache.Add(finisheditemFullPath);
                    }
                }
            }

            StoreItemUIHelper.CollectCommonItemIconCommonResPath(resPathCache);

            return resPathCache;
        }

        /// <summary>
        /// On the init pass, a background task started here is told to finish its redirected
        /// pipeline. This task's main layer is then brought to the top, and a running item tip is
        /// raised above it, before the base completes the pass.
        /// </summary>
        protected override void PostOnLoadAllResCompleted()
        {
            if (m_currPipeLineCtx.m_isInitPipeLine && m_produceBgUITask != null && m_isNeedRedirect)
            {
                m_produceBgUITask.ReturnFromRedirectPipLineOnLoadAllResCompleted();
            }

            SceneManager.Instance.BringLayerToTop(MainLayer as UISceneLayer);

            if (m_itemSimpleInfoUiTask != null && m_itemSimpleInfoUiTask.State == Task.TaskState.Running)
            {
                m_itemSimpleInfoUiTask.BringToTop();
            }

            base.PostOnLoadAllResCompleted();
        }

        /// <summary>
        /// Draws the screen from the cache. The queue redraws on most masks, and the middle and
        /// right panels redraw from m_currProduceLineState. The guild trade money is refreshed on
        /// every pass, and the show animation plays only on Init or Resume passes.
        /// </summary>
        protected override void UpdateView()
        {
            SetSystemDescriptionButtonState();

            if (IsNeedUpdateProduceQueueUI())
            {
                m_mainCtrl.ProduceQueueCtrl.UpdateProduceQueueInfoForGuild(m_produceLineCache, m_dynamicResCacheDict);
                m_mainCtrl.ProduceQueueCtrl.AutoCalibrationButtonSelectedForGuild(m_selectedProduceLine);
            }

            if (IsNeedUpdateMidAndRightUI())
            {
                // Normal and Lost both show the not-selected panel, a Normal background and an
                // empty material cost list with template 0.
                switch (m_currProduceLineState)
                {
                    case ProduceLineState.Normal:
                    case ProduceLineState.Lost:
                        m_mainCtrl.ProduceStateCtrl.SetToNotSelectedStateForGuild();
                        m_mainCtrl.ProduceBGUICtrl.SetBGState(ProduceLineState.Normal);

                        if (m_produceBgUITask != null)
                        {
                            m_produceBgUITask.UpdateThreeDBGModelView(ProduceLineState.Normal, 0);
                        }

                        m_mainCtrl.ProduceMaterialCostCtrl.UpdateMaterialCostInfo(ProduceLineState.Normal, m_dynamicResCacheDict, 0, null, null, 1, false);
                        StopSound4ProduceUI();
                        break;
                    case ProduceLineState.PutIn:

                        // The PutIn background and 3D model change only when Resume and
                        // TempleteChanged come in the same pass, such as a resume after a new
                        // template was set. The put-in sound plays on every PutIn pass.
                        if (m_currPipeLineCtx.IsNeedUpdate((int)PipeLineMaskType.Resume) &&
                            m_currPipeLineCtx.IsNeedUpdate((int)PipeLineMaskType.TempleteChanged))
                        {
                            m_mainCtrl.ProduceBGUICtrl.SetBGState(ProduceLineState.PutIn);

                            if (m_produceBgUITask != null)
                            {
                                m_produceBgUITask.UpdateThreeDBGModelView(ProduceLineState.PutIn, m_selectTempleteId);
                            }
                        }

                        PlaySoundForProduceUI(LogicalSoundResTableID.LogicalSoundResTableID_Produce_PutInPrint);
                        break;
                    case ProduceLineState.Producing:
                        m_mainCtrl.ProduceBGUICtrl.SetBGState(ProduceLineState.Producing);

                        if (m_produceBgUITask != null)
                        {
                            m_produceBgUITask.UpdateThreeDBGModelView(ProduceLineState.Producing, m_selectedProduceLine.m_productionTempleteId);
                        }

                        // The entering sound plays only when the screen opens, resumes or a line
                        // is picked, not on network or completion passes.
                        if (m_currPipeLineCtx.IsNeedUpdate((int)PipeLineMaskType.Resume) || 
                            m_currPipeLineCtx.IsNeedUpdate((int)PipeLineMaskType.Init) ||
                            m_currPipeLineCtx.IsNeedUpdate((int)PipeLineMaskType.ItemSelected))
                        {
                            PlaySoundForProduceUI(LogicalSoundResTableID.LogicalSoundResTableID_Produce_ProducingOnEnterUI);
                        }
                        break;
                    case ProduceLineState.ProduceComplete:
                        m_mainCtrl.ProduceBGUICtrl.SetBGState(ProduceLineState.ProduceComplete);

                        if (m_produceBgUITask != null)
                        {
                            m_produceBgUITask.UpdateThreeDBGModelView(ProduceLineState.ProduceComplete, m_selectedProduceLine.m_productionTempleteId);
                        }

                        StopSound4ProduceUI();
                        break;
                }

                // For PutIn, Producing and ProduceComplete, costs and time are worked out twice:
                // once with solar system 0 and once with the line's solar system id, and both
                // results are passed to the controllers. PutIn uses the chosen template, the other
                // states the line's running template.
                if (m_currProduceLineState != ProduceLineState.Normal && m_currProduceLineState != ProduceLineState.Lost)
                {
                    m_mainCtrl.ProduceStateCtrl.SetToNormalState();
                    GuildProductionLineInfo selectedInfo = m_selectedProduceLine;

                    int templeteId = (m_currProduceLineState == ProduceLineState.PutIn) ? m_selectTempleteId : selectedInfo.m_productionTempleteId;
                    // NoSolarSystem
                    ulong costGuildMoney;
                    List<CostInfo> costConsumables = GetProduceItemRealCost(0, templeteId, out costGuildMoney);
                    int time = GetProduceRealTimeCost(0, templeteId);

                    // With Solar System
                    ulong costGuildMoneyWithSolarSystem;
                    List<CostInfo> costConsumablesWithSolarSystem = GetProduceItemRealCost(selectedInfo.m_solarSystemId, templeteId, out costGuildMoneyWithSolarSystem);
                    int timeWithSolarSystem = GetProduceRealTimeCost(selectedInfo.m_solarSystemId, templeteId);
                    m_mainCtrl.ProduceMaterialCostCtrl.UpdateMaterialCostInfo(m_currProduceLineState, m_dynamicResCacheDict, templeteId, costConsumables, costConsumablesWithSolarSystem, 1, false);
                    m_mainCtrl.ProduceStateCtrl.UpdateCompleteStateInfoForGuildProduce(m_currProduceLineState, m_selectedProduceLine, m_selectTempleteId, 1, costConsumables, costConsumablesWithSolarSystem, time, timeWithSolarSystem, costGuildMoneyWithSolarSystem);
                }
            }

            // The currency display follows the guild logic block's current trade money.
            LogicBlockGuildClient lbGuild = PlayerCtx.GetLBGuild();

            m_mainCtrl.UpdateCurrencyInfo(lbGuild.GetGuildCurrency().m_tradeMoney, true);

            if (m_currPipeLineCtx.IsNeedUpdate((int)PipeLineMaskType.Resume) || m_currPipeLineCtx.IsNeedUpdate((int)PipeLineMaskType.Init))
            {
                UIPlayingEffectInfo mainPanelEffect = CreateMainPanelPlayeingEffectInfo(isShow: true, immediateComplete: false, allowToRefreshSameState: true);
                CommonUIStateEffectProcess effectProcess = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, mainPanelEffect);
                PlayUIProcess(effectProcess, true);
            }
        }

        /// <summary>
        /// The user guide trigger for entering guild production fires only on init or resume
        /// passes, after the view has been drawn.
        /// </summary>
        protected override void PostUpdateViewBeforeClearContext()
        {
            base.PostUpdateViewBeforeClearContext();

            if (m_currPipeLineCtx.m_isInitPipeLine || m_currPipeLineCtx.m_isTaskResume)
            {
                UserGuideUITask.ExecuteUserGuideTriggerPoint(this, UserGuideTriggerPoint.UserGuideTriggerPoint_EnterGuildProductionUI);
            }
        }

        /// <summary>
        /// Does nothing without a guild. Otherwise it plays the close animation, then pauses this
        /// task and the background. If the previous task is the produce item store, its template
        /// param is reset to 0 first. It then returns to the previous intent, or to the basic UI if
        /// there is none. When the current intent is not returnable, the task only pauses.
        /// </summary>
        private void OnBackButtonClick()
        {
            Debug.Log("ProduceUITask::OnBackButtonClick");

            if (!HasGuild())
            {
                return;
            }

            ClosePanel(() =>
            {
                Pause();

                if (m_produceBgUITask != null)
                {
                    m_produceBgUITask.Pause();
                }

                UIIntentReturnable returnable = m_currIntent as UIIntentReturnable;

                if (returnable != null)
                {
                    UIIntentCustom returnIntent = returnable.PrevTaskIntent as UIIntentCustom;

                    if (returnIntent != null && returnIntent.TargetTaskName == "ProduceItemStoreUITask")
                    {
                        returnIntent.SetParam(SelectProduceTempleteKey, 0);
                    }

                    if (returnable.PrevTaskIntent != null)
                    {
                        UITaskBase toTask = UIManager.Instance.ReturnUITask(returnable.PrevTaskIntent);

                        if (toTask == null)
                        {
                            Debug.LogError("ProduceUITask::OnBackButtonClick::Return To " + returnable.PrevTaskIntent.TargetTaskName + " Fail !");
                        }
                    }
                    else
                    {
                        CommonUITaskHelper.ReturnToBasicUITask();
                    }
                }
            });
        }

        /// <summary>
        /// Acts on the selected line. An idle line opens the template store and keeps the selection
        /// through the pause. A finished line collects its product. A line still producing, or a
        /// lost line, does nothing.
        /// </summary>
        private void OnProduceTempleteIconButtonClick()
        {
            Debug.Log("GuildProduceUITask::OnTempleteButtonClick");

            if (!HasGuildAndPermission())
            {
                return;
            }

            if (m_selectedProduceLine.m_reportId == 0)
            {
                if (m_selectedProduceLine.IsIdle())
                {
                    m_isNeedClearCacheOnPause = false;
                    OnAddProduceTempleteButtonClick();
                }
                else
                {
                    if (m_selectedProduceLine.IsProduceCompleted(PlayerCtx.GetCurrServerTime()))
                    {
                        OnGetProduceButtonClick();
                    }
                }
            }
        }

        /// <summary>
        /// After the store task has started, this passes it the current template id so it opens on
        /// that template. It does nothing for a lost line.
        /// </summary>
        private void OnAddProduceTempleteButtonClick()
        {
            Debug.Log("ProduceUITask::OnAddProduceTempleteButtonClick");

            if (!HasGuildAndPermission())
            {
                return;
            }

            if (m_selectedProduceLine.m_reportId == 0)
            {
                OnAddProduceTempleteButtonClickImp(m_selectedProduceLine, (bool result) => 
                {
                    ProduceItemStoreUITask uiTask = UIManager.Instance.FindUITaskWithName("ProduceItemStoreUITask", true) as ProduceItemStoreUITask;

                    if (uiTask != null)
                    {
                        uiTask.SetOrignalBlueprint(m_selectTempleteId);
                    }
                });
            }
        }

        /// <summary>
        /// Checks the line still exists in guild data by id and shows an error tip if not. The
        /// store opens only when the line has no running template: the panel hides at once, this
        /// task pauses, and the store starts with this intent as its return target. A line with a
        /// running template calls onEnd(false).
        /// </summary>
        private void OnAddProduceTempleteButtonClickImp(GuildProductionLineInfo produceLine, Action<bool> onEnd = null)
        {
            GuildProductionLineInfo produceLineInfo = LbProduce.GetGuildProductionLineById(produceLine.m_productionLineId);

            if (produceLineInfo == null)
            {
                TipWindowUITask.ShowTipWindowWithErrorCode((int)ErrorCodes.ClientErrorGuildProductionLineNotFind);
            }
            else
            {
                if (produceLine.m_productionTempleteId == 0)
                {
                    UIPlayingEffectInfo mainPanelEffect = CreateMainPanelPlayeingEffectInfo(isShow: false, immediateComplete: true, allowToRefreshSameState: true);
                    CommonUIStateEffectProcess effectProcess = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, mainPanelEffect);
                    PlayUIProcess(effectProcess, true, (UIProcess process, bool isCompleted) =>
                    {
                        Pause();
                        ProduceItemStoreUITask.StartProduceItemStoreUITask("GuildProduce", m_currIntent, m_selectTempleteId, false, false, onEnd);
                    });
                }
                else
                {
                    if (onEnd != null)
                    {
                        onEnd(false);
                    }
                }
            }
        }

        /// <summary>
        /// Needs a guild id. It then shows the item tip for the clicked material icon.
        /// </summary>
        private void OnMaterialIconClick(int type, int confId, int index, Vector3 pos, int needCount)
        {
            if (!HasGuild())
            {
                return;
            }

            OnMaterialIconClickImp(type, confId, index, pos, needCount);
        }

        private void OnMaterialIconClickImp(int type, int confId, int index, Vector3 pos, int needCount, Action<bool> onEnd = null)
        {
            ItemInfo item = new ItemInfo();
            item.m_configId = confId;
            item.m_type = (StoreItemType)type;
            ShowItemSimpleInfoUIPanel(item, index, pos, needCount, onEnd);
        }

        private void ShowItemSimpleInfoUIPanel(ItemInfo itemInfo, int index, Vector3 pos, int needCount, Action<bool> onEnd = null)
        {
            if (m_itemSimpleInfoUiTask != null && m_itemSimpleInfoUiTask.State == Task.TaskState.Running && m_itemSimpleInfoUiTask.IsTheSameItem(itemInfo.m_type, itemInfo.m_configId))
            {
                if (onEnd != null)
                {
                    onEnd(false);
                }

                return;
            }

            FakeLBStoreItem lbStoreItem = new FakeLBStoreItem(itemInfo);
            lbStoreItem.SetItemCount(needCount);
            string buttonState = "OnlyDetail";

            if (!ClientStoreItemBaseHelper.IsItemHasDetailInfo(lbStoreItem))
            {
                buttonState = "NoButton";
            }

            Vector2 rectSize = CommonUIUtil.GetRectTransformWorldSize(m_mainCtrl.ProduceMaterialCostCtrl.ItemIconButton1.transform as RectTransform);
            ItemSimpleInfoUITask.PositionType type = ItemSimpleInfoUITask.PositionType.OnRight;

            // ReCalculate the tip window's position
            float x = pos.x + rectSize.x * 0.5f;

            switch (index)
            {
                case 3:
                    x = pos.x - rectSize.x * 0.5f;
                    break;
                case 4:
                case 5:
                    type = ItemSimpleInfoUITask.PositionType.OnLeft;
                    break;
            }

            m_itemSimpleInfoUiTask = ItemSimpleInfoUITask.StartItemSimpleInfoUITask(
                lbStoreItem,
                m_currIntent,
                true,
                new Vector3(x, m_mainCtrl.ProduceMaterialCostCtrl.ItemSimpleUIPrefabDummy.transform.position.y, pos.z),
                buttonState,
                type,
                true,
                onEnd
                );

            // All tip events are removed and only the enter-another-task event is hooked, so this
            // task pauses without clearing its selection.
            if (m_itemSimpleInfoUiTask != null)
            {
                m_itemSimpleInfoUiTask.UnregisterAllEvent();
                m_itemSimpleInfoUiTask.EventOnEnterAnotherTask += OnItemSimpleInfoUITaskEnterAnotherUITask;
            }
        }

        /// <summary>
        /// Drops the chosen template and runs a TempleteChanged pass. The line stays selected, and
        /// the state falls back to Normal if the line is idle.
        /// </summary>
        private void OnDeleteTempleteIconClick()
        {
            if (!HasGuildAndPermission())
            {
                return;
            }

            ClearSelectContext();
            m_currPipeLineCtx.AddUpdateMask((int)PipeLineMaskType.TempleteChanged);
            StartUpdatePipeLine(null, false, false, true, null);
        }

        /// <summary>
        /// Permission failures show the error tip from HasGuildAndPermission.
        /// </summary>
        public void OnStartProduceButtonClick()
        {
            Debug.Log("GuildProduceUITask::OnStartProduceButtonClick");

            if (!HasGuildAndPermission())
            {
                return;
            }

            StartProduce();
        }

        /// <summary>
        /// Runs only when the selected line is not lost and is producing at the current server
        /// time. It pauses this task, clearing the selection unless a keep request is pending, and
        /// opens the cancel window with this intent.
        /// </summary>
        public void OnStopProduceButtonClick()
        {
            Debug.Log("GuildProduceUITask::OnStopProduceButtonClick");

            if (!HasGuildAndPermission())
            {
                return;
            }

            GuildProductionLineInfo lineInfo = m_selectedProduceLine;

            if (lineInfo.m_reportId == 0 && lineInfo.IsInProduce(PlayerCtx.GetCurrServerTime()))
            {
                Pause();
                UITaskBase task = ProduceCancelUITask.ShowProduceCancelWindowForGuild(lineInfo, m_currIntent);

                if (task == null)
                {
                    Debug.LogError("GuildProduceUITask::Start ProduceCancelUITask Fail !");
                }
            }
        }

        /// <summary>
        /// Sets the clear flag true first, so the pause always clears the selection before the
        /// speed-up window opens.
        /// </summary>
        public void OnSpeedUpButtonClick()
        {
            Debug.Log("GuildProduceUITask::OnSpeedUpButtonClick");

            if (!HasGuildAndPermission())
            {
                return;
            }

            GuildProductionLineInfo lineInfo = m_selectedProduceLine;

            if (lineInfo.m_reportId == 0 && lineInfo.IsInProduce(PlayerCtx.GetCurrServerTime()))
            {
                m_isNeedClearCacheOnPause = true;
                Pause();
                GuildProduceSpeedUpUITask task = GuildProduceSpeedUpUITask.StartGuildProduceSpeedUpUITask(m_currIntent, lineInfo);

                if (task == null)
                {
                    Debug.LogError("GuildProduceUITask::OnSpeedUpButtonClick::Start GuildProduceSpeedUpUITask Fail !");
                }
            }
        }

        /// <summary>
        /// Collects a finished product. A local check first shows its error code as a tip. On
        /// server success it shows a tip naming the product, force-refreshes the item store, drops
        /// the selection and runs a NetworkAck pass, where the auto reset picks the first cached
        /// line. A network error ends quietly. A server error shows a tip and may trigger a resync.
        /// </summary>
        public void OnGetProduceButtonClick()
        {
            Debug.Log("GuildProduceUITask::OnGetProduceButtonClick");

            if (m_selectedProduceLine.m_reportId == 0)
            {
                int result;
                if (!LbProduce.CheckProductionLineComplete(m_selectedProduceLine.m_productionLineId, PlayerCtx.GetCurrServerTime(), out result))
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(result);
                }
                else
                {
                    // Captured before the request, because the selection can change before the
                    // reply arrives.
                    int templeteId = m_selectedProduceLine.m_productionTempleteId;
                    GuildProductionLineCompleteComfirmReqNetTask netTask = new GuildProductionLineCompleteComfirmReqNetTask(m_selectedProduceLine.m_productionLineId);
                    netTask.EventOnStop += (Task task) =>
                    {
                        GuildProductionLineCompleteComfirmReqNetTask wantTask = task as GuildProductionLineCompleteComfirmReqNetTask;

                        if (wantTask == null || wantTask.IsNetworkError)
                        {
                            return;
                        }

                        int taskResult = wantTask.Result;

                        if (taskResult == 0)
                        {                            
                            string showStr = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_PickDropBoxItemSuccess);
                            ConfigDataGuildProduceTempleteInfo templeteInfo = ConfigDataLoader.GetConfigDataGuildProduceTempleteInfo(templeteId);

                            if (templeteInfo != null)
                            {
                                string itemString = string.Format(showStr, SolarSystemUIHelper.GetDropBoxItemDescStr(templeteInfo.ProduceCategory, templeteInfo.ProductId, 1));
                                TipWindowUITask.ShowTipWindow(itemString);
                            }

                            m_isGuildItemStoreAckRec = false;
                            GetGuildItemStoreInfoData((bool ret) =>
                            {
                                m_isGuildItemStoreAckRec = true;

                                if (m_isGuildItemStoreAckRec)
                                {
                                    m_currPipeLineCtx.AddUpdateMask((int)PipeLineMaskType.NetworkAck);
                                    m_selectedProduceLine = null;
                                    StartUpdatePipeLine(null, false, false, true, null);
                                }
                            }, isForceSend: true);
                        }
                        else
                        {
                            TipWindowUITask.ShowTipWindowWithErrorCode(taskResult);
                            CheckClientDataUnSync(taskResult);
                        }
                    };

                    netTask.Start();
                }
            }
        }

        /// <summary>
        /// Opens the black market manager on the weekly gift package. This task pauses with its
        /// selection kept only when that task prepared successfully.
        /// </summary>
        private void OnGuildTradeMoneyAddButton(UIControllerBase ctrl)
        {
            BlackMarketManagerUITask.StartBlackMarketManagerUITaskWithPrepare(CurrentIntent, "WeeklyGiftPackage", (bool ret) =>
            {
                if (ret)
                {
                    m_isNeedClearCacheOnPause = false;
                    Pause();
                }
            });
        }

        /// <summary>
        /// A null entry is a locked slot and shows a tip. A lost line opens its lost report after
        /// pausing, fetching the report first if the guild block does not have it. Clicking the
        /// selected line does nothing. Any other line becomes the selection, which also clears the
        /// chosen template, and an ItemSelected pass runs.
        /// </summary>
        private void OnProduceQueueItemClick(GuildProductionLineInfo lineUIInfo, int index)
        {
            Debug.Log("GuildProduceUITask::OnProduceQueueItemClick");

            if (!HasGuild())
            {
                return;
            }

            if (lineUIInfo == null)
            {
                TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_GuildProduceLineUnLock));
                return;
            }

            if (lineUIInfo.m_reportId != 0)
            {
                LogicBlockGuildClient lbGuild = PlayerCtx.GetLBGuild();

                if (lbGuild.GetBuildingLostReport(lineUIInfo.m_reportId) == null)
                {
                    GetSingleProductionLostReportData(lineUIInfo.m_reportId, (int result) =>
                    {
                        if (result == 0)
                        {
                            Pause();
                            GuildLostReportUITask.StartBuildingLostReportUITask(m_currIntent, lbGuild.GetBuildingLostReport(lineUIInfo.m_reportId), lineUIInfo.m_lineLevel);
                        }
                        else
                        {
                            TipWindowUITask.ShowTipWindowWithErrorCode(result);
                        }

                        // A result of 0 returns at once inside CheckClientDataUnSync, so calling
                        // it on success does nothing.
                        CheckClientDataUnSync(result);
                    });
                }
                else
                {
                    Pause();
                    GuildLostReportUITask.StartBuildingLostReportUITask(m_currIntent, lbGuild.GetBuildingLostReport(lineUIInfo.m_reportId), lineUIInfo.m_lineLevel);
                }

                return;
            }

            if (lineUIInfo.m_productionLineId == m_selectedProduceLine.m_productionLineId)
            {
                return;
            }

            ClearSelectContext();
            m_selectedProduceLine = lineUIInfo;
            m_currPipeLineCtx.AddUpdateMask((int)PipeLineMaskType.ItemSelected);
            StartUpdatePipeLine(null, false, false, true, null);
        }

        /// <summary>
        /// Only the selected line's completion triggers an ItemComplete pass, which redraws the
        /// queue and the middle and right panels.
        /// </summary>
        private void OnItemProduceCompleted(GuildProductionLineInfo produceLine)
        {
            Debug.Log("GuildProduceUITask::OnItemProduceCompleted");

            if (!HasGuild())
            {
                return;
            }

            if (produceLine.m_productionLineId == m_selectedProduceLine.m_productionLineId)
            {
                m_currPipeLineCtx.AddUpdateMask((int)PipeLineMaskType.ItemComplete);
                StartUpdatePipeLine(null, false, false, true, null);
            }
        }

        /// <summary>
        /// Paired with UnRegisterNetWorkEvent in OnPause and OnStop. Handlers are added again in
        /// OnResume and InitAllUIControllers.
        /// </summary>
        public void RegisterNetWorkEvent()
        {
            if (PlayerCtx != null)
            {
                PlayerCtx.EventGuildLeaveNtf += OnGuildLeaveNtf;
                PlayerCtx.EventOnGetGuildProductionLineDestoryed += OnGuildProductionLineDestoryed;
            }
        }

        public void UnRegisterNetWorkEvent()
        {
            if (PlayerCtx != null)
            {
                PlayerCtx.EventOnGetGuildProductionLineDestoryed -= OnGuildProductionLineDestoryed;
                PlayerCtx.EventGuildLeaveNtf -= OnGuildLeaveNtf;
            }
        }

        /// <summary>
        /// On leaving the guild it closes the panel, pauses this task and the background, shows a
        /// tip and resets the space station UI.
        /// </summary>
        private void OnGuildLeaveNtf()
        {
            ClosePanel(() =>
            {
                Pause();

                if (m_produceBgUITask != null)
                {
                    m_produceBgUITask.Pause();
                }

                TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_GuildProduceSpeedUpTime));
                SpaceStationUITask.ResetSpaceStationUIToNormalState();
            });
        }

        /// <summary>
        /// Only shows a tip when the selected line was destroyed; it does not start a pass.
        /// </summary>
        private void OnGuildProductionLineDestoryed(List<ulong> deleteLineIdList)
        {
            Debug.Log("GuildProduceUITask::OnGuildProductionLineDestoryed " + deleteLineIdList[0]);

            if (deleteLineIdList.Contains(m_selectedProduceLine.m_productionLineId))
            {
                TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_GuildProductionDestoryed));
            }
        }

        /// <summary>
        /// Splits the guild's lines into three groups. Lines with factory instance id 0 go to the
        /// built-in group whatever their report. Other lines without a report are normal, and lost
        /// lines are kept only while their report is unread. Built-in and normal lines are sorted
        /// by LineStartTimeCompare, and lost lines keep the server's order. The result lists
        /// built-in lines, then unread lost lines, then normal lines. It is static and reads the
        /// global player context.
        /// </summary>
        private static List<GuildProductionLineInfo> GuildProductionLineListSort()
        {
            List<GuildProductionLineInfo> resInfos = new List<GuildProductionLineInfo>();
            ProjectXPlayerContext playerCtx = (ProjectXPlayerContext)GameManager.Instance.PlayerContext;
            LogicBlockGuildClient lbGuild = playerCtx.GetLBGuild();
            List<GuildProductionLineInfo> infos = lbGuild.GetGuildProductionLineList();
            LogicBlockClientCustomData lbClientCustomData = playerCtx.GetLBClientCustomData();

            List<GuildProductionLineInfo> buildInInfos = new List<GuildProductionLineInfo>();
            List<GuildProductionLineInfo> normalInfos = new List<GuildProductionLineInfo>();
            List<GuildProductionLineInfo> lostRepInfos = new List<GuildProductionLineInfo>();

            foreach (GuildProductionLineInfo info in infos)
            {
                if (info.m_factoryInstanceId == 0)
                {
                    buildInInfos.Add(info);
                }
                else if (info.m_reportId == 0)
                {
                    normalInfos.Add(info);
                }
                else if (!lbClientCustomData.IsBuildingLostReportRead(info.m_reportId))
                {
                    lostRepInfos.Add(info);
                }
            }

            // List.Sort is not stable, so lines with equal start times may change places between
            // passes.
            buildInInfos.Sort(LineStartTimeCompare);
            normalInfos.Sort(LineStartTimeCompare);

            resInfos.AddRange(buildInInfos);
            resInfos.AddRange(lostRepInfos);
            resInfos.AddRange(normalInfos);

            return resInfos;
        }

        /// <summary>
        /// Plays the Close state effect in parallel and calls onEnd when it ends. A call made while
        /// a close is still playing is dropped, and its onEnd never runs.
        /// </summary>
        private void ClosePanel(Action onEnd)
        {
            if (m_inPanelClosing)
            {
                return;
            }

            m_inPanelClosing = true;
            UIPlayingEffectInfo mainPanelEffect = CreateMainPanelPlayeingEffectInfo(isShow: false, immediateComplete: false, allowToRefreshSameState: true);
            CommonUIStateEffectProcess effectProcess = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, mainPanelEffect);
            PlayUIProcess(effectProcess, true, (UIProcess process, bool result) =>
            {
                m_inPanelClosing = false;

                if (onEnd != null)
                {
                    onEnd();
                }
            }, false);
        }

        /// <summary>
        /// Resets all eight request flags so that a later prepare or resync waits for fresh
        /// answers.
        /// </summary>
        private void ClearForNetWorkReq()
        {
            m_isGuildSolarSystemAckRec = false;
            m_isGuildItemStoreAckRec = false;
            m_isGuildProductionAckRec = false;
            m_isGuildCurrencyAckRec = false;
            m_isGuildItemStoreDataGet = false;
            m_isGuildProductionDataGet = false;
            m_isGuildSolarSystemDataGet = false;
            m_isGuildCurrceyDataGet = false;
        }

        private bool IsAllPerpareAckReceive()
        {
            return m_isGuildProductionAckRec && m_isGuildSolarSystemAckRec && m_isGuildItemStoreAckRec && m_isGuildCurrencyAckRec;
        }

        private bool IsAllDataPerpareEnd()
        {
            return m_isGuildProductionDataGet && m_isGuildSolarSystemDataGet && m_isGuildItemStoreDataGet && m_isGuildCurrceyDataGet;
        }

        /// <summary>
        /// Sends the guild block's current production data version. Success means the task's Result
        /// is 0.
        /// </summary>
        private void GetGuildProductionData(Action<bool> onEnd)
        {
            Debug.Log("GuildProduceUITask::GetGuildProductionData");
            GetGuildProductionInfoReqNetTask netTask = new GetGuildProductionInfoReqNetTask(LbProduce.GetGuildProductionDataVersion());
            netTask.EventOnStop += (Task task) =>
            {
                if (onEnd != null)
                {
                    onEnd(((GetGuildProductionInfoReqNetTask)task).Result == 0);
                }
            };

            netTask.Start();
        }

        /// <summary>
        /// Reports true once the request stops, whatever its outcome. isForceSend is passed
        /// straight to the request.
        /// </summary>
        private void GetGuildItemStoreInfoData(Action<bool> onEnd, bool isForceSend = false)
        {
            Debug.Log("GuildProduceUITask::GetGuildItemStoreInfoData");
            GuildItemStoreInfoReqNetTask netTask = new GuildItemStoreInfoReqNetTask(isForceSend);
            netTask.EventOnStop += (Task task) =>
            {
                if (onEnd != null)
                {
                    onEnd(true);
                }
            };

            netTask.Start();
        }

        /// <summary>
        /// Same pattern as the item store request: true on any stop, with isForceSend passed on.
        /// </summary>
        private void GetGuildCurrencyInfoData(Action<bool> onEnd, bool isForceSend = false)
        {
            Debug.Log("GuildProduceUITask::GetGuildCurrencyInfoData");
            GuildCurrencyInfoReqNetTask netTask = new GuildCurrencyInfoReqNetTask(isForceSend);
            netTask.EventOnStop += (Task task) =>
            {
                if (onEnd != null)
                {
                    onEnd(true);
                }
            };

            netTask.Start();
        }

        /// <summary>
        /// Success only when the stopped task has the expected type and its m_result equals
        /// ErrorCodes.OK.
        /// </summary>
        private void GetGuildSolarSystemData(Action<bool> onEnd)
        {
            Debug.Log("GuildProduceUITask::GetGuildSolarSystemData");
            GuildOccupiedSolarSystemInfoReqNetTask netTask = new GuildOccupiedSolarSystemInfoReqNetTask();
            netTask.EventOnStop += (Task task) =>
            {
                GuildOccupiedSolarSystemInfoReqNetTask nettask = task as GuildOccupiedSolarSystemInfoReqNetTask;

                if (onEnd != null)
                {
                    onEnd(nettask != null && nettask.m_result == (int)ErrorCodes.OK);
                }
            };

            netTask.Start();
        }

        /// <summary>
        /// onEnd receives the server result. It is not called if the stopped task has another type.
        /// </summary>
        private static void GetSingleProductionLostReportData(ulong reportId, Action<int> onEnd)
        {
            Debug.Log("GuildProduceUITask::GetSingleProductionLostReportData");
            LostReportGetReqNetTask netTask = new LostReportGetReqNetTask(LostReportType.Building, reportId);

            netTask.EventOnStop += (Task task) =>
            {
                LostReportGetReqNetTask reqNetTask = task as LostReportGetReqNetTask;

                if (onEnd != null && reqNetTask != null)
                {
                    onEnd(reqNetTask.Result);
                }
            };

            netTask.Start();
        }

        /// <summary>
        /// Sort comparer that gives lines with a lost report DateTime.MinValue and orders them
        /// last; all other lines go by start time, earliest first. For example, A started at 10:00
        /// and B at 09:00 returns 1, so B comes first. A lost A against a normal B also returns 1,
        /// and two lost lines compare equal. A line that is not lost but whose start time is
        /// MinValue is also put last.
        /// </summary>
        private static int LineStartTimeCompare(GuildProductionLineInfo infoA, GuildProductionLineInfo infoB)
        {
            DateTime timeA = infoA.m_reportId != 0 ? DateTime.MinValue : infoA.m_startTime;
            DateTime timeB = infoB.m_reportId != 0 ? DateTime.MinValue : infoB.m_startTime;

            if (timeA == timeB)
            {
                return 0;
            }
            else
            {
                if (timeA == DateTime.MinValue)
                {
                    return 1;
                }
                else if (timeB == DateTime.MinValue)
                {
                    return -1;
                }
                else
                {
                    return timeA < timeB ? -1 : 1;
                }
            }
        }

        /// <summary>
        /// When a server error code is marked in config as a data-out-of-sync error, it refetches
        /// all four guild data sets, forcing the item store and currency requests. It runs a
        /// NetworkAck pass only if all four answer and all succeed. Code 0, codes without config
        /// and codes without the flag do nothing.
        /// </summary>
        private void CheckClientDataUnSync(int taskResult, int mask = -1)
        {
            if (taskResult != 0)
            {
                ConfigDataErrorCodeTip errorData = ConfigDataLoader.GetConfigDataErrorCodeTip(taskResult);

                if (errorData != null && errorData.IsDSUnSync)
                {
                    ClearForNetWorkReq();
                    Action<bool> onEnd = (bool isGet) =>
                    {
                        if (isGet)
                        {
                            m_currPipeLineCtx.AddUpdateMask((int)PipeLineMaskType.NetworkAck);
                            StartUpdatePipeLine(null, false, false, true, null);
                        }
                    };

                    // ClearForNetWorkReq above has already reset every flag, so these lines do not
                    // change the join.
                    m_isGuildProductionAckRec = false;
                    m_isGuildSolarSystemAckRec = false;
                    m_isGuildCurrencyAckRec = false;
                    m_isGuildCurrencyAckRec = false;

                    GetGuildProductionData((bool result) =>
                    {
                        m_isGuildProductionAckRec = true;
                        m_isGuildProductionDataGet = result;

                        if (IsAllPerpareAckReceive())
                        {
                            onEnd(IsAllDataPerpareEnd());
                        }
                    });
                    GetGuildSolarSystemData((bool result) =>
                    {
                        m_isGuildSolarSystemAckRec = true;
                        m_isGuildSolarSystemDataGet = result;

                        if (IsAllPerpareAckReceive())
                        {
                            onEnd(IsAllDataPerpareEnd());
                        }
                    });
                    GetGuildItemStoreInfoData((bool result) =>
                    {
                        m_isGuildItemStoreAckRec = true;
                        m_isGuildItemStoreDataGet = true;

                        if (IsAllPerpareAckReceive())
                        {
                            onEnd(IsAllDataPerpareEnd());
                        }
                    }, isForceSend: true);
                    GetGuildCurrencyInfoData((bool result) =>
                    {
                        m_isGuildCurrencyAckRec = true;
                        m_isGuildCurrceyDataGet = result;

                        if (IsAllPerpareAckReceive())
                        {
                            onEnd(IsAllDataPerpareEnd());
                        }
                    }, isForceSend: true);
                }
            }
        }

        /// <summary>
        /// A guild id of 0 means the player has no guild. Handlers that only view data use this
        /// check.
        /// </summary>
        private bool HasGuild()
        {
            return LbProduce.GetGuildId() != 0;
        }

        /// <summary>
        /// Handlers that change production use this one. It shows the guild logic's error code as a
        /// tip when the check fails.
        /// </summary>
        private bool HasGuildAndPermission()
        {
            int result;
            bool rsl = LbProduce.CheckPlayerGuildInfo4Production(out result);

            if (!rsl)
            {
                TipWindowUITask.ShowTipWindowWithErrorCode(result);
            }

            return rsl;
        }

        /// <summary>
        /// Pushes the main layer only when it is not already in the scene stack.
        /// </summary>
        private void InitLayerStateOnResume()
        {
            if (MainLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(MainLayer);
            }
        }

        /// <summary>
        /// Called by the background task when its resources are ready. If this task's own resources
        /// are done too, loading finishes here; otherwise only the flag is set.
        /// </summary>
        private void OnProduceBGUITaskAllResourceLoadComplete()
        {
            m_isProduceBgTaskResLoadCompleted = true;

            if (IsLoadAllResCompleted())
            {
                OnLoadAllResCompleted();
            }
        }

        /// <summary>
        /// Stops all three produce sounds before playing the new one, so at most one of them plays
        /// at a time.
        /// </summary>
        private void PlaySoundForProduceUI(LogicalSoundResTableID soundResId)
        {
            StopSound4ProduceUI();
            PlayLogicalSoundUtil.PlaySoundIndependently(soundResId);
        }

        private void StopSound4ProduceUI()
        {
            PlayLogicalSoundUtil.StopSound(LogicalSoundResTableID.LogicalSoundResTableID_Produce_PutInPrint);
            PlayLogicalSoundUtil.StopSound(LogicalSoundResTableID.LogicalSoundResTableID_Produce_Producing);
            PlayLogicalSoundUtil.StopSound(LogicalSoundResTableID.LogicalSoundResTableID_Produce_ProducingOnEnterUI);
        }

        /// <summary>
        /// Starts the selected line on the chosen template with a quantity of 1. A local check
        /// first shows its error code as a tip. On server success it force-refreshes the item store
        /// and currency; whichever answer comes second shows the start tip, plays the producing
        /// sound, clears the selection context and runs a NetworkAck pass. A server error shows a
        /// tip and may trigger a resync.
        /// </summary>
        private void StartProduce()
        {
            if (m_selectedProduceLine.m_reportId == 0)
            {
                int result;
                ulong needGuildMoney;
                int time;
                List<CostInfo> costItems;

                if (!LbProduce.CheckProductionLineStart(m_selectedProduceLine.m_productionLineId, m_selectTempleteId, 1, out result, out needGuildMoney, out time, out costItems))
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(result);
                    return;
                }

                GuildProductionLineStartReqNetTask netTask = new GuildProductionLineStartReqNetTask(m_selectedProduceLine.m_productionLineId, m_selectTempleteId);
                netTask.EventOnStop += (Task task) =>
                {
                    GuildProductionLineStartReqNetTask wantTask = task as GuildProductionLineStartReqNetTask;

                    if (wantTask == null || wantTask.IsNetworkError)
                    {
                        return;
                    }

                    int taskResult = wantTask.Result;

                    if (taskResult == 0)
                    {
                        // Both flags are cleared so the join below waits for both refreshes, in
                        // either order.
                        m_isGuildItemStoreAckRec = false;
                        m_isGuildCurrencyAckRec = false;
                        GetGuildItemStoreInfoData((bool ret) =>
                        {
                            m_isGuildItemStoreAckRec = true;

                            if (m_isGuildItemStoreAckRec && m_isGuildCurrencyAckRec)
                            {
                                TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_Produce_ProduceStart));
                                PlaySoundForProduceUI(LogicalSoundResTableID.LogicalSoundResTableID_Produce_Producing);
                                ClearSelectContext();
                                m_currPipeLineCtx.AddUpdateMask((int)PipeLineMaskType.NetworkAck);
                                StartUpdatePipeLine(null, false, false, true, null);
                            }

                        }, isForceSend: true);
                        GetGuildCurrencyInfoData((bool ret) =>
                        {
                            m_isGuildCurrencyAckRec = true;

                            if (m_isGuildItemStoreAckRec && m_isGuildCurrencyAckRec)
                            {
                                TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_Produce_ProduceStart));
                                PlaySoundForProduceUI(LogicalSoundResTableID.LogicalSoundResTableID_Produce_Producing);
                                ClearSelectContext();
                                m_currPipeLineCtx.AddUpdateMask((int)PipeLineMaskType.NetworkAck);
                                StartUpdatePipeLine(null, false, false, true, null);
                            }

                        }, isForceSend: true);
                    }
                    else
                    {
                        TipWindowUITask.ShowTipWindowWithErrorCode(taskResult);
                        CheckClientDataUnSync(taskResult);
                    }
                };

                netTask.Start();
            }
        }

        /// <summary>
        /// Hooks the main controller's buttons and its child controllers' events to this task's
        /// handlers. It needs the controllers linked by InitAllUIControllers.
        /// </summary>
        private void RegisterUIEvent()
        {
            m_mainCtrl.SetButtonClickListener("GuildTradeMoneyAddButton", OnGuildTradeMoneyAddButton);

            m_mainCtrl.ProduceQueueCtrl.EventOnGuildProduceQueueItemClick += OnProduceQueueItemClick;
            m_mainCtrl.ProduceQueueCtrl.EventOnGuildProduceQueueItemComplete += OnItemProduceCompleted;

            m_mainCtrl.ProduceMaterialCostCtrl.EventOnBlueprintButtonClick += OnProduceTempleteIconButtonClick;
            m_mainCtrl.ProduceMaterialCostCtrl.EventOnAddBlueprintButtonClick += OnAddProduceTempleteButtonClick;
            m_mainCtrl.ProduceMaterialCostCtrl.EventOnMaterialIconClick += OnMaterialIconClick;
            m_mainCtrl.ProduceMaterialCostCtrl.EventOnDeleteBlueprintButtonClick += OnDeleteTempleteIconClick;

            m_mainCtrl.ProduceStateCtrl.EventOnGetProduceButtonClick += OnGetProduceButtonClick;
            m_mainCtrl.ProduceStateCtrl.EventOnStartProduceButtonClick += OnStartProduceButtonClick;
            m_mainCtrl.ProduceStateCtrl.EventOnStopProduceButtonClick += OnStopProduceButtonClick;
            m_mainCtrl.ProduceStateCtrl.EventOnSpeedUpButtonClick += OnSpeedUpButtonClick;

            m_mainCtrl.EventOnBackButtonClick += OnBackButtonClick;
        }

        /// <summary>
        /// Lets the item tip switch to another task while this one pauses and keeps its selection.
        /// </summary>
        private void OnItemSimpleInfoUITaskEnterAnotherUITask(string taskName)
        {
            m_isNeedClearCacheOnPause = false;
            Pause();
        }

        /// <summary>
        /// Splits a template's costs into item costs and a money total; every non-item entry adds
        /// its P2 to that total. Both are then adjusted by the guild logic for the given solar
        /// system and a quantity of 1. For example, two item costs and one non-item cost with P2
        /// 500 pass two items and 500 on. Template 0, or a template with no config, gives null and
        /// a money cost of 0.
        /// </summary>
        private List<CostInfo> GetProduceItemRealCost(int solarSystemId, int templeteId, out ulong moneyCost)
        {
            moneyCost = 0;

            if (templeteId == 0)
            {
                return null;
            }

            List<CostInfo> normalItems = new List<CostInfo>();
            ulong guildMoney = 0;
            ConfigDataGuildProduceTempleteInfo templeteInfo = ConfigDataLoader.GetConfigDataGuildProduceTempleteInfo(templeteId);

            if (templeteInfo != null)
            {
                foreach (CostInfo cost in templeteInfo.CostList)
                {
                    if (cost.CostType == CostType.CostType_Item)
                    {
                        normalItems.Add(cost);
                    }
                    else
                    {
                        guildMoney += (ulong)cost.P2;
                    }
                }

                moneyCost = LbProduce.CalcGuildProductionTradeMoneyRealCost(solarSystemId, templeteInfo.TempleteCategory, guildMoney, 1);

                return LbProduce.CalcGuildProductionItemRealCost(solarSystemId, templeteInfo.TempleteCategory, normalItems, 1);
            }

            return null;
        }

        /// <summary>
        /// Template 0, or a template with no config, gives 0. Otherwise the config TimeCost is
        /// adjusted for the solar system and a quantity of 1.
        /// </summary>
        private int GetProduceRealTimeCost(int solarSystemId, int templeteId)
        {
            if (templeteId == 0)
            {
                return 0;
            }

            ConfigDataGuildProduceTempleteInfo templeteInfo = ConfigDataLoader.GetConfigDataGuildProduceTempleteInfo(templeteId);

            if (templeteInfo != null)
            {
                return LbProduce.CalcGuildProductionTimeRealCost(solarSystemId, templeteInfo.TempleteCategory, templeteInfo.TimeCost, 1);
            }

            return 0;
        }

        /// <summary>
        /// Every mask except TempleteChanged, because changing the template does not change the
        /// line queue.
        /// </summary>
        private bool IsNeedUpdateProduceQueueUI()
        {
            return m_currPipeLineCtx.IsNeedUpdate((int)PipeLineMaskType.Init) || m_currPipeLineCtx.IsNeedUpdate((int)PipeLineMaskType.Resume) ||
                m_currPipeLineCtx.IsNeedUpdate((int)PipeLineMaskType.ItemSelected) || m_currPipeLineCtx.IsNeedUpdate((int)PipeLineMaskType.NetworkAck) ||
                m_currPipeLineCtx.IsNeedUpdate((int)PipeLineMaskType.ItemComplete) || m_currPipeLineCtx.IsNeedUpdate((int)PipeLineMaskType.ServerDataSync);
        }

        /// <summary>
        /// Every mask in the enum, so any pass of this task redraws the middle and right panels.
        /// </summary>
        private bool IsNeedUpdateMidAndRightUI()
        {
            return m_currPipeLineCtx.IsNeedUpdate((int)PipeLineMaskType.Init) || m_currPipeLineCtx.IsNeedUpdate((int)PipeLineMaskType.Resume) ||
                m_currPipeLineCtx.IsNeedUpdate((int)PipeLineMaskType.ItemSelected) ||
                m_currPipeLineCtx.IsNeedUpdate((int)PipeLineMaskType.TempleteChanged) || m_currPipeLineCtx.IsNeedUpdate((int)PipeLineMaskType.NetworkAck) ||
                m_currPipeLineCtx.IsNeedUpdate((int)PipeLineMaskType.ItemComplete) || m_currPipeLineCtx.IsNeedUpdate((int)PipeLineMaskType.ServerDataSync);
        }

        /// <summary>
        /// Clears the chosen template, restores the default clear-on-pause behaviour and writes no
        /// template, auto reset on and no line into the intent, so a later resume reads none of the
        /// old choices. m_selectedProduceLine itself is left as it is.
        /// </summary>
        private void ClearSelectContext()
        {
            m_selectTempleteId = 0;
            m_isNeedClearCacheOnPause = true;

            UIIntentCustom intent = m_currIntent as UIIntentCustom;

            if (intent != null)
            {
                intent.SetParam(SelectProduceTempleteKey, 0);
                intent.SetParam(ResetSelectProduceLineKey, true);
                intent.SetParam(SelectProduceLineIdKey, (ulong)0);
            }
        }
        
        /// <summary>
        /// Runs only on the init pass: it shows the description button and sets it to the guild
        /// production description.
        /// </summary>
        private void SetSystemDescriptionButtonState()
        {
            if (m_currPipeLineCtx.m_isInitPipeLine)
            {
                m_mainCtrl.m_systemDescriptionCtrl.ShowOrHideButton(true);
                m_mainCtrl.m_systemDescriptionCtrl.SetCurrSystemFuncDescType(SystemFuncDescType.SystemFuncDescType_GuildProduce);
            }
        }

        /// <summary>
        /// Maps isShow to the "Show" or "Close" state of the main controller's common UI state
        /// controller.
        /// </summary>
        private UIPlayingEffectInfo CreateMainPanelPlayeingEffectInfo(bool isShow, bool immediateComplete, bool allowToRefreshSameState)
        {
            return new UIPlayingEffectInfo(m_mainCtrl.m_commonUIStateCtrl, isShow ? "Show" : "Close", immediateComplete, allowToRefreshSameState);
        }

        /// <summary>
        /// Fetches the guild logic block from the player context on every access.
        /// </summary>
        private LogicBlockGuildClient LbProduce
        {
            get
            {
                return PlayerCtx.GetLBGuild();
            }
        }

        /// <summary>
        /// Null when the game's player context is not a ProjectXPlayerContext. Most callers use the
        /// result without a null test.
        /// </summary>
        private ProjectXPlayerContext PlayerCtx
        {
            get
            {
                return GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            }
        }

        /// <summary>
        /// Hands the base the layer array built in the constructor.
        /// </summary>
        protected override UITaskBase.LayerDesc[] LayerDescArray
        {
            get
            {
                return m_layerDescArray;
            }
        }

        /// <summary>
        /// Hands the base the six controller descriptions, in the order InitAllUIControllers reads
        /// them.
        /// </summary>
        protected override UITaskBase.UIControllerDesc[] UICtrlDescArray
        {
            get
            {
                return m_uiCtrlDescArray;
            }
        }
    }
}
