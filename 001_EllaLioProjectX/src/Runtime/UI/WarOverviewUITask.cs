/*
 * Shows a guild war overview panel for one battle report. ShowWarOverviewPanel starts the task if
 * it does not exist yet. When that first pipeline ends, it runs a second pipeline through
 * ShowWarOverviewPanelInternal, which carries the report and an immediate flag. UpdateDataCache
 * reads both values from the intent, CollectAllDynamicResForLoad gathers the two guild logos, and
 * UpdateView sends the report and loaded resources to the controller before playing show effects.
 * The first pipeline ends in Pause via m_isTaskInit, and HideWarOverviewPanel plays a hide process
 * and then pauses again. Clicks from the controller arrive on private handlers and are forwarded
 * through the public Action fields.
 */
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class WarOverviewUITask : UITaskBase
    {
        /// <summary>
        /// Outside listeners subscribe to these actions. The private handlers near the end of the
        /// class invoke them only when they are non-null.
        /// </summary>
        public Action EventOnShareButtonClick;
        public Action<int> EventOnWarSolarSystemNameButtonClick;
        public Action EventOnBattleStatusEnd;
        public Action<uint, bool> EventOnGuildNameClick;
        /// <summary>
        /// Set in UpdateView on the initial pipeline and cleared in PostUpdateView, so the task
        /// pauses exactly once after it is first built.
        /// </summary>
        bool m_isTaskInit = false;

        public const string ParamKey_GuildBattleReportInfo = "GuildBattleReportInfo";
        /// <summary>
        /// Cleared at the start of every UpdateDataCache and refilled from the intent. Resource
        /// collection and the click handlers read its fields directly.
        /// </summary>
        GuildBattleReportInfo m_battleReportinfo = null;
        
        WarOverviewUIController m_mainCtrl;

        /// <summary>
        /// The only layer of this task; its name must match m_attachLayerName in the controller
        /// description below.
        /// </summary>
        LayerDesc[] m_layerDescArray = new LayerDesc[]
        {
            new LayerDesc()
            {
                m_layerName = "WarOverviewUILayer",
                m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/Guild_ABS/War/GuildPandectUIPrefab.prefab",
                m_isUILayer = true,
            },
        };

        /// <summary>
        /// Being the only entry, this description yields m_uiCtrlArray[0], which
        /// InitAllUIControllers casts to WarOverviewUIController.
        /// </summary>
        UIControllerDesc[] m_uiCtrlDescArray = new UIControllerDesc[]
        {
            new UIControllerDesc()
            {
                m_attachLayerName = "WarOverviewUILayer",
                m_attachPath = "GuildPandectUIPrefab",
                m_ctrlTypeDNName = new EllaLio.ZendaNex.Runtime.TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.WarOverviewUIController"),
                m_ctrlName = "GuildLostReportUIController",
            },
        };

        public WarOverviewUITask(string name)
            : base(name)
        {

        }
        
        public const string TaskName = "WarOverviewUITask";
        /// <summary>
        /// Each value is cast to int and used as an update-mask index on the current pipeline
        /// context.
        /// </summary>
        protected enum PipeLineStateMaskType
        {
            IsImmediate,
        }

        public static string ParamKey_IsImmediate = "IsImmediate";

        /// <summary>
        /// The intent carries only the report. ParamKey_IsImmediate is not set here, so
        /// UpdateDataCache does not enable the immediate mask on this first pipeline.
        /// </summary>
        public static WarOverviewUITask StartWarOverviewUITask(GuildBattleReportInfo reportInfo, Action onResLoadEnd, Action<bool> onPipelineEnd)
        {
            var intent = new UIIntentCustom(TaskName, null);
            intent.SetParam(ParamKey_GuildBattleReportInfo, reportInfo);
            return UIManager.Instance.StartUITask(intent, true, false, onResLoadEnd, onPipelineEnd) as WarOverviewUITask;
        }

        /// <summary>
        /// With no task yet, the start's pipeline-end callback runs the internal show call, so the
        /// panel is built and paused first and then shown by a second pipeline with isImmediate
        /// applied.
        /// </summary>
        public static void ShowWarOverviewPanel(GuildBattleReportInfo reportInfo, bool isImmediate, Action<bool> onEnd)
        {
            var task = UIManager.Instance.FindUITaskWithName(TaskName, true) as WarOverviewUITask;
            if (task == null)
            {
                WarOverviewUITask.StartWarOverviewUITask(reportInfo, null, (res) =>
                {
                    // The callback only receives a bool, so the task is looked up again by name.
                    var tsk = UIManager.Instance.FindUITaskWithName(TaskName, true) as WarOverviewUITask;
                    tsk.ShowWarOverviewPanelInternal(reportInfo, isImmediate, onEnd);
                });
            }
            else
            {
                task.ShowWarOverviewPanelInternal(reportInfo, isImmediate, onEnd);
            }
        }

        /// <summary>
        /// A missing or non-running task counts as already hidden, and onEnd gets true at once.
        /// </summary>
        public static void HideWarOverviewPanel(bool isImmediate, Action<bool> onEnd)
        {
            var task = UIManager.Instance.FindUITaskWithName(TaskName, true) as WarOverviewUITask;
            if (task == null
                || task.State != ZendaNex.Runtime.TaskNs.Task.TaskState.Running)
            {
                if (onEnd != null)
                {
                    onEnd(true);
                }

                return;
            }

            task.HideOverviewPanelInternal(isImmediate, onEnd);
        }

        /// <summary>
        /// Does nothing until InitAllUIControllers has assigned the controller.
        /// </summary>
        public void SetPanelPosition(Vector3 position)
        {
            if (m_mainCtrl != null)
            {
                m_mainCtrl.SetPanelPosition(position);
            }
        }

        /// <summary>
        /// Only a layer currently in the stack is moved to the top.
        /// </summary>
        public void BringLayerToTop()
        {
            if (MainLayer != null
                && MainLayer.State == ZendaNex.Runtime.Scene.SceneLayerBase.LayerState.InStack)
            {
                ZendaNex.Runtime.Scene.SceneManager.Instance.BringLayerToTop(MainLayer as ZendaNex.Runtime.Scene.UISceneLayer);
            }
        }

        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            return base.OnStart(intent, onPipelineEnd);
        }

        /// <summary>
        /// The layer is pushed back before the base resume if it is not in the stack, so a resumed
        /// panel is visible again.
        /// </summary>
        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            if (MainLayer.State != ZendaNex.Runtime.Scene.SceneLayerBase.LayerState.InStack)
            {
                ZendaNex.Runtime.Scene.SceneManager.Instance.PushLayer(MainLayer);
            }

            return base.OnResume(intent, onPipelineEnd);
        }

        /// <summary>
        /// Removes the six handlers added in InitAllUIControllers, so the controller no longer
        /// calls into a stopped task.
        /// </summary>
        protected override void OnStop()
        {
            if (m_mainCtrl != null)
            {
                m_mainCtrl.EventOnShareButtonClick -= OnShareButtonClick;
                m_mainCtrl.EventOnTipBGButtonClick -= OnTipBGButtonClick;
                m_mainCtrl.EventOnGuildBattleStatusItemClick -= OnGuildBattleStatusItemClick;
                m_mainCtrl.EventOnWarSolarSystemNameButtonClick -= OnWarSolarSystemNameButtonClick;
                m_mainCtrl.EventOnBattleStatusEnd -= OnBattleStatusEnd;
                m_mainCtrl.EventOnGuildNameClick -= OnGuildNameClick;
            }

            base.OnStop();
        }

        protected override bool IsNeedUpdateDataCache()
        {
            return true;
        }

        /// <summary>
        /// The report and immediate flag are re-read from the intent on each pipeline. Without a
        /// UIIntentCustom, the report stays null.
        /// </summary>
        protected override void UpdateDataCache()
        {
            //先清理掉之前的缓存数据
            m_battleReportinfo = null;

            var intentCustom = CurrentIntent as UIIntentCustom;
            if (intentCustom == null)
            {
                return;
            }

            // The mask is enabled only when the flag is true. IsPipelineStateMaskNeedUpdate later
            // reads it back in UpdateView.
            if (intentCustom.GetStructParam<bool>(ParamKey_IsImmediate))
            {
                EnablePipelineStateMask(PipeLineStateMaskType.IsImmediate);
            }

            object reportInfoParam;

            if (intentCustom.TryGetParam(ParamKey_GuildBattleReportInfo, out reportInfoParam))
            {
                m_battleReportinfo = reportInfoParam as GuildBattleReportInfo;
            }
        }

        protected override bool IsNeedLoadDynamicRes()
        {
            return true;
        }

        /// <summary>
        /// Collects the defender logo (NPC logo by config id, or the guild's logo info) and then
        /// the attacker logo into one list.
        /// </summary>
        protected override List<string> CollectAllDynamicResForLoad()
        {
            var retList = new List<string>();

            if (GuildUIHelper.IsNpcDefender(m_battleReportinfo))
            {
                GuildUIHelper.GetNpcLogoResPath(m_battleReportinfo.m_npcGuildConfigId, retList, null);
            }
            else
            {
                GuildUIHelper.GetLogoResByLogoInfo(m_battleReportinfo.m_defenderGuildInfo.m_logoInfo, retList);
            }

            GuildUIHelper.GetLogoResByLogoInfo(m_battleReportinfo.m_attackerGuildInfo.m_logoInfo, retList);

            return retList;
        }

        /// <summary>
        /// The base call builds the controllers first; only then can the first one be taken and its
        /// events wired.
        /// </summary>
        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();
            if (m_uiCtrlArray.Length > 0)
            {
                m_mainCtrl = m_uiCtrlArray[0] as WarOverviewUIController;
            }

            if (m_mainCtrl != null)
            {
                m_mainCtrl.EventOnShareButtonClick += OnShareButtonClick;
                m_mainCtrl.EventOnTipBGButtonClick += OnTipBGButtonClick;
                m_mainCtrl.EventOnGuildBattleStatusItemClick += OnGuildBattleStatusItemClick;
                m_mainCtrl.EventOnWarSolarSystemNameButtonClick += OnWarSolarSystemNameButtonClick;
                m_mainCtrl.EventOnBattleStatusEnd += OnBattleStatusEnd;
                m_mainCtrl.EventOnGuildNameClick += OnGuildNameClick;
            }
        }

        /// <summary>
        /// Pushes the report and m_dynamicResCacheDict into the controller on every pipeline.
        /// </summary>
        protected override void UpdateView()
        {
            m_mainCtrl.UpdateWarOverviewPanelInfo(m_battleReportinfo, m_dynamicResCacheDict);

            //淡入
            if (m_currPipeLineCtx.m_isInitPipeLine
                || m_currPipeLineCtx.m_isTaskResume)
            {
                var effectInfo = new UIPlayingEffectInfo(m_mainCtrl.PanelStateCtrl, "Show", false, true);
                var showProcess = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, effectInfo);
                PlayUIProcess(showProcess, true, null, false);
            }
            // True only when UpdateDataCache enabled the mask on this pipeline.
            var isImmediate = IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsImmediate);

            // On resume, the panel show process also plays, honouring isImmediate. An initial
            // build only marks m_isTaskInit for PostUpdateView.
            if (m_currPipeLineCtx.m_isTaskResume)
            {
                var process = m_mainCtrl.GetPanelShowOrHideProcess(true, isImmediate);
                PlayUIProcess(process, true, null, false);
            }
            else if (m_currPipeLineCtx.m_isInitPipeLine)
            {
                m_isTaskInit = true;            }
        }

        /// <summary>
        /// After the initial build the task pauses instead of running the base step, and the flag
        /// is cleared so later pipelines take the base path.
        /// </summary>
        protected override void PostUpdateView()
        {
            if (m_isTaskInit)
            {
                Pause();
                m_isTaskInit = false;
            }
            else
            {
                base.PostUpdateView();
            }
        }

        #region 打开详情界面内部调用
        /// <summary>
        /// Writes the report and flag into the current intent and starts the task again with it.
        /// UpdateDataCache then sees both, and UpdateView takes its resume branch when the pipeline
        /// is a resume.
        /// </summary>
        public void ShowWarOverviewPanelInternal(GuildBattleReportInfo reportInfo, bool isImmediate, Action<bool> onEnd)
        {
            var intentCustom = CurrentIntent as UIIntentCustom;
            intentCustom.SetParam(ParamKey_GuildBattleReportInfo, reportInfo);
            intentCustom.SetParam(ParamKey_IsImmediate, isImmediate);
            UIManager.Instance.StartUITask(intentCustom, false, false, null, onEnd);
        }
        #endregion

        #region 关闭详情界面内部调用
        /// <summary>
        /// Plays the hide process and pauses in its completion callback, then passes the process
        /// result to onEnd.
        /// </summary>
        public void HideOverviewPanelInternal(bool isImmediate, Action<bool> onEnd)
        {
            var process = m_mainCtrl.GetPanelShowOrHideProcess(false, isImmediate);
            PlayUIProcess(process, true, (p, res) =>
            {
                Pause();
                if (onEnd != null)
                {
                    onEnd(res);
                }
            }, false);
        }
        #endregion

        /// <summary>
        /// Checks the mask index that EnablePipelineStateMask set on this pipeline's context.
        /// </summary>
        protected bool IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType state)
        {
            return m_currPipeLineCtx.IsNeedUpdate((int)state);
        }

        protected void EnablePipelineStateMask(PipeLineStateMaskType state)
        {
            m_currPipeLineCtx.AddUpdateMask((int)state);
        }

        void OnShareButtonClick()
        {
            if (EventOnShareButtonClick != null)
            {
                EventOnShareButtonClick();
            }
        }

        /// <summary>
        /// A click on the tip background only closes the tip panel; nothing is forwarded outside.
        /// </summary>
        void OnTipBGButtonClick()
        {
            m_mainCtrl.HideGuildBattleTipPanel();
        }

        #region 详情界面UI回调
        /// <summary>
        /// The tip panel is closed before listeners hear that the battle status ended.
        /// </summary>
        void OnBattleStatusEnd()
        {
            m_mainCtrl.HideGuildBattleTipPanel();
            if (EventOnBattleStatusEnd != null)
            {
                EventOnBattleStatusEnd();
            }
        }

        /// <summary>
        /// Passes the clicked status together with the report's current status and its start and
        /// end times to the tip panel.
        /// </summary>
        void OnGuildBattleStatusItemClick(GuildBattleStatus status)
        {
            m_mainCtrl.ShowGuildBattleTipPanel(status, m_battleReportinfo.m_status, m_battleReportinfo.m_currStatusStartTime, m_battleReportinfo.m_currStatusEndTime);
        }

        /// <summary>
        /// Forwards the report's solar system id rather than anything from the controller.
        /// </summary>
        void OnWarSolarSystemNameButtonClick()
        {
            if (EventOnWarSolarSystemNameButtonClick != null)
            {
                EventOnWarSolarSystemNameButtonClick(m_battleReportinfo.m_solarSystemId);
            }
        }

        /// <summary>
        /// isDefend selects the side. For an NPC defender, the config id is cast to uint and isNpc
        /// is true; otherwise the guild field is sent and isNpc stays false. For example, an NPC
        /// defender with config id 7 yields (7, true), while any attacker click yields (attacker
        /// guild, false).
        /// </summary>
        void OnGuildNameClick(bool isDefend)
        {
            if (EventOnGuildNameClick != null)
            {
                var isNpc = false;

                uint guild = 0;
                if (isDefend)
                {
                    isNpc = GuildUIHelper.IsNpcDefender(m_battleReportinfo);
                    guild = isNpc
                        ? (uint)m_battleReportinfo.m_npcGuildConfigId
                        : m_battleReportinfo.m_defenderGuildInfo.m_guild;
                }
                else
                {
                    guild = m_battleReportinfo.m_attackerGuildInfo.m_guild;
                }

                EventOnGuildNameClick(guild, isNpc);
            }
        }
        #endregion


        /// <summary>
        /// The base task reads these properties to create the layer and controller described above.
        /// </summary>
        protected override LayerDesc[] LayerDescArray { get { return m_layerDescArray; } }
        protected override UIControllerDesc[] UICtrlDescArray { get { return m_uiCtrlDescArray; } }
    }
}
