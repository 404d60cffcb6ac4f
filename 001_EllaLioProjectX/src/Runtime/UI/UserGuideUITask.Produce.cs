/*
 * Scripts the production part of the user guide by mapping step names to callbacks. Each step can
 * have a preparer that enables input and marks the on-screen area the player may touch. Each step
 * can have an end handler that performs the guided click on the current UI task. The end handler's
 * callback passes the click result, and the UI task that should receive the next step, to
 * CheckUserGuideStepEndResult. The blueprint that the steps point at comes from
 * GetGuideBluePrintItem, which chooses it from the player's home faction.
 */
using UnityEngine;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Runtime.UI
{
    public partial class UserGuideUITask : UserGuideUITaskBase
    {
        /// <summary>
        /// Returns true when the step's config record cannot be found or its NextStepId is 0. For
        /// example, a step whose NextStepId is 0 counts as the end of its group, and so does an id
        /// with no config entry.
        /// </summary>
        protected static bool IsLastStepInGroup(int stepId)
        {
            var stepInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataUserGuideStepInfo(stepId);
            if (stepInfo == null || stepInfo.NextStepId == 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The current-guide properties have private setters, so only this class changes them,
        /// while other classes can read them.
        /// </summary>
        public int CurrUserGuideGroupId
        {
            get { return two; }
            private set { two = value; }
        }

        public int CurrUserGuideStepId
        {
            get { return twp; }
            private set { twp = value; }
        }

        public ConfigDataUserGuideStepInfo CurrUserGuideStepConfigInfo
        {
            get { return twq; }
            private set { twq = value; }
        }

        public ConfigDataUserGuideGroupInfo CurrUserGuideGroupConfigInfo
        {
            get { return twr; }
            private set { twr = value; }
        }

        public string CurrWaitForNotifyTaskName
        {
            get { return tws; }
            private set { tws = value; }
        }

        public string CurrWaitForNotifyDesc
        {
            get { return twt; }
            private set { twt = value; }
        }

        /// <summary>
        /// Holds the runtime step info separately from the CurrWaitForNotifyTaskName and
        /// CurrWaitForNotifyDesc strings, and is exposed read-only like them.
        /// </summary>
        public UserGuideStepInfo CurrWaitForNotifyStepInfo
        {
            get { return twu; }
            private set { twu = value; }
        }

        /// <summary>
        /// Fills m_userGuideStepFuncDict with the produce steps. Each key must match a step name,
        /// and a later assignment to the same key replaces the earlier entry. Steps that leave a
        /// callback unset get whatever the runner does for a missing delegate.
        /// </summary>
        protected void InitUserGuideStepFuncDict4Produce()
        {
            // Step 1 uses only shared handlers: it resets the station UI, disables event
            // pass-through and clicks the station function menu button.
            m_userGuideStepFuncDict["Station_Produce_Step1"] = new UserGuideStepFuncInfo()
            {
                Prepare4Step = Prepare4Step_ResetToStationUINormalState,
                Prepare4StepExec = Prepare4StepExec_DisablePassEvent,
                OnUserGuideStepEnd = OnUserGuideStepEnd_ClickStationFunMenuButton,
            };

            // From step 2 on there is no Prepare4Step entry, only the exec preparer and the end
            // handler.
            m_userGuideStepFuncDict["Station_Produce_Step2"] = new UserGuideStepFuncInfo()
            {
                Prepare4StepExec = Prepare4StepExec_DisablePassEvent,
                OnUserGuideStepEnd = OnUserGuideStepEnd_Station_Produce_Step2,
            };

            // 点击添加蓝图
            m_userGuideStepFuncDict["Station_Produce_Step3"] = new UserGuideStepFuncInfo()
            {
                Prepare4StepExec = Prepare4StepExec_DisablePassEvent,
                OnUserGuideStepEnd = OnUserGuideStepEnd_Station_Produce_Step3,
            };

            // 点击物品种类
            m_userGuideStepFuncDict["Station_Produce_Step4"] = new UserGuideStepFuncInfo()
            {
                Prepare4StepExec = Prepare4StepExec_Station_Produce_Step4,
                OnUserGuideStepEnd = OnUserGuideStepEnd_Station_Produce_Step4,
            };

            // 点击物品类型
            m_userGuideStepFuncDict["Station_Produce_Step5"] = new UserGuideStepFuncInfo()
            {
                Prepare4StepExec = Prepare4StepExec_Station_Produce_Step5,
                OnUserGuideStepEnd = OnUserGuideStepEnd_Station_Produce_Step5,
            };

            // 点击物品
            m_userGuideStepFuncDict["Station_Produce_Step6"] = new UserGuideStepFuncInfo()
            {
                Prepare4StepExec = Prepare4StepExec_Station_Produce_Step6,
                OnUserGuideStepEnd = OnUserGuideStepEnd_Station_Produce_Step6,
            };

            // 物品简要ui的选中该部件按钮
            m_userGuideStepFuncDict["Station_Produce_Step7"] = new UserGuideStepFuncInfo()
            {
                Prepare4StepExec = Prepare4StepExec_DisablePassEvent,
                OnUserGuideStepEnd = OnUserGuideStepEnd_Station_Produce_Step7,
            };

            //生产
            m_userGuideStepFuncDict["Station_Produce_Step10"] = new UserGuideStepFuncInfo()
            {
                Prepare4StepExec = Prepare4StepExec_DisablePassEvent,
            };
        }

        /// <summary>
        /// Clicks the produce button on the space station UI. It then checks the result against the
        /// task found by the name "ProduceUITask", not against targetTask, because later steps act
        /// on that task.
        /// </summary>
        protected void OnUserGuideStepEnd_Station_Produce_Step2(UITaskBase targetTask, UserGuideStepInfo stepInfo)
        {
            GetSpaceStationUITask().ClickProduceButton((res) =>
            {
                var produceUI = UIManager.Instance.FindUITaskWithName("ProduceUITask", true);
                CheckUserGuideStepEndResult(res, produceUI, stepInfo);
            });
        }

        /// <summary>
        /// Assumes targetTask is a ProduceUITask. After the add-blueprint click, the result is
        /// checked against the "ProduceItemStoreUITask" found by name.
        /// </summary>
        protected void OnUserGuideStepEnd_Station_Produce_Step3(UITaskBase targetTask, UserGuideStepInfo stepInfo)
        {
            var produceUI = targetTask as ProduceUITask;
            produceUI.ClickAddBlueprintButton((res) =>
            {
                var produceItemStoreUI = UIManager.Instance.FindUITaskWithName("ProduceItemStoreUITask", true);
                CheckUserGuideStepEndResult(res, produceItemStoreUI, stepInfo);
            });
            return;
        }

        /// <summary>
        /// Enables global input and turns off event pass-through at step end. It then limits input
        /// to the category toggle of the guide blueprint, found through two lookups: blueprint id
        /// to blueprint type, then type to category.
        /// </summary>
        protected void Prepare4StepExec_Station_Produce_Step4(UITaskBase targetUITask, ConfigDataUserGuideStepInfo stepConfigInfo, UserGuideStepInfo stepInfo)
        {
            EnableGlobalUIInputByUserGuide(true);
            stepInfo.isPassEventOnStepEnd = false;
            var produceItemStoreUI = targetUITask as ProduceItemStoreUITask;
            if (produceItemStoreUI != null)
            {
                var layerUICamera = produceItemStoreUI.GetLayerCamera();
                var bpInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataProduceBlueprintInfo(GetGuideBluePrintItem());
                var bpTypeInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataBlueprintTypeInfo((int)bpInfo.BlueprintType);
                var rect2 = produceItemStoreUI.GetCategoryToggleRect((int)bpTypeInfo.Category);
                if (layerUICamera != null && rect2 != null)
                {
                    stepInfo.SetOperationAreaInfo(layerUICamera, rect2);
                    return;
                }
            }

            // Fallback when the store UI, its camera or the toggle rect is missing: the whole
            // screen, from (0,0) to (Screen.width, Screen.height), becomes the operation area.
            stepInfo.SetOperationAreaInfo(new Vector2(0, 0), new Vector2(Screen.width, Screen.height));
        }

        /// <summary>
        /// Repeats the blueprint-to-category lookup from the step 4 preparer, so that the toggle it
        /// opens is the same one that was highlighted.
        /// </summary>
        protected void OnUserGuideStepEnd_Station_Produce_Step4(UITaskBase targetTask, UserGuideStepInfo stepInfo)
        {
            var bpInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataProduceBlueprintInfo(GetGuideBluePrintItem());
            var bpTypeInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataBlueprintTypeInfo((int)bpInfo.BlueprintType);
            var produceItemStoreUI = targetTask as ProduceItemStoreUITask;

            produceItemStoreUI.OpenCategoryToggleNode((int)bpTypeInfo.Category, (res) =>
            {
                CheckUserGuideStepEndResult(res, targetTask, stepInfo);
            });
        }

        /// <summary>
        /// Same pattern as step 4, one level lower: the rect comes from the blueprint type id
        /// itself, with no category lookup.
        /// </summary>
        protected void Prepare4StepExec_Station_Produce_Step5(UITaskBase targetUITask, ConfigDataUserGuideStepInfo stepConfigInfo, UserGuideStepInfo stepInfo)
        {
            EnableGlobalUIInputByUserGuide(true);
            stepInfo.isPassEventOnStepEnd = false;
            var produceItemStoreUI = targetUITask as ProduceItemStoreUITask;
            if (produceItemStoreUI != null)
            {
                var layerUICamera = produceItemStoreUI.GetLayerCamera();

                var bpInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataProduceBlueprintInfo(GetGuideBluePrintItem());
                var rect2 = produceItemStoreUI.GetTypeToggleRectById((int)bpInfo.BlueprintType);
                if (layerUICamera != null && rect2 != null)
                {
                    stepInfo.SetOperationAreaInfo(layerUICamera, rect2);
                    return;
                }
            }

            stepInfo.SetOperationAreaInfo(new Vector2(0, 0), new Vector2(Screen.width, Screen.height));
        }

        /// <summary>
        /// Selects the type toggle for the guide blueprint's type, matching the rect highlighted in
        /// the step 5 preparer. The result is checked against the same store task.
        /// </summary>
        protected void OnUserGuideStepEnd_Station_Produce_Step5(UITaskBase targetTask, UserGuideStepInfo stepInfo)
        {
            var produceItemStoreUI = targetTask as ProduceItemStoreUITask;
            var bpInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataProduceBlueprintInfo(GetGuideBluePrintItem());

            produceItemStoreUI.SelectedTypeToggle((int)bpInfo.BlueprintType, (res) =>
            {
                CheckUserGuideStepEndResult(res, targetTask, stepInfo);
            });
        }

        /// <summary>
        /// Highlights the item entry for the guide blueprint id.
        /// </summary>
        protected void Prepare4StepExec_Station_Produce_Step6(UITaskBase targetUITask, ConfigDataUserGuideStepInfo stepConfigInfo, UserGuideStepInfo stepInfo)
        {
            EnableGlobalUIInputByUserGuide(true);
            stepInfo.isPassEventOnStepEnd = false;
            var produceItemStoreUI = targetUITask as ProduceItemStoreUITask;
            if (produceItemStoreUI != null)
            {
                var layerUICamera = produceItemStoreUI.GetLayerCamera();

                var itemRect = produceItemStoreUI.GetProduceItemRectById(GetGuideBluePrintItem());
                if (layerUICamera != null && itemRect != null)
                {
                    stepInfo.SetOperationAreaInfo(layerUICamera, itemRect);
                    return;
                }
            }
            // Unlike steps 4 and 5, the fallback here goes to DefaultPrepare4StepExec instead of
            // setting a full-screen area.
            DefaultPrepare4StepExec(targetUITask, stepConfigInfo, stepInfo);
        }

        /// <summary>
        /// Clicks the icon of the guide blueprint item in the store. The step then stays on the
        /// same targetTask.
        /// </summary>
        protected void OnUserGuideStepEnd_Station_Produce_Step6(UITaskBase targetTask, UserGuideStepInfo stepInfo)
        {
            var produceUI = targetTask as ProduceItemStoreUITask;

            produceUI.ClickItemIcon(GetGuideBluePrintItem(), (res) =>
            {
                CheckUserGuideStepEndResult(res, targetTask, stepInfo);
            });
        }

        /// <summary>
        /// Presses the choose button in the item's simple-info view for the guide blueprint. The
        /// store task is the target of the click.
        /// </summary>
        protected void OnUserGuideStepEnd_Station_Produce_Step7(UITaskBase targetTask, UserGuideStepInfo stepInfo)
        {
            var produceUI = targetTask as ProduceItemStoreUITask;
            produceUI.ClickItemSimpleInfoUITaskChooseButton(GetGuideBluePrintItem(), (res) =>
            {
                // After the choice, the step result is checked against the produce task looked up
                // by name.
                var produceUI2 = UIManager.Instance.FindUITaskWithName("ProduceUITask", true);
                CheckUserGuideStepEndResult(res, produceUI2, stepInfo);
            });
        }

        /// <summary>
        /// Assumes targetTask is a ProduceUITask and clicks its first material icon.
        /// </summary>
        protected void OnUserGuideStepEnd_Station_Produce_Step8(UITaskBase targetTask, UserGuideStepInfo stepInfo)
        {
            var produceUI = targetTask as ProduceUITask;

            produceUI.ClickFristMaterialIcon((res) =>
            {
                CheckUserGuideStepEndResult(res, targetTask, stepInfo);
            });
        }

        /// <summary>
        /// Closes the item simple-info window if one is open. The step always reports success, even
        /// when no window was found.
        /// </summary>
        protected void OnUserGuideStepEnd_Station_Produce_Step9(UITaskBase targetTask, UserGuideStepInfo stepInfo)
        {
            var itemPanelUI = UIManager.Instance.FindUITaskWithName("ItemSimpleInfoUITask", true);
            if (itemPanelUI != null)
            {
                ((ItemSimpleInfoUITask)itemPanelUI).CloseItemSimpleInfoWindow(null);
            }

            CheckUserGuideStepEndResult(true, targetTask, stepInfo);

        }

        /// <summary>
        /// Returns the blueprint id that the produce steps point at, chosen by the player's home
        /// faction. It returns 0 when the player context is not a ProjectXPlayerContext or the
        /// faction matches none of the cases.
        /// </summary>
        private int GetGuideBluePrintItem()
        {
            var ctx = GameManager.Instance.PlayerContext as ProjectX.PlayerContext.ProjectXPlayerContext;
            if (ctx != null)
            {
                switch (ctx.m_motherLand)
                {
                    case ConfigData.GrandFaction.GrandFaction_ECD:
                        return 33122;
                    case ConfigData.GrandFaction.GrandFaction_NEF:
                        return 412112;
                    case ConfigData.GrandFaction.GrandFaction_OE:
                        return 32122;
                    case ConfigData.GrandFaction.GrandFaction_RS:
                        return 31122;
                    case ConfigData.GrandFaction.GrandFaction_USG:
                        return 1322111;
                }
            }
            // Callers pass this 0 straight into config lookups and rect queries without checking
            // for it.
            return 0;
        }
    }
}
