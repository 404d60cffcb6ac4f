/*
 * Runs one star map screen made of four interchangeable sub-tasks: starfield, solar system, galaxy
 * and guild maps, all under a single manager UI task. The static entry methods start a sub-task
 * first, then start the manager with an intent that carries that sub-task under a parameter key.
 * OnStart, OnResume and OnNewIntent adopt the sub-task, subscribe to its events and clear the key.
 * When no sub-task is passed in, the manager reopens the last recorded map from static fields tied
 * to the current player context. Sub-task events come back here to switch maps, launch strikes or
 * leave, and each stop event unsubscribes and clears the matching field.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Resource;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using static EllaLio.ProjectX.Common.ConfigDataHelper;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Runtime;
using Dest.Math;
using System;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// The manager is passed as the source in the CommonStrikeUtil calls below. Strike results
    /// reach it through OnStrikeEnd, BeforeChooseShipForStrike and BeforeEnterSpaceStationUITask.
    /// </summary>
    public class StarMapManagerUITask : UITaskBase, CommonStrikeUtil.IStrikeSrcUITask
    {
        /// <summary>
        /// The manager holds at most one instance of each sub-task. A field is filled only while it
        /// is null, in the SetCurr methods. It is cleared by that sub-task's stop handler, so a
        /// later start adopts a fresh instance.
        /// </summary>
        protected StarMapForStarfieldUITask m_starMapForStarfieldUITask;
        protected StarMapForSolarSystemUITask m_starMapForSolarSystemUITask;
        protected StarMapForGalaxyUITask m_starMapForGalaxyUITask;
        protected StarMapForGuildUITask m_starMapForGuildUITask;
        /// <summary>
        /// This field is static, so it is shared by every manager instance and outlives each one.
        /// StartStarMapUITaskFromLastTask reads it to reopen the same kind of map. The solar system
        /// and galaxy setters always write it. The starfield setter writes it only when asked. The
        /// guild setter never writes it.
        /// </summary>
        protected static UIIntent m_lastActiveStarMapTaskUIIntent;
        /// <summary>
        /// The player context of the login that recorded m_lastActiveStarMapTaskUIIntent. A return
        /// to the login makes a new one, so the next login's map starts afresh.
        /// </summary>
        protected static ProjectXPlayerContext m_lastActiveStarMapPlayerCtx;
        /// <summary>
        /// Static switch read by GetOrientedSolarSyetemIdForStarMapForStarFiled. While it is true,
        /// a starfield opened without an explicit id centres on the current non-home solar system.
        /// It turns false after a starfield is opened from inside the manager, and OnStop sets it
        /// back to true.
        /// </summary>
        protected static bool m_useDefaultOrientedSolarSystemIdForStarMapForStarField = true;
        private readonly LayerDesc[] m_layerDescArray;
        private readonly UIControllerDesc[] m_uiCtrlDescArray;
        /// <summary>
        /// The UI manager starts and finds this task by this name, and every UIIntentReturnable
        /// built below targets it.
        /// </summary>
        public const string TaskName = "StarMapManagerUITask";
        public const string StarMapForSolarSystemMode_NormalMode = "StarMapForSolarSystemMode_NormalMode";
        /// <summary>
        /// The sub-task keys are the same strings as the sub-task names. That is why the same
        /// constants are passed to FindUITaskWithName and compared with TargetTaskName.
        /// </summary>
        protected const string ParamKeyStarMapForStarfieldUITask = "StarMapForStarfieldUITask";
        protected const string ParamKeyStarMapForSolarSystemUITask = "StarMapForSolarSystemUITask";
        protected const string ParamKeyStarMapForGalaxyUITask = "StarMapForGalaxyUITask";
        protected const string ParamKeyStarMapForGuildUITask = "StarMapForGuildUITask";
        /// <summary>
        /// Bool parameter read by OnBackToMainUITask. Only the two starfield entry methods set it.
        /// </summary>
        protected const string ParamKeyReturnToBasicState = "ReturnToBasicState";
        /// <summary>
        /// Holds the intent of the sub-task that was running when a strike or guild action left the
        /// map. CreateStarMapUIBackgroundManager writes it, and ReturnStarMapUITaskFromIntent reads
        /// it on resume.
        /// </summary>
        protected const string ParamKeyIntentForRealTask = "IntentForRealTask";

        public StarMapManagerUITask(string name)
            : base(name)
        {
            // The manager loads one UI layer from its own prefab.
            m_layerDescArray = new LayerDesc[]
                                    {
                                        new LayerDesc()
                                             {
                                                 m_layerName = "StarMapManagerLayer",
                                                 m_layerResPath =
                                                     "Assets/GameProject/RuntimeAssets/UI/Prefabs/StarMap_ABS/StarMapManagerUIPrefab.prefab",
                                                 m_isUILayer = true
                                             }
                                    };
            // The manager adds no controllers of its own, so this array stays empty.
            m_uiCtrlDescArray = new UIControllerDesc[]
                                    {
                                    };
        }

        /// <summary>
        /// Starts the manager with no sub-task attached, so OnStart falls back to the last recorded
        /// map or to the current solar system. mainUIIntent becomes the previous intent that
        /// OnBackToMainUITask returns to.
        /// </summary>
        public static void StartStarMapUITask(UIIntent mainUIIntent, Action<bool> onEnd = null)
        {
            UIIntent starMapUIIntent = new UIIntentReturnable(mainUIIntent, TaskName);
            UIManager.Instance.StartUITask(starMapUIIntent, true, false, null, onEnd);
        }

        /// <summary>
        /// 星系星图UITask
        /// </summary>
        /// <param name="mode">一般由调用此方法的调用者指定</param>
        /// <param name="solarSystemId">需要设置为与主场景相同的SolarSystemId，如果需要也可以设置为OwnerSolarSystemId</param>
        public static void StartStarMapForSolarSystemUITask(string mode, int solarSystemId, UIIntent mainUIIntent, string defaultSelectedTab = null, StarMapForSolarSystemUITask.SignalAutoScanIntent autoScanIntent = null, StarMapForSolarSystemUITask.RepeatableUserGuideIntent repeatableUserGuideIntent = null, Action<bool> onEnd = null)
        {
            // The sub-task starts first. On failure its callback shows the error tip and returns
            // to the basic UI. onEnd still receives the result afterwards.
            StarMapForSolarSystemUITask.StartStarMapForSolarSystemUITask(mode, solarSystemId, autoScanIntent, 0f, repeatableUserGuideIntent, defaultSelectedTab, (res) =>
            {
                if (!res)
                {
                    ReturnToBasicUITaskWhenRequireDataFailed();
                }

                if (onEnd != null)
                {
                    onEnd(res);
                }
            });

            // The manager starts right after the sub-task call returns, not inside its callback,
            // so it starts whatever the later data result is. The sub-task is looked up by name
            // and handed over in the intent for StartStarMapUITaskFromOutInput to adopt.
            UIIntentReturnable uiIntent = new UIIntentReturnable(mainUIIntent, TaskName);
            StarMapForSolarSystemUITask starMapForSolarSystemUITask = UIManager.Instance.FindUITaskWithName(ParamKeyStarMapForSolarSystemUITask, true) as StarMapForSolarSystemUITask;
            uiIntent.SetParam(ParamKeyStarMapForSolarSystemUITask, starMapForSolarSystemUITask);
            UIManager.Instance.StartUITask(uiIntent, true, false, null, null);
        }

        /// <summary>
        /// 用于相对简单的星图交互，指导用户操作和获取信息，可以指定需要高亮的星系和航线
        /// </summary>
        public static void StartStarMapForStarfieldUITask(UIIntent mainUIIntent, int orientedSolarSystemId = 0, int navigationStartSSId = 0,
            int navigationEndSSId = 0, GEBrushType brushType = GEBrushType.GEBrushType_SecurityLevel, System.Action onPreparedForStarUITask = null,
            int selQuestInstanceId = 0, bool isGuild = false, StarMapForStarfieldUITask.RepeatableUserGuideIntent repeatedUserGuideIntent = null, bool returnToBasicState = false,
            int showTunnelType = 0, ulong tunnelInsId = 0, Action<bool> onPipeLineEnd = null)
        {
            // The first callback handles failure and then runs onPreparedForStarUITask whatever
            // res is. The second callback starts the manager with the starfield task attached, and
            // onPipeLineEnd goes to that manager start.
            StarMapForStarfieldUITask.StartUITaskByDefault(orientedSolarSystemId, navigationStartSSId, navigationEndSSId, brushType,
                selQuestInstanceId, 0, isGuild, false, repeatedUserGuideIntent, showTunnelType, tunnelInsId, res =>
                {
                    if (!res)
                    {
                        ReturnToBasicUITaskWhenRequireDataFailed();
                    }

                    if (onPreparedForStarUITask != null)
                    {
                        onPreparedForStarUITask();
                    }
                },
                res =>
                {
                    UIIntentReturnable uiIntent = new UIIntentReturnable(mainUIIntent, TaskName);
                    // When true, leaving the map goes straight to the basic UI instead of back to
                    // mainUIIntent.
                    uiIntent.SetParam(ParamKeyReturnToBasicState, returnToBasicState);
                    UITaskBase starUITask = UIManager.Instance.FindUITaskWithName(ParamKeyStarMapForStarfieldUITask, true);
                    uiIntent.SetParam(ParamKeyStarMapForStarfieldUITask, starUITask);
                    UIManager.Instance.StartUITask(uiIntent, true, false, null, onPipeLineEnd);
                }
                );
        }

        /// <summary>
        /// Follows the same two-callback flow as StartStarMapForStarfieldUITask, but opens the
        /// starfield through the overload that takes a trade id.
        /// </summary>
        public static void StartStarMapForStarfieldUITaskForTradeShip(UIIntent mainUIIntent, int orientedSolarSystemId = 0, ulong tradeId = 0,
            System.Action onPreparedForStarUITask = null, bool returnToBasicState = false, Action<bool> onPipeLineEnd = null)
        {
            StarMapForStarfieldUITask.StartUITaskByDefault(orientedSolarSystemId, tradeId, res =>
            {
                if (!res)
                {
                    ReturnToBasicUITaskWhenRequireDataFailed();
                }

                if (onPreparedForStarUITask != null)
                {
                    onPreparedForStarUITask();
                }
            },
                res =>
                {
                    UIIntentReturnable uiIntent = new UIIntentReturnable(mainUIIntent, TaskName);
                    uiIntent.SetParam(ParamKeyReturnToBasicState, returnToBasicState);
                    UITaskBase starUITask = UIManager.Instance.FindUITaskWithName(ParamKeyStarMapForStarfieldUITask, true);
                    uiIntent.SetParam(ParamKeyStarMapForStarfieldUITask, starUITask);
                    UIManager.Instance.StartUITask(uiIntent, true, false, null, onPipeLineEnd);
                }
                );
        }

        /// <summary>
        /// 宇宙星图UITask
        /// </summary>
        /// <param name="mode">一般由调用此方法的调用者指定</param>
        public static void StartStarMapForGalaxyUITask(string mode, UIIntent mainUIIntent)
        {
            // The galaxy task is returned directly, so it is attached to the intent without a
            // lookup or a callback.
            StarMapForGalaxyUITask starMapForGalaxyUITask = StarMapForGalaxyUITask.StartStarMapForGalaxyUITask(mode);

            UIIntentReturnable uiIntent = new UIIntentReturnable(mainUIIntent, TaskName);
            uiIntent.SetParam(ParamKeyStarMapForGalaxyUITask, starMapForGalaxyUITask);
            UIManager.Instance.StartUITask(uiIntent, true, false, null, null);
        }

        public static void StartStarMapForGuildUITask(UIIntent mainUIIntent, int solarSystemId, bool forceUseDefaultSolarSystem = false, StarMapForGuildUITask.SubTaskPanel subPanel = StarMapForGuildUITask.SubTaskPanel.None, Action<bool> onEnd = null)
        {
            ProjectXPlayerContext playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // On failure, onEnd gets false and the manager is not started. If onEnd is null, a
            // failure still ends here without starting the manager.
            StarMapForGuildUITask.StartStarMapForGuildUITask(solarSystemId, forceUseDefaultSolarSystem, 0, (ret) => 
            {
                if (!ret)
                {
                    if (onEnd != null)
                    {
                        onEnd.Invoke(false);
                    }
                    return;
                }

                // Only on success is the guild map looked up by name and handed to the manager
                // through the intent.
                UITaskBase starMapForGuildTask = UIManager.Instance.FindUITaskWithName(ParamKeyStarMapForGuildUITask, true);
                UIIntentReturnable uiIntent = new UIIntentReturnable(mainUIIntent, TaskName);
                uiIntent.SetParam(ParamKeyStarMapForGuildUITask, starMapForGuildTask);
                // The callback from the manager start decides what follows. Its own result, lret,
                // is not consulted.
                UIManager.Instance.StartUITask(uiIntent, true, false, null, (lret) => 
                {
                    // Action opens the guild action panel over the map. Every other value ends at
                    // once with onEnd(true).
                    switch (subPanel)
                    {
                        case StarMapForGuildUITask.SubTaskPanel.Action:
                            {
                                //隐藏掉本UITask
                                StarMapForGuildUITask starMapTask = starMapForGuildTask as StarMapForGuildUITask;
                                // The guild map hides its main panel first. Only if that reports
                                // success does the guild action task start, with the manager
                                // intent as its return point, the guild map's Pause as a callback
                                // and a background snapshot. If hiding fails, onEnd is never
                                // called.
                                starMapTask.HideMainPanel((starRet) => 
                                {
                                    if (starRet)
                                    {
                                        // The manager is fetched by name because this static code
                                        // has no instance. Its CreateStarMapUIBackgroundManager
                                        // stores the running guild map's intent so a resume can
                                        // reopen it.
                                        StarMapManagerUITask starMapManager = UIManager.Instance.FindUITaskWithName(TaskName, true) as StarMapManagerUITask;
                                        GuildActionUITask.StartTaskWithPrepare("ModeInStarMap", uiIntent, starMapTask.SolarSystemID, starMapTask.Pause, (actionRet) => {
                                            if (onEnd != null)
                                            {
                                                onEnd.Invoke(actionRet);
                                            }
                                        }, starMapManager.CreateStarMapUIBackgroundManager());
                                    }
                                });
                                break;
                            }
                        default:
                            {
                                if (onEnd != null)
                                {
                                    onEnd.Invoke(true);
                                }

                                break;
                            }
                    }
                });
            });
        }

        /// <summary>
        /// 以当前星系为原点的跳跃航线，进行虫洞航线的寻路操作指导
        /// </summary>
        public static void StartWormHoleRepeatableGuide(UIIntent returnToIntent, bool checkRecommendLevel = true)
        {
            // Finds the starfield that owns the player's current solar system. It then runs the
            // wormhole guide with the recommended-level check on by default.
            int currStarfieldId = GDBDataLoader.GetGDBSolarSystemSimpleInfo(PlayerCtx.CurrSolarSystemId).OwnerStarfieldId;
            StartStarMapForWormHoleRepeatableGuide(returnToIntent, currStarfieldId, checkRecommendLevel);
        }

        protected static void StartStarMapForWormHoleRepeatableGuide(UIIntent returnToIntent, int currStarfieldId, bool checkRecommendLevel = false)
        {
            ConfigDataWormholeStarGroupInfo groupInfo;
            // The guide runs in the solar system map when the current system has wormhole group
            // data and the level check passes. Otherwise it runs in the starfield map with the
            // wormhole brush. Example: level 20 against RecommendLevel 25 with the check on falls
            // through to the starfield; with the check off, it opens the solar system map.
            if (PlayerCtx.GetLBWormhole().TryGetWormholeStargroupInfo(currStarfieldId, PlayerCtx.CurrSolarSystemId, out groupInfo))
            {
                if (!checkRecommendLevel || PlayerCtx.GetLBCharacter().GetLevel() >= groupInfo.RecommendLevel)
                {
                    StarMapForSolarSystemUITask.RepeatableUserGuideIntent solarSystemRepeatableUserGuideIntent = new StarMapForSolarSystemUITask.RepeatableUserGuideIntent()
                    {
                        IsWormholeUserGuideActive = true
                    };
                    StartStarMapForSolarSystemUITask("StarMapForSolarSystemMode_NormalMode", PlayerCtx.CurrSolarSystemId, returnToIntent, repeatableUserGuideIntent: solarSystemRepeatableUserGuideIntent);
                    return;
                }
            }

            // The fallback starfield guide is asked to check the recommended level itself.
            StarMapForStarfieldUITask.RepeatableUserGuideIntent starfiledTaskRepeatableIntent = new StarMapForStarfieldUITask.RepeatableUserGuideIntent()
            {
                IsWormholeUserGuideActive = true,
                IsCheckWormholeRecommendLevel = true
            };
            // The starfield is centred on the current system, with no route endpoints, no quest
            // and no guild mode, and it returns to the previous task rather than the basic UI.
            StartStarMapForStarfieldUITask(returnToIntent, PlayerCtx.CurrSolarSystemId, 0, 0, GEBrushType.GEBrushType_WormHoleDistribution, null, 0, false, starfiledTaskRepeatableIntent, false);
        }

        /// <summary>
        /// 以当前星系为原点的跳跃航线，进行感染任务的寻路操作指导
        /// </summary>
        public static void StartInfectMissonRepeatableGuide(UIIntent returnToIntent)
        {
            // Uses the same starfield lookup as the wormhole guide.
            int currStarfieldId = GDBDataLoader.GetGDBSolarSystemSimpleInfo(PlayerCtx.CurrSolarSystemId).OwnerStarfieldId;
            StartStarMapForInfectRepeatableGuide(returnToIntent, currStarfieldId);
        }

        protected static void StartStarMapForInfectRepeatableGuide(UIIntent returnToIntent, int currStarfieldId)
        {
            LogicBlockCompInfectClient.SolarSystemInfectInfo infectInfo;
            // If the current system has infection info, the guide runs in the solar system map.
            // Otherwise it opens the starfield coloured by infection progress, centred on the
            // current system.
            if (PlayerCtx.GetLBInfect().TryGetInfectInfo(currStarfieldId, PlayerCtx.CurrSolarSystemId, out infectInfo))
            {
                StarMapForSolarSystemUITask.RepeatableUserGuideIntent solarSystemRepeatableUserGuideIntent = new StarMapForSolarSystemUITask.RepeatableUserGuideIntent() { IsInfectUserGuideActive = true };
                StartStarMapForSolarSystemUITask("StarMapForSolarSystemMode_NormalMode", PlayerCtx.CurrSolarSystemId, returnToIntent, repeatableUserGuideIntent: solarSystemRepeatableUserGuideIntent);
            }
            else
            {
                StarMapForStarfieldUITask.RepeatableUserGuideIntent starfiledTaskRepeatableIntent = new StarMapForStarfieldUITask.RepeatableUserGuideIntent() { IsInfectUserGuideActive = true };
                StartStarMapForStarfieldUITask(returnToIntent, PlayerCtx.CurrSolarSystemId, 0, 0, GEBrushType.GEBrushType_InfectProgress, null, 0, false, starfiledTaskRepeatableIntent, false);
            }
        }

        public static void StartFreeSingnalQuestGuide(UIIntent returnToIntent, QuestType questType = QuestType.QuestType_None)
        {
            // Free quest guide, optionally narrowed to one quest type. QuestType_None is the
            // default.
            StarMapForSolarSystemUITask.RepeatableUserGuideIntent solarSystemRepeatableUserGuideIntent = new StarMapForSolarSystemUITask.RepeatableUserGuideIntent()
            {
                IsFreeQuestUserGuideActive = true,
                FreeQuestTypeForUserGuide = questType
            };
            // These guide entry points share one form: normal mode, the player's current solar
            // system and a single guide flag set on the intent.
            StartStarMapForSolarSystemUITask("StarMapForSolarSystemMode_NormalMode", PlayerCtx.CurrSolarSystemId, returnToIntent, repeatableUserGuideIntent: solarSystemRepeatableUserGuideIntent);
        }

        public static void StartDelegateMineralGuide(UIIntent returnToIntent)
        {
            StarMapForSolarSystemUITask.RepeatableUserGuideIntent solarSystemRepeatableUserGuideIntent = new StarMapForSolarSystemUITask.RepeatableUserGuideIntent()
            {
                IsDelegateSignalMineralUserGuideActive = true
            };
            StartStarMapForSolarSystemUITask("StarMapForSolarSystemMode_NormalMode", PlayerCtx.CurrSolarSystemId, returnToIntent, repeatableUserGuideIntent: solarSystemRepeatableUserGuideIntent);
        }

        public static void StartStarMapUITaskWithDelegateFightGuide(UIIntent returnToIntent)
        {
            StarMapForSolarSystemUITask.RepeatableUserGuideIntent solarSystemRepeatableUserGuideIntent = new StarMapForSolarSystemUITask.RepeatableUserGuideIntent()
            {
                IsDelegateSignalFightUserGuideActive = true
            };
            StartStarMapForSolarSystemUITask("StarMapForSolarSystemMode_NormalMode", PlayerCtx.CurrSolarSystemId, returnToIntent, repeatableUserGuideIntent: solarSystemRepeatableUserGuideIntent);
        }

        public static void StartInvadeSingnalGuide(UIIntent returnToIntent)
        {
            StarMapForSolarSystemUITask.RepeatableUserGuideIntent solarSystemRepeatableUserGuideIntent = new StarMapForSolarSystemUITask.RepeatableUserGuideIntent()
            {
                IsPVPSignalUserGuideActive = true
            };
            StartStarMapForSolarSystemUITask("StarMapForSolarSystemMode_NormalMode", PlayerCtx.CurrSolarSystemId, returnToIntent, repeatableUserGuideIntent: solarSystemRepeatableUserGuideIntent);
        }

        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            // The base start runs first. An attached sub-task wins and returns true whatever the
            // base returned. Otherwise the last recorded map is reopened and the base result is
            // passed on.
            bool ret = base.OnStart(intent, onPipelineEnd);
            if (StartStarMapUITaskFromOutInput(intent))
                return true;

            StartStarMapUITaskFromLastTask();

            return ret;
        }

        /// <summary>
        /// Pauses every sub-task still held, not only the visible one, so none stays active behind
        /// a paused manager.
        /// </summary>
        protected override void OnPause()
        {
            base.OnPause();
            if (m_starMapForGalaxyUITask != null)
            {
                m_starMapForGalaxyUITask.Pause();
            }

            if (m_starMapForSolarSystemUITask != null)
            {
                m_starMapForSolarSystemUITask.Pause();
            }

            if (m_starMapForStarfieldUITask != null)
            {
                m_starMapForStarfieldUITask.Pause();
            }
            if (m_starMapForGuildUITask != null)
            {
                m_starMapForGuildUITask.Pause();
            }
        }

        /// <summary>
        /// Resume tries three sources in order: a sub-task attached to the intent, then a sub-task
        /// intent saved by CreateStarMapUIBackgroundManager before a strike, then the last recorded
        /// map.
        /// </summary>
        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            bool result = base.OnResume(intent, onPipelineEnd);
            if (StartStarMapUITaskFromOutInput(intent))
            {
                return true;
            }

            if (ReturnStarMapUITaskFromIntent(intent))
            {
                return true;
            }

            StartStarMapUITaskFromLastTask();

            return result;
        }

        /// <summary>
        /// Stops every held sub-task. Their EventOnStop handlers below unsubscribe and clear the
        /// fields. The last-map intent is kept, but the orientation flag is reset so the next
        /// session centres the starfield again.
        /// </summary>
        protected override void OnStop()
        {
            base.OnStop();
            if (m_starMapForGalaxyUITask != null)
            {
                m_starMapForGalaxyUITask.Stop();
            }
            if (m_starMapForSolarSystemUITask != null)
            {
                m_starMapForSolarSystemUITask.Stop();
            }
            if (m_starMapForStarfieldUITask != null)
            {
                m_starMapForStarfieldUITask.Stop();
            }
            if (m_starMapForGuildUITask != null)
            {
                m_starMapForGuildUITask.Stop();
            }

            m_useDefaultOrientedSolarSystemIdForStarMapForStarField = true;
        }

        /// <summary>
        /// Input is turned on again before anything else. An attached sub-task is adopted.
        /// Otherwise the new intent is forwarded, with null arguments, to the first held sub-task
        /// that is not paused, checked in the order solar system, starfield, guild. The galaxy map
        /// never receives it.
        /// </summary>
        public override bool OnNewIntent(UIIntent intent, Action<bool> onPipelineEnd)
        {
            EnableUIInput(true);
            bool result = base.OnNewIntent(intent, onPipelineEnd);

            if (StartStarMapUITaskFromOutInput(intent))
            {
                return true;
            }

            if (m_starMapForSolarSystemUITask != null && m_starMapForSolarSystemUITask.State != TaskState.Paused)
            {
                m_starMapForSolarSystemUITask.OnNewIntent(null, null);
            }
            else if (m_starMapForStarfieldUITask != null && m_starMapForStarfieldUITask.State != TaskState.Paused)
            {
                m_starMapForStarfieldUITask.OnNewIntent(null, null);
            }
            else if (m_starMapForGuildUITask != null && m_starMapForGuildUITask.State != TaskState.Paused)
            {
                m_starMapForGuildUITask.OnNewIntent(null, null);
            }

            return result;
        }

        /// <summary>
        /// Checks for an attached sub-task in the order solar system, starfield, galaxy, guild. The
        /// first one found is adopted and its key set to null, so a later resume with the same
        /// intent does not adopt it again. Returns false for a non-custom intent or when no key
        /// holds a task.
        /// </summary>
        protected bool StartStarMapUITaskFromOutInput(UIIntent intent)
        {
            UIIntentCustom customIntent = intent as UIIntentCustom;

            if (customIntent != null)
            {
                StarMapForSolarSystemUITask starMapForSolarSystemUITask = customIntent.GetClassParam<StarMapForSolarSystemUITask>(ParamKeyStarMapForSolarSystemUITask);
                if (starMapForSolarSystemUITask != null)
                {
                    SetCurrStarMapForSolarSystemUITask(starMapForSolarSystemUITask);
                    customIntent.SetParam(ParamKeyStarMapForSolarSystemUITask, null);
                    return true;
                }

                StarMapForStarfieldUITask starMapForStarfieldUITask = customIntent.GetClassParam<StarMapForStarfieldUITask>(ParamKeyStarMapForStarfieldUITask);
                if (starMapForStarfieldUITask != null)
                {
                    // Adopting a starfield this way also records it as the last map.
                    SetCurrStarMapForStarfieldUITask(starMapForStarfieldUITask, true);
                    customIntent.SetParam(ParamKeyStarMapForStarfieldUITask, null);
                    return true;
                }

                StarMapForGalaxyUITask starMapForGalaxyUITask = customIntent.GetClassParam<StarMapForGalaxyUITask>(ParamKeyStarMapForGalaxyUITask);
                if (starMapForGalaxyUITask != null)
                {
                    SetCurrStarMapForGalaxyUITask(starMapForGalaxyUITask);
                    customIntent.SetParam(ParamKeyStarMapForGalaxyUITask, null);
                    return true;
                }

                StarMapForGuildUITask starMapForGuildUITask = customIntent.GetClassParam<StarMapForGuildUITask>(ParamKeyStarMapForGuildUITask);
                if (starMapForGuildUITask != null)
                {
                    SetCurrStarMapForGuildUITask(starMapForGuildUITask);
                    customIntent.SetParam(ParamKeyStarMapForGuildUITask, null);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Restarts the sub-task whose intent was saved under IntentForRealTask, for solar system,
        /// starfield and guild targets only. A galaxy target, a missing value or a non-custom
        /// intent returns false, and the caller then falls back to the last map.
        /// </summary>
        protected bool ReturnStarMapUITaskFromIntent(UIIntent intent)
        {
            UIIntentCustom customIntent = intent as UIIntentCustom;
            if (customIntent != null)
            {
                UIIntent realUITaskIntent = customIntent.GetClassParam<UIIntent>(ParamKeyIntentForRealTask);
                if (realUITaskIntent != null)
                {
                    if (realUITaskIntent.TargetTaskName == ParamKeyStarMapForSolarSystemUITask)
                    {
                        UIManager.Instance.StartUITaskWithPrepare(realUITaskIntent);
                        return true;
                    }
                    else if (realUITaskIntent.TargetTaskName == ParamKeyStarMapForStarfieldUITask)
                    {
                        UIManager.Instance.StartUITaskWithPrepare(realUITaskIntent);
                        return true;
                    }
                    else if (realUITaskIntent.TargetTaskName == ParamKeyStarMapForGuildUITask)
                    {
                        UIManager.Instance.StartUITaskWithPrepare(realUITaskIntent);
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Reopens the map last recorded for this player context, or opens the default solar system
        /// map.
        /// </summary>
        protected void StartStarMapUITaskFromLastTask()
        {
            UIIntent lastStarMapTaskUIIntent = GetLastActiveStarMapTaskUIIntent();
            // With nothing recorded, the manager opens the current system in normal mode. It
            // adopts the map only on success; on failure it shows the error tip and returns to the
            // basic UI.
            if (lastStarMapTaskUIIntent == null)
            {
                StarMapForSolarSystemUITask.StartStarMapForSolarSystemUITask("StarMapForSolarSystemMode_NormalMode", PlayerCtx.CurrSolarSystemId, null, 0, null, null, (res) => 
                {
                    if (!res)
                    {
                        ReturnToBasicUITaskWhenRequireDataFailed();
                    }
                    else
                    {
                        SetCurrStarMapForSolarSystemUITask(UIManager.Instance.FindUITaskWithName(ParamKeyStarMapForSolarSystemUITask, true) as StarMapForSolarSystemUITask);
                    }
                });
            }
            else if (lastStarMapTaskUIIntent.TargetTaskName == ParamKeyStarMapForStarfieldUITask)
            {
                ((UIIntentCustom)lastStarMapTaskUIIntent).SetParam("FromGuild", false);
                ((UIIntentCustom)lastStarMapTaskUIIntent).SetParam("NeedSavePosAndScaleWhenPause", true);
                ((UIIntentCustom)lastStarMapTaskUIIntent).SetParam("OrientedSolarSystemId", GetOrientedSolarSyetemIdForStarMapForStarFiled());
                // The recorded starfield intent is edited in place before reuse: not from guild,
                // save position and scale on pause, and a fresh orientation. The hard casts above
                // assume a UIIntentCustom and would throw InvalidCastException otherwise.
                UIManager.Instance.StartUITaskWithPrepare(lastStarMapTaskUIIntent, onPrepareDone: (res) =>
                {
                    // After this first reopen, later reopens pass 0 as the orientation instead of
                    // the current system, until OnStop resets the flag.
                    m_useDefaultOrientedSolarSystemIdForStarMapForStarField = false;
                });
                // The task is looked up right after the start call, not inside onPrepareDone. It
                // is then recorded again as the last map.
                UITaskBase starUITask = UIManager.Instance.FindUITaskWithName(ParamKeyStarMapForStarfieldUITask, true);
                SetCurrStarMapForStarfieldUITask(starUITask as StarMapForStarfieldUITask, true);
            }
            else if (lastStarMapTaskUIIntent.TargetTaskName == ParamKeyStarMapForSolarSystemUITask)
            {
                UIIntentCustom uiIntentCustom = lastStarMapTaskUIIntent as UIIntentCustom;
                if (uiIntentCustom != null)
                {
                    // Swaps in the player's current system, so the reopened map follows the player
                    // rather than the system recorded earlier.
                    uiIntentCustom.SetParam("SolarSystemId", PlayerCtx.CurrSolarSystemId);
                }
                UIManager.Instance.StartUITaskWithPrepare(uiIntentCustom, (ret)=> { }, false);
                UITaskBase starUITask = UIManager.Instance.FindUITaskWithName(ParamKeyStarMapForSolarSystemUITask, true);
                SetCurrStarMapForSolarSystemUITask(starUITask as StarMapForSolarSystemUITask);
            }
            else if (lastStarMapTaskUIIntent.TargetTaskName == ParamKeyStarMapForGalaxyUITask)
            {
                // The galaxy map starts directly without a prepare step, and the returned task is
                // adopted. A recorded target that matches no branch starts nothing.
                UITaskBase starUITask = UIManager.Instance.StartUITask(lastStarMapTaskUIIntent, false, false, null, null);
                SetCurrStarMapForGalaxyUITask(starUITask as StarMapForGalaxyUITask);
            }
        }

        /// <summary>
        /// True only while a solar system map is held and in the Running state. Paused or any other
        /// state gives false.
        /// </summary>
        public bool IsCurrStarMapIsSolarSystem()
        {
            if (m_starMapForSolarSystemUITask != null && m_starMapForSolarSystemUITask.State == TaskState.Running)
                return true;
            return false;
        }

        /// <summary>
        /// After a successful strike the manager pauses, and if the character is in space the solar
        /// system UI task opens. A failed strike changes nothing here.
        /// </summary>
        public void OnStrikeEnd(bool success)
        {
            ProjectXPlayerContext playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (success)
            {
                Pause();
                if (playerCtx != null && playerCtx.GetLBCharacter().IsInSpace())
                {
                    CommonStrikeUtil.ReturnToSolarSystemUITask();
                }
            }
        }

        /// <summary>
        /// Hides the solar system map's main UI if one is held, then hands back the manager's
        /// current intent with false.
        /// </summary>
        public void BeforeChooseShipForStrike(Action<UIIntent, bool> onEnd)
        {
            if(m_starMapForSolarSystemUITask!=null)
            {
                m_starMapForSolarSystemUITask.ShowMainUI(false);
            }
            onEnd(CurrentIntent, false);
        }

        /// <summary>
        /// Pauses the manager before the station UI starts. A null onEnd is skipped.
        /// </summary>
        public void BeforeEnterSpaceStationUITask(Action onEnd)
        {
            Pause();
            onEnd?.Invoke();
        }

        /// <summary>
        /// A positive id always wins. Otherwise, while the static flag is true, the current system
        /// is used unless it is a home system, which gives 0; with the flag off the result is 0.
        /// Example: (0) in non-home system 1200 gives 1200 with the flag on and 0 with it off; (35)
        /// gives 35 either way.
        /// </summary>
        int GetOrientedSolarSyetemIdForStarMapForStarFiled(int solarSystemId = 0)
        {
            if (solarSystemId > 0)
                return solarSystemId;

            if(m_useDefaultOrientedSolarSystemIdForStarMapForStarField)
            {
                return PlayerCtx.CurrSolarSystemInfo.SolarsystemType != SolarSystemType.SolarSystemType_Home ? PlayerCtx.CurrSolarSystemId : 0;
            }
            return 0;
        }

        /// <summary>
        /// Compares player contexts by reference. An intent recorded under another context yields
        /// null, which leads to the default solar system map.
        /// </summary>
        protected UIIntent GetLastActiveStarMapTaskUIIntent()
        {
            if (m_lastActiveStarMapPlayerCtx != PlayerCtx)
            {
                return null;
            }
            return m_lastActiveStarMapTaskUIIntent;
        }

        /// <summary>
        /// The field is taken only while it is empty, so events are subscribed once per held
        /// instance. A different instance passed while one is held is not subscribed, although its
        /// intent can still be recorded. recordAsLastTask decides whether the intent is recorded.
        /// </summary>
        protected void SetCurrStarMapForStarfieldUITask(StarMapForStarfieldUITask starfieldUITask, bool recordAsLastTask)
        {
            if (m_starMapForStarfieldUITask == null)
            {
                m_starMapForStarfieldUITask = starfieldUITask;
                RegisterStarMapForStarfieldUITaskEvent();
            }

            if (recordAsLastTask)
            {
                m_lastActiveStarMapTaskUIIntent = starfieldUITask.CurrentIntent;
                m_lastActiveStarMapPlayerCtx = PlayerCtx;
            }
        }

        /// <summary>
        /// The solar system map's intent is recorded as the last map on every call, together with
        /// the current player context, even when the field was already held.
        /// </summary>
        protected void SetCurrStarMapForSolarSystemUITask(StarMapForSolarSystemUITask solarSystemUITask)
        {
            if (m_starMapForSolarSystemUITask == null)
            {
                m_starMapForSolarSystemUITask = solarSystemUITask;
                RegisterStarMapForSolarSystemUITaskEvent();
            }

            m_lastActiveStarMapTaskUIIntent = solarSystemUITask.CurrentIntent;
            m_lastActiveStarMapPlayerCtx = PlayerCtx;
        }

        /// <summary>
        /// The galaxy map's intent is recorded as the last map on every call, like the solar system
        /// map.
        /// </summary>
        protected void SetCurrStarMapForGalaxyUITask(StarMapForGalaxyUITask galaxyUITask)
        {
            if (m_starMapForGalaxyUITask == null)
            {
                m_starMapForGalaxyUITask = galaxyUITask;
                RegisterStarMapForGalaxyUITaskEvent();
            }

            m_lastActiveStarMapTaskUIIntent = galaxyUITask.CurrentIntent;
            m_lastActiveStarMapPlayerCtx = PlayerCtx;
        }

        /// <summary>
        /// Unlike the other setters, this one records nothing as the last map, so
        /// StartStarMapUITaskFromLastTask never reopens a guild map.
        /// </summary>
        protected void SetCurrStarMapForGuildUITask(StarMapForGuildUITask starMapForGuildUITask)
        {
            if (m_starMapForGuildUITask == null)
            {
                m_starMapForGuildUITask = starMapForGuildUITask;
                RegisterStarMapForGuildUITaskEvent();
            }
        }

        public void BackToMainUITask()
        {
            OnBackToMainUITask();
        }

        /// <summary>
        /// Every sub-task's back event uses this handler. With ReturnToBasicState set, it goes to
        /// the basic UI. Otherwise the manager pauses and returns to the previous intent given when
        /// the manager was started.
        /// </summary>
        protected void OnBackToMainUITask()
        {
            if ((m_currIntent as UIIntentCustom).GetStructParam<bool>(ParamKeyReturnToBasicState))
            {
                CommonUITaskHelper.ReturnToBasicUITask();
            }
            else
            {
                Pause();
                UIManager.Instance.ReturnUITask((m_currIntent as UIIntentReturnable).PrevTaskIntent);
            }
        }

        /// <summary>
        /// Every data-failure path uses this. The tip is shown first, then the UI returns to the
        /// basic screen.
        /// </summary>
        static void ReturnToBasicUITaskWhenRequireDataFailed()
        {
            //弹出一个消息框，然后返回基础首页UI
            TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_GetNeededDataFailed);
            CommonUITaskHelper.ReturnToBasicUITask();
        }

        /// <summary>
        /// Takes a snapshot before leaving the map for a strike or guild action. The first running
        /// sub-task, checked in the order starfield, solar system, guild, supplies its intent; the
        /// first two also record their view state. The galaxy map is not checked. If none is
        /// running, any earlier saved intent stays in place.
        /// </summary>
        private StarMapUIBackgroundManager CreateStarMapUIBackgroundManager()
        {
            StarMapUIBackgroundManager ret = new StarMapUIBackgroundManager();

            UIIntent currRealStarMapUITaskIntent = null;
            if (m_starMapForStarfieldUITask != null && m_starMapForStarfieldUITask.State == TaskState.Running)
                currRealStarMapUITaskIntent = m_starMapForStarfieldUITask.GetCurrIntentAndRecordState();
            else if (m_starMapForSolarSystemUITask != null && m_starMapForSolarSystemUITask.State == TaskState.Running)
                currRealStarMapUITaskIntent = m_starMapForSolarSystemUITask.GetCurrIntentAndRecordState();
            else if (m_starMapForGuildUITask != null && m_starMapForGuildUITask.State == TaskState.Running)
                currRealStarMapUITaskIntent = m_starMapForGuildUITask.CurrentIntent;

            // Writes into the manager's own intent, so OnResume can reopen the same sub-task
            // through ReturnStarMapUITaskFromIntent.
            if (currRealStarMapUITaskIntent != null)
                (CurrentIntent as UIIntentCustom).SetParam(ParamKeyIntentForRealTask, currRealStarMapUITaskIntent);
            ret.SetManagerIntent(CurrentIntent);

            return ret;
        }

        /// <summary>
        /// Each Register method has a matching UnRegister method listing the same handlers. Keep
        /// the two in step, because the stop handler relies on UnRegister removing everything added
        /// here.
        /// </summary>
        protected void RegisterStarMapForSolarSystemUITaskEvent()
        {
            m_starMapForSolarSystemUITask.EventOnStop += OnStarMapForSolarSystemUITaskStop;
            m_starMapForSolarSystemUITask.EventOnBackToMainTask += OnBackToMainUITask;
            m_starMapForSolarSystemUITask.EventOnBackToStarfieldUITask += OnBacktoStarfiledUITaskFromSolarSystemUITask;
            m_starMapForSolarSystemUITask.EventOnStrikeForQuest += OnStrikeForQuestFromSolarSystemUITask;
            m_starMapForSolarSystemUITask.EventOnRescueStrikeButtonClick += OnStrikeForRescueFromSolarSystemUITask;
            m_starMapForSolarSystemUITask.EventOnStrikeForDelegateSignal += OnStrikeForDelegateSignalFromSolarSystemUITask;
            m_starMapForSolarSystemUITask.EventOnStrikeForPVPSignal += OnStrikeForPVPSignalFromSolarSystemUITask;
            m_starMapForSolarSystemUITask.EventOnStrikeForCelestialOrBuildingOrGlobalScene += OnStrikeForNormalNavigationInStation;
            m_starMapForSolarSystemUITask.EventOnStrikeForAnotherSolarSystemWormhole += OnStrikeForAnotherSolarSysemWormholeInStation;
            m_starMapForSolarSystemUITask.EventOnBaseRedeployInfoPanelClick += OnBaseRedeployInfoPanelClick;
            m_starMapForSolarSystemUITask.EventOnStartRedeployButtonClick += OnStartRedeployButtonClick;
            m_starMapForSolarSystemUITask.EventOnGuildSentrySignalStrikeButtonClick += OnGuildSentrySignalStrikeButtonClick;
            m_starMapForSolarSystemUITask.EventOnSpaceSignalStrikeButtonClick += OnStrikrForSpaceSignal;
        }

        protected void UnRegisterStarMapForSolarSystemUITaskEvent()
        {
            m_starMapForSolarSystemUITask.EventOnStop -= OnStarMapForSolarSystemUITaskStop;
            m_starMapForSolarSystemUITask.EventOnBackToMainTask -= OnBackToMainUITask;
            m_starMapForSolarSystemUITask.EventOnBackToStarfieldUITask -= OnBacktoStarfiledUITaskFromSolarSystemUITask;
            m_starMapForSolarSystemUITask.EventOnStrikeForQuest -= OnStrikeForQuestFromSolarSystemUITask;
            m_starMapForSolarSystemUITask.EventOnRescueStrikeButtonClick -= OnStrikeForRescueFromSolarSystemUITask;
            m_starMapForSolarSystemUITask.EventOnStrikeForDelegateSignal -= OnStrikeForDelegateSignalFromSolarSystemUITask;
            m_starMapForSolarSystemUITask.EventOnStrikeForPVPSignal -= OnStrikeForPVPSignalFromSolarSystemUITask;
            m_starMapForSolarSystemUITask.EventOnStrikeForCelestialOrBuildingOrGlobalScene -= OnStrikeForNormalNavigationInStation;
            m_starMapForSolarSystemUITask.EventOnStrikeForAnotherSolarSystemWormhole -= OnStrikeForAnotherSolarSysemWormholeInStation;
            m_starMapForSolarSystemUITask.EventOnBaseRedeployInfoPanelClick -= OnBaseRedeployInfoPanelClick;
            m_starMapForSolarSystemUITask.EventOnStartRedeployButtonClick -= OnStartRedeployButtonClick;
            m_starMapForSolarSystemUITask.EventOnGuildSentrySignalStrikeButtonClick -= OnGuildSentrySignalStrikeButtonClick;
            m_starMapForSolarSystemUITask.EventOnSpaceSignalStrikeButtonClick -= OnStrikrForSpaceSignal;
        }

        /// <summary>
        /// Unsubscribes before clearing the field, because UnRegister reads the field. After this,
        /// the next SetCurr call adopts a new instance.
        /// </summary>
        protected void OnStarMapForSolarSystemUITaskStop(Task task)
        {
            UnRegisterStarMapForSolarSystemUITaskEvent();
            m_starMapForSolarSystemUITask = null;
        }

        /// <summary>
        /// Leaves the solar system map for the starfield. A positive id from the event is kept, and
        /// 0 falls back to the default orientation rule. Once the starfield is ready, the
        /// orientation flag turns off and the starfield is adopted and recorded.
        /// </summary>
        protected void OnBacktoStarfiledUITaskFromSolarSystemUITask(int orientedSSId, int questInstanceId, float fadeInEffectTimeLength = 0)
        {
            StarMapForStarfieldUITask.StartUITaskByDefault(GetOrientedSolarSyetemIdForStarMapForStarFiled(orientedSSId), 0, 0, GEBrushType.GEBrushType_Invalid,
                questInstanceId, fadeInEffectTimeLength, false, true, null, 0, 0,
                res =>
                {
                    if (!res)
                    {
                        ReturnToBasicUITaskWhenRequireDataFailed();
                    }
                },
                res =>
                {
                    m_useDefaultOrientedSolarSystemIdForStarMapForStarField = false;
                    SetCurrStarMapForStarfieldUITask(UIManager.Instance.FindUITaskWithName(ParamKeyStarMapForStarfieldUITask, true) as StarMapForStarfieldUITask, true);
                });
        }

        protected void OnStrikeForQuestFromSolarSystemUITask(ulong questInstanceId)
        {
            Debug.LogWarning(string.Format("OnStrikeForQuestFromSolarSystemUITask ENTER1!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!, Local = {0}, Global = {1}", m_isUIInputEnable, UITaskBase.IsGlobalUIInputEnable));
            // Strike requests are dropped while this task's UI input is disabled. The log lines
            // show the local and global input state around this check.
            if (!IsUIInputEnable)
                return;
            Debug.LogWarning("OnStrikeForQuestFromSolarSystemUITask ENTER2!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
            // The background snapshot lets the manager reopen the same map when the strike flow
            // resumes it.
            CommonStrikeUtil.StrikeForQuest(this, (int)questInstanceId, false, null, null, CreateStarMapUIBackgroundManager());
        }

        protected void OnStrikeForDelegateSignalFromSolarSystemUITask(ulong signalInstanceId, Action<bool> onEnd)
        {
            // Delegate signals need the character to stay with the mother ship. Otherwise a
            // message box about entering the station appears and onEnd gets false.
            if (!PlayerCtx.GetLBCharacter().IsStayWithMotherShip())
            {
                MsgBoxForEnterStationUITask.ShowMsgBoxForEnterStation(true, true, null);
                if(onEnd!=null)
                {
                    onEnd(false);
                }
                return;
            }

            // The map's main UI is hidden while the strike UI is shown. The close callback turns
            // input back on, shows the UI again and refreshes it for the strike result.
            m_starMapForSolarSystemUITask.ShowMainUI(false);

            ProjectXPlayerContext playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerCtx != null)
            {
                LBSignalBase signalInfo = playerCtx.GetLBSignal().GetSignalByInstanceId(signalInstanceId);
                SignalStrikeUITask.StartSignalStrikeUITask(signalInfo as LBSignalDelegateBase, onEnd,
                    () => { 
                        EnableUIInput(true);
                        m_starMapForSolarSystemUITask.ShowMainUI(true);
                        m_starMapForSolarSystemUITask.UpdateViewForStrikeEnd(); 
                    });
            }
        }

        /// <summary>
        /// This and the next strike handlers forward to CommonStrikeUtil with this manager as the
        /// source and a fresh background snapshot.
        /// </summary>
        protected void OnStrikeForPVPSignalFromSolarSystemUITask(ulong signalInstanceId)
        {
            CommonStrikeUtil.StrikeForPvpSignal(this, signalInstanceId, CreateStarMapUIBackgroundManager());
        }

        protected void OnStrikeForRescueFromSolarSystemUITask(LBPVPInvadeRescue lbRescueInfo)
        {
            CommonStrikeUtil.StrikeForResuce(this, lbRescueInfo.GetInstanceId(), lbRescueInfo.GetManualQuestSolarSystemId(), lbRescueInfo.GetManualQuestSceneInstanceId(), CreateStarMapUIBackgroundManager());
        }

        protected void OnStrikeForNormalNavigationInStation(NavigationNodeType navigationType, int destId, int solarSystemId, uint destSceneInstanceId)
        {
            CommonStrikeUtil.StrikeForCelestial(this, navigationType, destId, solarSystemId, destSceneInstanceId, CreateStarMapUIBackgroundManager());
        }

        void OnGuildSentrySignalStrikeButtonClick(GuildSentryInterestScene guildSentryInterestSceneuildSentry)
        {
            CommonStrikeUtil.StrikeForGuildSentrySignal(this, guildSentryInterestSceneuildSentry, CreateStarMapUIBackgroundManager());
        }

        protected void OnStrikeForAnotherSolarSysemWormholeInStation(int solarSystemId, ConfigDataWormholeStarGroupInfo wormholeInfo)
        {
            CommonStrikeUtil.StrikeForWormholeGateInOtherSolarSystem(this, solarSystemId, wormholeInfo, CreateStarMapUIBackgroundManager());
        }

        /// <summary>
        /// Ignored while input is disabled. Otherwise input is turned off for the redeploy flow,
        /// the solar system map hides its main UI unless paused, and redeploy starts with this
        /// intent to return to. UpdateView or OnNewIntent turns input back on.
        /// </summary>
        public void OnBaseRedeployInfoPanelClick()
        {
            if (!IsUIInputEnable)
                return;
            EnableUIInput(false);
            if (m_starMapForSolarSystemUITask != null && m_starMapForSolarSystemUITask.State != TaskState.Paused)
            {
                m_starMapForSolarSystemUITask.ShowMainUI(false);
            }
            BaseRedeployUITask.StartBaseRedeployUITaskForBaseRedeployProcessing(CurrentIntent);
        }

        public void OnStartRedeployButtonClick(GDBSolarSystemInfo solarSystemInfo, int spaceStationId)
        {
            if (!IsUIInputEnable)
                return;

            // Measures the jump distance from the mother ship's system to the chosen system. A
            // negative value stops here with a tip and leaves input enabled.
            int jumpDis = PlayerCtx.GetGDBHelper().CalcSolarSystemJumpDistance(PlayerCtx.GetLBMotherShipBasic().GetSolarSystemId(), solarSystemInfo.Id);
            if (jumpDis < 0)
            {
                TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_BaseShouldRedeployToSolarSytemCanArrived);
                return;
            }
            EnableUIInput(false);
            if (m_starMapForSolarSystemUITask != null && m_starMapForSolarSystemUITask.State != TaskState.Paused)
            {
                m_starMapForSolarSystemUITask.ShowMainUI(false);
            }
            BaseRedeployUITask.StartBaseRedeployUITaskForRedeployNeedStart(CurrentIntent, solarSystemInfo, spaceStationId, null);
        }


        protected void OnStrikrForSpaceSignal(SignalInfo signal)
        {
            CommonStrikeUtil.StrikeForSpaceSignal(this, signal, CreateStarMapUIBackgroundManager());
        }

        /// <summary>
        /// The starfield's strike and redeploy events go to the same handlers the solar system map
        /// uses.
        /// </summary>
        protected void RegisterStarMapForStarfieldUITaskEvent()
        {
            m_starMapForStarfieldUITask.EventOnStop += OnStarMapForStarfieldUITaskStop;
            m_starMapForStarfieldUITask.EventOnBackToMainUITask += OnBackToMainUITask;
            m_starMapForStarfieldUITask.EventOnBackToGalaxyUITask += OnStarMapForStarfieldUITaskBacktoGalaxyUITask;
            m_starMapForStarfieldUITask.EventOnBackToSolarSystemUITask += OnStarMapForStarfieldUITaskBacktoSolarSystemUITask;
            m_starMapForStarfieldUITask.EventOnSendToChatButtonClick += OnStarMapForStarfieldUITaskSendToChatButtonClick;
            m_starMapForStarfieldUITask.EventOnStrikeForCelestialOrBuildingOrGlobalScene += OnStrikeForNormalNavigationInStation;
            m_starMapForStarfieldUITask.EventOnBaseRedeployInfoPanelClick += OnBaseRedeployInfoPanelClick;
            m_starMapForStarfieldUITask.EventOnStartRedeployButtonClick += OnStartRedeployButtonClick;
        }

        protected void UnRegisterStarMapForStarfieldUITaskEvent()
        {
            m_starMapForStarfieldUITask.EventOnStop -= OnStarMapForStarfieldUITaskStop;
            m_starMapForStarfieldUITask.EventOnBackToMainUITask -= OnBackToMainUITask;
            m_starMapForStarfieldUITask.EventOnBackToGalaxyUITask -= OnStarMapForStarfieldUITaskBacktoGalaxyUITask;
            m_starMapForStarfieldUITask.EventOnBackToSolarSystemUITask -= OnStarMapForStarfieldUITaskBacktoSolarSystemUITask;
            m_starMapForStarfieldUITask.EventOnSendToChatButtonClick -= OnStarMapForStarfieldUITaskSendToChatButtonClick;
            m_starMapForStarfieldUITask.EventOnStrikeForCelestialOrBuildingOrGlobalScene -= OnStrikeForNormalNavigationInStation;
            m_starMapForStarfieldUITask.EventOnBaseRedeployInfoPanelClick -= OnBaseRedeployInfoPanelClick;
            m_starMapForStarfieldUITask.EventOnStartRedeployButtonClick -= OnStartRedeployButtonClick;
        }

        /// <summary>
        /// Same pattern as the solar system stop handler: unsubscribe first, then clear the field.
        /// </summary>
        protected void OnStarMapForStarfieldUITaskStop(Task task)
        {
            UnRegisterStarMapForStarfieldUITaskEvent();
            m_starMapForStarfieldUITask = null;
        }

        /// <summary>
        /// The galaxy map starts synchronously in normal mode and is adopted at once.
        /// </summary>
        protected void OnStarMapForStarfieldUITaskBacktoGalaxyUITask()
        {
            StarMapForGalaxyUITask starMapForGalaxyUITask = StarMapForGalaxyUITask.StartStarMapForGalaxyUITask(StarMapForGalaxyUITask.StarMapForGalaxyMode_NormalMode);
            SetCurrStarMapForGalaxyUITask(starMapForGalaxyUITask);
        }

        /// <summary>
        /// When fromGuild is true, the guild map opens, using only the system id and fade time.
        /// Otherwise the solar system map gets every argument. Either map is adopted only on
        /// success.
        /// </summary>
        protected void OnStarMapForStarfieldUITaskBacktoSolarSystemUITask(string mode, int solarSystemId, StarMapForSolarSystemUITask.SignalAutoScanIntent autoScanIntent, StarMapForSolarSystemUITask.RepeatableUserGuideIntent repeatableUserGuideIntent, float fadeInTimeLength, bool fromGuild, string defaultSelectedTab)
        {
            if (fromGuild)
            {
                StarMapForGuildUITask.StartStarMapForGuildUITask(solarSystemId, false, fadeInTimeLength, (res) =>
                {
                    if (res)
                    {

                        // typeof(...).Name gives the same string as ParamKeyStarMapForGuildUITask.
                        SetCurrStarMapForGuildUITask(UIManager.Instance.FindUITaskWithName(typeof(StarMapForGuildUITask).Name, true) as StarMapForGuildUITask);
                    }
                    else
                    {
                        ReturnToBasicUITaskWhenRequireDataFailed();
                    }
                });
            }
            else
            {
                StarMapForSolarSystemUITask.StartStarMapForSolarSystemUITask(mode, solarSystemId, autoScanIntent, fadeInTimeLength, repeatableUserGuideIntent, defaultSelectedTab, (res) =>
                {
                    if (!res)
                    {
                        ReturnToBasicUITaskWhenRequireDataFailed();
                    }
                    else
                    {
                        SetCurrStarMapForSolarSystemUITask(UIManager.Instance.FindUITaskWithName(ParamKeyStarMapForSolarSystemUITask, true) as StarMapForSolarSystemUITask);
                    }
                });
            }

        }

        protected void OnStarMapForStarfieldUITaskSendToChatButtonClick(GDBSolarSystemInfo solarSystemInfo)
        {
            // The manager pauses before the chat sender opens over it.
            Pause();

            ProjectXPlayerContext playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerCtx != null)
            {
                // The location message carries the sender's profile and the chosen system. Its
                // position uses the system's galaxy X and Z coordinates, with Y fixed at 0.
                ChatContentLocation loc = new ChatContentLocation
                {
                    m_playerInfo = 
                    {
                        m_name = playerCtx.m_playerName,
                        m_gameUserId = playerCtx.m_gameUserId,
                        m_level = playerCtx.GetLBCharacter().GetLevel(),
                        m_guildCodeName = playerCtx.GetLBGuild().GetGuildCodeName(),
                        m_guildId = playerCtx.GetLBGuild().GetGuildId(),
                        m_avatarId = playerCtx.m_avatarId,
                        m_profession = playerCtx.m_profession
                    },
                    m_srcType = ChatSrcType.Player,
                    m_isRead = false,
                    m_contentType = ChatContentType.Location,
                    m_solarSystemId = solarSystemInfo.Id,
                    m_location = new Vector3D((double)solarSystemInfo.GLocationX, 0.0, (double)solarSystemInfo.GLocationZ),
                };

                // PrevTaskIntent is set to the manager's intent so the chat task returns here. A
                // failed start is only logged.
                UIIntentReturnable uiIntent = new UIIntentReturnable(m_currIntent, "ChatLinkSendUITask")
                {
                    PrevTaskIntent = m_currIntent
                };
                uiIntent.SetParam("ChatInfo", loc);
                UITaskBase ret = UIManager.Instance.StartUITask(uiIntent, true, false, null, null);
                if (ret == null)
                {
                    UnityEngine.Debug.LogError("Start ChatLinkSendUITask fail");
                }
            }
        }

        protected void RegisterStarMapForGalaxyUITaskEvent()
        {
            m_starMapForGalaxyUITask.EventOnStop += OnStarMapForGalaxyUITaskStop;
            m_starMapForGalaxyUITask.EventOnBackToMainUITask += OnBackToMainUITask;
            m_starMapForGalaxyUITask.EventOnBacktoStarfieldUITask += OnBacktoStarfieldUITask;
        }

        protected void UnRegisterStarMapForGalaxyUITaskEvent()
        {
            m_starMapForGalaxyUITask.EventOnStop -= OnStarMapForGalaxyUITaskStop;
            m_starMapForGalaxyUITask.EventOnBackToMainUITask -= OnBackToMainUITask;
            m_starMapForGalaxyUITask.EventOnBacktoStarfieldUITask -= OnBacktoStarfieldUITask;
        }

        /// <summary>
        /// Same unsubscribe-then-clear pattern as the other stop handlers.
        /// </summary>
        protected void OnStarMapForGalaxyUITaskStop(Task task)
        {
            UnRegisterStarMapForGalaxyUITaskEvent();
            m_starMapForGalaxyUITask = null;
        }

        /// <summary>
        /// Goes from the galaxy map to a starfield centred on the chosen solar system with the
        /// security-level brush, and records it as the last map. The orientation flag is left
        /// unchanged.
        /// </summary>
        protected void OnBacktoStarfieldUITask(GDBStarfieldsInfo starfieldInfo, int solarSystemId)
        {
            StarMapForStarfieldUITask.StartUITaskByDefault(solarSystemId, 0, 0, GEBrushType.GEBrushType_SecurityLevel,
                0, 0, false, false, null, 0, 0,
                res =>
                {
                    if (!res)
                    {
                        ReturnToBasicUITaskWhenRequireDataFailed();
                    }
                },
                res =>
                {
                    SetCurrStarMapForStarfieldUITask(UIManager.Instance.FindUITaskWithName(ParamKeyStarMapForStarfieldUITask, true) as StarMapForStarfieldUITask, true);
                });
        }

        protected void RegisterStarMapForGuildUITaskEvent()
        {
            m_starMapForGuildUITask.EventOnStop += OnStarMapForGuildUITaskStop;
            m_starMapForGuildUITask.EventOnBackToMainTask += OnBackToMainUITask;
            m_starMapForGuildUITask.EventOnBackToStarfieldUITask += OnBacktoStarfiledUITaskFromGuildUITask;
            m_starMapForGuildUITask.EventOnStrikeForBuildingGlobalScene += OnStrikeForNormalNavigationInStation;
            m_starMapForGuildUITask.EventOnOpenGuildSovereignBattleUITask += OnOpenGuildSovereignBattleUITask;
            m_starMapForGuildUITask.EventOnOpenGuildAction += OnOpenGuildAction;
            m_starMapForGuildUITask.EventOnGotoGuildProduceUITask += OnGotoGuildProduceUITask;
        }

        protected void UnRegisterStarMapForGuildUITaskEvent()
        {
            m_starMapForGuildUITask.EventOnStop -= OnStarMapForGuildUITaskStop;
            m_starMapForGuildUITask.EventOnBackToMainTask -= OnBackToMainUITask;
            m_starMapForGuildUITask.EventOnBackToStarfieldUITask -= OnBacktoStarfiledUITaskFromGuildUITask;
            m_starMapForGuildUITask.EventOnStrikeForBuildingGlobalScene -= OnStrikeForNormalNavigationInStation;
            m_starMapForGuildUITask.EventOnOpenGuildSovereignBattleUITask -= OnOpenGuildSovereignBattleUITask;
            m_starMapForGuildUITask.EventOnOpenGuildAction -= OnOpenGuildAction;
            m_starMapForGuildUITask.EventOnGotoGuildProduceUITask -= OnGotoGuildProduceUITask;
        }

        /// <summary>
        /// Same unsubscribe-then-clear pattern as the other stop handlers.
        /// </summary>
        protected void OnStarMapForGuildUITaskStop(Task task)
        {
            UnRegisterStarMapForGuildUITaskEvent();
            m_starMapForGuildUITask = null;
        }

        /// <summary>
        /// Goes back from the guild map with isGuild set to true. The orientation id is used as
        /// given, without the default rule.
        /// </summary>
        protected void OnBacktoStarfiledUITaskFromGuildUITask(int orientedSSId, float fadeInEffectTimeLength = 0)
        {
            StarMapForStarfieldUITask.StartUITaskByDefault(orientedSSId, 0, 0, GEBrushType.GEBrushType_Invalid,
                0, fadeInEffectTimeLength, true, false, null, 0, 0,
                res =>
                {
                    if (!res)
                    {
                        ReturnToBasicUITaskWhenRequireDataFailed();
                    }
                },
                res =>
                {
                    SetCurrStarMapForStarfieldUITask(UIManager.Instance.FindUITaskWithName(ParamKeyStarMapForStarfieldUITask, true) as StarMapForStarfieldUITask, true);
                });
        }

        protected void OnOpenGuildSovereignBattleUITask(int solarSystemId, GuildSolarSystemInfoClient guildSolarSystemInfo, Action closePanelCallBack)
        {
            GuildSovereignBattleStartUITask.StartGuildWarUITask(m_currIntent, solarSystemId, closePanelCallBack);
        }

        protected void OnOpenGuildAction()
        {
            ProjectXPlayerContext playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            LogicBlockGuildClient lbGuild = playerCtx.GetLBGuild();
            // Only members with the guild action admin permission continue. Everyone else gets a
            // tip.
            if(!lbGuild.CheckGuildPermission(GuildPermission.GuildPermission_GuildActionAdmin))
            {
                TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_NoPermissionIssueGuildAction);
                return;
            }

            UITaskBase starMapForGuildTask = UIManager.Instance.FindUITaskWithName(ParamKeyStarMapForGuildUITask, true);
            StarMapForGuildUITask starMapTask = starMapForGuildTask as StarMapForGuildUITask;
            // The guild map hides its panel first. Only on success does the guild action start,
            // with the manager intent, the map's Pause callback and a background snapshot.
            starMapTask.HideMainPanel((starRet) =>
            {
                if (starRet)
                {
                    GuildActionUITask.StartTaskWithPrepare("ModeInStarMap", CurrentIntent, starMapTask.SolarSystemID, starMapTask.Pause, null, CreateStarMapUIBackgroundManager());
                }
            });
        }

        protected void OnGotoGuildProduceUITask(ulong buildingInstanceId)
        {
            // The manager pauses only after the produce task reports success. A failed start
            // leaves the map as it was.
            GuildProduceUITask.StartGuildProduceUITaskWithPrepare(null, (res) =>
            {
                if (res)
                {
                    Pause();
                }
            }, buildingInstanceId);
        }

        /// <summary>
        /// Refreshing the view turns input back on after the redeploy handlers turned it off.
        /// </summary>
        protected override void UpdateView()
        {
            EnableUIInput(true);
        }

        protected override LayerDesc[] LayerDescArray
        {
            get { return m_layerDescArray; }
        }

        protected override UIControllerDesc[] UICtrlDescArray
        {
            get { return m_uiCtrlDescArray; }
        }

        /// <summary>
        /// Read anew on each access, so it follows the current login. It is null when the context
        /// is not a ProjectXPlayerContext.
        /// </summary>
        static ProjectXPlayerContext PlayerCtx => GameManager.Instance.PlayerContext as ProjectXPlayerContext;
    }
}
