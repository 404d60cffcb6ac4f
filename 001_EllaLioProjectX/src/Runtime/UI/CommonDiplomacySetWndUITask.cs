/*
 * Shows a small popup where the local player views and changes the personal and guild diplomacy
 * stance toward one target, which is a player, a guild or an alliance. A caller starts it through
 * the static starter, which packs the target ids and screen position into an intent; OnStart and
 * OnResume unpack them, and UpdateView places the panel, plays its show animation and reads both
 * current stances from the player context. A click from the controller becomes a personal or guild
 * update net task. On success the task updates the cached stance and raises
 * EventOnDiplomacyTypeChanged; on a server error it either refreshes the panel or closes it.
 * Pausing the task drops every registered listener, so callers must register again after each
 * start.
 */
using EllaLio.ZendaNex.Runtime.UI;
using UnityEngine;
using System;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ProjectX.Common;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class CommonDiplomacySetWndUITask : UITaskBase
    {
        public const string TaskName = "CommonDiplomacySetWndUITask";

        /// <summary>
        /// The task has one UI layer, loaded from the diplomacy panel prefab.
        /// </summary>
        private UITaskBase.LayerDesc[] m_layerDescArray = new UITaskBase.LayerDesc[]
        {
      new UITaskBase.LayerDesc()
      {
        m_layerName = "DiplomacySetPanelUILayer",
        m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/Common_ABS/DiplomacySetPanelUIPrefab.prefab",
        m_isUILayer = true
      }
        };

        /// <summary>
        /// Binds the panel controller, found by type name, to the root object of that layer's
        /// prefab; InitAllUIControllers treats element 0 as the main controller.
        /// </summary>
        private UITaskBase.UIControllerDesc[] m_uiCtrlDescArray = new UITaskBase.UIControllerDesc[]
        {
      new UITaskBase.UIControllerDesc()
      {
        m_attachLayerName = "DiplomacySetPanelUILayer",
        m_attachPath = "DiplomacySetPanelUIPrefab",
        m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.CommonDiplomacySetWndUIController"),
        m_ctrlName = "CommonDiplomacySetWndUIController"
      }
        };

        private CommonDiplomacySetWndUIController m_mainCtrl;
        /// <summary>
        /// Cached stances shown in the panel; the Neutral request uses them to choose between a
        /// friend-remove and an enemy-remove operation.
        /// </summary>
        private DiplomacyState m_personalDiplomacyState;
        private DiplomacyState m_guildDiplomacyState;
        /// <summary>
        /// Target ids and panel position, taken from the current intent on every start or resume.
        /// </summary>
        protected string m_playerUserId;
        protected uint m_guildId;
        protected uint m_allianceId;
        protected Vector3 m_pos;
        public const string ParamKeyPlayerUserId = "PlayerUserId";
        public const string ParamKeyGuildId = "GuildId";
        public const string ParamKeyGuildAllianceId = "AllianceId";
        public const string ParamKeyPos = "Pos";
        public event Action<bool, DiplomacyState> EventOnDiplomacyTypeChanged;

        public CommonDiplomacySetWndUITask(string name)
            : base(name)
        {
        }

        /// <summary>
        /// A non-null returnIntent wraps the intent as returnable, so closing through the
        /// background button goes back to that UI. The parameter keys are the same strings as the
        /// ParamKey constants that InitDataFromUIIntent reads. Returns null if the manager's task
        /// is not of this type.
        /// </summary>
        public static CommonDiplomacySetWndUITask StartCommonDiplomacySetWndUITask(string playerId, uint guildId, uint allianceId, Vector3 pos, UIIntent returnIntent = null)
        {
            UIIntentCustom uiIntentCustom = returnIntent != null ? new UIIntentReturnable(returnIntent, "CommonDiplomacySetWndUITask", null) : new UIIntentCustom("CommonDiplomacySetWndUITask", null);
            uiIntentCustom.SetParam("GuildId", guildId);
            uiIntentCustom.SetParam("PlayerUserId", playerId);
            uiIntentCustom.SetParam("AllianceId", allianceId);
            uiIntentCustom.SetParam("Pos", pos);
            return UIManager.Instance.StartUITask(uiIntentCustom, false, false, null, null) as CommonDiplomacySetWndUITask;
        }

        public void RegistDiplomacyUpdateEvent(Action<bool, DiplomacyState> action)
        {
            this.EventOnDiplomacyTypeChanged += action;
        }

        /// <summary>
        /// Assigning null removes every subscriber at once, not only the one passed to
        /// RegistDiplomacyUpdateEvent.
        /// </summary>
        public void UnRegistDiplomacyUpdateEvent()
        {
            this.EventOnDiplomacyTypeChanged = null;
        }

        /// <summary>
        /// Does nothing unless running; after the hide animation it only pauses and never returns
        /// to a previous intent, unlike CloseDiplomacySetPanel.
        /// </summary>
        public void HideDiplomacySetWnd()
        {
            if (this.State != Task.TaskState.Running)
                return;
            this.PlayUIProcess(this.m_mainCtrl.GetDiplomacySetWndUIProcess(false, false, false), true, (p, r) => this.Pause(), false);
        }

        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            this.InitDataFromUIIntent(intent);
            return base.OnStart(intent, onPipelineEnd);
        }

        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            // Parameters are read again because a resumed task can be aimed at a different target
            // than the last time it ran.
            this.InitDataFromUIIntent(intent);
            // If the main layer exists but is not in the layer stack, it is pushed back so the
            // panel can be seen again.
            if (MainLayer != null && this.MainLayer.State != SceneLayerBase.LayerState.InStack)
                SceneManager.Instance.PushLayer(this.MainLayer);
            return base.OnResume(intent, onPipelineEnd);
        }

        protected override void ClearContextOnPause()
        {
            base.ClearContextOnPause();
            // Listeners are cleared at each pause, so a caller's callback lasts for one showing
            // only.
            this.UnRegistDiplomacyUpdateEvent();
        }

        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();
            if (this.m_uiCtrlArray.Length != 0)
                this.m_mainCtrl = this.m_uiCtrlArray[0] as CommonDiplomacySetWndUIController;
            // If the first controller is missing or of another type, no button or state listeners
            // are wired.
            if (!(m_mainCtrl != null))
                return;
            this.m_mainCtrl.SetButtonClickListener("m_bgButton", new Action<UIControllerBase>(this.OnBackGroundButtonClick));
            this.m_mainCtrl.EventOnDiplomacyStateChanged += new Action<bool, DiplomacyState, bool>(this.OnDiplomacyTypeChanged);
        }

        protected override void UpdateView()
        {
            // The position comes before the show animation so the panel appears in its final
            // place.
            this.m_mainCtrl.SetPanelPos(this.m_pos);
            this.PlayUIProcess(this.m_mainCtrl.GetDiplomacySetWndUIProcess(true, false, false), true, null, false);
            this.UpdateDiplomacyPanel();
        }

        /// <summary>
        /// Reads both stances again from the local player's logic blocks, so the panel always
        /// matches client data, including after a failed request.
        /// </summary>
        private void UpdateDiplomacyPanel()
        {
            ProjectXPlayerContext playerContext = (ProjectXPlayerContext)GameManager.Instance.PlayerContext;
            LogicBlockGuildClient lbGuild = playerContext.GetLBGuild();
            this.m_guildDiplomacyState = this.GetDiplomacyState(this.m_playerUserId, this.m_guildId, this.m_allianceId, true);
            this.m_personalDiplomacyState = this.GetDiplomacyState(this.m_playerUserId, this.m_guildId, this.m_allianceId, false);
            // The guild side is enabled only when the local player belongs to a guild (id not 0);
            // it is then clickable only with the diplomacy-update permission. Otherwise it is
            // shown disabled.
            if (lbGuild.GetGuildId() != 0U)
            {
                bool isCanClick = lbGuild.CheckGuildPermission(GuildPermission.GuildPermission_DiplomacyUpdate);
                this.m_mainCtrl.UpdateDiplomacyPanelInfo(this.m_personalDiplomacyState, this.m_guildDiplomacyState, true, isCanClick);
            }
            else
                this.m_mainCtrl.UpdateDiplomacyPanelInfo(this.m_personalDiplomacyState, this.m_guildDiplomacyState, false, false);
        }

        protected void OnBackGroundButtonClick(UIControllerBase ctrl)
        {
            this.CloseDiplomacySetPanel();
        }

        /// <summary>
        /// A click on the stance that is already shown does nothing unless it is a gray click. A
        /// gray personal click is ignored. A gray guild click shows why it is blocked: no
        /// permission if the player has a guild, otherwise no guild.
        /// </summary>
        private void OnDiplomacyTypeChanged(bool isPersonal, DiplomacyState type, bool isGrayStateClick)
        {
            if (isPersonal && this.m_personalDiplomacyState == type && !isGrayStateClick || !isPersonal && this.m_guildDiplomacyState == type && !isGrayStateClick)
                return;
            if (isPersonal && isGrayStateClick)
                return;
            if (!isPersonal && isGrayStateClick)
            {
                ProjectXPlayerContext playerContext = (ProjectXPlayerContext)GameManager.Instance.PlayerContext;
                LogicBlockGuildClient lbGuild = playerContext.GetLBGuild();
                if (lbGuild.GetGuildId() != 0U)
                    TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_NoPermission));
                else
                    TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_PlayerNotBelongToAnyGuild));
            }
            else
            {
                // None sends nothing; each of Friend, Neutral and Enemy sends a request for the
                // side that was clicked.
                switch (type)
                {
                    case DiplomacyState.None:
                        break;
                    case DiplomacyState.Friend:
                    case DiplomacyState.Neutral:
                    case DiplomacyState.Enemy:
                        if (!isPersonal)
                        {
                            this.SendGuildDiplomacyUpdateReq(this.m_playerUserId, this.m_guildId, this.m_allianceId, type);
                            break;
                        }
                        this.SendPersonalDiplomacyUpdateReq(this.m_playerUserId, this.m_guildId, this.m_allianceId, type);
                        break;
                }
            }
        }

        protected void InitDataFromUIIntent(UIIntent intent)
        {
            // A non-custom intent leaves the fields from the previous run unchanged.
            UIIntentCustom uiIntentCustom = intent as UIIntentCustom;
            if (uiIntentCustom == null)
                return;
            this.m_playerUserId = uiIntentCustom.GetClassParam<string>("PlayerUserId");
            this.m_guildId = uiIntentCustom.GetStructParam<uint>("GuildId");
            this.m_allianceId = uiIntentCustom.GetStructParam<uint>("AllianceId");
            this.m_pos = uiIntentCustom.GetStructParam<Vector3>("Pos");
        }

        /// <summary>
        /// After the hide animation the task pauses; if it was started with a return intent, the UI
        /// manager then goes back to the previous task's intent.
        /// </summary>
        private void CloseDiplomacySetPanel()
        {
            this.PlayUIProcess(this.m_mainCtrl.GetDiplomacySetWndUIProcess(false, false, false), true, (p, r) =>
           {
               UIIntentReturnable currIntent = this.m_currIntent as UIIntentReturnable;
               if (currIntent != null)
               {
                   this.Pause();
                   UIManager.Instance.ReturnUITask(currIntent.PrevTaskIntent, null);
               }
               else
                   this.Pause();
           }, false);
        }

        /// <summary>
        /// Maps the wanted stance to an operation. Friend adds a friend and Enemy adds an enemy.
        /// Neutral removes whichever relation is cached: for example, cached Friend with Neutral
        /// wanted gives FriendRemove, and cached Enemy or None gives EnemyRemove.
        /// </summary>
        private void SendGuildDiplomacyUpdateReq(string userId, uint guildId, uint allienceId, DiplomacyState wantedDiplomacyState)
        {
            DeplomacyOptType opType = DeplomacyOptType.Invalid;
            switch (wantedDiplomacyState)
            {
                case DiplomacyState.Friend:
                    opType = DeplomacyOptType.FriendAdd;
                    break;
                case DiplomacyState.Neutral:
                    opType = this.m_guildDiplomacyState == DiplomacyState.Friend ? DeplomacyOptType.FriendRemove : DeplomacyOptType.EnemyRemove;
                    break;
                case DiplomacyState.Enemy:
                    opType = DeplomacyOptType.EnemyAdd;
                    break;
            }
            // Narrows the request to a single target: a user id clears both guild and alliance,
            // and otherwise a guild id above 0 clears the alliance. For example, ("", 12, 7) is
            // sent as ("", 12, 0).
            if (!string.IsNullOrEmpty(userId))
            {
                guildId = 0U;
                allienceId = 0U;
            }
            else if (guildId > 0U)
                allienceId = 0U;
            GuildDiplomacyUpdateReqNetTask diplomacyUpdateReqNetTask = new GuildDiplomacyUpdateReqNetTask(userId, guildId, allienceId, opType);
            // The handler reads the net task's result once it stops; after a network error it
            // returns without any tip or change.
            diplomacyUpdateReqNetTask.EventOnStop += task =>
            {
                int result = diplomacyUpdateReqNetTask.Result;
                if (diplomacyUpdateReqNetTask.IsNetworkError)
                    return;
                if (result != 0)
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(result, true);
                    // Error -1832 closes the panel; every other error refreshes it from client
                    // data.
                    if (result == -1832)
                        this.CloseDiplomacySetPanel();
                    else
                        this.UpdateDiplomacyPanel();
                }
                else
                {
                    switch (wantedDiplomacyState)
                    {
                        case DiplomacyState.Friend:
                            TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_SetDiplomacyFriend));
                            break;
                        case DiplomacyState.Neutral:
                            TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_SetDiplomacyNeutral));
                            break;
                        case DiplomacyState.Enemy:
                            TipWindowUITask.ShowTipWindow(string.Format(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_SetDiplomacyEnemy)));
                            break;
                    }
                    // The cache changes only after server success, and listeners get false to mark
                    // a guild-side change.
                    this.m_guildDiplomacyState = wantedDiplomacyState;
                    Action<bool, DiplomacyState> eventOnDiplomacyTypeChanged = this.EventOnDiplomacyTypeChanged;
                    if (eventOnDiplomacyTypeChanged == null)
                        return;
                    eventOnDiplomacyTypeChanged(false, this.m_guildDiplomacyState);
                }
            };
            diplomacyUpdateReqNetTask.Start(null, null);
        }

        private void SendPersonalDiplomacyUpdateReq(string userId, uint guildId, uint allienceId, DiplomacyState wantedDiplomacyState)
        {
            DeplomacyOptType opType = DeplomacyOptType.Invalid;
            switch (wantedDiplomacyState)
            {
                case DiplomacyState.Friend:
                    opType = DeplomacyOptType.FriendAdd;
                    break;
                case DiplomacyState.Neutral:
                    // Same mapping as the guild request, but based on the cached personal stance.
                    opType = this.m_personalDiplomacyState == DiplomacyState.Friend ? DeplomacyOptType.FriendRemove : DeplomacyOptType.EnemyRemove;
                    break;
                case DiplomacyState.Enemy:
                    opType = DeplomacyOptType.EnemyAdd;
                    break;
            }
            PersonalDiplomacyUpdateReqNetTask diplomacyUpdateReqNetTask = new PersonalDiplomacyUpdateReqNetTask(userId, guildId, allienceId, opType);
            diplomacyUpdateReqNetTask.EventOnStop += task =>
            {
                int result = diplomacyUpdateReqNetTask.Result;
                if (diplomacyUpdateReqNetTask.IsNetworkError)
                    return;
                if (result != 0)
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(result, true);
                    if (result == -1832)
                        this.CloseDiplomacySetPanel();
                    else
                        this.UpdateDiplomacyPanel();
                }
                else
                {
                    switch (wantedDiplomacyState)
                    {
                        case DiplomacyState.Friend:
                            TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_SetPersonalDiplomacyFriend));
                            break;
                        case DiplomacyState.Neutral:
                            TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_SetPersonalDiplomacyNeutral));
                            break;
                        case DiplomacyState.Enemy:
                            TipWindowUITask.ShowTipWindow(string.Format(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_SetPersonalDiplomacyEnemy)));
                            break;
                    }
                    // On success the personal cache is updated and listeners get true to mark a
                    // personal-side change.
                    this.m_personalDiplomacyState = wantedDiplomacyState;
                    Action<bool, DiplomacyState> eventOnDiplomacyTypeChanged = this.EventOnDiplomacyTypeChanged;
                    if (eventOnDiplomacyTypeChanged == null)
                        return;
                    eventOnDiplomacyTypeChanged(true, this.m_personalDiplomacyState);
                }
            };
            diplomacyUpdateReqNetTask.Start(null, null);
        }

        /// <summary>
        /// Applies the same single-target narrowing as the guild request. The guild stance comes
        /// from the guild logic block; the personal stance is calculated by the diplomacy logic
        /// block.
        /// </summary>
        private DiplomacyState GetDiplomacyState(string userId, uint guildId, uint allienceId, bool getGuildState)
        {
            if (!string.IsNullOrEmpty(userId))
            {
                guildId = 0U;
                allienceId = 0U;
            }
            else if (guildId > 0U)
                allienceId = 0U;
            ProjectXPlayerContext playerContext = (ProjectXPlayerContext)GameManager.Instance.PlayerContext;
            LogicBlockGuildClient lbGuild = playerContext.GetLBGuild();
            LogicBlockDiplomacyClient lbDiplomacy = (LogicBlockDiplomacyClient)playerContext.GetLBDiplomacy();
            return getGuildState ? lbGuild.GetGuildDiplomacyState(userId, guildId, allienceId) : lbDiplomacy.CalcPersonalDiplomacyState(userId, guildId, allienceId);
        }

        /// <summary>
        /// Layer and controller descriptions read by the base task when it loads resources and
        /// builds controllers.
        /// </summary>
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
    }
}
