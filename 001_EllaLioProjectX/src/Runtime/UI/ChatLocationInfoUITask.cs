/*
 * Shows the detail window for a solar system shared in chat, then lets the player close it, open
 * the star map on it or start a jump there. UpdateView reads a ChatContentLocation from a
 * returnable intent under ChatInfoKey, loads the system's stargroup and starfield records, fills
 * the detail controller and plays its show process. InitAllUIControllers takes the first created
 * controller as the main one and subscribes to its three events, and OnStop removes them again.
 * Each button path first plays the window's hide process and acts in its completion callback. The
 * class also acts as a strike source, pausing itself when a ship is chosen or when a strike
 * succeeds.
 */
namespace EllaLio.ProjectX.Runtime.UI
{
    using EllaLio.ZendaNex.Runtime;
    using EllaLio.ZendaNex.Runtime.Resource;
    using EllaLio.ZendaNex.Runtime.Scene;
    using EllaLio.ZendaNex.Runtime.TaskNs;
    using EllaLio.ZendaNex.Runtime.UI;
    using EllaLio.ConfigData;
    using EllaLio.ProjectX.Common;
    using EllaLio.ProjectX.Common.Client;
    using EllaLio.ProjectX.PlayerContext;
    using EllaLio.ToolUtil;
    using System;
    using UnityEngine;

    public class ChatLocationInfoUITask : UITaskBase, CommonStrikeUtil.IStrikeSrcUITask
    {
        public const string ChatInfoKey = "LocationChatInfo";
        private EllaLio.ProjectX.Common.ChatContentLocation m_chatInfo;
        private UIIntent m_returnUIIntent;
        private ChatLocationInfoUIController m_mainCtrl;
        /// <summary>
        /// Exactly one layer and one controller are described; the constructor fills both entries,
        /// and the overridden properties at the end hand them to the base task.
        /// </summary>
        private LayerDesc[] m_layerDescArray = new LayerDesc[] { new LayerDesc() };
        private UIControllerDesc[] m_uiCtrlDescArray = new UIControllerDesc[] { new UIControllerDesc() };

        public ChatLocationInfoUITask(string name) : base(name)
        {
            m_layerDescArray[0].m_layerName = "ChatLocationInfoUITaskLayer";
            m_layerDescArray[0].m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/Common_ABS/Chat/ChatItem/ChatLocationInfoPanelPrefab.prefab";
            m_layerDescArray[0].m_isUILayer = true;
            m_uiCtrlDescArray[0].m_attachLayerName = "ChatLocationInfoUITaskLayer";
            m_uiCtrlDescArray[0].m_attachPath = "ChatLocationInfoPanelPrefab";
            // The string names the assembly and full type of the controller to create, and it must
            // match the controller class that raises this task's events.
            m_uiCtrlDescArray[0].m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.ChatLocationInfoUIController");
            m_uiCtrlDescArray[0].m_ctrlName = "ChatLocationInfoUIController";
        }

        /// <summary>
        /// Pauses this task, then reports its current intent with true straight to the callback,
        /// before returning.
        /// </summary>
        public void BeforeChooseShipForStrike(Action<EllaLio.ZendaNex.Runtime.UI.UIIntent, bool> onEnd)
        {
            base.Pause();
            onEnd(base.CurrentIntent, true);
        }

        public void BeforeEnterSpaceStationUITask(Action onEnd)
        {
        }

        public UIProcess HideSSDetailInfoWnd()
        {
            // This is the same call the show path makes, but with false as the first argument,
            // which closes the window instead of opening it.
            return this.m_mainCtrl.locationInfoCtrl.CreateSSDetailWindowProcess(false, false, true, UIProcess.ProcessExecMode.Parallel);
        }

        public UIProcess ShowSSDetailInfoWnd(GDBStarfieldsInfo starfieldInfo, GDBStargroupInfo stargroupInfo, GDBSolarSystemInfo solarSystemInfo)
        {
            this.m_mainCtrl.locationInfoCtrl.SetSolarSystemInfo(solarSystemInfo);
            this.m_mainCtrl.locationInfoCtrl.SetBelowStarfieldName(StarMapUIHelper.GetStarfieldName(starfieldInfo));
            this.m_mainCtrl.locationInfoCtrl.SetBelowStargroupName(StarMapUIHelper.GetStargroupName(stargroupInfo));
            // The distance is counted from the player's current solar system to the shown one.
            this.m_mainCtrl.locationInfoCtrl.SetDistanceInfo(this.m_playerContext.GDBHelper.CalcSolarSystemJumpDistance(this.m_playerContext.CurrSolarSystemId, solarSystemInfo.Id));
            this.m_mainCtrl.locationInfoCtrl.SetSecurityLevelInfo(solarSystemInfo.EditorChannelInfo.SecurityLevel);
            // The signal difficulty is mapped to an integer id with 20 as the second argument, and
            // that id selects the quest level config whose Level is displayed.
            int questLevelId = Utility.Math.NormalizeFloat2IntSpace(solarSystemInfo.EditorChannelInfo.SignalDifficult, 20);
            ConfigDataQuestLevelInfo questLevelInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataQuestLevelInfo(questLevelId);
            this.m_mainCtrl.locationInfoCtrl.SetSignalLevel(questLevelInfo.Level);
            ConfigDataGrandFactionInfo factionInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataGrandFactionInfo(solarSystemInfo.EditorChannelInfo.Culture);
            string factionName = null;
            // A system whose culture has no faction config shows an empty faction name instead of
            // a string table lookup.
            if (factionInfo == null)
            {
                factionName = string.Empty;
            }
            else
            {
                factionName = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(factionInfo.NameStrKey);
            }
            this.m_mainCtrl.locationInfoCtrl.SetSolarSystemFaction(factionName);
            this.m_mainCtrl.locationInfoCtrl.SetSolarSystemName(StarMapUIHelper.GetSolarSystemName(solarSystemInfo));
            // The controller is moved back to its parent's origin before the show process is
            // built.
            this.m_mainCtrl.transform.localPosition = Vector3.zero;
            return this.m_mainCtrl.locationInfoCtrl.CreateSSDetailWindowProcess(true, false, true, UIProcess.ProcessExecMode.Parallel);
        }

        protected override void UpdateView()
        {
            // Any of the three checks below logs and returns without showing the window. The first
            // two leave m_chatInfo and m_returnUIIntent as they were, and the third sets
            // m_chatInfo to null.
            UIIntentReturnable intent = base.m_currIntent as UIIntentReturnable;
            if (intent == null)
            {
                Debug.Log("ChatLocationInfoUITask::m_currIntent as UIIntentCustom Null");
                return;
            }
            object param;
            if (!intent.TryGetParam(ChatInfoKey, out param))
            {
                Debug.Log("ChatLocationInfoUITask::m_currIntent GetValue Fail");
                return;
            }
            this.m_chatInfo = param as EllaLio.ProjectX.Common.ChatContentLocation;
            if (this.m_chatInfo == null)
            {
                Debug.Log("ChatLocationInfoUITask::locationInfo o as ChatContentLocation Null");
                return;
            }
            // Kept so that the background click can return to the task that opened this one.
            this.m_returnUIIntent = intent.PrevTaskIntent;
            // All three lookups use the same solar system id from the chat message.
            GDBSolarSystemInfo solarSystemInfo = ConfigDataHelper.GDBDataLoader.GetGDBSolarSystemInfo(this.m_chatInfo.m_solarSystemId);
            GDBStargroupInfo stargroupInfo = ConfigDataHelper.GDBDataLoader.GetOwnerStargroupBySolarSystemId(this.m_chatInfo.m_solarSystemId);
            GDBStarfieldsInfo starfieldInfo = ConfigDataHelper.GDBDataLoader.GetOwnerStarfieldBySolarSystemId(this.m_chatInfo.m_solarSystemId);
            base.PlayUIProcess(this.ShowSSDetailInfoWnd(starfieldInfo, stargroupInfo, solarSystemInfo), true, null, false);
        }

        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();
            // Events are registered only when at least one controller was created, and the first
            // one is assumed to be the chat location controller.
            if ((this.m_uiCtrlArray != null) && (this.m_uiCtrlArray.Length > 0))
            {
                this.m_mainCtrl = this.m_uiCtrlArray[0] as ChatLocationInfoUIController;
                this.RegisterUIEvent();
            }
        }

        private void OnBGButtonClick()
        {
            // Closes the window first. When the process finishes, the task pauses and returns to
            // the stored previous intent; if none was stored, it just stays paused.
            UIProcess process = this.m_mainCtrl.locationInfoCtrl.CreateSSDetailWindowProcess(false, false, true, UIProcess.ProcessExecMode.Parallel);
            base.PlayUIProcess(process, true, (p, r) => {
                base.Pause();
                if (this.m_returnUIIntent != null)
                {
                    UIManager.Instance.ReturnUITask(this.m_returnUIIntent, null);
                }
            }, false);
        }

        private void OnSSDetailInfoWnd_EnterStarMapForSSButtonClick(GDBSolarSystemInfo solarSystemInfo)
        {
            Debug.Log("OnSSDetailInfoWnd_EnterStarMapForSSButtonClick");
            // Clicks that arrive while UI input is disabled are ignored.
            if (!base.IsUIInputEnable)
            {
                return;
            }
            LogicBlockFunctionOpenStateBase stateBase = this.m_playerContext.GetLBFunctionOpenState();
            // When the star map function is locked, a tip is shown and the window stays open.
            if (!stateBase.IsFunctionOpen(SystemFuncType.SystemFuncType_StarMap))
            {
                TipWindowUITask.ShowSystemFunctionNotOpenTipWindow(SystemFuncType.SystemFuncType_StarMap);
            }
            else
            {
                UIProcess process = this.HideSSDetailInfoWnd();
                base.PlayUIProcess(process, true, (p, r) => {
                    base.Pause();
                    // The current intent is passed along with the player's current system id and
                    // the chat message's system id; the target comes from m_chatInfo, not from the
                    // event argument.
                    StarMapManagerUITask.StartStarMapForStarfieldUITask(base.m_currIntent, 0, this.m_playerContext.CurrSolarSystemId, this.m_chatInfo.m_solarSystemId, GEBrushType.GEBrushType_SecurityLevel, null, 0, false, null, false, 0, 0UL, null);
                }, false);
            }
        }

        private void OnSSDetailInfoWnd_JumpButtonClick(GDBSolarSystemInfo solarSystemInfo)
        {
            Debug.Log("OnSSDetailInfoWnd_JumpButtonClick");
            if (!base.IsUIInputEnable)
            {
                return;
            }
            UIProcess process = this.HideSSDetailInfoWnd();
            base.PlayUIProcess(process, true, delegate (UIProcess p, bool r) {
                // The captured event argument supplies the target id, and this task is passed as
                // the strike source, so its BeforeChooseShipForStrike and OnStrikeEnd hooks apply.
                CommonStrikeUtil.StrikeForCelestial(this, NavigationNodeType.SolarSystem, 0, solarSystemInfo.Id, 0, null);
            }, false);
        }

        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            // The main layer is pushed only when it is not already in the stack, which avoids
            // pushing it twice on resume.
            if (base.MainLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(base.MainLayer);
            }
            return base.OnResume(intent, onPipelineEnd);
        }

        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            return base.OnStart(intent, onPipelineEnd);
        }

        protected override void OnStop()
        {
            // Removal works with new delegate instances because delegates compare equal when their
            // target and method match; it runs before the base stop.
            this.UnRegisterUIEvent();
            base.OnStop();
        }

        public void OnStrikeEnd(bool success)
        {
            // Only a successful strike pauses the task, and Pause is skipped when the task is
            // already paused.
            if (success && (base.State != TaskState.Paused))
            {
                base.Pause();
            }
        }

        private void RegisterUIEvent()
        {
            this.m_mainCtrl.EventOnBGButtonClick += new Action(this.OnBGButtonClick);
            this.m_mainCtrl.EventOnSSDetailInfoWnd_EnterStarMapForSSButtonClick += new Action<GDBSolarSystemInfo>(this.OnSSDetailInfoWnd_EnterStarMapForSSButtonClick);
            this.m_mainCtrl.EventOnSSDetailInfoWnd_JumpButtonClick += new Action<GDBSolarSystemInfo>(this.OnSSDetailInfoWnd_JumpButtonClick);
        }

        private void UnRegisterUIEvent()
        {
            this.m_mainCtrl.EventOnBGButtonClick -= new Action(this.OnBGButtonClick);
            this.m_mainCtrl.EventOnSSDetailInfoWnd_EnterStarMapForSSButtonClick -= new Action<GDBSolarSystemInfo>(this.OnSSDetailInfoWnd_EnterStarMapForSSButtonClick);
            this.m_mainCtrl.EventOnSSDetailInfoWnd_JumpButtonClick -= new Action<GDBSolarSystemInfo>(this.OnSSDetailInfoWnd_JumpButtonClick);
        }

        private EllaLio.ProjectX.PlayerContext.ProjectXPlayerContext m_playerContext
        {
            get
            {
                // The cast uses as, so this is null when the game's player context is of another
                // type.
                return (GameManager.Instance.PlayerContext as ProjectXPlayerContext);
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
    }
}
