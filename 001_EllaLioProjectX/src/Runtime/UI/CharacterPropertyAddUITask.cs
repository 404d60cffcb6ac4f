/*
 * Lets the player spend free character property points across property categories in a local
 * preview, and sends the result to the server only on confirm. UpdateDataCache copies the
 * committed per-category points and the free point count from the character's basic-properties
 * logic block into two preview fields. UpdateView pushes the preview to the panel controller. The
 * add and subtract handlers edit only the preview and refresh the affected rows. Confirm turns the
 * preview into per-property deltas and sends them through CharBasicPropertiesAddReqNetTask, whose
 * acknowledgement decides whether the panel animates out and raises EventOnPropertyAddPanelClose.
 * Reset and the clear-points flow rerun the update pipeline so the preview is refilled from
 * committed values.
 */
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ZendaNex.Runtime.TaskNs;
using UnityEngine;
using EllaLio.ConfigData;
using UnityEngine.Playables;
using EllaLio.ZendaNex.Runtime.Scene;

namespace EllaLio.ProjectX.Runtime.UI
{
    //8.3.4.49 XUI-属性加点界面
    public class CharacterPropertyAddUITask : UITaskBase
    {
        /// <summary>
        /// Declares the single prefab layer and a single controller attached at that layer's root.
        /// </summary>
        public CharacterPropertyAddUITask(string name)
            : base(name)
        {
            m_layerDescArray = new LayerDesc[]
            {
                new LayerDesc()
                {
                    m_layerName = "CharacterPropertyAddPanelUILayer",
                    m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/Commander_ABS/CharacterPropertyAddPanelUIPrefab.prefab",
                    m_isUILayer = true,
                }
            };

            m_uiCtrlDescArray = new UIControllerDesc[]
            {
                new UIControllerDesc()
                {
                    m_attachLayerName = "CharacterPropertyAddPanelUILayer",
                    m_attachPath = "./",
                    m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.CharacterPropertyAddPanelUIController"),
                    m_ctrlName = "CharacterPropertyAddPanelUIController",
                },
            };

            // Index i of the preview array is cast back to PropertyCategory everywhere, so the
            // enum's values must run 0..n-1 with no gaps. If the enum has four names, the array
            // has slots 0..3.
            m_previewBasicPropertyPointAfterEditing = new int[Enum.GetNames(typeof(PropertyCategory)).Length];
        }

        public override void InitlizeBeforeManagerStartIt()
        {
            base.InitlizeBeforeManagerStartIt();
            // UpdateView only acts when the current mode equals this registered mode string.
            RegisterModesDefine(CharacterPropertyAddUITaskMode_Normal);
        }

        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            // The context is fetched only here. OnResume and the click handlers reuse it, so
            // OnStart must have run first.
            m_currPipeLineCtx = GetPipeLineCtx();
            // Flag index 0 marks that the opening animation is due. UpdateView checks it after
            // filling the view.
            m_currPipeLineCtx.AddUpdateMask(m_initWindowFlagIndex);

            return StartUpdatePipeLine(intent, false, false, true, onPipelineEnd);
        }

        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            m_currPipeLineCtx.AddUpdateMask(m_initWindowFlagIndex);
            // Puts the panel's layer back on the scene stack if a pause removed it, so the resumed
            // task is visible again.
            if (MainLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(MainLayer);
            }
            return base.OnResume(intent, onPipelineEnd);
        }

        protected override void OnPause()
        {
            // Controller data is dropped on pause. UpdateView calls InitData again when the
            // pipeline reports a resume.
            m_mainCtrl.ClearData();
            base.OnPause();
        }


        protected override bool IsNeedLoadDynamicRes()
        {
            return false;
        }

        protected override bool IsNeedUpdateDataCache()
        {
            return true;
        }

        /// <summary>
        /// Overwrites the whole preview with committed values, which discards any unconfirmed add
        /// or subtract clicks.
        /// </summary>
        protected override void UpdateDataCache()
        {
            for (int i = 0, max = m_previewBasicPropertyPointAfterEditing.Length; i < max; ++i)
            {
                m_previewBasicPropertyPointAfterEditing[i] =
                    (int)LbCharBasicProperties.GetBasicPropertiesByCategory((PropertyCategory)i);
            }

            m_previewFreePropertyPointAfterEditing = LbCharBasicProperties.GetFreeBasicProperties();
        }

        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();
            // Only the first and only described controller is used. The guard skips wiring when
            // none was created.
            if (m_uiCtrlArray.Length > 0)
            {
                m_mainCtrl = m_uiCtrlArray[0] as CharacterPropertyAddPanelUIController;
                m_mainCtrl.EventOnClearBasicPropertiesButtonClick += OnClearPointsButtonClick;
                m_mainCtrl.EventOnCloseButtonClick += OnCloseButtonClick;
                m_mainCtrl.EventOnBackButtonClick += OnBackButtonClick;
                m_mainCtrl.EventOnConfirmButtonClick += OnConfirmButtonClick;
                m_mainCtrl.EventOnResetPointButtonClick += OnResetPointsButtonClick;
                // All four category editors share the same two handlers. The PropertyCategory
                // argument they pass selects which preview slot changes.
                m_mainCtrl.m_defensePropertyEditorCtrl.EventOnAddPointButtonClick += OnAddPointButtonClick;
                m_mainCtrl.m_defensePropertyEditorCtrl.EventOnSubPointButtonClick += OnSubPointButtonClick;
                m_mainCtrl.m_weaponPropertyEditorCtrl.EventOnAddPointButtonClick += OnAddPointButtonClick;
                m_mainCtrl.m_weaponPropertyEditorCtrl.EventOnSubPointButtonClick += OnSubPointButtonClick;
                m_mainCtrl.m_drivePropertyEditorCtrl.EventOnAddPointButtonClick += OnAddPointButtonClick;
                m_mainCtrl.m_drivePropertyEditorCtrl.EventOnSubPointButtonClick += OnSubPointButtonClick;
                m_mainCtrl.m_electronicPropertyEditorCtrl.EventOnAddPointButtonClick += OnAddPointButtonClick;
                m_mainCtrl.m_electronicPropertyEditorCtrl.EventOnSubPointButtonClick += OnSubPointButtonClick;
            }
        }

        protected override void UpdateView()
        {
            switch (m_currMode)
            {
                case "CharacterPropertyAddUITaskMode_Normal":
                    {
                        // InitData runs only on the first pipeline or on resume. Reset and
                        // clear-points refreshes just rewrite the values below.
                        if (m_currPipeLineCtx.m_isInitPipeLine || m_currPipeLineCtx.m_isTaskResume)
                        {
                            m_mainCtrl.InitData();
                        }

                        m_mainCtrl.SetFreePropertyPoint(m_previewFreePropertyPointAfterEditing);

                        for (int i = 0, max = m_previewBasicPropertyPointAfterEditing.Length; i < max; ++i)
                        {
                            int propertyPoint = m_previewBasicPropertyPointAfterEditing[i];
                            // Preview and committed baseline are passed as the same number because
                            // the cache was just reloaded, so every row starts unchanged.
                            m_mainCtrl.SetPropertyPointInfo(
                                (PropertyCategory)i,
                                propertyPoint,
                                propertyPoint,
                                LbCharBasicProperties.GetCurrMaxPropertiesPointCount(),
                                m_previewFreePropertyPointAfterEditing);
                        }

                        // A freshly loaded preview has no pending change, so the confirm state is
                        // switched off.
                        m_mainCtrl.SetPropertyPointChangeState(false);
                    }
                    break;
                default:
                    break;
            }

            // The opening animation plays only when OnStart or OnResume set the flag, not on reset
            // or clear refreshes.
            if (m_currPipeLineCtx.IsNeedUpdate(m_initWindowFlagIndex))
            {
                var process = m_mainCtrl.CreatPanelAnimtionProcess(true, false, true);
                PlayUIProcess(process, true);
            }

        }

        protected override void PostUpdateViewBeforeClearContext()
        {
            base.PostUpdateViewBeforeClearContext();
            // The user-guide trigger fires only on a real open or resume, not on refreshes caused
            // by reset or clearing.
            if (m_currPipeLineCtx.m_isInitPipeLine || m_currPipeLineCtx.m_isTaskResume)
            {
                UserGuideUITask.ExecuteUserGuideTriggerPoint(
                    this,
                    UserGuideTriggerPoint.UserGuideTriggerPoint_EnterCharacterAddPointUI);
            }
        }

        /// <summary>
        /// Removes one previewed point from a category and returns it to the free pool. It never
        /// goes below the committed value. Example: committed 5, preview 7, free 2 gives preview 6,
        /// free 3. With preview equal to committed 5, nothing changes.
        /// </summary>
        private void OnSubPointButtonClick(PropertyCategory propertyCategory)
        {
            if (!IsUIInputEnable)
            {
                return;
            }

            int lastBasicPropertyPoint = (int)LbCharBasicProperties.GetBasicPropertiesByCategory(propertyCategory);
            int maxBasicPropertiesPointCount = LbCharBasicProperties.GetCurrMaxPropertiesPointCount();
            int currPropertyPointAfterEditing = m_previewBasicPropertyPointAfterEditing[(int)propertyCategory];

            if (currPropertyPointAfterEditing > lastBasicPropertyPoint)
            {
                currPropertyPointAfterEditing--;
                m_previewBasicPropertyPointAfterEditing[(int)propertyCategory]--;
                m_previewFreePropertyPointAfterEditing++;
            }

            // Every row receives the free count. So when the free pool moves between 0 and 1, all
            // rows are redrawn; any other count only redraws the clicked row.
            if (m_previewFreePropertyPointAfterEditing == 1)
            {
                for (int i = 0, max = m_previewBasicPropertyPointAfterEditing.Length; i < max; ++i)
                {
                    int propertyPoint = m_previewBasicPropertyPointAfterEditing[i];
                    m_mainCtrl.SetPropertyPointInfo((PropertyCategory)i,
                        propertyPoint,
                        (int)LbCharBasicProperties.GetBasicPropertiesByCategory((PropertyCategory)i),
                        LbCharBasicProperties.GetCurrMaxPropertiesPointCount(),
                        m_previewFreePropertyPointAfterEditing);
                }
            }
            else
            {
                m_mainCtrl.SetPropertyPointInfo(propertyCategory,
                    currPropertyPointAfterEditing,
                    lastBasicPropertyPoint,
                    maxBasicPropertiesPointCount,
                    m_previewFreePropertyPointAfterEditing);
            }

            // The confirm state tracks whether any category still differs from its committed
            // value.
            m_mainCtrl.SetPropertyPointChangeState(IsAnyPropertyPointChanged());
        }

        /// <summary>
        /// Moves one free point into a category. It is limited both by the current per-category
        /// maximum and by the free pool. Example: max 10, preview 9, free 3 gives preview 10, free
        /// 2, and a further click on that row changes nothing.
        /// </summary>
        private void OnAddPointButtonClick(PropertyCategory propertyCategory)
        {
            if (!IsUIInputEnable)
            {
                return;
            }

            int lastBasicPropertyPoint = (int)LbCharBasicProperties.GetBasicPropertiesByCategory(propertyCategory);
            int maxBasicPropertiesPointCount = LbCharBasicProperties.GetCurrMaxPropertiesPointCount();
            int currPropertyPointAfterEditing = m_previewBasicPropertyPointAfterEditing[(int)propertyCategory];

            if (currPropertyPointAfterEditing < maxBasicPropertiesPointCount)
            {
                if (m_previewFreePropertyPointAfterEditing > 0)
                {
                    currPropertyPointAfterEditing++;
                    m_previewBasicPropertyPointAfterEditing[(int)propertyCategory]++;
                    m_previewFreePropertyPointAfterEditing--;
                }
            }

            // Reaching zero free points affects every row, so all are redrawn. Otherwise only the
            // clicked row is updated.
            if (m_previewFreePropertyPointAfterEditing == 0)
            {
                for (int i = 0, max = m_previewBasicPropertyPointAfterEditing.Length; i < max; ++i)
                {
                    int propertyPoint = m_previewBasicPropertyPointAfterEditing[i];
                    m_mainCtrl.SetPropertyPointInfo((PropertyCategory)i,
                        propertyPoint,
                        (int)LbCharBasicProperties.GetBasicPropertiesByCategory((PropertyCategory)i),
                        LbCharBasicProperties.GetCurrMaxPropertiesPointCount(),
                        m_previewFreePropertyPointAfterEditing);
                }
            }
            else
            {
                m_mainCtrl.SetPropertyPointInfo(propertyCategory,
                    currPropertyPointAfterEditing,
                    lastBasicPropertyPoint,
                    maxBasicPropertiesPointCount,
                    m_previewFreePropertyPointAfterEditing);
            }

            m_mainCtrl.SetPropertyPointChangeState(IsAnyPropertyPointChanged());
        }

        private void OnClearPointsButtonClick()
        {
            // If clearing would return no points, a tip is shown and the clear task is never
            // opened.
            if (LbCharBasicProperties.GetReturnPropertyPointAfterClearProperties() == 0)
            {
                TipWindowUITask.ShowTipWindowWithStringTableId(
                    StringTableId.StringTableId_NoPropertyPointWillReturnAfterClearProperties);
                return;
            }

            UIIntent intent = new UIIntent(CharacterClearPropertyPointsUITask.TaskName,
                CharacterClearPropertyPointsUITask.CharacterClearPropertyPointsUITaskMode_Normal
                );

            // The clear dialog runs as a separate task. This panel refreshes when that task
            // pauses.
            m_characterClearPropertyPointsUITask = UIManager.Instance.StartUITask(intent) as CharacterClearPropertyPointsUITask;

            if (m_characterClearPropertyPointsUITask != null)
            {
                m_characterClearPropertyPointsUITask.EventOnPause += OnClearPropertyPointsUITaskPause;
            }
        }

        private void OnClearPropertyPointsUITaskPause(Task task)
        {
            // Unsubscribes first, so repeated clear flows do not stack handlers on the same task.
            m_characterClearPropertyPointsUITask.EventOnPause -= OnClearPropertyPointsUITaskPause;
            // The controller is re-initialised and the pipeline rerun, because clearing may have
            // changed the committed and free points in the logic block.
            m_mainCtrl.ClearData();
            m_mainCtrl.InitData();
            StartUpdatePipeLine();
        }

        private void OnResetPointsButtonClick()
        {
            if (!IsUIInputEnable)
            {
                return;
            }

            // Discards the preview by rerunning the pipeline, which reloads the committed values.
            StartUpdatePipeLine();
        }

        private void OnConfirmButtonClick()
        {
            if (!IsUIInputEnable)
            {
                return;
            }

            // Two parallel lists: entry k of basicPropertyList is the property id whose point
            // increase is entry k of pointList. Example: attack 3→5 and electron 1→2 give [Attack,
            // Electron] and [2, 1].
            List<int> basicPropertyList = new List<int>();
            List<int> pointList = new List<int>();

            // Each category is mapped to its BasicPropertyId by hand. A new category needs a block
            // here and a term in IsAnyPropertyPointChanged.
            int pointToAdd =
                GetAddPointForBasicProperty(PropertyCategory.PropertyCategory_Attack);
            if (pointToAdd != 0)
            {
                basicPropertyList.Add((int)BasicPropertyId.BasicPropertyId_Attack);
                pointList.Add(pointToAdd);
            }

            pointToAdd =
                GetAddPointForBasicProperty(PropertyCategory.PropertyCategory_Defence);
            if (pointToAdd != 0)
            {
                basicPropertyList.Add((int)BasicPropertyId.BasicPropertyId_Defense);
                pointList.Add(pointToAdd);
            }

            pointToAdd =
                GetAddPointForBasicProperty(PropertyCategory.PropertyCategory_Drive);
            if (pointToAdd != 0)
            {
                basicPropertyList.Add((int)BasicPropertyId.BasicPropertyId_Drive);
                pointList.Add(pointToAdd);
            }

            pointToAdd =
                GetAddPointForBasicProperty(PropertyCategory.PropertyCategory_Electron);
            if (pointToAdd != 0)
            {
                basicPropertyList.Add((int)BasicPropertyId.BasicPropertyId_Electron);
                pointList.Add(pointToAdd);
            }

            // With no changed category, a configured string-table message is shown and no request
            // is sent.
            if(basicPropertyList.Count == 0)
            {
                var valueStrKey = ConfigDataHelper.ConfigDataLoader.GetConfigDataStringTable(123).ValueStrKey;
                var content = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(valueStrKey);
                TipWindowUITask.ShowTipWindow(content);
                return;
            }

            CharBasicPropertiesAddReqNetTask charBasicPropertyAddUITask = new CharBasicPropertiesAddReqNetTask(basicPropertyList, pointList);

            // Handled when the request task stops. On a network error nothing happens here. An OK
            // result animates the panel out, then pauses, notifies listeners and plays the
            // add-point sound. Any other result shows its error tip and leaves the preview as
            // edited.
            charBasicPropertyAddUITask.EventOnStop += (task) =>
            {
                if (!(task as CharBasicPropertiesAddReqNetTask).IsNetworkError)
                {
                    int result = (task as CharBasicPropertiesAddReqNetTask).m_result;
                    if (result == (int)ErrorCodes.OK)
                    {
                        var param = m_mainCtrl.CreatPanelAnimtionProcess(false, false, true);
                        PlayUIProcess(param, true,
                            (p, r) =>
                            {
                                Pause();
                                if (EventOnPropertyAddPanelClose != null)
                                {
                                    EventOnPropertyAddPanelClose(this);
                                }

                                PlayLogicalSoundUtil.PlaySoundIndependently(LogicalSoundResTableID.LogicalSoundResTableID_Char_AddPoint);

                            });
                    }
                    else
                    {
                        TipWindowUITask.ShowTipWindowWithErrorCode(result);
                    }
                }
            };
            // The stop handler is attached before Start, so the acknowledgement cannot arrive
            // unobserved.
            charBasicPropertyAddUITask.Start();
        }

        /// <summary>
        /// Leaves without sending anything. The preview keeps its edits until the next cache
        /// reload, and listeners still get the close event.
        /// </summary>
        private void OnBackButtonClick()
        {
            var param = m_mainCtrl.CreatPanelAnimtionProcess(false, false, true);
            PlayUIProcess(param, true,
                (p, r) =>
                {
                    Pause();
                    if (EventOnPropertyAddPanelClose != null)
                    {
                        EventOnPropertyAddPanelClose(this);
                    }
                });
        }

        /// <summary>
        /// Uses a different animation flag and returns to the basic UI task instead of pausing.
        /// EventOnPropertyAddPanelClose is not raised here.
        /// </summary>
        protected void OnCloseButtonClick()
        {
            var param = m_mainCtrl.CreatPanelAnimtionProcess(false, true, true);
            PlayUIProcess(param, true,
                 (p, r) =>
                {
                    CommonUITaskHelper.ReturnToBasicUITask();
                });
        }

        /// <summary>
        /// Delta between preview and committed points. The subtract handler keeps preview at or
        /// above committed, so this is normally zero or positive; e.g. preview 7, committed 5 gives
        /// 2.
        /// </summary>
        private int GetAddPointForBasicProperty(PropertyCategory propertyCategory)
        {
            return m_previewBasicPropertyPointAfterEditing[(int)propertyCategory] -
                    (int)LbCharBasicProperties.GetBasicPropertiesByCategory(propertyCategory);
        }

        /// <summary>
        /// Sums the four category deltas. Because each is kept non-negative by the subtract
        /// handler, a non-zero sum means at least one category changed.
        /// </summary>
        private bool IsAnyPropertyPointChanged()
        {
            int totalPointToAdd = 0;
            totalPointToAdd +=
                GetAddPointForBasicProperty(PropertyCategory.PropertyCategory_Attack);
            totalPointToAdd +=
                GetAddPointForBasicProperty(PropertyCategory.PropertyCategory_Defence);
            totalPointToAdd +=
                GetAddPointForBasicProperty(PropertyCategory.PropertyCategory_Drive);
            totalPointToAdd +=
                GetAddPointForBasicProperty(PropertyCategory.PropertyCategory_Electron);
            return totalPointToAdd != 0;
        }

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

        /// <summary>
        /// Raised after the back button or a successful confirm, once the closing animation has
        /// finished.
        /// </summary>
        public event Action<CharacterPropertyAddUITask> EventOnPropertyAddPanelClose;
        private CharacterPropertyAddPanelUIController m_mainCtrl = null;
        private LayerDesc[] m_layerDescArray = null;
        private UIControllerDesc[] m_uiCtrlDescArray = null;

        /// <summary>
        /// Task Name
        /// </summary>
        public const string TaskName = "CharacterPropertyAddUITask";
        /// <summary>
        /// The switch in UpdateView compares against a literal copy of this value, so the two must
        /// stay identical.
        /// </summary>
        public static string CharacterPropertyAddUITaskMode_Normal = "CharacterPropertyAddUITaskMode_Normal";

        private ProjectXPlayerContext PlayerCtx
        {
            get
            {
                return GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            }
        }

        CharacterClearPropertyPointsUITask m_characterClearPropertyPointsUITask = null;

        //需要取LPBasicProperties
        LogicBlockCharacterBasicPropertiesBase m_lbCharBasicProperties = null;
        /// <summary>
        /// Fetched from the player context on first use and then kept for the task's lifetime.
        /// </summary>
        LogicBlockCharacterBasicPropertiesBase LbCharBasicProperties
        {
            get
            {
                if (m_lbCharBasicProperties == null)
                {
                    m_lbCharBasicProperties = PlayerCtx.GetLBCharacterBasicProperties();
                }
                return m_lbCharBasicProperties;
            }
        }

        /// <summary>
        /// 属性加点用
        /// 模拟属性加点的操作，对于自动加点相关，修改对服务器断开的使用，虚拟模拟服务器操作，客户端对于以上点击以及本地缓存反应到本地缓存
        /// 但不去引用对服务器消息的回应
        /// </summary>
        int[] m_previewBasicPropertyPointAfterEditing = null;
        /// <summary>
        /// Free points left in the preview. Adds decrease it and subtracts increase it, so preview
        /// points plus free points stay constant while editing.
        /// </summary>
        int m_previewFreePropertyPointAfterEditing = 0;

        /// <summary>
        /// Fixed at 0. It is both set as the update mask and tested in UpdateView.
        /// </summary>
        int m_initWindowFlagIndex = 0;
    }

    /// <summary>
    /// Sends one add-points request built from the parallel property-id and count lists. It waits
    /// for the player context's acknowledgement event, stores its code in m_result and stops, which
    /// fires the EventOnStop handler set up by the panel.
    /// </summary>
    public class CharBasicPropertiesAddReqNetTask : NetWorkTransactionTask
    {
        public int m_result;
        public CharBasicPropertiesAddReqNetTask(List<int> propertiesList, List<int> countList)
            : base(10, true)
        {
            m_propertiesList = propertiesList;
            m_countList = countList;
        }

        /// <summary>
        /// Subscribes to the acknowledgement event. UnregisterNetworkEvent removes the same
        /// handler, so the pair must stay matched.
        /// </summary>
        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            var ctx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            ctx.EventOnCharBasicPropertiesAddAck += OnBasicPropertiesAddAck;
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            var ctx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            ctx.EventOnCharBasicPropertiesAddAck -= OnBasicPropertiesAddAck;
        }

        /// <summary>
        /// The return value is whatever the player context's send call reports for this request.
        /// </summary>
        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            var ctx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            return ctx.SendCharBasicPropertiesAddReq(m_propertiesList, m_countList);
        }

        /// <summary>
        /// Any acknowledgement received while registered is taken as this request's answer and ends
        /// the task.
        /// </summary>
        void OnBasicPropertiesAddAck(int result)
        {
            m_result = result;
            Stop();
        }

        List<int> m_propertiesList;
        List<int> m_countList;
    }

}
