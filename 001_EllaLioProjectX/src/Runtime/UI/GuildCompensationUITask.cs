/*
 * Shows a guild's ship-loss compensation list, filtered by ship class, and opens a detail or
 * item-info view from it. Before the task starts or resumes, PrepareForStartOrResume runs two
 * network requests one after the other: the compensation list, then the guild's occupied solar
 * system info. The task's update pipeline then calls UpdateDataCache, which reads and sorts the
 * filtered entries from the guild logic block. It then loads ship icons for those entries and
 * hands the list and the loaded resources to the single controller in UpdateView. The filter
 * buttons store the chosen ShipType, set the ChangeShipFilter mask and rerun the pipeline, so the
 * data refresh and the show animation key off that mask.
 */
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using UnityEngine;
using LBGuild = EllaLio.ProjectX.Common.LogicBlockGuildBase;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// A UI task that owns one GuildCompensationUIController. The sorted compensation list it keeps
    /// is the source both for drawing and for mapping a clicked row back to its entry.
    /// </summary>
    public sealed class GuildCompensationUITask : GuildUITaskBase
    {
        public const string TaskName = "GuildCompensationUITask";
        public const string CompensationList = "CompensationList";
        public const string CompensationDetail = "CompensationDetail";

        /// <summary>
        /// The current filter. It holds the field's default value until a filter button is clicked,
        /// and the all-ship button sets it to ShipType_Invalid.
        /// </summary>
        private ShipType m_curShipType;
        /// <summary>
        /// Sorted entries for the current filter, replaced on every data refresh. A null result
        /// from the guild block is turned into an empty list, so later loops can run over it.
        /// </summary>
        private List<LossCompensation> m_lossCompensationList;

        private KillRecordInfo m_killRecordInfo;

        /// <summary>
        /// The open item-info popup, kept so that a second click on the same item closes it instead
        /// of opening another one.
        /// </summary>
        private ItemSimpleInfoUITask m_itemSimpleInfoUITask;

        GuildCompensationUIController m_guildCompensationUIController;

        /// <summary>
        /// Scene layers this task asks for, in declaration order. The controller below attaches to
        /// the Main entry.
        /// </summary>
        private readonly LayerDesc[] m_layerDescArray = new LayerDesc[]
        {
            new LayerDesc()
            {
                m_layerName = LayerDefine.ShipBagBackground,
                m_sceneLayerTypeName = typeof(ShipBagBackgroundLayer).ToString()
            },
            new LayerDesc()
            {
                m_layerName = LayerDefine.MainBackground,
                m_sceneLayerTypeName = typeof(MainBackgroundLayer).ToString()
            },
            new LayerDesc()
            {
                m_layerName = LayerDefine.ShipBagCommonUI,
                m_sceneLayerTypeName = typeof(ShipBagCommonUILayer).ToString()
            },
            new LayerDesc()
            {
                m_layerName = LayerDefine.Mask,
                m_sceneLayerTypeName = typeof(MaskLayer).ToString()
            },
            new LayerDesc()
            {
                m_layerName = LayerDefine.Main,
                m_sceneLayerTypeName = typeof(MainLayer).ToString()
            }
        };

        /// <summary>
        /// A single controller, so index 0 of m_uiCtrlArray is the compensation controller read in
        /// AutomationInitUIControllers.
        /// </summary>
        private readonly UIControllerDesc[] m_uiCtrlDescArray = new UIControllerDesc[]
        {
            new UIControllerDesc()
            {
                m_uiControllerType = typeof(GuildCompensationUIController),
                m_attachLayerName = LayerDefine.Main,
                m_prefabResourcePath =
                    @"Assets/GameProject/Resources/GUI/Prefab_Dir/UI_Guild/GuildCompensation/Pnl_GuildCompensation.prefab",
                m_parentTransPath = null,
            }
        };

        #region Constructor

        /// <summary>
        /// Registers under the class name, which is the same text as TaskName; the name argument is
        /// not passed to the base.
        /// </summary>
        public GuildCompensationUITask(string name)
            : base(typeof(GuildCompensationUITask).Name)
        {
        }

        /// <summary>
        /// Wraps the caller's intent in a UIIntentReturnable. That wrapper is what lets
        /// OnBackButtonClick cast m_currIntent and return to PrevTaskIntent.
        /// </summary>
        public static void StartTask(UIIntent preIntent, Action<bool> onPrepareEnd = null)
        {
            var intent = new UIIntentReturnable(preIntent, TaskName);
            UIManager.Instance
                .StartUITaskWithPrepare(intent, onPrepareEnd);
        }

        /// <summary>
        /// Turns on the 3D layer blur only while the character is not in space. OnPause turns it
        /// off under the same check, so the two calls stay paired.
        /// </summary>
        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (!playerCtx.GetLBCharacter().IsInSpace())
            {
                SceneManager.Instance.Enable3DLayerBlur(true);
            }

            return base.OnStart(intent, onPipelineEnd);
        }

        protected override void OnStop()
        {
            base.OnStop();
        }

        /// <summary>
        /// The base pause runs first, then the blur that OnStart or OnResume enabled is switched
        /// off under the same in-space check.
        /// </summary>
        protected override void OnPause()
        {
            base.OnPause();
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (!playerCtx.GetLBCharacter().IsInSpace())
            {
                SceneManager.Instance.Enable3DLayerBlur(false);
            }
        }

        /// <summary>
        /// A task paused for the detail task or the item popup may have lost MainLayer from the
        /// scene stack, so it is pushed again before the base resume redraws.
        /// </summary>
        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            if (MainLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(MainLayer);
            }

            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (!playerCtx.GetLBCharacter().IsInSpace())
            {
                SceneManager.Instance.Enable3DLayerBlur(true);
            }

            return base.OnResume(intent, onPipelineEnd);
        }

        #endregion

        #region Data

        protected override bool IsNeedUpdateDataCache()
        {
            return true;
        }

        /// <summary>
        /// Reloads the list only on the first pipeline run, on a filter change or on resume. Other
        /// pipeline runs keep the sorted list they already have.
        /// </summary>
        protected override void UpdateDataCache()
        {
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;

            UITaskPipeLineCtx pipeCtx = GetPipeLineCtx();
            // The ChangeShipFilter bit is the one OnShipFilterChange adds just before it restarts
            // the pipeline.
            if (pipeCtx.m_isInitPipeLine || pipeCtx.IsNeedUpdate((int) PipelineMask.ChangeShipFilter)
                                       || pipeCtx.m_isTaskResume)
            {
                LBGuild lbSelfGuild = playerCtx.GetLBGuild();
                LogicBlockGuildClient lbSelfGuildClient = lbSelfGuild as LogicBlockGuildClient;
                m_lossCompensationList = lbSelfGuildClient.GetCompensationListByShipType(m_curShipType);

                if (m_lossCompensationList == null)
                {
                    m_lossCompensationList = new List<LossCompensation>();
                }
                // Sorts in place with ShipItemCompare. Entries that belong to the local player go
                // last, and within each group the newest go first.
                m_lossCompensationList.Sort(ShipItemCompare);
            }
        }

        /// <summary>
        /// Chains two requests and reports through onPrepareEnd. It passes false if either task
        /// fails to cast or returns a non-OK code, with an error tip for non-OK codes. It passes
        /// true only after both succeed.
        /// </summary>
        public override void PrepareForStartOrResume(UIIntent intent, Action<bool> onPrepareEnd)
        {
            base.PrepareForStartOrResume(intent, onPrepareEnd);


            // The list request must finish before the solar-system request starts, because that
            // request is created inside this stop handler.
            var taskCompensationList = new GuildCompensationListNet();
            taskCompensationList.EventOnStop += (Task task) =>
            {
                var retTask = task as GuildCompensationListNet;
                if (retTask == null)
                {
                    if (onPrepareEnd != null)
                    {
                        onPrepareEnd(false);
                    }

                    return;
                }

                // A failed list request stops the chain here, so the occupied-system request is
                // never sent.
                if (retTask.Ack.Result != ((int)ErrorCodes.OK))
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(retTask.Ack.Result);
                    if (onPrepareEnd != null)
                    {
                        onPrepareEnd(false);
                    }

                    return;
                }

                var ocppiedTask = new GuildOccupiedSolarSystemInfoReqNetTask();
                ocppiedTask.EventOnStop += (Task occpiedTask) =>
                {
                    var ocppiedRetTask = occpiedTask as GuildOccupiedSolarSystemInfoReqNetTask;
                    if (ocppiedRetTask == null)
                    {
                        Debug.LogError("ocppiedRetTask == null");
                        if (onPrepareEnd != null)
                        {
                            onPrepareEnd(false);
                        }

                        return;
                    }

                    if (ocppiedRetTask.m_result != (int) ErrorCodes.OK)
                    {
                        TipWindowUITask.ShowTipWindowWithErrorCode(ocppiedRetTask.m_result);
                        if (onPrepareEnd != null)
                        {
                            onPrepareEnd(false);
                        }

                        return;
                    }

                    // The non-OK case has already returned above, so this passes true whenever it
                    // is reached.
                    if (onPrepareEnd != null)
                    {
                        onPrepareEnd(ocppiedRetTask.m_result == 0);
                    }
                };
                ocppiedTask.Start();
            };

            taskCompensationList.Start();
        }

        #endregion

        #region Resource

        /// <summary>
        /// Dynamic resources load only on the first run and on resume. A filter change reuses the
        /// cache loaded then and does not load icons again.
        /// </summary>
        protected override bool IsNeedLoadDynamicRes()
        {
            UITaskPipeLineCtx pipeCtx = GetPipeLineCtx();
            if (pipeCtx.m_isInitPipeLine || pipeCtx.m_isTaskResume)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Collects one ship icon path per compensation entry, plus the shared currency and
        /// common-item icon paths. Entries whose icon path is null or empty are skipped.
        /// </summary>
        protected override List<string> CollectAllDynamicResForLoad()
        {
            var resPathList = new List<string>();

            foreach (var item in m_lossCompensationList)
            {
                // Uses the first lost item of each entry as the ship, so each entry must have at
                // least one item in m_lostItemList.
                var dataTemplate = ClientStoreItemBaseHelper.GetItemConfigData(StoreItemType.StoreItemType_Ship,
                     item.m_lostItemList[0].m_item.m_item.m_id);
                var iconPicPath = ClientStoreItemBaseHelper.GetItemIconResFullPathWithConfigInfo(StoreItemType.StoreItemType_Ship,
                     dataTemplate);
                if (!string.IsNullOrEmpty(iconPicPath))
                {
                    resPathList.Add(iconPicPath);
                }
            }

            StoreItemUIHelper.CollectCurrecyIconResPath(resPathList);
            StoreItemUIHelper.CollectCommonItemIconCommonResPath(resPathList);
            return resPathList;
        }

        /// <summary>
        /// Pushes MainLayer once the resources are ready, unless it is already in the stack, so it
        /// is never pushed twice.
        /// </summary>
        protected override void InitLayerStateOnLoadAllResCompleted()
        {
            base.InitLayerStateOnLoadAllResCompleted();

            if (MainLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(MainLayer);
            }
        }

        #endregion

        #region UI显示和事件响应

        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();
            AutomationInitUIControllers();
        }

        /// <summary>
        /// Binds the named buttons and the two controller events to this task's handlers. If the
        /// first controller is not a GuildCompensationUIController, nothing is bound.
        /// </summary>
        private void AutomationInitUIControllers()
        {

            // The array order follows m_uiCtrlDescArray, whose only entry is the compensation
            // controller.
            if (this.m_uiCtrlArray.Length >= 1)
            {
                m_guildCompensationUIController = this.m_uiCtrlArray[0] as GuildCompensationUIController;

            }

            if (m_guildCompensationUIController != null)
            {
                m_guildCompensationUIController.SetButtonClickListener("AllShipBtn", OnAllShipBtnClick);
                m_guildCompensationUIController.SetButtonClickListener("BattleBtn", OnBattleButtonClick);
                m_guildCompensationUIController.SetButtonClickListener("BattleCruiserBtn", OnBattleCruiserButtonClick);
                m_guildCompensationUIController.SetButtonClickListener("CruiserBtn", OnCruiserButtonClick);
                m_guildCompensationUIController.SetButtonClickListener("DestroyerBtn", OnDestroyerButtonClick);
                m_guildCompensationUIController.SetButtonClickListener("FrigateBtn", OnFrigateButtonClick);
                m_guildCompensationUIController.SetButtonClickListener("BackButton", OnBackButtonClick);
                m_guildCompensationUIController.EventOnCompensationItemClick += OnCompensationItemClick;
                m_guildCompensationUIController.EventOnCommonIconClick += OnCommonIconClick;
            }
         
        }

        /// <summary>
        /// Redraws on every pipeline run. The show animation plays only on the first run, on resume
        /// and on a filter change, so other runs redraw without animating.
        /// </summary>
        protected override void UpdateView()
        {

          m_guildCompensationUIController.UpdateView(m_curShipType, m_lossCompensationList, m_dynamicResCacheDict);

            UITaskPipeLineCtx pipeCtx = GetPipeLineCtx();
            if (pipeCtx.m_isInitPipeLine || pipeCtx.m_isTaskResume || pipeCtx.IsNeedUpdate((int) PipelineMask.ChangeShipFilter))
            {
                UIProcess uiProcess = m_guildCompensationUIController.GetProcess(true);
                PlayUIProcess(uiProcess, true);
            }
        }

        protected override void PostUpdateView()
        {

        }

        /// <summary>
        /// Sends the compensation-list request alone, outside the task pipeline. onEnd gets false
        /// with an error tip on a non-OK code and true on success. If the stopped task does not
        /// cast, onEnd is not invoked at all.
        /// </summary>
        public static void RequestCompensationList(Action<bool> onEnd)
        {
            var task = new GuildCompensationListNet();

            task.EventOnStop += task1 =>
            {
                var retTask = task1 as GuildCompensationListNet;

                if (retTask == null)
                {
                    return;
                }

                if (retTask.Ack.Result != (int) ErrorCodes.OK)
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(retTask.Ack.Result);
                    if (onEnd != null)
                    {
                        onEnd(false);
                    }

                    return;
                }

                if (onEnd != null)
                {
                    onEnd(true);
                }
            };
            task.Start();
        }

        #region Event handle

        private void OnAllShipBtnClick(UIControllerBase ctrl)
        {
            OnShipFilterChange(ShipType.ShipType_Invalid);
        }

        private void OnBattleButtonClick(UIControllerBase controllerBase)
        {
            OnShipFilterChange(ShipType.ShipType_BattleShip);
        }

        private void OnBattleCruiserButtonClick(UIControllerBase controllerBase)
        {
            OnShipFilterChange(ShipType.ShipType_BattleCruiser);
        }

        private void OnCruiserButtonClick(UIControllerBase controllerBase)
        {
            OnShipFilterChange(ShipType.ShipType_Cruiser);
        }

        private void OnDestroyerButtonClick(UIControllerBase controllerBase)
        {
            OnShipFilterChange(ShipType.ShipType_Destroyer);
        }

        private void OnFrigateButtonClick(UIControllerBase controllerBase)
        {
            OnShipFilterChange(ShipType.ShipType_Frigate);
        }

        /// <summary>
        /// Filter flow: store the type, mark ChangeShipFilter, rerun the pipeline. UpdateDataCache
        /// then refetches and sorts, and UpdateView redraws and replays the show animation.
        /// </summary>
        private void OnShipFilterChange(ShipType type)
        {
            m_curShipType = type; 
            UITaskPipeLineCtx pipeLineCtx = GetPipeLineCtx();
            pipeLineCtx.AddUpdateMask((int) PipelineMask.ChangeShipFilter);
            StartUpdatePipeLine(CurrentIntent);
        }

        /// <summary>
        /// Plays the hide animation first. Only if it completes does the task pause and return to
        /// the intent that opened it.
        /// </summary>
        private void OnBackButtonClick(UIControllerBase controllerBase)
        {
            UIProcess uiProcess = m_guildCompensationUIController.GetProcess(false);
            PlayUIProcess(uiProcess, true, (p, result) =>
            {
                if (result)
                {
                    Pause();
                    // The cast holds when the task was opened through StartTask, which builds a
                    // UIIntentReturnable.
                    UIIntentReturnable intentReturnable = m_currIntent as UIIntentReturnable;
                    UIManager.Instance.ReturnUITask(intentReturnable.PrevTaskIntent);
                }
            });
        }

        /// <summary>
        /// Ignored while UI input is disabled. Otherwise it plays the hide animation, then pauses
        /// and opens the detail task for the clicked entry's m_InstanceId.
        /// </summary>
        private void OnCompensationItemClick(UIControllerBase ctrl)
        {
            if (!IsUIInputEnable)
            {
                return;
            }
            UIProcess uiProcess = m_guildCompensationUIController.GetProcess(false);
            PlayUIProcess(uiProcess, true, (p, r) =>
            {
                if (r)
                {
                    GuildCompensationShipItemUIController itemUiController =
                    ctrl.GetComponent<GuildCompensationShipItemUIController>();
                    // The row index is used directly on m_lossCompensationList. This works because
                    // UpdateView drew the rows from that same sorted list.
                    int index = itemUiController.GetItemIndex();
                    Pause();
                    GuildCompensationDetailUITask.StartTask(m_lossCompensationList[index].m_InstanceId, CurrentIntent);
                }
            });
        }

        private void OnCurrencyAddBtnClick(CurrencyType type)
        {
            UIProcess uiProcess = m_guildCompensationUIController.GetProcess(false);
            PlayUIProcess(uiProcess, true, (pre, result) =>
            {
                CommonUITaskHelper.ToAddCurrency(type, CurrentIntent, ret =>
                {
                    if (ret)
                    {
                        Pause();
                    }
                });
            });
        }

        /// <summary>
        /// Shows an info popup for a lost item's icon, or closes it when the same item type and id
        /// is clicked again. The icon's ItemData must be a LostItem.
        /// </summary>
        private void OnCommonIconClick(CommonItemIconUIController commonItemIconCtrl)
        {
            Debug.LogError("ClickCommonIcon");
            if (!IsUIInputEnable)
            {
                return;
            }

            var lostItem = commonItemIconCtrl.ItemData as LostItem;
            var itemInfo = lostItem.m_item.m_item;
            var fakeItemInfo = new FakeLBStoreItem(itemInfo.m_itemType, itemInfo.m_id, itemInfo.m_isBind,
                itemInfo.m_isFreezing, itemInfo.m_count);

            // The toggle compares only type and id. Clicking it clears the reference, so the next
            // click on that item opens a fresh popup.
            if (m_itemSimpleInfoUITask != null && m_itemSimpleInfoUITask.IsTheSameItem(itemInfo.m_itemType, itemInfo.m_id))
            {
                CloseItemSimpleInfoPanel();
                return;
            }
            Vector2 rectSize =
                CommonUIUtil.GetRectTransformWorldSize(commonItemIconCtrl.transform as RectTransform);
            Vector3 itemWorldPos = commonItemIconCtrl.transform.position;
            Vector3 relateWorldPos = m_guildCompensationUIController.ItemDummy.transform.position; 
            float height = relateWorldPos.y;

            // The popup anchors at the icon's right edge on x, at the ItemDummy's height on y, and
            // at the icon's depth on z. For example, an icon centred at x = 2 with a world width
            // of 1 gives x = 2.5.
            Vector3 showPos = new Vector3(itemWorldPos.x + rectSize.x * 0.5f, height, itemWorldPos.z);
            ShowItemSimpleInfoPanel(fakeItemInfo, showPos, ItemSimpleInfoUITask.PositionType.OnRight);
        }

        /// <summary>
        /// Opens the item popup and keeps its task, or returns early if itemInfo is null. Items
        /// with detail info use the "OnlyDetail" layout, and all others use "NoButton".
        /// </summary>
        private void ShowItemSimpleInfoPanel(FakeLBStoreItem itemInfo, Vector3 pos, ItemSimpleInfoUITask.PositionType posType)
        {
            if (itemInfo == null)
            {
                return;
            }

            StoreItemType itemType = itemInfo.GetItemType();
            object configInfo = itemInfo.GetConfigInfo<object>();

            string layout = "OnlyDetail";
            if (!ClientStoreItemBaseHelper.IsItemHasDetailInfo(itemType, configInfo))
            {
                layout = "NoButton";
            }
           
            m_itemSimpleInfoUITask = ItemSimpleInfoUITask.StartItemSimpleInfoUITask(
                itemInfo,
                m_currIntent,
                true,
                pos, layout, posType);

            if (m_itemSimpleInfoUITask != null)
            {
                // Clears any handlers from earlier use before this task adds its own. When the
                // popup moves on to another task, the reference is dropped and this task pauses.
                m_itemSimpleInfoUITask.UnregisterAllEvent();
                m_itemSimpleInfoUITask.EventOnEnterAnotherTask += (string str) =>
                {
                    m_itemSimpleInfoUITask = null;
                    Pause();
                };
            }
        }

        private void CloseItemSimpleInfoPanel()
        {
            m_itemSimpleInfoUITask = null;
        }

        #endregion

        #endregion


        /// <summary>
        /// Bit indexes passed to the pipeline's update mask. ChangeShipFilter is set by the filter
        /// handler and checked in UpdateDataCache, UpdateView and nothing else in this class.
        /// </summary>
        public enum PipelineMask
        {
            Resume,
            ChangeShipFilter,
        }

        /// <summary>
        /// Comparison used by List.Sort, where a positive result places lhs after rhs. Entries
        /// whose m_userId matches the player's m_gameUserId sort after everyone else's.
        /// </summary>
        private int ShipItemCompare(LossCompensation lhs, LossCompensation rhs)
        {
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;

            if (lhs.m_userId == playerCtx.m_gameUserId && rhs.m_userId != playerCtx.m_gameUserId)
            {
                return 1;
            }
            else if (lhs.m_userId != playerCtx.m_gameUserId && rhs.m_userId == playerCtx.m_gameUserId)
            {
                return -1;
            }

            // Within the same owner group, a larger create time sorts first. For example, with
            // times 100 and 200, lhs = 100 returns 1, so 200 is listed first. Equal times return
            // 0.
            if (lhs.m_compensationCreateTime < rhs.m_compensationCreateTime)
            {
                return 1;
            }
            else if (lhs.m_compensationCreateTime > rhs.m_compensationCreateTime)
            {
                return -1;
            }

            return 0;
        }


        /// <summary>
        /// The base reads these two arrays to set up the layers and controllers declared above.
        /// </summary>
        protected override LayerDesc[] LayerDescArray
        {
            get { return m_layerDescArray; }
        }

        protected override UIControllerDesc[] UICtrlDescArray
        {
            get
            {
                return this.m_uiCtrlDescArray;
            }
        }
    }

}
