/*
 * Shows a logout or exit confirmation box, then either returns to the login flow or quits the
 * application once the player confirms. The static ShowLogOutGameBox methods build an intent that
 * carries an extra-wait parameter and a mode, and start the task through UIManager. The base
 * pipeline then calls InitAllUIControllers to wire the buttons, UpdateView to read the parameter
 * and push the layer, and PostUpdateView to play the show effect and fill in the text for the
 * current mode. In the in-space mode, GetLogoutTime(true) works out when the PVP leave limit ends
 * and stores it in m_pveOutTime, and OnTick then refreshes that countdown text every 0.4 seconds.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;
using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class LogOutBoxUITask : UITaskBase
    {
        /// <summary>
        /// Set only by CalcLeftTime, and TickPvpOutTime does nothing while it is false.
        /// </summary>
        private bool m_isPVP;
        /// <summary>
        /// Local time at which the PVP leave limit ends, or null when there is no such limit.
        /// </summary>
        private DateTime? m_pveOutTime;
        /// <summary>
        /// Seconds left until the next countdown refresh; it starts at 0, so the first tick after
        /// m_isPVP turns true refreshes at once.
        /// </summary>
        private float m_refreshDelayTime;
        private const float RefreshDelayTime = 0.4f;
        /// <summary>
        /// Turned true once PostUpdateView has filled the box and false again when the player
        /// cancels.
        /// </summary>
        protected bool m_isUpdateOver = false;

        /// <summary>
        /// Set from Timer.m_currTime on every start and every resume.
        /// </summary>
        protected DateTime m_startTime;
        protected int m_normalWaitTime;
        /// <summary>
        /// Copied from the intent's "ExtraWaitTime" parameter in UpdateView.
        /// </summary>
        protected int m_extraWaitTime;
        private LogOutBoxUIController m_mainCtrl;
        /// <summary>
        /// The single layer; its m_layerName must match the controller's m_attachLayerName below.
        /// </summary>
        private UITaskBase.LayerDesc[] m_layerDescArray = new UITaskBase.LayerDesc[]
        {
            new UITaskBase.LayerDesc { m_layerName = "LogOutBoxUILayer", m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/Common_ABS/LogOutBoxUIPrefab.prefab", m_isUILayer = true }
        };
        /// <summary>
        /// The controller type is found by its assembly-qualified name string, and
        /// InitAllUIControllers expects this controller at index 0.
        /// </summary>
        private UITaskBase.UIControllerDesc[] m_uiCtrlDescArray = new UITaskBase.UIControllerDesc[]
        {
            new UITaskBase.UIControllerDesc { m_attachLayerName = "LogOutBoxUILayer", m_attachPath = "./", m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.LogOutBoxUIController"), m_ctrlName = "LogOutBoxUIController" }
        };
        /// <summary>
        /// The Show methods and UpdateView use the literal "ExtraWaitTime", which has the same
        /// value as this key.
        /// </summary>
        private const string ExtraWaitTime = "ExtraWaitTime";

        /// <summary>
        /// PostUpdateView, TickPvpOutTime and the confirm callback compare m_currMode against these
        /// literal strings, so renaming a value changes which branch runs.
        /// </summary>
        public const string LogOutModeOfNormal = "LogOutModeOfNormal";

        public const string LogOutModeOfInSpace = "LogOutModeOfInSpace";
        public const string LoginSceneExitMode = "LoginSceneExitMode";

        public const string TaskName = "LogOutBoxUITask";

        public LogOutBoxUITask(string name)
          : base(typeof(LogOutBoxUITask).Name)
        {
        }

        /// <summary>
        /// Starts the task in the given mode; the "as" cast yields null if StartUITask returns
        /// something other than a LogOutBoxUITask.
        /// </summary>
        public static LogOutBoxUITask ShowLogOutGameBox(string mode, int extraWaitTime = 0)
        {
        
            UIIntentCustom intent = new UIIntentCustom(LogOutBoxUITask.TaskName, null);
            intent.SetParam("ExtraWaitTime", extraWaitTime);
            intent.TargetMode = mode;
            return UIManager.Instance.StartUITask(intent, true, false, null, null) as LogOutBoxUITask;
        }

        /// <summary>
        /// Picks the in-space mode when the player's character is in space, and the normal mode
        /// otherwise, including when there is no player context.
        /// </summary>
        public static LogOutBoxUITask ShowLogOutGameBox(int extraWaitTime = 0)
        {
       

            UIIntentCustom intent = new UIIntentCustom(LogOutBoxUITask.TaskName, null);
            intent.SetParam("ExtraWaitTime", extraWaitTime);
            intent.TargetMode = IsInSpace() ? LogOutModeOfInSpace : LogOutModeOfNormal;
            return UIManager.Instance.StartUITask(intent, true, false, null, null) as LogOutBoxUITask;
        }

        /// <summary>
        /// Pauses the task rather than stopping it, so the next show goes through OnResume, which
        /// resets m_startTime.
        /// </summary>
        public static void CloseLogOutGameBox()
        {
    

            UIManager.Instance.PauseUITask(LogOutBoxUITask.TaskName);
        }

        private void SetMessageBoxInfo(string info, string title, string confirm)
        {

            m_mainCtrl.SetBoxMessageInfo(info, title, confirm);
        }

        private static bool IsInSpace()
        {
            ProjectXPlayerContext playerContext = (ProjectXPlayerContext)GameManager.Instance.PlayerContext;
            if (playerContext == null)
                return false;
            return playerContext.GetLBCharacter().IsInSpace();
        }

        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
         
            m_startTime = Timer.m_currTime;
            return base.OnStart(intent, onPipelineEnd);
        }

        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
         
            m_startTime = Timer.m_currTime;
            return base.OnResume(intent, onPipelineEnd);
        }

        /// <summary>
        /// Accepts a new intent without calling the base and without reading the intent, so the
        /// mode and the extra-wait parameter stay as they were.
        /// </summary>
        public override bool OnNewIntent(UIIntent intent, Action<bool> onPipelineEnd)
        {
            
            return true;
        }

        public override void InitlizeBeforeManagerStartIt()
        {
          
            base.InitlizeBeforeManagerStartIt();
            this.RegisterModesDefine("LogOutModeOfNormal", new string[2]
            {
        "LogOutModeOfInSpace",
        "LoginSceneExitMode"
            });
        }

        protected override void UpdateDataCache()
        {

        }

        protected override void InitLayerStateOnLoadAllResCompleted()
        {

            // The priority is set before the base finishes initialising the layer state.
            this.MainLayer.SetLayerPriority(10);
            base.InitLayerStateOnLoadAllResCompleted();
        }

        protected override UITaskBase.LayerDesc[] LayerDescArray
        {
            get
            {
                
                return this.m_layerDescArray;
            }
        }

        protected override UITaskBase.UIControllerDesc[] UICtrlDescArray
        {
            get
            {
            
                return this.m_uiCtrlDescArray;
            }
        }

        private ProjectXPlayerContext PlayerCtx
        {
            get
            {
                return GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            }
        }

        protected override void InitAllUIControllers()
        {
           
            base.InitAllUIControllers();
            // Takes the first controller only, matching the single entry in m_uiCtrlDescArray;
            // listeners are attached only when that cast succeeds.
            if (this.m_uiCtrlArray.Length > 0)
                this.m_mainCtrl = this.m_uiCtrlArray[0] as LogOutBoxUIController;
            if (!(m_mainCtrl != null))
                return;
            this.m_mainCtrl.SetButtonClickListener("m_cancelButton", new Action<UIControllerBase>(this.OnCancelButtonClick));
            this.m_mainCtrl.SetButtonClickListener("m_confirmButton", new Action<UIControllerBase>(this.OnConfirmButtonClick));
        }

        protected override void OnTick()
        {
          
            base.OnTick();
            this.TickPvpOutTime();
        }

        private void TickPvpOutTime()
        {
         
            if (!m_isPVP)
            {
                return;
            }

            // Throttles the refresh: for example, at 60 frames per second the text updates about
            // every 24 frames.
            m_refreshDelayTime -= UnityEngine.Time.deltaTime;
            if (m_refreshDelayTime > 0.0)
                return;
            this.m_refreshDelayTime = RefreshDelayTime;
            DateTime? pveOutTime = this.m_pveOutTime;
            // Needs a cached end time, the in-space mode and a controller; the throttle has
            // already been reset by this point, so a skipped refresh still waits another 0.4
            // seconds.
            if (!pveOutTime.HasValue || !(this.m_currMode == "LogOutModeOfInSpace") || !(m_mainCtrl != null))
                return;
            // Passes false, so the cached m_pveOutTime is reused instead of querying the PVP
            // component again.
            string logoutTime = this.GetLogoutTime(false);
            string carriageReturn = StringFormatUtil.GetStringWithCarriageReturn(string.Format(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_LogOutInSpaceTip), logoutTime));
            this.m_mainCtrl.m_text.text = carriageReturn;
        }

        /// <summary>
        /// Reads the current time and the end time from the solar-system clock and treats their
        /// difference as milliseconds. For example, end 50000 and current 20000 give an end time 30
        /// seconds after Timer.m_currTime. The endTime &gt; currTime check keeps the unsigned
        /// subtraction from wrapping.
        /// </summary>
        private void CalcLeftTime(LogicBlockShipCompPVPBase lbPVP)
        {
            m_isPVP = false;
            uint currTime = ((ILBSpaceContext)PlayerCtx.CurrClientSolarSystem).GetCurrTime();
            uint endTime = lbPVP.GetEndTimeForLimitLeaveSolarSystem();
            if (endTime != 0u && endTime > currTime)
            {
                m_isPVP = true;
                m_pveOutTime = Timer.m_currTime.AddMilliseconds(endTime - currTime);
            }
            else
                m_pveOutTime = new DateTime?();
        }

        protected override void UpdateView()
        {
         
            // The parameter is read only when the intent is a UIIntentCustom; otherwise
            // m_extraWaitTime keeps its previous value.
            if (this.m_currIntent is UIIntentCustom intent)
                this.m_extraWaitTime = intent.GetStructParam<int>("ExtraWaitTime");
            this.PushAllNeedUILayer();
        }

        private void PushAllNeedUILayer()
        {
            // Pushes only when the layer is not already in the stack, so calling UpdateView again
            // does not push it twice.
            if (this.MainLayer.State != SceneLayerBase.LayerState.InStack)
                SceneManager.Instance.PushLayer(this.MainLayer);
        }

        protected void OnCancelButtonClick(UIControllerBase obj)
        {
            // Clicks are ignored while UI input is disabled.
            if (!this.IsUIInputEnable)
                return;
            this.Pause();
            this.m_isUpdateOver = false;
        }

        protected void OnConfirmButtonClick(UIControllerBase obj)
        {
            // Plays the hide effect first. The callback runs after that and stops the task, then
            // either exits the SDK and quits the application in LoginSceneExitMode or returns to
            // login in every other mode.
            UIPlayingEffectInfo hideEffect = this.m_mainCtrl.CreateShowOrHideProcess(false);
            this.PlayUIProcess(UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, new UIPlayingEffectInfo[1]
            {
        hideEffect
            }), true, (p, ret) =>
            {
                this.Stop();
                if (this.m_currMode == "LoginSceneExitMode")
                {
                    PDSDK.Instance.exit();
                    UnityEngine.Application.Quit();
                }
                else
                    GameManager.Instance.Return2Login(false, true);
            }, false);
        }

        protected override void PostUpdateView()
        {
        
            this.PlayUIProcess(UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, new UIPlayingEffectInfo[1]
            {
        this.m_mainCtrl.CreateShowOrHideProcess(true)
            }), true, null, false);
            // Holds the body text and stays empty when m_currMode matches none of the three modes.
            string empty = string.Empty;
            string logoutButtonText = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_LogoutButton);
            string logoutTitleText = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_LogoutTitle);
            if (this.m_currMode == "LogOutModeOfNormal")
            {
                string inStringTableWithId = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_LogOutNormalTip);
                empty = StringFormatUtil.GetStringWithCarriageReturn(inStringTableWithId);
            }
            else if (this.m_currMode == "LogOutModeOfInSpace")
            {
                // A guild flagship shows the configured auto-pack time in place of the logout
                // countdown.
                bool isGuildFlagShip = this.PlayerCtx.SelfShip != null && this.PlayerCtx.SelfShip.IsGuildFlagShip();
                string inStringTableWithId = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_LogOutInSpaceTip);
                empty = StringFormatUtil.GetStringWithCarriageReturn(isGuildFlagShip ? string.Format(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_LogOutInSpaceTip4FlagShip), this.GetFlagShipAutoPackTime()) : string.Format(inStringTableWithId, this.GetLogoutTime(true)));
            }
            else if (this.m_currMode == "LoginSceneExitMode")
            {
                empty = StringFormatUtil.GetStringWithCarriageReturn(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_ExitGameTip));
                // The exit mode also swaps the button and title texts, which are set above for
                // logout by default.
                logoutButtonText = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_ExitButton);
                logoutTitleText = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_ExitTitle);
            }
            this.SetMessageBoxInfo(empty, logoutTitleText, logoutButtonText);
            this.m_isUpdateOver = true;
        }

        /// <summary>
        /// The time shown is the PVP end time plus the disconnect timeout, minus now. For example,
        /// a limit ending in 30 s with a timeout of 10000 ms shows 40 s; with no limit, only the
        /// timeout is shown. Passing refresh=true recomputes the end time, while false uses the
        /// cached value.
        /// </summary>
        private string GetLogoutTime(bool refresh = false)
        {
       
            string logoutTime = string.Empty;
            if (refresh)
            {
                // Cleared first so that a stale end time does not survive when the ship or its PVP
                // component is missing.
                this.m_pveOutTime = new DateTime?();
                LogicBlockShipCompPVPBase lbpvp = this.PlayerCtx.SelfShip?.GetLBPVP();
                if (lbpvp != null)
                    this.CalcLeftTime(lbpvp);
                DateTime? pveOutTime = this.m_pveOutTime;
                logoutTime = (pveOutTime.HasValue ? StringFormatUtil.FormatCoolDownTimeString(this.m_pveOutTime.Value.AddMilliseconds(PlayerCtx.m_disconnectTimeoutTime) - Timer.m_currTime) : StringFormatUtil.FormatCoolDownTimeString(TimeSpan.FromMilliseconds(this.PlayerCtx.m_disconnectTimeoutTime)));
            }
            else
                logoutTime = StringFormatUtil.FormatCoolDownTimeString(new TimeSpan?((this.m_pveOutTime.HasValue ? new TimeSpan?(this.m_pveOutTime.GetValueOrDefault() - Timer.m_currTime) : new TimeSpan?()).Value + TimeSpan.FromMilliseconds((double)this.PlayerCtx.m_disconnectTimeoutTime)).Value);
            return logoutTime;
        }

        /// <summary>
        /// Returns the configured value as a plain integer string, or an empty string when the
        /// loader or the entry is missing.
        /// </summary>
        private string GetFlagShipAutoPackTime()
        {
      
            if (ConfigDataHelper.ConfigDataLoader == null)
                return string.Empty;
            ConfigDataConfigableConst dataConfigableConst = ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst((int)ConfigableConstId.ConfigableConstId_GuildFlagShipOffLineAutoPackTime);
            if (dataConfigableConst == null)
                return string.Empty;
            int autoPackTime = dataConfigableConst.Value;
            return autoPackTime.ToString();
        }
    }
}
