using System;
using System.Collections.Generic;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Protocol;
using EllaLio.ZendaNex.Runtime.UI;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// The screen's layers and life: it listens to chat, signals, quests, rescues and the self
    /// ship's equipment while it runs, and ticks its target list and hints. The solar system
    /// scene calls the rest to show what happens in space.
    /// </summary>
    public partial class SolarSystemUITask
    {
        public const string SolarSystemUIPrefabAssetPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/InSpace_ABS/SolarSystemUIPrefab.prefab";

        public static void CollectResPathForReserve(List<string> resList)
        {
            resList.Add(SolarSystemUIPrefabAssetPath);
        }

        protected override bool IsNeedLoadDynamicRes()
        {
            return true;
        }

        /// <summary>
        /// The HUD's hull icons (NPC and player), which the target rows and the selected target
        /// panel take from this task's cache.
        /// </summary>
        protected override List<string> CollectAllDynamicResForLoad()
        {
            return new List<string>(SolarSystemUIHelper.GetHudResList());
        }

        protected override LayerDesc[] LayerDescArray
        {
            get { return m_layerDescArray; }
        }

        protected override UIControllerDesc[] UICtrlDescArray
        {
            get { return m_uiCtrlDescArray; }
        }

        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            RegisterChatNetWorkEvent();
            RegisterFlagShipNetWorkEvent();
            RegisterSignalEvent();
            RegisterQuestEvent();
            RegisterRescueEvent();
            RegisterEquipVirtualBufEvent();
            RegisterSelfShipEvent();
            m_isVisible = true;
            bool res = base.OnStart(intent, onPipelineEnd);
            // The notice and NPC chat panel runs beside this screen for as long as it does.
            m_noticeUITask = UIManager.Instance.StartUITask(new UIIntent(SolarSystemNoticeAndNPCChatUITask.TaskName)) as SolarSystemNoticeAndNPCChatUITask;
            if (m_noticeUITask != null)
            {
                m_noticeUITask.EventOnClickNavigationUIStarMapButton += NoticeUI_EventOnNavigationUIStarMapButtonClickImp;
            }
            // So does the function menu: it starts hidden (paused at its first pipeline's end) and the
            // function buttons' menu panel shows or hides it.
            m_menuUITask = MenuPanelUITask.StartByParent(MenuPanelUITask.Mode_WithoutMotherShip);
            if (m_menuUITask != null)
            {
                m_menuUITask.EventOnActivityButtonClick += OnMenuActivityButtonClick;
                m_menuUITask.EventOnStarMapButtonClick += OnMenuStarMapButtonClick;
                m_menuUITask.EventOnCharacterButtonClick += () => OpenFromMenu(onEnd => UIManager.Instance.StartUITask(new UIIntentReturnable(m_currIntent, "CharacterInfoUITask", "CharacterUITaskMode_Self"), true, false, null, onEnd));
                m_menuUITask.EventOnMailButtonClick += () => OpenFromMenu(onEnd => MailUITask.StartTask(m_currIntent, MailUITask.Mode.View, null, onEnd));
                m_menuUITask.EventOnTeamButtonClick += OnMenuTeamButtonClick;
                m_menuUITask.EventOnGuildButtonClick += OnMenuGuildButtonClick;
                m_menuUITask.EventOnSettingButtonClick += () => OpenFromMenu(onEnd => UserSettingUITask.StartUserSettingUITask(m_currIntent, true, onEnd));
                m_menuUITask.EventOnTradeButtonClick += () => OpenFromMenu(onEnd => TradeEntryPanelUITask.StartTradeEntryPanelUITask(m_currIntent, onEnd));
                m_menuUITask.EventOnRelationButtonClick += () => OpenFromMenu(onEnd => DiplomacyManagementUITask.StartPersonalDiplomacyUITaskWithPrepare(m_currIntent, "Friend", onEnd));
            }
            return res;
        }

        /// <summary>
        /// The screen comes back with a new intent or a resume (the star map or a dialog on top
        /// closed), so a fake pause ends here.
        /// </summary>
        public override bool OnNewIntent(UIIntent intent, Action<bool> onPipelineEnd)
        {
            SetVisible(true);
            return base.OnNewIntent(intent, onPipelineEnd);
        }

        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            SetVisible(true);
            return base.OnResume(intent, onPipelineEnd);
        }

        protected override void OnStop()
        {
            UnRegisterChatNetWorkEvent();
            UnRegisterFlagShipNetWorkEvent();
            UnRegisterSignalEvent();
            UnRegisterQuestEvent();
            UnRegisterRescueEvent();
            UnRegisterEquipVirtualBufEvent();
            StopRepeatableUserGuide();
            if (m_noticeUITask != null)
            {
                m_noticeUITask.Stop();
            }
            if (m_menuUITask != null)
            {
                m_menuUITask.Stop();
                m_menuUITask = null;
            }
            base.OnStop();
        }

        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();
            m_mainCtrl = m_uiCtrlArray[0] as SolarSystemUIController;
            RegisterTargetListUIEvents();
            AddClick(m_mainCtrl.CurrentSolarSystemWeaponEquipUICtrl.m_normalAttackButtonStateCtrl, ClickNormalAttackButton);
            AddClick(m_mainCtrl.CurrentSolarSystemFunButtonsUICtrl.m_screenShootButton, () => { if (EventOnScreenShootButtonClick != null) EventOnScreenShootButtonClick(); });
            AddClick(m_mainCtrl.CurrentSolarSystemFunButtonsUICtrl.m_shipItemStoreButtonStateCtrl, OnShipItemStoreButtonClick);
            AddClick(m_mainCtrl.CurrentSolarSystemFunButtonsUICtrl.m_funcMenuPanelStateCtrl, OnFuncMenuPanelClick);
            foreach (var highSlotCtrl in m_mainCtrl.CurrentSolarSystemWeaponEquipUICtrl.HighSlotUICtrlList)
            {
                highSlotCtrl.EventOnWeaponButtonClick += OnHighSlotWeaponEquipButtonClick;
            }
            foreach (var equipSlotCtrl in m_mainCtrl.CurrentSolarSystemWeaponEquipUICtrl.EquipSlotUICtrlList)
            {
                equipSlotCtrl.EventOnWeaponButtonClick += OnHighSlotWeaponEquipButtonClick;
            }
            m_solarSystemCanvasGroup = m_mainCtrl.GetComponent<CanvasGroup>();
            m_funcStateDisplayInfo.Clear();
            InitSystemFuncStateDisplayInfo();
        }

        /// <summary>
        /// Play mode shows the panels the player has unlocked, view mode hides them; the counts
        /// and the equipment views are brought up to date on each update.
        /// </summary>
        protected override void UpdateView()
        {
            if (m_currMode == UIMode_ViewMode)
            {
                m_mainCtrl.SetUIToViewMode(m_currMode);
            }
            else
            {
                m_mainCtrl.SetUIToPlayMode(m_currMode);
                FunctionOpenStateUtil.UpdateFunctionOpenStateInview(m_funcStateDisplayInfo);
            }
            UpdateRescueButtonInfo();
            UpdateActionPlanButtonInfo();
            if (SelfShip != null)
            {
                UpdateWingShipButtonState();
                InitTacticalEquipUIView();
                InitHighSlotWeaponEquipUIView();
                InitEquipSlotWeaponEquipUIView();
                UpdateTargetListView();
            }
        }

        /// <summary>
        /// Panels whose function opened since they were last shown play their unlock effect once
        /// the view is built.
        /// </summary>
        protected override void PostUpdateViewBeforeClearContext()
        {
            base.PostUpdateViewBeforeClearContext();
            FunctionOpenStateUtil.PlayFunctionOpenEffect(this, m_funcStateDisplayInfo);
        }

        /// <summary>
        /// Space time drives the target list's tab switching and the beginner hints.
        /// </summary>
        protected override void OnTick()
        {
            base.OnTick();
            UpdateRecordState();
            if (State != TaskState.Running || m_mainCtrl == null || SelfShip == null)
            {
                return;
            }
            m_lastTickTime = m_currTickTime;
            m_currTickTime = SelfShip.GetSpaceCtx().GetCurrTime();
            if (m_lastTickTime == 0)
            {
                return;
            }
            TickForTargetListAutoSwitch();
            TickForUIManipulationGuide();
            TickForSelectedTargetInfo();
        }

        /// <summary>
        /// Once every TargetDistanceUpdateIntervalMs the selected target's panel and the self
        /// ship's buff icons (which the equipment's buffs for that target may change) and crime
        /// flag are drawn again, and every row may rewrite its distance.
        /// </summary>
        private void TickForSelectedTargetInfo()
        {
            DateTime now = DateTime.Now;
            if (now < m_nextUpdateTargetDistanceTime)
            {
                return;
            }
            m_nextUpdateTargetDistanceTime = now.AddMilliseconds(TargetDistanceUpdateIntervalMs);
            foreach (TargetItemUIInfo uiInfo in m_noFriendlyList)
            {
                uiInfo.NextUpdateDistanceTime = DateTime.MinValue;
            }
            foreach (TargetItemUIInfo uiInfo in m_friendlyList)
            {
                uiInfo.NextUpdateDistanceTime = DateTime.MinValue;
            }
            UpdateSelectedTargetUI();
        }

        private void UpdateSelectedTargetUI()
        {
            m_mainCtrl.CurrentSolarSystemSelectedTargetUICtrl.UpdateCurrentSelectedTargetUI(m_currentSelectTarget, m_dynamicResCacheDict);
            m_mainCtrl.CurrentSolarSystemSelfShipUICtrl.UpdateCurrentSelectedShipBuffUIInfo(SelfShip, m_currentSelectTarget != null ? m_currentSelectTarget.ShipInfo : null);
            m_mainCtrl.CurrentSolarSystemSelfShipUICtrl.SetCrimeState(SolarSystemUIHelper.GetCrimeStateName(SelfShip));
        }

        public void UpdateCharacterInfo()
        {
            if (m_menuUITask != null)
            {
                m_menuUITask.UpdateCharacterInfo();
            }
        }

        /// <summary>
        /// The function buttons' menu panel: a tap shows the function menu where the panel stands,
        /// the next tap hides it.
        /// </summary>
        private void OnFuncMenuPanelClick()
        {
            if (m_menuUITask == null)
            {
                return;
            }
            m_menuUITask.SetPosition(m_mainCtrl.CurrentSolarSystemFunButtonsUICtrl.m_funcMenuPanelStateCtrl.transform.position);
            MenuPanelUITask.StartShowOrHideMenuPanel(null, !m_menuUITask.CurrMenuIsShowState);
        }

        /// <summary>
        /// The menu's action plan: the menu hides and the action plan opens over the solar system.
        /// </summary>
        private void OnMenuActivityButtonClick()
        {
            MenuPanelUITask.StartShowOrHideMenuPanel(res => ClickActivityButton(null), false, true);
        }

        private void OnMenuStarMapButtonClick()
        {
            MenuPanelUITask.StartShowOrHideMenuPanel(res => OnStarMapButtonClick(null), false, true);
        }

        /// <summary>
        /// The menu's other buttons open what they open docked: the menu hides, the screen starts
        /// with this screen's intent to return to, and the solar system hides once it has started.
        /// </summary>
        private void OpenFromMenu(Action<Action<bool>> start)
        {
            MenuPanelUITask.StartShowOrHideMenuPanel(res => start(started => { if (started) FakePause(); }), false, true);
        }

        private void OnMenuTeamButtonClick()
        {
            bool hasTeam = PlayerCtx.GetLBTeamClient().HasTeam();
            OpenFromMenu(onEnd => UIManager.Instance.StartUITask(new UIIntentReturnable(m_currIntent, hasTeam ? "TeamMainUITask" : "TeamCreatingUITask",
                hasTeam ? TeamMainUITask.m_teamMainUITaskModeNormal : TeamCreatingUITask.m_teamCreatingUITaskModeNormal), true, false, null, onEnd));
        }

        private void OnMenuGuildButtonClick()
        {
            uint guildId = PlayerCtx.GetLBGuild().GetGuildId();
            if (guildId == 0u)
            {
                OpenFromMenu(onEnd => CreateOrSearchGuildUITask.StartCreateOrSearchGuildUITask(m_currIntent, true, "TaskModeAddGuild", onEnd));
            }
            else
            {
                OpenFromMenu(onEnd => GuildManagerUITask.StartGuildManagerUITaskWithPrepare(guildId, m_currIntent, "ModeInfo", onEnd, null, false));
            }
        }

        public void ShowNewArriveSolarSystemInfo()
        {
            if (m_noticeUITask != null)
            {
                m_noticeUITask.ShowNewArriveSolarSystemInfo();
            }
        }

        /// <summary>
        /// Entering a wormhole system brings the target list to its buildings tab, where the
        /// way back is.
        /// </summary>
        public void ShowEnterWormholeInfo()
        {
            ShowNewArriveSolarSystemInfo();
            UpdateTargetListInfluenceEventFlag_OnEnterWormholeSolarSystem();
        }

        public void SetNormalAttackWeaponState(bool isAttacking)
        {
            if (m_mainCtrl != null)
            {
                m_mainCtrl.CurrentSolarSystemWeaponEquipUICtrl.SetNormalAttackButtonState(isAttacking);
            }
        }

        public void EnableViewModeButton(bool isEnable)
        {
            if (m_mainCtrl != null)
            {
                m_mainCtrl.CurrentSolarSystemFunButtonsUICtrl.EnableViewModeButton(isEnable);
            }
        }

        public void EnableScreenShootButton(bool isEnable)
        {
            if (m_mainCtrl != null)
            {
                m_mainCtrl.CurrentSolarSystemFunButtonsUICtrl.EnableScreenShootButton(isEnable);
            }
        }

        public void SetWatchButtonState(bool watched)
        {
            if (m_mainCtrl != null)
            {
                m_mainCtrl.CurrentSolarSystemSelectedTargetUICtrl.SetWatchButtonState(watched);
            }
        }

        /// <summary>
        /// Ends a repeatable guide the screen is showing, together with its highlight.
        /// </summary>
        public void StopRepeatableUserGuide()
        {
            if (!m_isRepeatableUserGuide)
            {
                return;
            }
            m_isRepeatableUserGuide = false;
            UIManager.Instance.StopUITask("RepeatableUserGuideUITask");
        }

        /// <summary>
        /// The target a weapon or equipment fires at: for a hostile one the locked target, else
        /// the selected one; for a friendly one the selected target. Null when there is none or
        /// it is not a ship.
        /// </summary>
        public ILBSpaceTarget GetCurrWeaponEquipAttackTarget(bool isHostile)
        {
            TargetItemUIInfo target = m_currentSelectTarget;
            if (isHostile && m_currentLockedTarget != null)
            {
                target = m_currentLockedTarget;
            }
            return target == null ? null : target.ShipInfo;
        }

        /// <summary>
        /// The ship item store button: the self ship's cargo (SpaceShipItemStoreUITask) over the
        /// hidden screen, whose Close returns here.
        /// </summary>
        private void OnShipItemStoreButtonClick()
        {
            if (SelfShip == null)
            {
                return;
            }
            FakePause();
            var intent = new UIIntentReturnable(m_currIntent, "SpaceShipItemStoreUITask");
            intent.SetParam(SpaceShipItemStoreUITask.ParamKey_ClientSpaceShip, SelfShip);
            intent.SetParam(ShipHangarItemStoreUITask.ParamKey_IsRefreshAll, true);
            UIManager.Instance.StartUITask(intent, true, false);
        }

        public void ShowShipItemStoreGetItemEffect()
        {
            if (m_mainCtrl != null)
            {
                m_mainCtrl.CurrentSolarSystemFunButtonsUICtrl.PlayShipItemStoreGetItemEffect();
            }
        }

        /// <summary>
        /// Whether an object's row is shown on the target list's current tab: a ship must be on
        /// the tab's list and not hidden; buildings and drop boxes show on their tab.
        /// </summary>
        public bool IsTargetItemVisibleInTargetList(SpaceObjectType objType, uint objId)
        {
            TargetItemUIInfo uiInfo = FindTargetItemUIInfo(objId);
            if (uiInfo == null)
            {
                return CurrentTargetListTabState == TargetListTableState.BuildingAndDropBox
                    && (objType == SpaceObjectType.SpaceObjectType_DropBox || GetTargetFilterType(objType, null) == TargetFilterType.Building);
            }
            if (uiInfo.IsHideOnUITargetList())
            {
                return false;
            }
            switch (CurrentTargetListTabState)
            {
                case TargetListTableState.NoFriendly:
                    return m_noFriendlyTargetId2UIInfoDict.ContainsKey(objId);
                case TargetListTableState.Friendly:
                    return m_friendlyTargetId2UIInfoDict.ContainsKey(objId);
            }
            return false;
        }

        /// <summary>
        /// A system message for the chat panel, shown without a sender.
        /// </summary>
        public void AddMsgToChat(string msg, ChatChannel channel)
        {
            ChatContentText chatContentText = new ChatContentText
            {
                m_playerInfo = { m_name = string.Empty },
                m_text = msg,
                m_contentType = ChatContentType.Text,
            };
            AddChatToChatPanel(channel, chatContentText);
        }

        /// <summary>
        /// Opens the chat screen on a channel (or a whisper to the given player) over this one.
        /// </summary>
        public void StartChatUITask(ChatChannel channel, CharactorObserverAck gameUserInfo)
        {
            FakePause();
            ChatUITask.StartChatUITaskToEnterAppointChatChannel(channel, m_currIntent, gameUserInfo);
        }
    }
}
