/*
 * Runs a window in which the player views and sets one of two times, the guild battle
 * reinforcement end time or the guild mining balance time, chosen by the intent's TargetMode.
 * Before start, mining mode sends a balance-time info request and reports success only if it
 * returns OK, while war mode reads the guild info already on the client. UpdateView shows the
 * panel and pushes the stored hour and minute into the controller. The Yes button sends the
 * controller's chosen time with the request task for the mode; a successful Yes, or No, hides the
 * panel, pauses this task and returns to the previous UI task.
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

namespace EllaLio.ProjectX.Runtime.UI
{
    public sealed class GuidMiningAndWarBoxUITask : GuildUITaskBase
    {
        /// <summary>
        /// Mode keys compared with UIIntent.TargetMode; m_targetMode holds one of them, so at most
        /// one time branch runs.
        /// </summary>
        public static readonly string ShowWarTime = "ShowWarTime";
        public static readonly string ShowMiningTime = "ShowMiningTime";
        /// <summary>
        /// Keeps its previous value, null on first start, when the intent's TargetMode matches
        /// neither key.
        /// </summary>
        string m_targetMode;

        GuildMiningAndWarBoxUIController m_guildMiningAndWarBoxUIController;

        readonly UITaskBase.LayerDesc[] m_layerDescArray;
        readonly UITaskBase.UIControllerDesc[] m_uiCtrlDescArray;


        public GuidMiningAndWarBoxUITask(string name)
            : base(typeof(GuidMiningAndWarBoxUITask).Name)
        {
            // One UI layer loaded from this prefab; the controller below is attached at path './'
            // in that layer.
            m_layerDescArray = new LayerDesc[] { new LayerDesc("MiningAndWarBoxUILayer", "Assets/GameProject/RuntimeAssets/UI/Prefabs/Guild_ABS/MiningAndWarBoxUIPrefab.prefab") { m_isUILayer = true } };
            m_uiCtrlDescArray = new UIControllerDesc[] { new UIControllerDesc("MiningAndWarBoxUILayer", "GuildMiningAndWarBoxUIController") { m_attachPath = "./" } };
        }


        public override void PrepareForStartOrResume(UIIntent intent, Action<bool> onPrepareEnd)
        {
            var targetIntent = intent;
            // Any other TargetMode leaves m_targetMode unchanged, and GetListData then treats it
            // like war mode.
            if (targetIntent.TargetMode == ShowMiningTime)
            {
                m_targetMode = ShowMiningTime;
            }
            else if (targetIntent.TargetMode == ShowWarTime)
            {
                m_targetMode = ShowWarTime;
            }
            // Preparation finishes through onPrepareEnd from GetListData, possibly later, after a
            // server round trip.
            GetListData(onPrepareEnd);
        }

        /// <summary>
        /// The blur turned on here is turned off in OnStop and OnPause and turned on again in
        /// OnResume.
        /// </summary>
        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            //背景
            SceneManager.Instance.Enable3DLayerBlur(true);
            return base.OnStart(intent, onPipelineEnd);
        }

        protected override void OnStop()
        {
            //背景
            SceneManager.Instance.Enable3DLayerBlur(false);
            base.OnStop();
        }

        protected override void OnPause()
        {
            //背景
            SceneManager.Instance.Enable3DLayerBlur(false);
            base.OnPause();
        }

        /// <summary>
        /// MainLayer is pushed back only when it isn't InStack, so a resume never pushes it twice.
        /// </summary>
        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            //恢复的相机UI层
            if (MainLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(MainLayer);
            }
            SceneManager.Instance.Enable3DLayerBlur(true);
            return base.OnResume(intent, onPipelineEnd);
        }


        /// <summary>
        /// No cached data or dynamic resources are used; the only data load is the request in
        /// GetListData.
        /// </summary>
        protected override bool IsNeedUpdateDataCache()
        {
            return false;
        }

        protected override void UpdateDataCache()
        {
        }

        protected override bool IsNeedLoadDynamicRes()
        {
            return false;
        }

        protected override List<string> CollectAllDynamicResForLoad()
        {
            return null;
        }

        protected override void InitLayerStateOnLoadAllResCompleted()
        {
            base.InitLayerStateOnLoadAllResCompleted();
        }

        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();
            AutomationInitUIControllers();
        }

        /// <summary>
        /// Takes the first controller; if it isn't a GuildMiningAndWarBoxUIController, the field
        /// stays null and no button listeners are attached.
        /// </summary>
        void AutomationInitUIControllers()
        {
            if (m_uiCtrlArray.Length >= 1)
            {
                m_guildMiningAndWarBoxUIController =
                    m_uiCtrlArray[0] as GuildMiningAndWarBoxUIController;
            }
            if (m_guildMiningAndWarBoxUIController != null)
            {
                m_guildMiningAndWarBoxUIController.SetButtonClickListener("CloseDetailInfoPanelButton", OnCloseDetailInfoPanelButtonClick);
                m_guildMiningAndWarBoxUIController.SetButtonClickListener("OpenDetailInfoPanelButton", OnOpenDetailInfoPanelButtonClick);
                m_guildMiningAndWarBoxUIController.SetButtonClickListener("YesButton", OnYesButtonClick);
                m_guildMiningAndWarBoxUIController.SetButtonClickListener("NoButton", OnNoButtonClick);
            }
        }

        protected override void UpdateView()
        {
            // On first show or resume, the UpdateTime mask is set so the time block below also
            // runs in this same call.
            if (m_currPipeLineCtx.m_isInitPipeLine || m_currPipeLineCtx.m_isTaskResume)
            {
                EnablePipelineStateMask(PipeLineStateMaskType.UpdateTime);
                // Main panel and detail panel effects run in parallel; the detail panel gets the
                // same all-false arguments as OnCloseDetailInfoPanelButtonClick, so it starts in
                // the state the close button leaves it in.
                var pipelineProcess = UIProcessFactory.CreateCommonUIStateEffectProcess(
                    UIProcess.ProcessExecMode.Parallel);
                //-- Main
                pipelineProcess.AddChild(m_guildMiningAndWarBoxUIController.GetMainUIProcess(
                    true, m_targetMode == ShowMiningTime, false, false));
                //-- 详情板块
                pipelineProcess.AddChild(m_guildMiningAndWarBoxUIController.GetDetailInfoUIProcess(
                    false, false, false, false));
                PlayUIProcess(pipelineProcess, true, null);
            }
            // Also reached after a rejected set request, through the mask set in OnYesButtonClick.
            if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.UpdateTime))
            {
                if (m_targetMode == ShowWarTime)
                {
                    var projectXPlayerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                    if (projectXPlayerContext != null)
                    {
                        // No guild or no ProjectXPlayerContext leaves the controller's time as it
                        // was.
                        var guild = projectXPlayerContext.GetLBGuild();
                        if (guild != null)
                        {
                            // War mode reads the reinforcement end time from the guild base info
                            // already held by the client; no request is made for it.
                            int hour = guild.GetGuildBaseInfo().m_reinforcementEndHour;
                            int min = guild.GetGuildBaseInfo().m_reinforcementEndMinuts;
                            m_guildMiningAndWarBoxUIController.SetTime(hour, min);
                        }
                    }
                }
                if (m_targetMode == ShowMiningTime)
                {
                    var projectXPlayerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                    if (projectXPlayerContext != null)
                    {
                        var guild = projectXPlayerContext.GetLBGuild();
                        if (guild != null)
                        {
                            // Mining mode reads the guild's balance time, which GetListData
                            // requested from the server before start.
                            int hour = guild.GetGuildMiningBalanceTimeHour();
                            int min = guild.GetGuildMiningBalanceTimeMinute();
                            m_guildMiningAndWarBoxUIController.SetTime(hour, min);
                        }
                    }
                }
            }
        }

        protected override void PostUpdateView()
        {
        }

        /// <summary>
        /// Completes preparation: mining mode reports true only after the info request finishes
        /// without a network error and with ErrorCodes.OK, and a non-OK code also shows an error
        /// tip. Other modes report true at once.
        /// </summary>
        void GetListData(Action<bool> onPrepareEnd)
        {
            if (m_targetMode == ShowMiningTime)
            {
                GuildMiningBalanceTimeInfoReqNetTask netTask = new GuildMiningBalanceTimeInfoReqNetTask();
                // netTask and the task argument are the same object, so either can be read here.
                netTask.EventOnStop += (Task task) =>
                {
                    GuildMiningBalanceTimeInfoReqNetTask netTaskI = (GuildMiningBalanceTimeInfoReqNetTask)task;
                    if (netTaskI.IsNetworkError)
                    {
                        if (onPrepareEnd != null)
                        {
                            onPrepareEnd(false);
                        }
                    }
                    else
                    {
                        if (netTask.m_result != (int)ErrorCodes.OK)
                        {
                            TipWindowUITask.ShowTipWindowWithErrorCode(netTask.m_result);
                            if (onPrepareEnd != null)
                            {
                                onPrepareEnd(false);
                            }
                        }
                        else
                        {
                            if (onPrepareEnd != null)
                            {
                                onPrepareEnd(true);
                            }
                        }
                    }
                };
                // The listener is attached before Start() so the stop is observed.
                netTask.Start();
            }
            else
            {
                // Called without a null check, so a non-null onPrepareEnd is required when not in
                // mining mode.
                onPrepareEnd(true);
            }
        }


        /// <summary>
        /// Sends the hour and minute currently selected in the controller, using the request task
        /// for the current mode.
        /// </summary>
        void OnYesButtonClick(UIControllerBase controllerBase)
        {
            if(m_targetMode == ShowWarTime)
            {
                GuildBattleReinforcementEndTimeSetReqNetTask netTask = new GuildBattleReinforcementEndTimeSetReqNetTask(
                    m_guildMiningAndWarBoxUIController.m_hour, m_guildMiningAndWarBoxUIController.m_minute);
                netTask.EventOnStop += (Task task) =>
                {
                    GuildBattleReinforcementEndTimeSetReqNetTask netTaskI = (GuildBattleReinforcementEndTimeSetReqNetTask)task;
                    // On a network error nothing is shown, and the window stays open with the
                    // user's selection.
                    if(netTaskI.IsNetworkError)
                    {
                        return;
                    }
                    if (netTask.m_result != (int)ErrorCodes.OK)
                    {
                        TipWindowUITask.ShowTipWindowWithErrorCode(netTask.m_result);
                        // Rejected: the window stays open, and the pipeline reruns the UpdateTime
                        // branch, refilling the controller with the guild's stored time in place
                        // of the rejected one.
                        EnablePipelineStateMask(PipeLineStateMaskType.UpdateTime);
                        StartUpdatePipeLine();
                    }
                    else
                    {
                        TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_BattleReinforcementEndTimeSet);
                        // Accepted: close the window and go back to the previous task.
                        PauseProcess();
                    }
                };
                netTask.Start();
            }
            // Same flow as the war branch, with the mining reset request and its own success text.
            if (m_targetMode == ShowMiningTime)
            {
                GuildMiningBalanceTimeResetReqNetTask netTask = new GuildMiningBalanceTimeResetReqNetTask(
                    m_guildMiningAndWarBoxUIController.m_hour, m_guildMiningAndWarBoxUIController.m_minute);
                netTask.EventOnStop += (Task task) =>
                {
                    GuildMiningBalanceTimeResetReqNetTask netTaskI = (GuildMiningBalanceTimeResetReqNetTask)task;
                    if (netTaskI.IsNetworkError)
                    {
                        return;
                    }
                    if (netTask.m_result != (int)ErrorCodes.OK)
                    {
                        TipWindowUITask.ShowTipWindowWithErrorCode(netTask.m_result);
                        EnablePipelineStateMask(PipeLineStateMaskType.UpdateTime);
                        StartUpdatePipeLine();
                    }
                    else
                    {
                        TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_MiningBalanceTimeSet);
                        PauseProcess();
                    }
                };
                netTask.Start();
            }
        }


        /// <summary>
        /// Closes the window without sending anything.
        /// </summary>
        void OnNoButtonClick(UIControllerBase controllerBase)
        {
            PauseProcess();
        }

        void OnCloseDetailInfoPanelButtonClick(UIControllerBase controllerBase)
        {
            var pipelineProcess = UIProcessFactory.CreateCommonUIStateEffectProcess(
                UIProcess.ProcessExecMode.Parallel);
            pipelineProcess.AddChild(m_guildMiningAndWarBoxUIController.GetDetailInfoUIProcess(
                false, false, false, false));
            PlayUIProcess(pipelineProcess, true, null);
        }

        /// <summary>
        /// Opens the detail panel, passing whether the mode is mining, as the main panel does in
        /// UpdateView.
        /// </summary>
        void OnOpenDetailInfoPanelButtonClick(UIControllerBase controllerBase)
        {
            var pipelineProcess = UIProcessFactory.CreateCommonUIStateEffectProcess(
                UIProcess.ProcessExecMode.Parallel);
            pipelineProcess.AddChild(m_guildMiningAndWarBoxUIController.GetDetailInfoUIProcess(
                 true, m_targetMode == ShowMiningTime, false, false));
            PlayUIProcess(pipelineProcess, true, null);
        }



        /// <summary>
        /// The enum value is passed as an int to the pipeline context's update mask; it is set by
        /// EnablePipelineStateMask and checked here.
        /// </summary>
        bool IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType state)
        {
            return m_currPipeLineCtx.IsNeedUpdate((int)state);
        }

        void EnablePipelineStateMask(PipeLineStateMaskType state)
        {
            m_currPipeLineCtx.AddUpdateMask((int)state);
        }


        /// <summary>
        /// Hides the main panel and, once that effect finishes, pauses this task and returns to the
        /// intent stored as PrevTaskIntent.
        /// </summary>
        void PauseProcess()
        {
            var pipelineProcess = UIProcessFactory.CreateCommonUIStateEffectProcess(
                UIProcess.ProcessExecMode.Parallel);
            pipelineProcess.AddChild(
                m_guildMiningAndWarBoxUIController.GetMainUIProcess(
                    false, false, false, false));
            PlayUIProcess(
                pipelineProcess, true, (p, r) =>
                {
                    Pause();
                    // The current intent must be a UIIntentReturnable, or this cast throws.
                    UIManager.Instance.ReturnUITask(((UIIntentReturnable)m_currIntent).PrevTaskIntent);
                });
        }

        enum PipeLineStateMaskType
        {
            UpdateTime = 0
        }


        /// <summary>
        /// Both descriptor arrays are built once in the constructor and returned as they are.
        /// </summary>
        protected override UITaskBase.LayerDesc[] LayerDescArray
        {
            get
            {
                return m_layerDescArray;
            }
        }

        protected override UITaskBase.UIControllerDesc[] UICtrlDescArray
        {
            get
            {
                return m_uiCtrlDescArray;
            }
        }
    }
}
