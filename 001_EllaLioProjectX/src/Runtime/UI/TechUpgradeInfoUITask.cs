/*
 * Shows the upgrade details for one tech and lets the player start an upgrade, finish it at once
 * with real money, or pick an assisting captain. A caller opens it with
 * StartTechUpgradeInfoUITask, which puts the tech id and an optional background manager into a
 * returnable intent. On each pipeline run, UpdateDataCache reads those intent parameters and the
 * player context into fields. CollectAllDynamicResForLoad then uses those fields to list the icons
 * to load, and UpdateView hands the fields and the loaded resources to the main controller. Button
 * handlers send network requests or open other UI tasks. They either refresh this screen with
 * StartUpdatePipeLine, or close it and return to the intent the screen was opened from.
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
    public class TechUpgradeInfoUITask : UITaskBase
    {
        /// <summary>
        /// The base is always registered under the class's type name, which equals TaskName,
        /// whatever name is passed in.
        /// </summary>
        public TechUpgradeInfoUITask(string name)
            : base(typeof(TechUpgradeInfoUITask).Name)
        {
        }

        /// <summary>
        /// The caller's intent is wrapped so that closing this screen can return to it through
        /// PrevTaskIntent. Returns null and logs if the UI manager does not produce a task of this
        /// type.
        /// </summary>
        public static TechUpgradeInfoUITask StartTechUpgradeInfoUITask(UIIntent mainUIIntent, int techId, Action<bool> onEnd = null, IUIBackgroundManager backgroundManager = null)
        {
            var intent = new UIIntentReturnable(mainUIIntent, TaskName);
            intent.SetParam(ParamKey_SelectedTechId, techId);
            intent.SetParam(ParamKey_BackgroundManager, backgroundManager);

            var task = UIManager.Instance.StartUITask(intent, true, false, null, onEnd) as TechUpgradeInfoUITask;
            if (task == null)
            {
                Debug.Log("TechUpgradeInfoUITask start fail");
            }
            return task;
        }

        /// <summary>
        /// Public entry point for the upgrade action that reports the outcome through onEnd instead
        /// of only showing tips.
        /// </summary>
        public void ClickUpgradeButton(System.Action<bool> onEnd)
        {
            OnUpgradeButtonClickImp(onEnd);
        }

        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            return base.OnStart(intent, onPipelineEnd);
        }

        /// <summary>
        /// On resume the background manager is read again from the intent and told this task has
        /// re-entered. The main layer is pushed back only if it is not already in the scene stack.
        /// </summary>
        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            if (intent is UIIntentCustom)
            {
                m_backgroundManager = ((UIIntentCustom)intent).GetClassParam<IUIBackgroundManager>(ParamKey_BackgroundManager);
                if (m_backgroundManager != null)
                {
                    m_backgroundManager.OnReEnterBackground(TaskName);
                }
            }

            if (MainLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(MainLayer);
            }

            return base.OnResume(intent, onPipelineEnd);
        }

        /// <summary>
        /// Removes exactly the listeners and events that InitAllUIControllers attaches. Both lists
        /// must be kept in step, or handlers stay attached to the controller after the task stops.
        /// </summary>
        protected override void OnStop()
        {
            if (m_mainCtrl != null)
            {
                m_mainCtrl.SetButtonClickListener("CloseButton", null);
                m_mainCtrl.SetButtonClickListener("UpgradeImmediatelyButton", null);
                m_mainCtrl.SetButtonClickListener("UpgradeButton", null);
                m_mainCtrl.SetButtonClickListener("ChooseCaptainButton", null);
                m_mainCtrl.SetButtonClickListener("ChooseCaptainButton2", null);
                m_mainCtrl.SetButtonClickListener("DeleteButton", null);
                m_mainCtrl.SetButtonClickListener("m_monthCardPriviledgeButton", null);

                m_mainCtrl.EventOnGetItemClick -= OnGetMoreItemButtonClick;
                m_mainCtrl.EventOnItemClick -= OnItemButtonClick;
                m_mainCtrl.EventOnCaptainIconClick -= OnCaptainIconClick;
                m_mainCtrl.EventOnGoToPreTechButton -= OnGoToPreTechButtonClick;
            }

            base.OnStop();
        }

        protected override bool IsNeedUpdateDataCache()
        {
            return true;
        }

        /// <summary>
        /// Runs on every pipeline update, because IsNeedUpdateDataCache always returns true. The
        /// tech id and captain are reset first, so values from an earlier intent never carry over.
        /// A tech with no player record counts as level 0.
        /// </summary>
        protected override void UpdateDataCache()
        {
            m_currentTechId = 0;
            m_assistCaptainInsId = 0;

            UIIntentCustom intent = CurrentIntent as UIIntentCustom;
            if (intent == null)
            {
                return;
            }

            ProjectXPlayerContext pc = GameManager.Instance.PlayerContext as ProjectXPlayerContext;

            object param;
            if (intent.TryGetParam(ParamKey_SelectedTechId, out param))
            {
                m_currentTechId = (int)param;
            }

            LBTech techCtx = pc.GetLBTech().GetTechById(m_currentTechId);
            m_currentTechLevel = techCtx == null ? 0 : techCtx.GetLevel();

            // The captain id is stored as ulong. OnDeleteChooseCaptainButtonClick writes 0ul to
            // it, so the unboxing cast here matches.
            if (intent.TryGetParam(ParamKey_AssistCaptainInsId, out param))
            {
                m_assistCaptainInsId = (ulong)param;
            }

            m_backgroundManager = intent.GetClassParam<IUIBackgroundManager>(ParamKey_BackgroundManager);

            // Auto-selection only fills an empty slot. The delete button turns it off so the slot
            // can stay empty, and closing the screen turns it back on for the next visit.
            if (m_isNeedAutoChooseCaptain && m_assistCaptainInsId == 0)
            {
                m_assistCaptainInsId = TechUpgradeChooseCaptainUITask.GetMaxEffectCaptainForTech(m_currentTechId);
            }

            // Any positive extra speed-up percentage counts as owning the month card privilege.
            // Zero or below shows the locked state.
            int techUpgradeTimePercent = pc.GetLBCustomizedParameter().GetIntValue(CustomizedParameter.CustomizedParameter_ExtraTechUpgradeSpeedupPercentage);
            this.m_monthCardPriviledgeObtained = techUpgradeTimePercent > 0;
        }

        protected override bool IsNeedLoadDynamicRes()
        {
            return true;
        }

        /// <summary>
        /// Gathers, without duplicates, every icon path the view needs before it is built. That
        /// covers the tech icon, the first dependency of the next level, the next level's cost
        /// icons, and the selected captain's portrait, profession and sub-rank icons.
        /// </summary>
        protected override List<string> CollectAllDynamicResForLoad()
        {
            var resList = new List<string>();

            ConfigDataTechInfo configDataTechInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataTechInfo(m_currentTechId);

            string iconPath = CommonLogicUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/UIImages/PassiveSkill/", configDataTechInfo.IconArtResString);
            if (!string.IsNullOrEmpty(iconPath) && !resList.Contains(iconPath))
            {
                resList.Add(iconPath);
            }

            ProjectXPlayerContext pc = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            LBTech techCtx = pc.GetLBTech().GetTechById(m_currentTechId);
            int techLevel = techCtx == null ? 0 : techCtx.GetLevel();
            // LevelInfoIdList is indexed by current level to get the next level's config. For
            // example, with 3 entries and level 2, entry 2 is used. At level 3 the tech is maxed,
            // so no dependency or cost icons are added.
            if (techLevel < configDataTechInfo.LevelInfoIdList.Count)
            {
                ConfigDataTechLevelInfo configDataTechLevelInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataTechLevelInfo(configDataTechInfo.LevelInfoIdList[techLevel]);
                // Only the first dependency's icon is loaded. It is the one the
                // go-to-previous-tech button refers to.
                if (configDataTechLevelInfo.DependTechList.Count > 0)
                {
                    ConfigDataTechInfo preTechInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataTechInfo(configDataTechLevelInfo.DependTechList[0].Id);
                    string preTechIconPath = CommonLogicUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/UIImages/PassiveSkill/", preTechInfo.IconArtResString);
                    if (!string.IsNullOrEmpty(preTechIconPath) && !resList.Contains(preTechIconPath))
                    {
                        resList.Add(preTechIconPath);
                    }
                }
            }

            if (techLevel < configDataTechInfo.LevelInfoIdList.Count)
            {
                ConfigDataTechLevelInfo configDataTechLevelInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataTechLevelInfo(configDataTechInfo.LevelInfoIdList[techLevel]);
                foreach (var cost in configDataTechLevelInfo.CostList)
                {
                    // Item costs carry the store item type in P1 and the config id in P2. Currency
                    // costs carry the currency id in P1.
                    if (cost.CostType == CostType.CostType_Item)
                    {
                        string costIconPath = ClientStoreItemBaseHelper.GetItemIconResFullPath((StoreItemType)cost.P1, cost.P2);
                        if (!string.IsNullOrEmpty(costIconPath) && !resList.Contains(costIconPath))
                        {
                            resList.Add(costIconPath);
                        }
                    }
                    else if (cost.CostType == CostType.CostType_Currency)
                    {
                        string costIconPath = ClientStoreItemBaseHelper.GetItemIconResFullPath(StoreItemType.StoreItemType_Currency, cost.P1);
                        if (!string.IsNullOrEmpty(costIconPath) && !resList.Contains(costIconPath))
                        {
                            resList.Add(costIconPath);
                        }
                    }
                }
            }

            // A non-zero id means a captain is selected, either from the intent or by
            // auto-selection in UpdateDataCache.
            if (m_assistCaptainInsId != 0)
            {
                LBStaticHiredCaptain hiredCaptain = pc.GetLBHiredCaptainManagement().GetCaptainByInstanceId(m_assistCaptainInsId);
                int npcId = hiredCaptain.GetResId();
                ConfigDataNpcTalkerResInfo npcState1Info = ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcTalkerResInfo(npcId);

                string iconPath1 = CommonLogicUtil.GetSquareIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/UIImages/Character/", npcState1Info.ResPath);
                if (!string.IsNullOrEmpty(iconPath1) && !resList.Contains(iconPath1))
                {
                    resList.Add(iconPath1);
                }

                string iconPath2 = NpcUIHelper.GetNpcProfessionIconResPath(hiredCaptain.GetProfession());
                if (!string.IsNullOrEmpty(iconPath2) && !resList.Contains(iconPath2))
                {
                    resList.Add(iconPath2);
                }

                string iconPath3 = ClientStoreItemBaseHelper.GetItemSubRankLevelResFullPath(hiredCaptain.GetSubRank());
                if (!string.IsNullOrEmpty(iconPath3) && !resList.Contains(iconPath3))
                {
                    resList.Add(iconPath3);
                }
            }

            return resList;
        }

        /// <summary>
        /// The first controller in the array is the main view, matching the single entry in
        /// m_uiCtrlDescArray.
        /// </summary>
        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();

            if (m_uiCtrlArray.Length > 0)
            {
                m_mainCtrl = m_uiCtrlArray[0] as TechUpgradeInfoUIController;
            }

            if (m_mainCtrl != null)
            {
                m_mainCtrl.SetButtonClickListener("CloseButton", OnCloseButtonClick);
                m_mainCtrl.SetButtonClickListener("UpgradeImmediatelyButton", OnUpgradeImmediatelyButtonClick);
                m_mainCtrl.SetButtonClickListener("UpgradeButton", OnUpgradeButtonClick);
                // Both captain buttons open the same chooser.
                m_mainCtrl.SetButtonClickListener("ChooseCaptainButton", OnAddCaptainButtonClick);
                m_mainCtrl.SetButtonClickListener("ChooseCaptainButton2", OnAddCaptainButtonClick);
                m_mainCtrl.SetButtonClickListener("DeleteButton", OnDeleteChooseCaptainButtonClick);
                m_mainCtrl.SetButtonClickListener("m_monthCardPriviledgeButton", OnMonthCardPriviledgeClick);

                m_mainCtrl.EventOnGoToPreTechButton += OnGoToPreTechButtonClick;
                m_mainCtrl.EventOnGetItemClick += OnGetMoreItemButtonClick;
                m_mainCtrl.EventOnItemClick += OnItemButtonClick;
                m_mainCtrl.EventOnCaptainIconClick += OnCaptainIconClick;
            }
        }

        /// <summary>
        /// The "Show" animation and the user-guide trigger run only when the task starts or
        /// resumes. Refreshes from StartUpdatePipeLine, such as after removing a captain or an
        /// instant upgrade, only redraw the data.
        /// </summary>
        protected override void UpdateView()
        {
            if (m_currPipeLineCtx.m_isInitPipeLine || m_currPipeLineCtx.m_isTaskResume)
            {
                UserGuideUITask.ExecuteUserGuideTriggerPoint(this, UserGuideTriggerPoint.UserGuideTriggerPoint_EnterTechUpgradeUI);

                UIPlayingEffectInfo effectInfo = new UIPlayingEffectInfo(m_mainCtrl.m_commonUIStateCtrl, "Show", false, true);
                CommonUIStateEffectProcess effectProcess = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, effectInfo);
                PlayUIProcess(effectProcess, true);
            }

            m_mainCtrl.SetTechUpgradInfo(m_currentTechId, m_assistCaptainInsId, m_dynamicResCacheDict);
            m_mainCtrl.SetMonthCardPriviledgeState(m_monthCardPriviledgeObtained ? MonthCardPriviledgeLockOff : MonthCardPriviledgeLockOn);
        }

        /// <summary>
        /// Pauses this task when the item info panel hands over to another task.
        /// </summary>
        protected void OnItemSimpleInfoUITaskEnterAnotherUITask(string taskName)
        {
            Pause();
        }

        /// <summary>
        /// After the "Close" animation finishes, auto-selection is restored, the task pauses, and
        /// control returns to the intent that opened this screen.
        /// </summary>
        void OnCloseButtonClick(UIControllerBase ctrl)
        {
            UIPlayingEffectInfo effectInfo = new UIPlayingEffectInfo(m_mainCtrl.m_commonUIStateCtrl, "Close", false, true);
            CommonUIStateEffectProcess effectProcess = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, effectInfo);
            PlayUIProcess(effectProcess, true, (UIProcess currProcess, bool isCompleted) =>
                {
                    m_isNeedAutoChooseCaptain = true;
                    Pause();

                    UIIntentReturnable currIntent = this.m_currIntent as UIIntentReturnable;
                    if (currIntent != null)
                    {
                        UIManager.Instance.ReturnUITask(currIntent.PrevTaskIntent);
                    }
                });
        }

        /// <summary>
        /// If the dependency tech is already upgrading, its speed-up screen opens. Otherwise a new
        /// info screen for it opens with this screen's PrevTaskIntent, so closing it returns to the
        /// original caller rather than here.
        /// </summary>
        void OnGoToPreTechButtonClick(int preTechId)
        {
            var currIntent = m_currIntent as UIIntentReturnable;

            TechUpgradeInfo upgradeInfo = PlayerCtx.GetLBTech().GetUpgradeInfo(preTechId);
            if (upgradeInfo != null)
            {
                TechUpgradeSpeedUpUITask.StartTechUpgradeSpeedUpUITask(currIntent, preTechId);
            }
            else
            {
                StartTechUpgradeInfoUITask(currIntent.PrevTaskIntent, preTechId, null, m_backgroundManager);
            }
        }

        /// <summary>
        /// Acts only when this tech has no upgrade in progress. The cost in real money is checked
        /// locally first. Code -1427 offers a message box that leads to adding real money, and
        /// other codes show their generic tip.
        /// </summary>
        void OnUpgradeImmediatelyButtonClick(UIControllerBase ctrl)
        {
            ProjectXPlayerContext pc = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            TechUpgradeInfo upgradeInfo = pc.GetLBTech().GetUpgradeInfo(m_currentTechId);
            if (upgradeInfo == null)
            {
                int errorCode = 0;
                int needRealMoney = 0;
                if (!pc.GetLBTech().CheckTechUpgradeByRealMoney(m_currentTechId, m_currentTechLevel + 1, out needRealMoney, out errorCode))
                {
                    if (errorCode == -1427)
                    {
                        string content = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_GotoBlackMarket_LackOfRealMoney);
                        MsgBoxUITask.ShowMsgBox(content, () =>
                        {
                            CommonUITaskHelper.ToAddCurrency(CurrencyType.CurrencyType_RealMoney, CurrentIntent,
                            (ret) =>
                            {
                                // This task pauses only if the currency screen actually opened.
                                if (ret)
                                {
                                    Pause();
                                }
                            });
                        },
                        null);

                    }
                    else
                    {
                        TipWindowUITask.ShowTipWindowWithErrorCode(errorCode);
                    }
                    return;
                }

                // The confirmation screen shows the computed cost. The request is sent only from
                // its confirm callback.
                TechUpgradeSpeedUpWithRealMoneyUITask.StartTechUpgradeInfoUITask(needRealMoney, () =>
                {
                    // The target level is captured before the request is sent, so the level check
                    // below uses the level that was requested.
                    int destLevel = m_currentTechLevel + 1;

                    var req = new TechUpgradeByRealMoneyReqNetTask(m_currentTechId, destLevel);
                    req.EventOnStop += (Task task) =>
                    {
                        TechUpgradeByRealMoneyReqNetTask upgradeUpTask = task as TechUpgradeByRealMoneyReqNetTask;
                        if (upgradeUpTask.IsNetworkError)
                        {
                            return;
                        }

                        if (upgradeUpTask.TechUpgradeByRealMoneyResult == 0)
                        {
                            ConfigDataTechInfo techInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataTechInfo(m_currentTechId);
                            // Reaching the level count means the tech is now maxed, so the screen
                            // closes. For example, with 3 levels and a request for level 3, 3 >= 3
                            // closes the screen. Otherwise the pipeline reruns and shows the next
                            // level.
                            if (destLevel >= techInfo.LevelInfoIdList.Count)
                            {
                                UIPlayingEffectInfo effectInfo = new UIPlayingEffectInfo(m_mainCtrl.m_commonUIStateCtrl, "Close", false, true);
                                CommonUIStateEffectProcess effectProcess = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, effectInfo);
                                PlayUIProcess(effectProcess, true, (UIProcess currProcess, bool isCompleted) =>
                                {
                                    Pause();

                                    UIIntentReturnable currIntent = this.m_currIntent as UIIntentReturnable;
                                    if (currIntent != null)
                                    {
                                        UIManager.Instance.ReturnUITask(currIntent.PrevTaskIntent);
                                    }
                                });
                            }
                            else
                            {
                                StartUpdatePipeLine();
                            }
                        }
                        else
                        {
                            TipWindowUITask.ShowTipWindowWithErrorCode(upgradeUpTask.TechUpgradeByRealMoneyResult);
                        }
                    };

                    req.Start();
                });
            }
        }

        void OnUpgradeButtonClick(UIControllerBase ctrl)
        {
            OnUpgradeButtonClickImp();
        }

        /// <summary>
        /// The check passes the captain id along with the target level, so the captain's
        /// eligibility is part of the local validation. onEnd(false) is called when the local check
        /// or the server rejects the upgrade. On a network error it returns without calling onEnd.
        /// On success onEnd is handed to ReturnUITask.
        /// </summary>
        void OnUpgradeButtonClickImp(Action<bool> onEnd = null)
        {
            ProjectXPlayerContext pc = GameManager.Instance.PlayerContext as ProjectXPlayerContext;

            int errorCode = 0;
            List<CostInfo> needMaterialList = null;
            if (!pc.GetLBTech().CheckTechUpgradeStart(m_currentTechId, m_currentTechLevel + 1, this.m_assistCaptainInsId, out needMaterialList, out errorCode))
            {
                TipWindowUITask.ShowTipWindowWithErrorCode(errorCode);
                if (onEnd != null)
                {
                    onEnd(false);
                }
                return;
            }

            var req = new TechUpgradeStartReqNetTask(m_currentTechId, m_currentTechLevel + 1, this.m_assistCaptainInsId);
            req.EventOnStop += (Task task) =>
            {
                TechUpgradeStartReqNetTask upgradeStartTask = task as TechUpgradeStartReqNetTask;
                if (upgradeStartTask.IsNetworkError)
                {
                    return;
                }

                if (upgradeStartTask.UpgradeStartResult == 0)
                {
                    TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_TechUpgrade_StartUpgrade));

                    UIPlayingEffectInfo effectInfo = new UIPlayingEffectInfo(m_mainCtrl.m_commonUIStateCtrl, "Close", false, true);
                    CommonUIStateEffectProcess effectProcess = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, effectInfo);
                    PlayUIProcess(effectProcess, true, (UIProcess currProcess, bool isCompleted) =>
                    {
                        Pause();

                        UIIntentReturnable currIntent = this.m_currIntent as UIIntentReturnable;
                        if (currIntent != null)
                        {
                            // When the previous screen is the tech management task, it is sent
                            // back in "NormalMode".
                            if (currIntent.PrevTaskIntent.TargetTaskName == "TechUpgradeManageUITask")
                            {
                                currIntent.PrevTaskIntent.TargetMode = "NormalMode";
                            }

                            UIManager.Instance.ReturnUITask(currIntent.PrevTaskIntent, onEnd);
                        }
                    });
                }
                else
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(upgradeStartTask.UpgradeStartResult);
                    if (onEnd != null)
                    {
                        onEnd(false);
                    }
                }
            };

            req.Start();
        }

        /// <summary>
        /// The chooser opens only if at least one captain is available for this tech and the next
        /// level passes CheckTechUpgradeValid.
        /// </summary>
        void OnAddCaptainButtonClick(UIControllerBase ctrl)
        {
            ulong captainId = TechUpgradeChooseCaptainUITask.GetMaxEffectCaptainForTech(m_currentTechId);
            if (captainId == 0)
            {
                TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_TechUpgrade_NoCaptain));
                return;
            }

            ProjectXPlayerContext pc = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            int errorCode = 0;
            if (!pc.GetLBTech().CheckTechUpgradeValid(m_currentTechId, m_currentTechLevel + 1, out errorCode))
            {
                TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_TechUpgrade_CannotSelectCaptain));
                return;
            }

            StartChooseCaptainUITask();
        }

        /// <summary>
        /// Clearing the intent parameter matters because UpdateDataCache rereads it on the next
        /// pipeline run. Turning off auto-selection keeps the slot from being refilled straight
        /// away.
        /// </summary>
        void OnDeleteChooseCaptainButtonClick(UIControllerBase ctrl)
        {
            var currIntent = m_currIntent as UIIntentCustom;
            if (currIntent != null)
            {
                currIntent.SetParam(ParamKey_AssistCaptainInsId, 0ul);
                m_assistCaptainInsId = 0;
            }
            this.m_isNeedAutoChooseCaptain = false;
            StartUpdatePipeLine();
        }

        /// <summary>
        /// The count passed to the info panel is what is still missing, P3 minus the amount owned,
        /// floored at 0. For example, needing 10 and owning 4 shows 6, and owning 12 shows 0.
        /// </summary>
        void OnGetMoreItemButtonClick(TechCostItemUIController ctrl)
        {
            CostInfo itemInfo = ctrl.CostItemInfo;
            // 1.货币不做获得途径
            if (itemInfo.CostType == CostType.CostType_Currency)
            {
                TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_TechUpgrade_FuncNotOpen));
                return;
            }

            int curCount = Mathf.Max(0, itemInfo.P3 - this.PlayerCtx.GetLBItemStore().GetMSStoreItemCountById((StoreItemType)itemInfo.P1, itemInfo.P2));
            FakeLBStoreItem item = new FakeLBStoreItem((StoreItemType)itemInfo.P1, itemInfo.P2, false, false, curCount);
            // 2.弹出菜单
            ShowItemSimpleInfoUIPanel(item);
        }

        /// <summary>
        /// Unlike the get-more button, this shows the full required amount P3 rather than the
        /// shortfall.
        /// </summary>
        void OnItemButtonClick(TechCostItemUIController ctrl)
        {
            CostInfo itemInfo = ctrl.CostItemInfo;
            // 1.货币不做获得途径
            if (itemInfo.CostType == CostType.CostType_Currency)
            {
                TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_FunctionNotOpen));
                return;
            }

            FakeLBStoreItem item = new FakeLBStoreItem((StoreItemType)itemInfo.P1, itemInfo.P2, false, false, itemInfo.P3);
            // 2.弹出菜单
            ShowItemSimpleInfoUIPanel(item);
        }

        /// <summary>
        /// Ignored while UI input is disabled or when the privilege is already owned. Otherwise a
        /// confirm box offers to open the black market on its "MonthCard" page, and this task
        /// pauses once that opens.
        /// </summary>
        void OnMonthCardPriviledgeClick(UIControllerBase ctrl)
        {
            if (!IsUIInputEnable)
            {
                return;
            }

            if (this.m_monthCardPriviledgeObtained)
            {
                return;
            }

            UnityEngine.Debug.Log("DevelopmentTransformationUITask.OnCurrentSubPanelCloseButtonClick");
            string content = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_MonthCardUnLockTipForTech);
            MsgBoxUITask.ShowMsgBox(content, true, () =>
                {
                    BlackMarketManagerUITask.StartBlackMarketManagerUITaskWithPrepare(CurrentIntent, "MonthCard", (ret) =>
                    {
                        if (ret)
                        {
                            Pause();
                        }
                    });
                });
        }

        /// <summary>
        /// Clicking the same item again while its panel is tracked only drops the tracking. Items
        /// without detail info get a panel with no buttons. All events on the new panel are cleared
        /// before this task subscribes, so only the pause handler remains.
        /// </summary>
        protected void ShowItemSimpleInfoUIPanel(FakeLBStoreItem itemInfo)
        {
            if (m_itemSimpleInfoUITask != null &&
                m_itemSimpleInfoUITask.IsTheSameItem(itemInfo.GetItemType(), itemInfo.GetConfgId()))
            {
                CloseItemSimepleInfoUIPanel();
                return;
            }

            string buttonShowState = "OnlyDetail";
            if (!ClientStoreItemBaseHelper.IsItemHasDetailInfo(itemInfo))
            {
                buttonShowState = "NoButton";
            }

            this.m_itemSimpleInfoUITask = ItemSimpleInfoUITask.StartItemSimpleInfoUITask(
                itemInfo, this.m_currIntent, true, Vector3.zero, buttonShowState, ItemSimpleInfoUITask.PositionType.UseInput, true, 
                null, m_backgroundManager);
            if (this.m_itemSimpleInfoUITask != null)
            {
                this.m_itemSimpleInfoUITask.UnregisterAllEvent();
                this.m_itemSimpleInfoUITask.EventOnEnterAnotherTask += OnItemSimpleInfoUITaskEnterAnotherUITask;
            }
        }

        /// <summary>
        /// Only forgets the tracked panel, so the next click on the same item opens a new one.
        /// </summary>
        protected void CloseItemSimepleInfoUIPanel()
        {
            if (m_itemSimpleInfoUITask != null)
            {
                m_itemSimpleInfoUITask = null;
            }
        }

        void OnCaptainIconClick()
        {
            StartChooseCaptainUITask();
        }

        /// <summary>
        /// This task is paused before the chooser starts with the current intent.
        /// </summary>
        void StartChooseCaptainUITask()
        {
            Pause();

            TechUpgradeChooseCaptainUITask.StartChooseCaptainUITask(CurrentIntent, m_currentTechId);
        }

        ProjectXPlayerContext PlayerCtx
        {
            get
            {
                return GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            }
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
        /// Intent parameter keys. This task only ever writes 0 to the captain key, to clear a
        /// selection.
        /// </summary>
        public const string ParamKey_SelectedTechId = "SelectedTechId";
        public const string ParamKey_AssistCaptainInsId = "AssistCaptainInsId";
        public const string ParamKey_BackgroundManager = "BackgroundManager";

        protected enum PipeLineStateMaskType
        {
            TechUpgradeAssistCaptainChanged,    // 改变强化辅助指挥官在强化开始时，传相应的CaptainId
            TechUpgradeSpeedUp,
            NotDefaultChooseFirstCaptain,// 不默认选择第一副官
        }

        private const string MonthCardPriviledgeLockOn = "LockOn";
        private const string MonthCardPriviledgeLockOff = "LockOff";

        public const string TaskName = "TechUpgradeInfoUITask";

        IUIBackgroundManager m_backgroundManager;
        /// <summary>
        /// Starts true, is set false by removing a captain, and is set true again on close.
        /// </summary>
        bool m_isNeedAutoChooseCaptain = true;
        int m_currentTechId = 0;
        /// <summary>
        /// The level read in UpdateDataCache. Every upgrade request and check targets this value
        /// plus one.
        /// </summary>
        int m_currentTechLevel = 0;
        ulong m_assistCaptainInsId = 0;
        bool m_monthCardPriviledgeObtained = false;

        TechUpgradeInfoUIController m_mainCtrl;

        ItemSimpleInfoUITask m_itemSimpleInfoUITask;

        /// <summary>
        /// A single full-screen common layer holds the view.
        /// </summary>
        protected UITaskBase.LayerDesc[] m_layerDescArray = new UITaskBase.LayerDesc[] 
        {
            new UITaskBase.LayerDesc{ m_layerName = "CommonLayer", m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/UIPrefabs/UILayer/QuanPingCommonLayerUIPrefab.prefab", m_isUILayer = true }
        };

        protected UITaskBase.UIControllerDesc[] m_uiCtrlDescArray = new UITaskBase.UIControllerDesc[]
        {
            new UITaskBase.UIControllerDesc
            { 
                // The layer name must match the m_layerName in m_layerDescArray so the controller
                // is placed on that layer.
                m_layerName = "CommonLayer", 
                m_subViewName = "MainView", 
                m_assetPath = "Assets/GameProject/RuntimeAssets/UI/UIPrefabs/UISubView/" + typeof(TechUpgradeInfoUIController).Name + ".prefab", 
                m_name = "TechUpgradeInfoUIController", 
                m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.TechUpgradeInfoUIController"),
            },
        };

    }
}
