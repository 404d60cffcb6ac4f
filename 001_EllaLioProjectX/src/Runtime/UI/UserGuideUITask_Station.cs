/*
 * Wires the post-tutorial space station guide steps, for the tech upgrade and trade screens, plus
 * a few solar-system target-list helpers, into the shared step table by step name. Each
 * UserGuideStepFuncInfo entry can pair a prepare callback, run before the step, with a
 * prepare-exec callback that sets up input and the highlighted operation area. A third, end
 * callback simulates the click the step teaches. End callbacks finish through
 * CheckUserGuideStepEndResult, often passing a UI task found by name so the next step targets the
 * screen that the click opened. The tech steps must run in order, since each one clicks something
 * on the screen the previous step opened.
 */
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.Utils;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ZendaNex.Runtime;
using Debug = UnityEngine.Debug;

namespace EllaLio.ProjectX.Runtime.UI
{
    public partial class UserGuideUITask : UserGuideUITaskBase
    {

        #region 教学关卡后 空间站教科科技系统
        /// <summary>
        /// Registers the seven tech guide steps in m_userGuideStepFuncDict, indexed by their string
        /// keys; assigning by indexer overwrites any earlier entry with the same key rather than
        /// throwing.
        /// </summary>
        protected void InitUserGuideStepFuncDict4Tech()
        {
            // Only the first step resets the station UI to its normal state before running; later
            // steps assume the screens opened by the previous steps are still showing.
            m_userGuideStepFuncDict["Station_Tech_GuideAfterQuest_Step1"] = new UserGuideStepFuncInfo()
            {
                Prepare4Step = Prepare4Step_ResetToStationUINormalState,
                Prepare4StepExec = Prepare4StepExec_DisablePassEvent_CancelWithOutsideClick,
                OnUserGuideStepEnd = OnUserGuideStepEnd_ClickStationFunMenuButton,
            };
            m_userGuideStepFuncDict["Station_Tech_GuideAfterQuest_Step2"] = new UserGuideStepFuncInfo()
            {
                Prepare4StepExec = Prepare4StepExec_DisablePassEvent,
                OnUserGuideStepEnd = OnUserGuideStepEnd_Station_OpenTech,
            };
            m_userGuideStepFuncDict["Station_Tech_GuideAfterQuest_Step3"] = new UserGuideStepFuncInfo()
            {
                Prepare4StepExec = Prepare4StepExec_Station_Tech_ClickTechCategory,
                OnUserGuideStepEnd = OnUserGuideStepEnd_Station_Tech_ClickTechCategory
            };
            m_userGuideStepFuncDict["Station_Tech_GuideAfterQuest_Step4"] = new UserGuideStepFuncInfo()
            {
                Prepare4StepExec = Prepare4StepExec_Station_Tech_ClickTechType,
                OnUserGuideStepEnd = OnUserGuideStepEnd_Station_Tech_ClickTechType
            };
            // The handler names lag the keys by two: Step5 uses the Step3 handler and Step6 uses
            // the Step4 handler.
            m_userGuideStepFuncDict["Station_Tech_GuideAfterQuest_Step5"] = new UserGuideStepFuncInfo()
            {
                Prepare4StepExec = Prepare4StepExec_DisablePassEvent,
                OnUserGuideStepEnd = OnUserGuideStepEnd_Station_Tech_Step3
            };
            m_userGuideStepFuncDict["Station_Tech_GuideAfterQuest_Step6"] = new UserGuideStepFuncInfo()
            {
                Prepare4StepExec = Prepare4StepExec_DisablePassEvent,
                OnUserGuideStepEnd = OnUserGuideStepEnd_Station_Tech_Step4
            };
            m_userGuideStepFuncDict["Station_Tech_GuideAfterQuest_Step7"] = new UserGuideStepFuncInfo()
            {
                Prepare4StepExec = Prepare4StepExec_DisablePassEvent,
                OnUserGuideStepEnd = OnUserGuideStepEnd_Station_Tech_GuideAfterQuest_Step7
            };
        }

        /// <summary>
        /// The click is driven through the station UI task rather than targetTask; once the
        /// callback reports, the tech upgrade screen is looked up by name and passed on as the task
        /// the guide continues with.
        /// </summary>
        protected void OnUserGuideStepEnd_Station_OpenTech(UITaskBase targetTask, UserGuideStepInfo stepInfo)
        {
            SpaceStationUITask stationUIBase = GetSpaceStationUITask();
            stationUIBase.ClickTechButton((bool res) =>
            {
                UITaskBase techUpgradeManageUITask = UIManager.Instance.FindUITaskWithName("TechUpgradeManageUITask", true);
                CheckUserGuideStepEndResult(res, techUpgradeManageUITask, stepInfo);
            });
        }


        /// <summary>
        /// Restricts the clickable area to the ship tech category entry when both the layer camera
        /// and its RectTransform are available. Otherwise the area spans from zero to Screen.width
        /// by Screen.height, for example (0,0) to (1920,1080), so the step is still completable
        /// when the target can't be located.
        /// </summary>
        protected void Prepare4StepExec_Station_Tech_ClickTechCategory(UITaskBase targetUITask,
    ConfigDataUserGuideStepInfo stepConfigInfo,
    UserGuideStepInfo stepInfo)
        {
            // Input is turned on here, while the pass-through of the ending click is turned off on
            // the next lines; together they leave the click to the end callback below.
            EnableGlobalUIInputByUserGuide(true);
            //在步骤结束时不会自动把事件放过
            stepInfo.isPassEventOnStepEnd = false;
            TechUpgradeManageUITask upgradeTask = targetUITask as TechUpgradeManageUITask;
            if (upgradeTask != null)
            {
                UnityEngine.Camera layerCamera = upgradeTask.GetLayerCamera();
                UnityEngine.RectTransform techCategoryRectTrans = upgradeTask.GetCatagarayRectTansform(TechType.TechType_Ship);
                if (layerCamera != null && techCategoryRectTrans != null)
                {
                    stepInfo.SetOperationAreaInfo(layerCamera, techCategoryRectTrans);
                }
                else
                {
                    stepInfo.SetOperationAreaInfo(UnityEngine.Vector2.zero, new UnityEngine.Vector2(UnityEngine.Screen.width, UnityEngine.Screen.height));
                }
            }
            else
            {
                stepInfo.SetOperationAreaInfo(UnityEngine.Vector2.zero, new UnityEngine.Vector2(UnityEngine.Screen.width, UnityEngine.Screen.height));
            }
        }

        /// <summary>
        /// targetTask must be a TechUpgradeManageUITask; the category is expanded by the fixed
        /// index 1 and the same task stays the target for the next step.
        /// </summary>
        protected void OnUserGuideStepEnd_Station_Tech_ClickTechCategory(UITaskBase targetTask, UserGuideStepInfo stepInfo)
        {
            (targetTask as TechUpgradeManageUITask).ExpendCatagray(1, (bool res) => { CheckUserGuideStepEndResult(res, targetTask, stepInfo); });
        }

        /// <summary>
        /// Highlights the ship tech type that belongs to the player's home faction, using the same
        /// camera-or-full-screen fallback as the category step.
        /// </summary>
        protected void Prepare4StepExec_Station_Tech_ClickTechType(UITaskBase targetUITask,
            ConfigDataUserGuideStepInfo stepConfigInfo,
            UserGuideStepInfo stepInfo)
        {
            EnableGlobalUIInputByUserGuide(true);
            //在步骤结束时不会自动把事件放过
            stepInfo.isPassEventOnStepEnd = false;
            TechUpgradeManageUITask upgradeTask = targetUITask as TechUpgradeManageUITask;
            if (upgradeTask != null)
            {
                UnityEngine.Camera layerCamera = upgradeTask.GetLayerCamera();
                // The player context must be a ProjectXPlayerContext, since m_motherLand is read
                // from it without a null check.
                ProjectXPlayerContext ctx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                // The RectTransform lookup adds one to the faction's UI type, while the matching
                // end callback passes the unshifted value to SelectType; for NEF that means rect
                // index 3 and selection index 2.
                UnityEngine.RectTransform techTypeRectTrans = upgradeTask.GetTypeRectTansform(TechType.TechType_Ship,
                    GetTecchUITypeByGrandFaction(ctx.m_motherLand) + 1);
                if (layerCamera != null && techTypeRectTrans != null)
                {
                    stepInfo.SetOperationAreaInfo(layerCamera, techTypeRectTrans);
                }
                else
                {
                    stepInfo.SetOperationAreaInfo(UnityEngine.Vector2.zero, new UnityEngine.Vector2(UnityEngine.Screen.width, UnityEngine.Screen.height));
                }
            }
            else
            {
                stepInfo.SetOperationAreaInfo(UnityEngine.Vector2.zero, new UnityEngine.Vector2(UnityEngine.Screen.width, UnityEngine.Screen.height));
            }
        }

        /// <summary>
        /// Selects the faction's tech type without the +1 offset used when highlighting it, then
        /// reports through the usual result check on the same task.
        /// </summary>
        protected void OnUserGuideStepEnd_Station_Tech_ClickTechType(UITaskBase targetTask, UserGuideStepInfo stepInfo)
        {
            ProjectXPlayerContext ctx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            (targetTask as TechUpgradeManageUITask).SelectType(GetTecchUITypeByGrandFaction(ctx.m_motherLand),
                (bool res) => { CheckUserGuideStepEndResult(res, targetTask, stepInfo); });
        }

        /// <summary>
        /// Clicks the tech node at fixed index 2 on the manage screen; this handler is registered
        /// for Step5.
        /// </summary>
        protected void OnUserGuideStepEnd_Station_Tech_Step3(UITaskBase targetTask, UserGuideStepInfo stepInfo)
        {
            (targetTask as TechUpgradeManageUITask).ClickTechNodeByIndex(2,
                (bool res) => { CheckUserGuideStepEndResult(res, targetTask, stepInfo); });
        }

        /// <summary>
        /// Registered for Step6: after the update button callback, the guide moves on to the
        /// TechUpgradeInfoUITask found by name, which Step7 then casts and uses.
        /// </summary>
        protected void OnUserGuideStepEnd_Station_Tech_Step4(UITaskBase targetTask, UserGuideStepInfo stepInfo)
        {
            (targetTask as TechUpgradeManageUITask).ClickUpdateButton((bool res) =>
            {
                UITaskBase techUpgradeInfoUITask = UIManager.Instance.FindUITaskWithName("TechUpgradeInfoUITask", true);
                CheckUserGuideStepEndResult(res, techUpgradeInfoUITask, stepInfo);
            });
        }

        /// <summary>
        /// targetTask here is the info screen handed on by the previous step; after the upgrade
        /// click the guide returns to the manage screen, again found by name.
        /// </summary>
        protected void OnUserGuideStepEnd_Station_Tech_GuideAfterQuest_Step7(UITaskBase targetTask, UserGuideStepInfo stepInfo)
        {
            (targetTask as TechUpgradeInfoUITask).ClickUpgradeButton((bool res) =>
            {
                UITaskBase techUpgradeManageUITask = UIManager.Instance.FindUITaskWithName("TechUpgradeManageUITask", true);
                CheckUserGuideStepEndResult(res, techUpgradeManageUITask, stepInfo);
            });
        }

        /// <summary>
        /// Maps the player's home faction to a tech UI type index: ECD 0, NEF 2, RS 6, OE 4. Any
        /// other value falls through to 0, the same result as ECD.
        /// </summary>
        int GetTecchUITypeByGrandFaction(GrandFaction grandFaction)
        {
            switch (grandFaction)
            {
                case GrandFaction.GrandFaction_ECD:
                    return 0;
                case GrandFaction.GrandFaction_NEF:
                    return 2;
                case GrandFaction.GrandFaction_RS:
                    return 6;
                case GrandFaction.GrandFaction_OE:
                    return 4;
            }

            return 0;
        }
        #endregion

        #region 教学关卡后 空间站贸易系统

        /// <summary>
        /// Registers the trade guide steps. Unlike the tech flow, Step1 here uses plain
        /// DisablePassEvent, and the last four entries have no end callback, only the setup of
        /// extra layer copy paths.
        /// </summary>
        protected void InitUserGuideStepFuncDict4Trade()
        {
            m_userGuideStepFuncDict["Station_Trade_Step1"] = new UserGuideStepFuncInfo()
            {
                Prepare4Step = Prepare4Step_ResetToStationUINormalState,
                Prepare4StepExec = Prepare4StepExec_DisablePassEvent,
                OnUserGuideStepEnd = OnUserGuideStepEnd_ClickStationFunMenuButton,
            };
            m_userGuideStepFuncDict["Station_Trade_Step2"] = new UserGuideStepFuncInfo()
            {
                Prepare4StepExec = Prepare4StepExec_DisablePassEvent,
                OnUserGuideStepEnd = OnUserGuideStepEnd_OpenTradeAtStation,
            };
            m_userGuideStepFuncDict["Station_Trade_Step3"] = new UserGuideStepFuncInfo()
            {
                Prepare4StepExec = Prepare4StepExec_DisablePassEvent,
                OnUserGuideStepEnd = OnUserGuideStepEnd_OpenPersonalTrade,
            };
            m_userGuideStepFuncDict["Station_Trade_Step4"] = new UserGuideStepFuncInfo()
            {
                Prepare4StepExec = Prepare4StepExec_Station_Trade_PersonalUI,
            };
            // Keys are used as they stand; each lookup needs the exact string.
            m_userGuideStepFuncDict["Station_Tarde_Static1"] = new UserGuideStepFuncInfo()
            {
                Prepare4StepExec = Prepare4StepExec_Station_Trade_PersonalUI,
            };
            m_userGuideStepFuncDict["Station_Tarde_Static2"] = new UserGuideStepFuncInfo()
            {
                Prepare4StepExec = Prepare4StepExec_Station_Trade_PersonalUI,
            };
            m_userGuideStepFuncDict["Station_Tarde_Static4"] = new UserGuideStepFuncInfo()
            {
                Prepare4StepExec = Prepare4StepExec_Station_Trade_GuildPortUI,
            };
        }


        /// <summary>
        /// Opens trade through the station UI and hands the TradeEntryPanelUITask, found by name,
        /// to the result check as the next target.
        /// </summary>
        protected void OnUserGuideStepEnd_OpenTradeAtStation(UITaskBase targetTask, UserGuideStepInfo stepConfigInfo)
        {
            SpaceStationUITask stationUIBase = GetSpaceStationUITask();
            stationUIBase.ClickTradeButton((bool res) =>
            {
                UITaskBase tradeEntryTask = UIManager.Instance.FindUITaskWithName("TradeEntryPanelUITask", true);
                CheckUserGuideStepEndResult(res, tradeEntryTask, stepConfigInfo);
            });
        }

        /// <summary>
        /// targetTask must be the trade entry panel opened by the previous step; the personal trade
        /// screen, TradeUITask, becomes the next target.
        /// </summary>
        protected void OnUserGuideStepEnd_OpenPersonalTrade(UITaskBase targetTask, UserGuideStepInfo stepConfigInfo)
        {
            (targetTask as TradeEntryPanelUITask).ClickTradePersonageButton((bool res) =>
            {
                UITaskBase tradeUITask = UIManager.Instance.FindUITaskWithName("TradeUITask", true);
                CheckUserGuideStepEndResult(res, tradeUITask, stepConfigInfo);
            });
        }

        /// <summary>
        /// Adds the first trade item's path to the step's custom layer copy list before running the
        /// default preparation, so the default step setup already sees that path. stepInfo must be
        /// a LogicUserGuideStepInfo or the cast throws; when the target isn't a TradeUITask, only
        /// the default preparation runs.
        /// </summary>
        protected void Prepare4StepExec_Station_Trade_PersonalUI(UITaskBase targetUITask, ConfigDataUserGuideStepInfo stepConfigInfo, UserGuideStepInfo stepInfo)
        {
            TradeUITask tradeUITask = targetUITask as TradeUITask;
            if (tradeUITask != null)
            {
                ((LogicUserGuideStepInfo)stepInfo).m_customLayerCopyPathList.Add(tradeUITask.GetFristTradeItemPath());
            }
            DefaultPrepare4StepExec(targetUITask, stepConfigInfo, stepInfo);
        }

        /// <summary>
        /// Same pattern as the personal trade setup, but takes the first trade port path from the
        /// guild trade port screen.
        /// </summary>
        protected void Prepare4StepExec_Station_Trade_GuildPortUI(UITaskBase targetUITask, ConfigDataUserGuideStepInfo stepConfigInfo, UserGuideStepInfo stepInfo)
        {
            GuildTradePortInfoUITask guildTradePortInfoUITask = targetUITask as GuildTradePortInfoUITask;
            if (guildTradePortInfoUITask != null)
            {
                ((LogicUserGuideStepInfo)stepInfo).m_customLayerCopyPathList.Add(guildTradePortInfoUITask.GetFristTradePortPath());
            }
            DefaultPrepare4StepExec(targetUITask, stepConfigInfo, stepInfo);
        }
        #endregion

        /// <summary>
        /// Writes a message with a fixed guide prefix. When the client setting EnableUserGuideLog
        /// is on, it logs at error level, otherwise at normal level; the setting object must be a
        /// ProjectXGameClientSetting.
        /// </summary>
        public static void UserGuideDebug(string msg)
        {
            if((GameManager.Instance.GameClientSetting as ProjectXGameClientSetting).EnableUserGuideLog)
            {
                Debug.LogError($"[新手引导] {msg}");
            }
            else
            {
                Debug.Log($"[新手引导] {msg}");
            }
        }

        /// <summary>
        /// Builds a UI process that switches the solar system target list to the NoFriendly tab and
        /// plays it through the prepare helper with the step id. As with each Prepare4Step below,
        /// the result is ExecuteOnEvent whatever the process does.
        /// </summary>
        protected UserGuidePrepare4StepResultType Prepare4Step_SwitchToNoFriendlyTargetList(UITaskBase targetTask, int stepId)
        {
            UIProcess switchTargetListUIProcess = SwitchSolarSystemUITaskTargetList(SolarSystemUITask.TargetListTableState.NoFriendly);
            PlayUserGuideProcessForPrepare(switchTargetListUIProcess, targetTask, stepId);
            return UserGuidePrepare4StepResultType.ExecuteOnEvent;
        }

        /// <summary>
        /// Same as the tab switch above, but also sets the list's sort state to NameUp while
        /// showing buildings and drop boxes, so which entry comes first depends on that sort order.
        /// </summary>
        protected UserGuidePrepare4StepResultType Prepare4Step_SwitchToBuildingTargetListSortWithNameUp(UITaskBase targetTask, int stepId)
        {
            UIProcess switchTargetListUIProcess = SwitchSolarSystemUITaskTargetList(SolarSystemUITask.TargetListTableState.BuildingAndDropBox, SolarSystemUITask.TargetListSortState.NameUp);
            PlayUserGuideProcessForPrepare(switchTargetListUIProcess, targetTask, stepId);
            return UserGuidePrepare4StepResultType.ExecuteOnEvent;
        }


        /// <summary>
        /// Highlights the first entry of the current target list, using the camera-or-full-screen
        /// fallback. It is meant to follow one of the list switches above, so that the first entry
        /// is the intended one.
        /// </summary>
        protected void Prepare4StepExec_SelectFirstTargetInTargetList(UITaskBase targetTask, ConfigDataUserGuideStepInfo stepConfigInfo, UserGuideStepInfo stepInfo)
        {
            EnableGlobalUIInputByUserGuide(true);
            //在步骤结束时不会自动把事件放过
            stepInfo.isPassEventOnStepEnd = false;
            SolarSystemUITask solarSystemUITask = targetTask as SolarSystemUITask;
            if (solarSystemUITask != null)
            {
                UnityEngine.Camera layerCamera = solarSystemUITask.GetLayerCamera();
                UnityEngine.RectTransform firstTargetTransForm = solarSystemUITask.GetFirstTargetFromCurrTargetList();
                if (layerCamera != null && firstTargetTransForm != null)
                {
                    stepInfo.SetOperationAreaInfo(layerCamera, firstTargetTransForm);
                }
                else
                {
                    stepInfo.SetOperationAreaInfo(UnityEngine.Vector2.zero, new UnityEngine.Vector2(UnityEngine.Screen.width, UnityEngine.Screen.height));
                }
            }
            else
            {
                stepInfo.SetOperationAreaInfo(UnityEngine.Vector2.zero, new UnityEngine.Vector2(UnityEngine.Screen.width, UnityEngine.Screen.height));
            }
        }

        /// <summary>
        /// If targetTask isn't a SolarSystemUITask nothing is clicked and
        /// CheckUserGuideStepEndResult is never called for this step.
        /// </summary>
        protected void OnUserGuideStepEnd_ClickFirstTargetInTargetList(UITaskBase targetTask, UserGuideStepInfo stepConfigInfo)
        {
            SolarSystemUITask solarSystemUITask = targetTask as SolarSystemUITask;
            if (solarSystemUITask != null)
            {
                solarSystemUITask.ClickFirstTargetInCurrTargetList((bool res) => { CheckUserGuideStepEndResult(res, targetTask, stepConfigInfo); });
            }
        }

        /// <summary>
        /// Plays the process returned by ResetToSolarSystemUINormalState as this step's
        /// preparation.
        /// </summary>
        protected UserGuidePrepare4StepResultType Prepare4Step_RestSolarSysmteUIToNormalState(UITaskBase targetTask, int stepId)
        {
            UIProcess uiProcess = ResetToSolarSystemUINormalState();
            PlayUserGuideProcessForPrepare(uiProcess, targetTask, stepId);
            return UserGuidePrepare4StepResultType.ExecuteOnEvent;
        }

        /// <summary>
        /// Plays the process returned by SolarSystemCloseMenu as this step's preparation, in the
        /// same way as the reset above.
        /// </summary>
        protected UserGuidePrepare4StepResultType Prepare4Step_SolarSystemCloseMenu(UITaskBase targetTask, int stepId)
        {
            UIProcess closeAllMenu = SolarSystemCloseMenu();
            PlayUserGuideProcessForPrepare(closeAllMenu, targetTask, stepId);
            return UserGuidePrepare4StepResultType.ExecuteOnEvent;
        }

        /// <summary>
        /// The OnInitShowEnd notification from StarMapForStarfieldUITask is registered before the
        /// button click is triggered, so the listener exists before the star map can open. This
        /// handler calls no result check itself and leaves ending the step to that registration.
        /// </summary>
        protected void OnUserGuideStepEnd_ClickSolarNavigationPanel(UITaskBase targetTask, UserGuideStepInfo stepConfigInfo)
        {
            RegisterUITaskNofityForStepEnd("StarMapForStarfieldUITask", "OnInitShowEnd",
                                            stepConfigInfo);

            SolarSystemUITask solarSystemUITask = GetSolarSystemUITask();
            solarSystemUITask.NoticeUI_EventOnNavigationUIStarMapButtonClickImp();
        }
    }
}
