/*
 * Drives the guild trade port info screen: it loads the guild's trade ports, keeps one port
 * selected, and shows that port's purchase and transport orders. Before start or resume,
 * UpdateAllData fetches the port list, rebuilds a cache keyed by solar system id and restores the
 * last selection. It then runs two requests in parallel and reports to the caller only when both
 * have answered. Each pipeline run is steered by update masks taken from the intent or set by
 * clicks. UpdateDataCache, dynamic resource loading and UpdateView each act only on the masks that
 * are set, and button clicks pause this task to open the order edit task.
 */
namespace EllaLio.ProjectX.Runtime.UI
{
    using System.Collections.Generic;
    using UnityEngine;
    using System;
    using EllaLio.ProjectX.Common;
    using EllaLio.ZendaNex.Runtime.TaskNs;
    using EllaLio.ZendaNex.Runtime;
    using EllaLio.ConfigData;
    using EllaLio.ProjectX.PlayerContext;
    using static EllaLio.ProjectX.Common.ConfigDataHelper;
    using EllaLio.ZendaNex.Runtime.Scene;
    using EllaLio.ZendaNex.Runtime.UI;
    using EllaLio.ProjectX.Common.Client;

    public sealed class GuildTradePortInfoUITask : UITaskBase
    {
        /// <summary>
        /// Runs once in PostUpdateView and is then reset to null, so a queued action fires after
        /// one view update only.
        /// </summary>
        private Action m_postUpdateViewDelayEvent = null;
        public const string TaskName = "GuildTradePortInfoUITask";
        private float m_refreshPortInfoInterval = 30.0f * 60.0f;
        private DateTime m_nextRefreshPortInfoTime = DateTime.UtcNow;
        /// <summary>
        /// A null value means the request is still pending; true or false is its outcome.
        /// OnGuildPrepareEnd waits until neither flag is null.
        /// </summary>
        private bool? m_isSuccessRequestGuildPortInfo = null;
        private bool? m_isSuccessRequestGuildOccupiedInfo = null;
        /// <summary>
        /// Filled lazily by GuildTradeItemConfigList and then reused for every later order
        /// creation.
        /// </summary>
        private readonly List<ConfigDataNormalItemInfo> m_guildTradeItemConfigList = new List<ConfigDataNormalItemInfo>();
        /// <summary>
        /// Holds a key of m_cacheGuildTradePortExtraInfoDict, which is a solar system id rather
        /// than a list position; -1 means nothing is selected yet.
        /// </summary>
        private int m_curGuildPortIndex = -1;
        /// <summary>
        /// Keyed by solar system id and rebuilt in ascending id order by
        /// UpdateTradePortExtraPortInfoList.
        /// </summary>
        private readonly Dictionary<int, GuildTradePortExtraInfo> m_cacheGuildTradePortExtraInfoDict = new Dictionary<int, GuildTradePortExtraInfo>();
        private ushort m_cacheTradePortInfoVersion = 0;
        /// <summary>
        /// Purchase and transport info for the selected port, refreshed in UpdateDataCache when the
        /// port info mask is set.
        /// </summary>
        private GuildTradePurchaseInfo m_guildTradePurchaseInfo = null;
        private GuildTradeTransportInfo m_guildTradeTransportInfo = null;
        /// <summary>
        /// Set only after an order edit task started from a button click reports success; OnStop
        /// unsubscribes from it and releases it.
        /// </summary>
        private GuildTradeOrderEditUITask m_guildTradeOrderEditTask = null;
        /// <summary>
        /// An order request carried in by the intent; OpenCreateOrEditOrder uses it once and then
        /// clears it.
        /// </summary>
        private GuildTradeOrderEditUITask.GuildTradeOrderInfo m_orderInfo = null;
        private GuildTradePortInfoUIController m_guildTradePortInfoUIController;
        /// <summary>
        /// One layer loaded from this prefab. The controller description below attaches to it by
        /// the same layer name.
        /// </summary>
        private readonly LayerDesc[] m_layerDescArray = { new LayerDesc { m_layerName = "GuildTradePortInfoUILayer",
            m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/Guild_ABS/Trade/GuildTradePortInfoUIPrefab.prefab", m_isUILayer = true } };
        /// <summary>
        /// The only controller description, so the controller it builds ends up at index 0 of
        /// m_uiCtrlArray in InitAllUIControllers.
        /// </summary>
        private readonly UIControllerDesc[] m_uiCtrlDescArray = { new UIControllerDesc { m_layerName = "GuildTradePortInfoUILayer", m_attachPath = "./",
            m_ctrlName = "GuildTradePortInfoUIController", m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.GuildTradePortInfoUIController") } };
        /// <summary>
        /// Each value is cast to int and passed to the pipeline context as an update mask. Together
        /// they say which parts of the cache and view a pipeline run must refresh.
        /// </summary>
        private enum TradeGuildPlanUITaskUpdateMask
        {
            UpdateTradePortExtraInfoList = 0,
            UpdateTradePortInfo,
            OpenOrder,
        }

        /// <summary>
        /// Key under which the selected port id is saved in the player's client custom data between
        /// pause and resume.
        /// </summary>
        public const string CurSelectTradePortID = "TradeCurSelectTradePortKey";
        private const string ParamKeyRefresh = "Refresh";
        private const string ParamKeyOrder = "Order";

        /// <summary>
        /// The task name comes from the class name, which equals TaskName; the name argument does
        /// not change it.
        /// </summary>
        public GuildTradePortInfoUITask(string name)
                : base(typeof(GuildTradePortInfoUITask).Name)
        {
        }

        /// <summary>
        /// Always sets Refresh so the port list and port info are reloaded. The order info is added
        /// only when given, and it makes the screen open the order editor after its view is
        /// updated.
        /// </summary>
        public static void StartGuildTradePortInfoUITask(GuildTradeOrderEditUITask.GuildTradeOrderInfo orderInfo, Action<bool> onEnd = null)
        {
            UIIntentCustom intent = new UIIntentCustom(TaskName, null);
            intent.SetParam(ParamKeyRefresh, true);

            if (orderInfo != null)
            {
                intent.SetParam(ParamKeyOrder, orderInfo);
            }

            UIManager.Instance.StartUITaskWithPrepare(intent, null, true, onEnd);
        }

        /// <summary>
        /// Runs the full network refresh before the pipeline starts. onPrepareEnd receives false if
        /// any required request fails.
        /// </summary>
        public override void PrepareForStartOrResume(UIIntent intent, Action<bool> onPrepareEnd)
        {
            UpdateAllData(intent, onPrepareEnd);
        }

        /// <summary>
        /// Passes the guild data's current port data version to the request. A network error or a
        /// missing task reports false without a tip, a nonzero result shows an error tip and
        /// reports false, and zero reports true.
        /// </summary>
        private void PrepareForGuildTradePortExtraInfoList(Action<bool> onEnd)
        {
            ProjectXPlayerContext playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            var lbGuild = playerCtx.GetLBGuild();
            ushort currIntentVersion = lbGuild.GetGuildTradePortDataVersion();
            GetGuildTradePortExtraInfoListNetTask req = new GetGuildTradePortExtraInfoListNetTask(currIntentVersion);
            req.EventOnStop += (Task task) =>
            {
                var netTask = task as GetGuildTradePortExtraInfoListNetTask;
                if (null == netTask || netTask.IsNetworkError)
                {
                    onEnd(false);
                    return;
                }
                int result = netTask.Result;
                if (result != 0)
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(result);
                    onEnd(false);
                }
                else
                {
                    onEnd(true);
                }
            };
            req.Start();
        }

        /// <summary>
        /// Reports onEnd(result == 0) when there is no network error; a nonzero result also shows
        /// an error tip. Every call to onEnd is skipped when it is null.
        /// </summary>
        private void PrepareGuildOccupyiedInfo(Action<bool> onEnd)
        {
            GuildOccupiedSolarSystemInfoReqNetTask task = new GuildOccupiedSolarSystemInfoReqNetTask();
            task.EventOnStop += (Task task1) =>
            {
                var netTask = task1 as GuildOccupiedSolarSystemInfoReqNetTask;
                if (netTask.IsNetworkError)
                {
                    if (onEnd != null)
                    {
                        onEnd(false);
                    }
                }
                else
                {
                    if (netTask.m_result != 0)
                    {
                        TipWindowUITask.ShowTipWindowWithErrorCode(netTask.m_result);
                    }
                    if (onEnd != null)
                    {
                        onEnd(netTask.m_result == 0);
                    }
                }
            };
            task.Start();
        }

        /// <summary>
        /// Always asks with purchase and transport versions of 0.
        /// </summary>
        private void PrepareGuildTradePortInfo(int solarSystemId, Action<bool> onEnd)
        {
            GetGuildTradePortTradeInfo(solarSystemId, 0, 0, (bool result) =>
            {
                onEnd(result);
            });
        }

        /// <summary>
        /// Called by both parallel callbacks. Only the second arrival passes the check, so
        /// onPrepareEnd fires once with the AND of both results; for example true and false yields
        /// false.
        /// </summary>
        private void OnGuildPrepareEnd(Action<bool> onPrepareEnd)
        {
            if (IsAllInfoPrepareEnd())
            {
                onPrepareEnd(m_isSuccessRequestGuildOccupiedInfo.Value && m_isSuccessRequestGuildPortInfo.Value);
            }
        }

        private bool IsAllInfoPrepareEnd()
        {
            return m_isSuccessRequestGuildOccupiedInfo != null && m_isSuccessRequestGuildPortInfo != null;
        }

        /// <summary>
        /// The pipeline context must be fetched before InitDataFromIntent, because that method
        /// writes the update masks into it.
        /// </summary>
        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            m_currPipeLineCtx = GetPipeLineCtx();
            InitDataFromIntent(intent);
            return StartUpdatePipeLine(intent, false, false, true, onPipelineEnd);
        }

        /// <summary>
        /// Saves the selection first, then detaches from the edit task's money event so the stopped
        /// task is no longer called back.
        /// </summary>
        protected override void OnStop()
        {
            RecordInnerData();

            if (m_guildTradeOrderEditTask != null)
            {
                m_guildTradeOrderEditTask.EventOnAddTradeMoneyBtnClick -= OnAddTradeMoneyBtnClick;
            }

            m_orderInfo = null;
            m_guildTradeOrderEditTask = null;
            base.OnStop();
        }

        protected override void OnPause()
        {
            RecordInnerData();
            base.OnPause();
        }

        /// <summary>
        /// Pushes the main layer back onto the scene stack only if it was popped. The update
        /// pipeline runs through base.OnResume after the data refresh finishes, whether or not the
        /// refresh succeeded, so this returns true at once.
        /// </summary>
        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            if (MainLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(MainLayer);
            }
            InitDataFromIntent(intent);
            UpdateAllData(intent,
                (bool result) =>
                {
                    base.OnResume(intent, onPipelineEnd);
                });
            return true;
        }

        /// <summary>
        /// Stores the selected port id under CurSelectTradePortID; TryRecoverContextFromRecord
        /// reads it back on the next refresh.
        /// </summary>
        private void RecordInnerData()
        {
            LogicBlockClientCustomData cd = (GameManager.Instance.PlayerContext as ProjectXPlayerContext).GetLBClientCustomData();
            cd.SetOrUpdateTradeData(CurSelectTradePortID, m_curGuildPortIndex);
        }

        /// <summary>
        /// Consumes the saved selection once: it is cleared after being read. A saved id no longer
        /// in the cache, such as a port the guild has lost, falls back to
        /// GetFirstOrPreviousGuildPortId.
        /// </summary>
        private void TryRecoverContextFromRecord()
        {
            LogicBlockClientCustomData cd = (GameManager.Instance.PlayerContext as ProjectXPlayerContext).GetLBClientCustomData();

            if (cd.TryGetTradeData(CurSelectTradePortID, out long index))
            {
                // The stored value is a long; it is narrowed back to the int key it was saved
                // from.
                int newId = (int)index;
                if (m_cacheGuildTradePortExtraInfoDict.ContainsKey(newId))
                {
                    m_curGuildPortIndex = newId;
                }
                else
                {
                    m_curGuildPortIndex = GetFirstOrPreviousGuildPortId();
                }
                cd.ClearTradeData(CurSelectTradePortID);
            }
            else
            {
                m_curGuildPortIndex = GetFirstOrPreviousGuildPortId();
            }
        }

        /// <summary>
        /// Chains the calls: the port list request runs first, because the selection and the port
        /// info request both need the rebuilt cache.
        /// </summary>
        private void UpdateAllData(UIIntent intent, Action<bool> onEnd)
        {
            PrepareForGuildTradePortExtraInfoList((bool res) =>
            {
                if (!res)
                {
                    onEnd(false);
                }
                else
                {
                    UpdateTradePortExtraPortInfoList();
                    // With no ports, the prepare step still succeeds so the screen can open, and
                    // subscribers are then told that no trade port exists.
                    if (m_cacheGuildTradePortExtraInfoDict == null || m_cacheGuildTradePortExtraInfoDict.Count == 0)
                    {
                        onEnd(true);
                        EventOnGuildTradePortNotFound?.Invoke();
                    }
                    else
                    {
                        TryRecoverContextFromRecord();
                        // Both flags are reset before the requests start, so results left from an
                        // earlier refresh cannot complete this one early.
                        m_isSuccessRequestGuildOccupiedInfo = null;
                        m_isSuccessRequestGuildPortInfo = null;
                        PrepareGuildOccupyiedInfo((bool occupyResult) =>
                        {
                            m_isSuccessRequestGuildOccupiedInfo = occupyResult;
                            OnGuildPrepareEnd(onEnd);
                        });
                        PrepareGuildTradePortInfo(m_curGuildPortIndex, (bool portInfoResult) =>
                        {
                            m_isSuccessRequestGuildPortInfo = portInfoResult;
                            OnGuildPrepareEnd(onEnd);
                        });
                    }

                }
            });
        }

        /// <summary>
        /// Drops every subscriber of the three public events, for example before the owner releases
        /// this task.
        /// </summary>
        public void RemoveAllEvent()
        {
            EventOpenStarmapToTradeCenter = null;
            EventOnGuildTradePortNotFound = null;
            EventOnAddGuildTradeMoneyBtnClick = null;
        }

        /// <summary>
        /// Pauses the order edit task first so it closes with this panel; pausing this task also
        /// saves the selection through OnPause.
        /// </summary>
        public void CloseGuildTradePortInfoPanel()
        {
            if (m_guildTradeOrderEditTask != null)
            {
                m_guildTradeOrderEditTask.Pause();
            }
            Pause();
        }

        /// <summary>
        /// The data cache is refreshed only when the list or the selected port info is flagged. The
        /// OpenOrder mask alone skips this step.
        /// </summary>
        protected override bool IsNeedUpdateDataCache()
        {
            if (IsPipelineStateMaskNeedUpdate(TradeGuildPlanUITaskUpdateMask.UpdateTradePortExtraInfoList) ||
                IsPipelineStateMaskNeedUpdate(TradeGuildPlanUITaskUpdateMask.UpdateTradePortInfo))
                return true;
            return false;
        }

        protected override void UpdateDataCache()
        {
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            var lbGuild = playerCtx.GetLBGuild();

            // After a list rebuild the selection is kept if its id still exists; otherwise the
            // first cached id is chosen.
            if (IsPipelineStateMaskNeedUpdate(TradeGuildPlanUITaskUpdateMask.UpdateTradePortExtraInfoList))
            {
                UpdateTradePortExtraPortInfoList();
                m_curGuildPortIndex = GetFirstOrPreviousGuildPortId();
            }

            if (IsPipelineStateMaskNeedUpdate(TradeGuildPlanUITaskUpdateMask.UpdateTradePortInfo))
            {
                // An invalid selection, for example an empty cache, leaves the previous purchase
                // and transport info in place.
                if (IsPortIndexValid())
                {
                    var selectePortInfo = m_cacheGuildTradePortExtraInfoDict[m_curGuildPortIndex];
                    int solarSystemId = selectePortInfo.m_solarSystemId;
                    m_guildTradeTransportInfo = lbGuild.GetSelfGuildTradeTransportInfoBySolarSystemId(solarSystemId);
                    m_guildTradePurchaseInfo = lbGuild.GetSelfGuildTradePurchaseInfoBySolarSystemId(solarSystemId);
                }
            }
        }

        protected override bool IsNeedLoadDynamicRes()
        {
            if (IsPipelineStateMaskNeedUpdate(TradeGuildPlanUITaskUpdateMask.UpdateTradePortInfo))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Gathers icon paths for the selected port's purchase and transport items, skipping empty
        /// paths. A path is added only once, so when both orders use the same item config id the
        /// list holds a single icon path.
        /// </summary>
        protected override List<string> CollectAllDynamicResForLoad()
        {
            var set = new List<string>();

            if (IsPipelineStateMaskNeedUpdate(TradeGuildPlanUITaskUpdateMask.UpdateTradePortInfo))
            {
                if (m_guildTradePurchaseInfo != null)
                {
                    string iconResPath = ClientStoreItemBaseHelper.GetItemIconResFullPathWithConfigInfo(StoreItemType.StoreItemType_Normal,
                        ConfigDataLoader.GetConfigDataNormalItemInfo(m_guildTradePurchaseInfo.m_configId));
                    if (string.IsNullOrEmpty(iconResPath) || set.Contains(iconResPath))
                    {
                        // Do Nothing
                    }
                    else
                    {
                        set.Add(iconResPath);
                    }
                }
                if (m_guildTradeTransportInfo != null)
                {
                    string iconResPath = ClientStoreItemBaseHelper.GetItemIconResFullPathWithConfigInfo(StoreItemType.StoreItemType_Normal,
                        ConfigDataLoader.GetConfigDataNormalItemInfo(m_guildTradeTransportInfo.m_configId));
                    if (string.IsNullOrEmpty(iconResPath) || set.Contains(iconResPath))
                    {
                        // Do Nothing
                    }
                    else
                    {
                        set.Add(iconResPath);
                    }
                }
            }

            // Shared item and currency icon resources are added only on the initial pipeline run,
            // since later runs reuse them.
            if (m_currPipeLineCtx.m_isInitPipeLine)
            {
                StoreItemUIHelper.CollectCommonItemIconCommonResPath(set);
                StoreItemUIHelper.CollectCommonItemInfoCommonResPath(set);
                StoreItemUIHelper.CollectCurrecyIconResPath(set);
            }

            return set;
        }

        protected override void InitLayerStateOnLoadAllResCompleted()
        {
            base.InitLayerStateOnLoadAllResCompleted();
        }

        /// <summary>
        /// Takes the first built controller as the screen's controller. If the cast fails, no list
        /// or button handlers are attached.
        /// </summary>
        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();
            if (m_uiCtrlArray.Length >= 1)
            {
                m_guildTradePortInfoUIController = m_uiCtrlArray[0] as GuildTradePortInfoUIController;
            }

            if (m_guildTradePortInfoUIController != null)
            {
                m_guildTradePortInfoUIController.EventOnTradePortListItemClick += OnGuildTradePortListItemClick;

                // Buttons are bound by their names in the prefab; each handler receives the
                // controller that raised the click.
                m_guildTradePortInfoUIController.SetButtonClickListener("PurchaseOrderIssueButton", OnIssuePurchaseOrderButtonClick);
                m_guildTradePortInfoUIController.SetButtonClickListener("PurchaseOrderEditButton", OnEditPurchaseOrderButtonClick);
                m_guildTradePortInfoUIController.SetButtonClickListener("TransportationLocationBtn", OnLocateTransportShipBtnClick);
            }
        }

        protected override void UpdateView()
        {
            // The port list entry animation plays only when the screen first opens or resumes, not
            // on a selection change.
            if (m_currPipeLineCtx.m_isInitPipeLine || m_currPipeLineCtx.m_isTaskResume)
            {
                PlayUIProcess(m_guildTradePortInfoUIController.CreateTradePortListUIProcee(true), true);
            }

            if (IsPipelineStateMaskNeedUpdate(TradeGuildPlanUITaskUpdateMask.UpdateTradePortExtraInfoList))
            {
                m_guildTradePortInfoUIController.UpdateTradePortExtraInfoList(m_cacheGuildTradePortExtraInfoDict, m_dynamicResCacheDict, m_curGuildPortIndex);
            }
            if (IsPipelineStateMaskNeedUpdate(TradeGuildPlanUITaskUpdateMask.UpdateTradePortInfo))
            {
                // With a valid selection the list highlight and detail panel follow it. Otherwise
                // the detail panel is cleared by passing -1 and null info.
                if (IsPortIndexValid())
                {
                    m_guildTradePortInfoUIController.SetTradePortListItemSelected(m_curGuildPortIndex);
                    m_guildTradePortInfoUIController.UpdateTradePortTradeInfo(m_curGuildPortIndex, m_guildTradePurchaseInfo, m_guildTradeTransportInfo);
                }
                else
                {
                    m_guildTradePortInfoUIController.UpdateTradePortTradeInfo(-1, null, null);
                }
            }

            // The order editor opens after the list and detail views have been updated, so the
            // order is shown on top of a built screen.
            if (IsPipelineStateMaskNeedUpdate(TradeGuildPlanUITaskUpdateMask.OpenOrder))
            {
                OpenCreateOrEditOrder();
            }
        }

        protected override void PostUpdateView()
        {
            base.PostUpdateView();
            if (m_postUpdateViewDelayEvent != null)
            {
                m_postUpdateViewDelayEvent();
                m_postUpdateViewDelayEvent = null;
            }
        }

        /// <summary>
        /// The user guide trigger for entering the guild port screen runs only on open or resume,
        /// matching the list animation above.
        /// </summary>
        protected override void PostUpdateViewBeforeClearContext()
        {
            base.PostUpdateViewBeforeClearContext();
            if (m_currPipeLineCtx.m_isInitPipeLine || m_currPipeLineCtx.m_isTaskResume)
            {
                UserGuideUITask.ExecuteUserGuideTriggerPoint(this, UserGuideTriggerPoint.UserGuideTriggerPoint_EnterTradeUI_GuildPort, new object[0]);
            }
        }

        /// <summary>
        /// Requires the current selection to be a cached key, or the dictionary lookup throws. This
        /// task pauses before the editor starts so that the editor takes over the screen.
        /// </summary>
        private void OnIssuePurchaseOrderButtonClick(UIControllerBase uiCtrl)
        {
            Debug.Log("TradeGuildPlanUITask:OnIssuePurchaseOrderButtonClick");
            Pause();
            var portInfo = m_cacheGuildTradePortExtraInfoDict[m_curGuildPortIndex];
            GuildTradeOrderEditUITask.StartGuildTradeOrderEditUITaskForCreatePurchaseOrder(m_currIntent, GuildTradeItemConfigList, portInfo.m_solarSystemId, null, (bool ret) =>
            {
                // Finds and subscribes to the edit task only the first time it starts
                // successfully; later starts reuse it, so the handler is not added twice.
                if (ret && m_guildTradeOrderEditTask == null)
                {
                    m_guildTradeOrderEditTask = UIManager.Instance.FindUITaskWithName("GuildTradeOrderEditUITask", true) as GuildTradeOrderEditUITask;
                    m_guildTradeOrderEditTask.EventOnAddTradeMoneyBtnClick += OnAddTradeMoneyBtnClick;
                }
            });
        }

        /// <summary>
        /// Does nothing unless someone listens to EventOpenStarmapToTradeCenter and the guild has
        /// transport info for the selected port's solar system.
        /// </summary>
        private void OnLocateTransportShipBtnClick(UIControllerBase ctr)
        {
            Debug.Log("GuildTradePortInfoUITask.OnLocateTransportShipBtnClick");
            var portInfo = m_cacheGuildTradePortExtraInfoDict[m_curGuildPortIndex];
            if (EventOpenStarmapToTradeCenter != null)
            {
                var lbGuild = ((ProjectXPlayerContext)GameManager.Instance.PlayerContext).GetLBGuild();
                if (lbGuild != null)
                {
                    lbGuild.GetSelfGuildTradeTransportInfoDict().TryGetValue(portInfo.m_solarSystemId, out GuildTradeTransportInfo gti);
                    if (gti != null)
                    {
                        EventOpenStarmapToTradeCenter(gti);
                    }
                }
            }
        }

        /// <summary>
        /// Passes the selected port's current purchase order and its log list to the editor. The
        /// editor is tracked the same way as in OnIssuePurchaseOrderButtonClick.
        /// </summary>
        private void OnEditPurchaseOrderButtonClick(UIControllerBase uiCtrl)
        {
            Debug.Log("TradeGuildPlanUITask:OnEditPurchaseOrderButtonClick");
            Pause();
            var portInfo = m_cacheGuildTradePortExtraInfoDict[m_curGuildPortIndex];
            GuildTradeOrderEditUITask.StartGuildTradeOrderEditUITaskForEditPurchaseOrder(m_currIntent, m_guildTradePurchaseInfo, portInfo.m_logList, null, (bool ret) =>
            {
                if (ret && m_guildTradeOrderEditTask == null)
                {
                    m_guildTradeOrderEditTask = UIManager.Instance.FindUITaskWithName("GuildTradeOrderEditUITask", true) as GuildTradeOrderEditUITask;
                    m_guildTradeOrderEditTask.EventOnAddTradeMoneyBtnClick += OnAddTradeMoneyBtnClick;
                }
            });
        }

        /// <summary>
        /// Fetches the clicked port's trade info before switching. On success it sets the selection
        /// and runs a pipeline with only the port info mask. On failure the old selection stays and
        /// only an error is logged.
        /// </summary>
        private void OnGuildTradePortListItemClick(int index)
        {
            Debug.Log($"GuildTradePortInfoUITask:OnTradePortListItemClick index:{index}");
            var target = m_cacheGuildTradePortExtraInfoDict[index];
            PrepareGuildTradePortInfo(target.m_solarSystemId, (bool result) =>
            {
                if (result)
                {
                    m_curGuildPortIndex = index;
                    EnablePipelineStateMask(TradeGuildPlanUITaskUpdateMask.UpdateTradePortInfo);
                    StartUpdatePipeLine(null, false, false, true, null);
                }
                else
                {
                    Debug.LogError($"GuildTradePortInfoUITask.OnGuildTradePortListItemClick Error To Update Selected Trade Port Info");
                }
            });
        }

        /// <summary>
        /// Forwards the edit task's money button click to this task's own subscribers, if there are
        /// any.
        /// </summary>
        private void OnAddTradeMoneyBtnClick(GuildTradeOrderEditUITask.GuildTradeOrderInfo info)
        {
            if (EventOnAddGuildTradeMoneyBtnClick != null)
            {
                EventOnAddGuildTradeMoneyBtnClick(info);
            }
        }

        public event Action<GuildTradeTransportInfo> EventOpenStarmapToTradeCenter;
        public event Action EventOnGuildTradePortNotFound;
        /// <summary>
        /// Starts the editor in the mode the carried order asks for; any other mode does nothing.
        /// m_orderInfo is cleared either way so the order opens once. No completion callback is
        /// passed, so m_guildTradeOrderEditTask is not set here.
        /// </summary>
        private void OpenCreateOrEditOrder()
        {
            if (m_orderInfo != null)
            {
                if (m_orderInfo.m_editMode == GuildTradeOrderEditUITask.GuildTradeOrderEditMode.CreatePurchaseOrder)
                {
                    Pause();
                    var portInfo = m_cacheGuildTradePortExtraInfoDict[m_curGuildPortIndex];
                    GuildTradeOrderEditUITask.StartGuildTradeOrderEditUITaskForCreatePurchaseOrder(m_currIntent, GuildTradeItemConfigList, portInfo.m_solarSystemId, m_orderInfo, null);
                }
                else if (m_orderInfo.m_editMode == GuildTradeOrderEditUITask.GuildTradeOrderEditMode.ModifyPurchaseOrder)
                {
                    Pause();
                    var portInfo = m_cacheGuildTradePortExtraInfoDict[m_curGuildPortIndex];
                    GuildTradeOrderEditUITask.StartGuildTradeOrderEditUITaskForEditPurchaseOrder(m_currIntent, m_guildTradePurchaseInfo, portInfo.m_logList, m_orderInfo, null);
                }
                m_orderInfo = null;
            }
        }

        private void UpdateSelectedTradePortInfo(int index, Action<bool> onUpdateEnd)
        {
            var target = m_cacheGuildTradePortExtraInfoDict[index];
            GetGuildTradePortTradeInfo(target.m_solarSystemId, 0, 0, (bool result) =>
                {
                    onUpdateEnd(result);
                });
        }

        /// <summary>
        /// A missing task or a network error reports false with no tip. A nonzero result shows an
        /// error tip and reports false; zero reports true. A null onEnd is skipped.
        /// </summary>
        private void GetGuildTradePortTradeInfo(int solarSystemId, ushort purchaseVersion, ushort transportVersion, Action<bool> onEnd)
        {
            GetGuildTradePortTradeInfoNetTask task = new GetGuildTradePortTradeInfoNetTask(solarSystemId, purchaseVersion, transportVersion);
            task.EventOnStop += (Task task1) =>
            {
                var netTask = task1 as GetGuildTradePortTradeInfoNetTask;
                if (netTask == null || netTask.IsNetworkError)
                {
                    if (onEnd != null)
                    {
                        onEnd(false);
                    }
                    return;
                }
                int result = netTask.Result;
                if (result != 0)
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(result);
                }
                if (onEnd != null)
                {
                    onEnd(result == 0);
                }
            };
            task.Start();
        }

        /// <summary>
        /// Keeps the current id when it is still cached. Otherwise it returns the first key the
        /// dictionary enumerates. With an empty cache the loop never runs, and the current value
        /// (for example -1) is returned as it is.
        /// </summary>
        private int GetFirstOrPreviousGuildPortId()
        {
            if (m_curGuildPortIndex == -1 ||
                !m_cacheGuildTradePortExtraInfoDict.ContainsKey(m_curGuildPortIndex))
            {
                foreach (var key in m_cacheGuildTradePortExtraInfoDict.Keys)
                {
                    return key;
                }
            }
            return m_curGuildPortIndex;
        }

        /// <summary>
        /// Rebuilds the cache from the guild data, ordered by solar system id. The comparer
        /// subtracts ids, so for 30 and 12 it returns 18 and 12 is placed first. Two entries with
        /// the same solar system id would make Add throw.
        /// </summary>
        private void UpdateTradePortExtraPortInfoList()
        {
            m_cacheGuildTradePortExtraInfoDict.Clear();
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            var lbGuild = playerCtx.GetLBGuild();
            var infoList = lbGuild.GetGuildTradePortExtraInfoList();
            infoList.Sort((GuildTradePortExtraInfo item1, GuildTradePortExtraInfo item2) =>
            {
                return item1.m_solarSystemId - item2.m_solarSystemId;
            });

            foreach (var item in infoList)
            {
                m_cacheGuildTradePortExtraInfoDict.Add(item.m_solarSystemId, item);
            }
        }

        private bool IsPortIndexValid()
        {
            return m_cacheGuildTradePortExtraInfoDict.ContainsKey(m_curGuildPortIndex);
        }

        private void EnablePipelineStateMask(TradeGuildPlanUITaskUpdateMask state)
        {
            m_currPipeLineCtx.AddUpdateMask((int)state);
        }

        /// <summary>
        /// Refresh enables both the list and port info masks. An order parameter enables OpenOrder
        /// and is then cleared in the intent, so a later resume with the same intent does not open
        /// the order again.
        /// </summary>
        private void InitDataFromIntent(UIIntent intent)
        {
            UIIntentCustom intentCustom = intent as UIIntentCustom;
            if (intentCustom.GetStructParam<bool>(ParamKeyRefresh))
            {
                EnablePipelineStateMask(TradeGuildPlanUITaskUpdateMask.UpdateTradePortExtraInfoList);
                EnablePipelineStateMask(TradeGuildPlanUITaskUpdateMask.UpdateTradePortInfo);
            }
            m_orderInfo = intentCustom.GetClassParam<GuildTradeOrderEditUITask.GuildTradeOrderInfo>(ParamKeyOrder);
            if (m_orderInfo != null)
            {
                EnablePipelineStateMask(TradeGuildPlanUITaskUpdateMask.OpenOrder);
                intentCustom.SetParam(ParamKeyOrder, null);
            }
        }

        private bool IsPipelineStateMaskNeedUpdate(TradeGuildPlanUITaskUpdateMask state)
        {
            return m_currPipeLineCtx.IsNeedUpdate((int)state);
        }

        private bool IsNeedGetTradePortTradeInfo(int index)
        {
            return true;
        }

        /// <summary>
        /// Maps each guild mineral extra info ID to its normal item config, skipping IDs that have
        /// none. If none resolve, the list stays empty and is rebuilt on every access.
        /// </summary>
        private List<ConfigDataNormalItemInfo> GuildTradeItemConfigList
        {
            get
            {
                if (m_guildTradeItemConfigList.Count == 0)
                {
                    foreach (var item in ConfigDataLoader.GetAllConfigDataGuildMineralExtraInfo().Values)
                    {
                        ConfigDataNormalItemInfo normalItemInfo = ConfigDataLoader.GetConfigDataNormalItemInfo(item.ID);
                        if (normalItemInfo != null)
                        {
                            m_guildTradeItemConfigList.Add(normalItemInfo);
                        }
                    }
                }
                return m_guildTradeItemConfigList;
            }
        }

        public event Action<GuildTradeOrderEditUITask.GuildTradeOrderInfo> EventOnAddGuildTradeMoneyBtnClick;

        protected override LayerDesc[] LayerDescArray => m_layerDescArray;

        protected override UIControllerDesc[] UICtrlDescArray => m_uiCtrlDescArray;

        /// <summary>
        /// Returns the first trade port list item's object path relative to the controller's root
        /// object, for use by the user guide.
        /// </summary>
        public string GetFristTradePortPath()
        {
            return UserGuideUITask.GetGameObjectPath(m_guildTradePortInfoUIController.GetFristTradePort(), m_guildTradePortInfoUIController.gameObject, true);
        }
    }
}
