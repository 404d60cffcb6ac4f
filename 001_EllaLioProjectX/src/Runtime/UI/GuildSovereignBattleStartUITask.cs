/*
 * Shows the sovereignty battle state of one solar system for the player's guild and lets a guild
 * member with the declare-war permission start a sovereignty battle there. StartGuildWarUITask
 * stores the system id and an optional close callback in an intent. PrepareForStartOrResume reads
 * them back, looks up the system name and waits for a solar system info request before the
 * pipeline goes on. UpdateDataCache picks the reward configs, CollectAllDynamicResForLoad gathers
 * logo and icon paths, and UpdateView hands everything to the controller. Declaring war chains a
 * guild money request, a cost request, a confirm hint and the nested start request, then refreshes
 * the info. m_guildSolarSystemInfo and m_sovereignBattleSimpleInfo are shared by most members and
 * change only when an info request succeeds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    public sealed class GuildSovereignBattleStartUITask : GuildUITaskBase
    {
        /// <summary>
        /// Intent parameter keys. StartGuildWarUITask writes them and PrepareForStartOrResume reads
        /// them back, so both sides must use the same strings.
        /// </summary>
        const string ParamSolarSystemId = "ParamSolarSystemId";
        const string ParamClosePanelCallBack = "ParamClosePanelCallBack";

        private GuildSovereignBattleStartUIController m_mainCtrl;
        private System.Action onCloseAction;
        /// <summary>
        /// Display name of the solar system, set in PrepareForStartOrResume and passed to the
        /// declare-war confirm hint.
        /// </summary>
        private string m_curSolaryName;
        private int m_solarSystemId;
        private System.Action m_closePanelCallBack;
        /// <summary>
        /// Reward configs chosen in UpdateDataCache on the first pipeline run or on resume. They
        /// stay null if no config entry matches.
        /// </summary>
        private ConfigDataGuildBenefitsConfigInfo m_occupiedReward;
        private ConfigDataGuildBenefitsConfigInfo m_sovereignDailySupply;
        /// <summary>
        /// Cached server data for the system. It is replaced only inside the success branch of
        /// SendGuildSolarSystemInfoReq, and the battle info below is derived from it, or set to
        /// null when it is null.
        /// </summary>
        private GuildSolarSystemInfoClient m_guildSolarSystemInfo;
        private SovereignBattleSimpleInfo m_sovereignBattleSimpleInfo;
        /// <summary>
        /// Built once in the constructor and returned by the overrides below: one UI layer from the
        /// prefab and one controller attached at the layer root.
        /// </summary>
        private readonly UITaskBase.LayerDesc[] m_layerDescArray;
        private readonly UITaskBase.UIControllerDesc[] m_uiCtrlDescArray;

        /// <summary>
        /// Uses an `as` cast, so this is null when the game's player context is of another type.
        /// Most members below dereference it without a check.
        /// </summary>
        public static ProjectXPlayerContext PlayerCtx
        {
            get
            {
                return GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            }
        }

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

        /// <summary>
        /// The base task is registered under the class name, which matches TaskName further down.
        /// </summary>
        public GuildSovereignBattleStartUITask(string name) 
            : base(typeof(GuildSovereignBattleStartUITask).Name)
        {
            m_layerDescArray = new LayerDesc[] { new LayerDesc("GuildSovereignBattleStartUILayer", "Assets/GameProject/RuntimeAssets/UI/Prefabs/Guild_ABS/War/GuildSovereignBattleStartUIPrefab.prefab") { m_isUILayer = true } };
            m_uiCtrlDescArray = new UIControllerDesc[] { new UIControllerDesc("GuildSovereignBattleStartUILayer", "GuildSovereignBattleStartUIController") { m_attachPath = "./" } };
        }

        /// <summary>
        /// Wraps the caller's intent in a UIIntentReturnable whose target is this task.
        /// GotoGuildMainPanel later reads PrevTaskIntent from it, and the start goes through the
        /// prepare step.
        /// </summary>
        public static void StartGuildWarUITask(UIIntent intent, int solarSystemId,System.Action closePanelCallBack = null)
        {
            var param = new UIIntentReturnable(intent, GuildSovereignBattleStartUITask.TaskName);
            param.SetParam<int>(GuildSovereignBattleStartUITask.ParamSolarSystemId, solarSystemId);
            param.SetParam(GuildSovereignBattleStartUITask.ParamClosePanelCallBack, closePanelCallBack);
            UIManager.Instance.StartUITaskWithPrepare(param);
        }

        /// <summary>
        /// When the intent is not a UIIntentCustom, the id and callback keep their earlier values,
        /// so a resume reuses the system from the previous start. The info request is forced to
        /// refresh, and onPrepareEnd receives its success flag, so the pipeline continues only
        /// after the reply.
        /// </summary>
        public override void PrepareForStartOrResume(UIIntent intent, Action<bool> onPrepareEnd)
        {
            UIIntentCustom uiIntentWithPerpare = intent as UIIntentCustom;
            if (uiIntentWithPerpare != null)
            {
                m_solarSystemId = uiIntentWithPerpare.GetStructParam<int>(GuildSovereignBattleStartUITask.ParamSolarSystemId);
                m_closePanelCallBack = uiIntentWithPerpare.GetClassParam<System.Action>(GuildSovereignBattleStartUITask.ParamClosePanelCallBack);
            }

            GDBSolarSystemInfo gdbSolarSystemInfo = PlayerCtx.GDBDataLoader.GetGDBSolarSystemInfo(m_solarSystemId);
            m_curSolaryName = StarMapUIHelper.GetSolarSystemName(gdbSolarSystemInfo);
            SendGuildSolarSystemInfoReq(m_solarSystemId, onPrepareEnd, true);
        }


        protected override bool OnStart(EllaLio.ZendaNex.Runtime.UI.UIIntent intent, Action<bool> onPipelineEnd)
        {
            // Pushes the layer only when it is not already in the scene stack. Without this check
            // a resumed task could push it a second time.
            if (MainLayer != null
                && MainLayer.State != EllaLio.ZendaNex.Runtime.Scene.SceneLayerBase.LayerState.InStack)
            {
                EllaLio.ZendaNex.Runtime.Scene.SceneManager.Instance.PushLayer(MainLayer);
            }
            return base.OnStart(intent, onPipelineEnd);
        }

        protected override bool OnResume(EllaLio.ZendaNex.Runtime.UI.UIIntent intent, Action<bool> onPipelineEnd)
        {
            if (MainLayer != null
                && MainLayer.State != EllaLio.ZendaNex.Runtime.Scene.SceneLayerBase.LayerState.InStack)
            {
                EllaLio.ZendaNex.Runtime.Scene.SceneManager.Instance.PushLayer(MainLayer);
            }
            return base.OnResume(intent, onPipelineEnd);
        }

        protected override bool IsNeedUpdateDataCache()
        {
            return true;
        }

        /// <summary>
        /// The reward configs are recomputed only for the initial pipeline or a resume. Other
        /// update runs, such as tab switches, keep the values already cached. Both getters
        /// dereference m_guildSolarSystemInfo, so the prepare request must have succeeded first.
        /// </summary>
        protected override void UpdateDataCache()
        {
            base.UpdateDataCache();
            if (m_currPipeLineCtx.m_isInitPipeLine || m_currPipeLineCtx.m_isTaskResume)
            {
                m_occupiedReward = GetOccupiedReward();
                m_sovereignDailySupply = GetSovereignDailySupply();
            }
        }

        protected override bool IsNeedLoadDynamicRes()
        {
            return true;
        }

        /// <summary>
        /// The player's own guild logo is loaded only when there is no battle info. Otherwise the
        /// defender and attacker logos are loaded, each only if its guild info and logo info exist.
        /// </summary>
        protected override List<string> CollectAllDynamicResForLoad()
        {
            List<string> resPathList = new List<string>();
            if (m_sovereignBattleSimpleInfo == null && PlayerCtx.GetLBGuild().GetGuildLogo() != null)
            {
                GuildUIHelper.GetLogoResByLogoInfo(PlayerCtx.GetLBGuild().GetGuildLogo(), resPathList);
            }

            if (m_sovereignBattleSimpleInfo != null)
            {
                if (m_sovereignBattleSimpleInfo.m_defenderGuildInfo != null && m_sovereignBattleSimpleInfo.m_defenderGuildInfo.m_logoInfo != null)
                {
                    GuildUIHelper.GetLogoResByLogoInfo(m_sovereignBattleSimpleInfo.m_defenderGuildInfo.m_logoInfo, resPathList);
                }
                if (m_sovereignBattleSimpleInfo.m_attackerGuildInfo != null && m_sovereignBattleSimpleInfo.m_attackerGuildInfo.m_logoInfo != null)
                {
                    GuildUIHelper.GetLogoResByLogoInfo(m_sovereignBattleSimpleInfo.m_attackerGuildInfo.m_logoInfo, resPathList);
                }
            }

            if (m_guildSolarSystemInfo != null)
            {
                // The occupier logo goes through the NPC-aware helper with the guild id narrowed
                // to int, so it also covers systems held by NPC guilds.
                GuildUIHelper.GetNpcLogoResPath((int)m_guildSolarSystemInfo.m_occupyGuildInfo.m_guildId,resPathList, m_guildSolarSystemInfo.m_occupyGuildInfo.m_guildLogoInfo);
            }
            // Only occupied-reward entries of item or bound-item type need an icon. Empty paths
            // and paths already in the list are skipped, so two rewards of the same item add one
            // path.
            if (m_occupiedReward != null)
            {
                StoreItemUIHelper.CollectCommonItemIconCommonResPath(resPathList);
                foreach (var reward in m_occupiedReward.Benefits)
                {
                    if (reward.RewardType == QuestRewardType.QuestRewardType_Item ||
                        reward.RewardType == QuestRewardType.QuestRewardType_BindItem)
                    {
                        // P1 holds the store item type and P2 the config id, the same mapping
                        // OnRewardItemIconClick uses.
                        var itemType = (StoreItemType)reward.P1;
                        var path = ClientStoreItemBaseHelper.GetItemIconResFullPath(itemType, reward.P2);
                        if (!string.IsNullOrEmpty(path) && !resPathList.Contains(path))
                        {
                            resPathList.Add(path);
                        }
                    }
                }
            }
            return resPathList;
        }

        /// <summary>
        /// There is one controller desc, so index 0 is the main controller. Buttons are bound by
        /// their names on the controller, and the progress-full event is a plain assignment, so it
        /// replaces any earlier handler.
        /// </summary>
        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();

            if (m_uiCtrlArray.Length > 0)
            {
                m_mainCtrl = this.m_uiCtrlArray[0] as GuildSovereignBattleStartUIController;
            }
            if (m_mainCtrl != null)
            {
                m_mainCtrl.m_EventOnProgressFull = OnCurProgressFull;
                m_mainCtrl.SetButtonClickListener("m_closeButton", OnCloseButtonClick);
                m_mainCtrl.SetButtonClickListener("m_declareWarButton", OnDeclareWarButtonClick);
                m_mainCtrl.SetButtonClickListener("m_leftGuildClickButtonEx", OnLeftGuildClickButtonExClick);
                m_mainCtrl.SetButtonClickListener("m_rightGuildClickButtonEx", OnRightGuildClickButtonExClick);
                m_mainCtrl.SetButtonClickListener("m_hintGroupConfirmButton", OnHintGroupConfirmButtonClick);
                m_mainCtrl.SetButtonClickListener("m_hintGroupConfirmBlackButton", OnHintGroupConfirmBlackButtonClick);
                m_mainCtrl.SetButtonClickListener("m_hintGroupCancelButton", OnHintGroupCancelButtonClick);
                m_mainCtrl.SetButtonClickListener("SummarizeButton", OnSummarizeButtonClick);
                m_mainCtrl.SetButtonClickListener("PrepareButton", OnPrepareButtonClick);
                m_mainCtrl.SetButtonClickListener("FightButton", OnFightButtonClick);
                m_mainCtrl.SetButtonClickListener("TruceButton", OnTruceButtonClick);
                m_mainCtrl.SetButtonClickListener("DecisiveBattleButton", OnDecisiveBattleButtonClick);
                m_mainCtrl.SetButtonClickListener("DeclareButton", OnDeclareButtonClick);
                m_mainCtrl.SetButtonClickListener("AvoigWarButton", OnAvoigWarButtonClick);

                m_mainCtrl.SetButtonClickListener("SupplyTipButton", OnSupplyTipPanelButtonClick);
                m_mainCtrl.SetButtonClickListener("OccupiedRewardTipButton", OnRewardTipPanelButtonClick);

                m_mainCtrl.SetButtonClickListener("SupplyTipBgButton", OnSupplyTipPanelBgButtonClick);
                m_mainCtrl.SetButtonClickListener("OccupiedRewardTipBgButton", OnRewardTipPanelBgButtonClick);

                m_mainCtrl.EventOnOccupiedItemIconClick+= OnRewardItemIconClick;
                m_mainCtrl.SetButtonClickListener("GuildTradeMoneyAddButton", OnGuildTradeMoneyAddButton);
            }
            else
            {
                Debug.LogError("ERROR !!! GuildSovereignBattleStartUITask m_mainCtrl==null");
            }
        }

        /// <summary>
        /// The declare-war button is shown only when the player's guild does not already own the
        /// system and the player has the permission. On resume the guild info panel process is
        /// replayed. The panel then gets the current tab together with the cached data and loaded
        /// resources.
        /// </summary>
        protected override void UpdateView()
        {
            // center btn 
            PlayUIProcess(m_mainCtrl.GetDeclareWarButtonUIProcess(!this.IsAlreadyHaveTheCurrentGalaxySovereignty && this.WhetherPlayerHavePermission, false, false), true);

            // tab btns
            if (m_currPipeLineCtx.m_isTaskResume)
            {
                PlayUIProcess(m_mainCtrl.GetGuildInfoPanelUIProcess(true, false, false));
            }
            this.m_mainCtrl.SetPanelData(m_curChooseButtonType, m_guildSolarSystemInfo, m_sovereignBattleSimpleInfo, m_occupiedReward, m_sovereignDailySupply, m_dynamicResCacheDict);
        }

        private void OnCloseButtonClick(UIControllerBase ctrl)
        {
            CloseCurPanel();
        }

        /// <summary>
        /// Checks run in order: ownership, then permission, each ending with a tip. After that,
        /// guild money is refreshed so the confirm hint compares the cost against current trade
        /// money. If either request fails, the hint is not shown. A cost error still shows its own
        /// tip from SendSovereignBattleCostReq.
        /// </summary>
        private void OnDeclareWarButtonClick(UIControllerBase ctrl)
        {
            Debug.Log("OnDeclareWarButtonClick");

            if (IsAlreadyHaveTheCurrentGalaxySovereignty)
            {
                TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_YouAlreadyHaveTheCurrentGalaxySovereignty));
                return;
            }

            if (!WhetherPlayerHavePermission)
            {
                TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_PlayerDoseNotHaveGuildWarPermission));
                return;
            }

            GuildStoreUITask.SendGuildMoneyInfoReq((bool bo)
                =>
            {
                if (bo)
                {
                    this.SendSovereignBattleCostReq((bool result, long costMoney) =>
                    {
                        if (result)
                        {
                            LogicBlockGuildClient lbGuild = PlayerCtx.GetLBGuild();
                            // The hint gets whether the war is affordable, plus the raw cost and
                            // the balance for display. For example, a cost of 3000 with 5000 trade
                            // money and the permission makes the declare option available.
                            this.m_mainCtrl.SetHintGroupInfo(this.IsDeclareWarAvailable((ulong)costMoney), this.m_curSolaryName, this.m_guildSolarSystemInfo, costMoney, lbGuild.GetGuildCurrency().m_tradeMoney);
                            this.PlayUIProcess(m_mainCtrl.GetHintGroupUIProcess(true, false, false));
                        }
                    });
                }
            }, true, false);
        }

        /// <summary>
        /// The left side shows the defender. Systems held by an NPC guild have no guild page, so a
        /// tip is shown instead of navigating.
        /// </summary>
        private void OnLeftGuildClickButtonExClick(UIControllerBase ctrl)
        {
            Debug.Log("OnLeftGuildClickButtonExClick");
            if (m_guildSolarSystemInfo != null 
                && m_guildSolarSystemInfo.m_occupyGuildInfo.m_isOccupiedByNpc)
            {
                TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_GuildWarReportNpcGuildInfoCannotGet);
                return;
            }
            if (m_sovereignBattleSimpleInfo != null && m_sovereignBattleSimpleInfo.m_defenderGuildInfo != null)
            {
                GotoGuildMainPanel(m_sovereignBattleSimpleInfo.m_defenderGuildInfo.m_guild, m_currIntent);
            }
        }

        /// <summary>
        /// The right side shows the attacker. There is no NPC check here, only a null check on the
        /// battle info.
        /// </summary>
        private void OnRightGuildClickButtonExClick(UIControllerBase ctrl)
        {
            Debug.Log("OnRightGuildClickButtonExClick");

            if (m_sovereignBattleSimpleInfo != null && m_sovereignBattleSimpleInfo.m_attackerGuildInfo != null)
            {
                GotoGuildMainPanel(m_sovereignBattleSimpleInfo.m_attackerGuildInfo.m_guild, m_currIntent);
            }
        }

        /// <summary>
        /// The hint is hidden whatever the outcome. On success this starts an update, and the net
        /// task's own success path also requests fresh info and starts another update once that
        /// reply arrives.
        /// </summary>
        private void OnHintGroupConfirmButtonClick(UIControllerBase ctrl)
        {
            this.SendGuildSovereignBattleRequestNetworkTask((bool bo)=> 
            {
                this.PlayUIProcess(m_mainCtrl.GetHintGroupUIProcess(false, false, false));
                if (bo)
                {
                    this.StartUpdatePipeLine();
                }
            });
        }
        /// <summary>
        /// This button only explains that guild currency is short. It does not send any request.
        /// </summary>
        private void OnHintGroupConfirmBlackButtonClick(UIControllerBase ctrl)
        {
            TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_GuildCurrencyIsInsufficient) );
        }

        private void OnHintGroupCancelButtonClick(UIControllerBase ctrl)
        {
            this.PlayUIProcess(m_mainCtrl.GetHintGroupUIProcess(false, false, false));
        }

        //右侧按钮点击事件 -- 点击上方按钮的时候都是直接刷新面板
        private void OnSummarizeButtonClick(UIControllerBase ctrl)
        {
            m_curChooseButtonType = GuildSovereignBattleStartUIController.ButtonType.SummarizeButtonState;
            StartUpdatePipeLine();
        }

        private void OnPrepareButtonClick(UIControllerBase ctrl)
        {
            m_curChooseButtonType = GuildSovereignBattleStartUIController.ButtonType.PrepareButtonState;
            StartUpdatePipeLine();
        }

        private void OnFightButtonClick(UIControllerBase ctrl)
        {
            m_curChooseButtonType = GuildSovereignBattleStartUIController.ButtonType.FightButtonSate;
            StartUpdatePipeLine();
        }

        private void OnTruceButtonClick(UIControllerBase ctrl)
        {
            m_curChooseButtonType = GuildSovereignBattleStartUIController.ButtonType.TruceButtonState;
            StartUpdatePipeLine();
        }

        private void OnDecisiveBattleButtonClick(UIControllerBase ctrl)
        {
            m_curChooseButtonType = GuildSovereignBattleStartUIController.ButtonType.DecisiveBattleButtonState;
            StartUpdatePipeLine();
        }

        private void OnDeclareButtonClick(UIControllerBase ctrl)
        {
            m_curChooseButtonType = GuildSovereignBattleStartUIController.ButtonType.DeclareButtonState;
            StartUpdatePipeLine();
        }

        private void OnAvoigWarButtonClick(UIControllerBase ctrl)
        {
            m_curChooseButtonType = GuildSovereignBattleStartUIController.ButtonType.AvoigWarButtonState;
            StartUpdatePipeLine();
        }

        //详情按钮点击事件
        private void OnRewardTipPanelButtonClick(UIControllerBase ctrl)
        {
            this.PlayUIProcess(m_mainCtrl.GetRewardDetailPanelUIProcess(true));
        }
        private void OnSupplyTipPanelButtonClick(UIControllerBase ctrl)
        {
            this.PlayUIProcess(m_mainCtrl.GetSovereignDailySupplyDetailPanelUIProcess(true));
        }

        private void OnRewardTipPanelBgButtonClick(UIControllerBase ctrl)
        {
            this.PlayUIProcess(m_mainCtrl.GetRewardDetailPanelUIProcess(false));
        }
        private void OnSupplyTipPanelBgButtonClick(UIControllerBase ctrl)
        {
            this.PlayUIProcess(m_mainCtrl.GetSovereignDailySupplyDetailPanelUIProcess(false));
        }

        //检测详情
        private void OnRewardItemIconClick(QuestRewardInfo itemInfo)
        {
            var _curItemInfo = new ItemInfo
            {
                m_type = (StoreItemType)itemInfo.P1,
                m_configId = itemInfo.P2,
                m_isBind = itemInfo.RewardType == QuestRewardType.QuestRewardType_BindItem
            };
            this.ShowItemSimpleInfoPanel(_curItemInfo, this.m_mainCtrl.SimpleInfoDummy.transform.position);
        }

        /// <summary>
        /// The black market task opens on its weekly gift package page. This task pauses only when
        /// that start reports success, so a failed start leaves the panel in place.
        /// </summary>
        private void OnGuildTradeMoneyAddButton(UIControllerBase ctrl)
        {
            BlackMarketManagerUITask.StartBlackMarketManagerUITaskWithPrepare(
                CurrentIntent, "WeeklyGiftPackage", (ret) =>
                {
                    if (ret)
                    {
                        Pause();
                    }
                });
        }


        #region ItemSimpleInfo

        /// <summary>
        /// Acts as a toggle. Clicking the item that is already shown clears the reference instead
        /// of opening it again.
        /// </summary>
        private void ShowItemSimpleInfoPanel(ItemInfo itemInfo, Vector3 pos)
        {
            if (itemInfo == null)
            {
                return;
            }
            if (m_itemSimpleInfoUITask != null && m_itemSimpleInfoUITask.IsTheSameItem(itemInfo.m_type, itemInfo.m_configId))
            {
                this.CloseItemSimpleInfoUIPanel();
                return;
            }
            this.ShowItemSimpleInfoImp(itemInfo, pos, null);
        }

        /// <summary>
        /// The popup is always started in detail-only mode at the given position. All of its events
        /// are removed before subscribing, so this task's handler is the only listener.
        /// </summary>
        private void ShowItemSimpleInfoImp(ItemInfo itemInfo, Vector3 pos, Action<bool> onEnd = null)
        {
            //- OnlyDetail ：仅展示详情
            //- OnlyCompare ： 仅展示对比
            //- Detail&Compare ：同时展示详情&对比
            var fakeLBStoreItem = new FakeLBStoreItem(itemInfo);
            string showType = "OnlyDetail";
            this.m_itemSimpleInfoUITask = ItemSimpleInfoUITask.StartItemSimpleInfoUITask(fakeLBStoreItem, this.m_currIntent, true, pos, showType, ItemSimpleInfoUITask.PositionType.UseInput, false, onEnd, null);
            if (m_itemSimpleInfoUITask != null)
            {
                this.m_itemSimpleInfoUITask.UnregisterAllEvent();
                this.m_itemSimpleInfoUITask.EventOnEnterAnotherTask += this.OnItemSimpleInfoUITaskEnterAnotherUITask;
            }
        }

        /// <summary>
        /// Only forgets the popup task reference. A later click on any item then starts a new
        /// popup.
        /// </summary>
        private void CloseItemSimpleInfoUIPanel()
        {
            if (m_itemSimpleInfoUITask != null)
            {
                this.m_itemSimpleInfoUITask = null;
            }
        }

        /// <summary>
        /// When the item popup moves on to another task, this panel pauses so it does not stay
        /// active underneath.
        /// </summary>
        protected void OnItemSimpleInfoUITaskEnterAnotherUITask(string taskName)
        {
            this.Pause();
        }
        #endregion

        /// <summary>
        /// Item popup currently started from this panel, or null.
        /// </summary>
        private ItemSimpleInfoUITask m_itemSimpleInfoUITask;
        /// <summary>
        /// Selected tab passed to SetPanelData. It keeps the enum's default value until a tab
        /// button is clicked.
        /// </summary>
        private GuildSovereignBattleStartUIController.ButtonType m_curChooseButtonType;

        /// <summary>
        /// Raised by the controller when the current battle stage's progress fills up. It fetches
        /// the system info again without forcing a refresh and updates the view only if the fetch
        /// succeeds.
        /// </summary>
        private void OnCurProgressFull()
        {
            Debug.Log("OnCurProgressFull 主权战当前阶段进行完 主动刷新数据");
            this.SendGuildSolarSystemInfoReq(this.m_solarSystemId, (bool bo) =>
         {
             if (bo)
             {
                 this.StartUpdatePipeLine();
             }
         });
        }

        /// <summary>
        /// Affordable means trade money is at least the cost and the player has the permission. For
        /// example, 2000 against a cost of 3000 gives false, which lets the hint offer the
        /// insufficient-currency button.
        /// </summary>
        private bool IsDeclareWarAvailable(ulong costMoney)
        {
            LogicBlockGuildClient lbGuild = PlayerCtx.GetLBGuild();
            var guildCurrencyInfo = lbGuild.GetGuildCurrency();
            return guildCurrencyInfo.m_tradeMoney >= costMoney && this.WhetherPlayerHavePermission;
        }

        /// <summary>
        /// Hides the guild info panel first. Only when that UI process ends does the task pause and
        /// call the caller's close callback, so the callback runs after this panel has stopped.
        /// </summary>
        private void CloseCurPanel()
        {
            PlayUIProcess(m_mainCtrl.GetGuildInfoPanelUIProcess(false, false, false), 
                true,
                (process, bo) =>
                {
                    Pause();

                    if (m_closePanelCallBack != null)
                    {
                        m_closePanelCallBack();
                    }
                });
        }

        /// <summary>
        /// The guild manager starts from the intent that preceded this task, taken from the
        /// UIIntentReturnable built in StartGuildWarUITask. This task pauses only when that start
        /// succeeds.
        /// </summary>
        void GotoGuildMainPanel(uint guildID, EllaLio.ZendaNex.Runtime.UI.UIIntent intent)
        {
            Debug.Log(string.Format("GotoGuildMainPanel guildID={0}", guildID));
            GuildManagerUITask.StartGuildManagerUITaskWithPrepare(guildID, (intent as UIIntentReturnable).PrevTaskIntent, "ModeInfo", res =>
            {
                if (res == false)
                {
                    return;
                }
                Pause();
            });
        }

        #region Data

        /// <summary>
        /// Compares the occupier id with the player's guild id. It requires m_guildSolarSystemInfo
        /// to be loaded.
        /// </summary>
        private bool IsAlreadyHaveTheCurrentGalaxySovereignty
        {
            get
            {
                return this.m_guildSolarSystemInfo.m_occupyGuildInfo.m_guildId == PlayerCtx.GetLBGuild().GetGuildId();
            }
        }

        /// <summary>
        /// Read on every access, so a permission change shows up at the next check or view update.
        /// </summary>
        private bool WhetherPlayerHavePermission
        {
            get
            {
                LogicBlockGuildClient lbGuild = PlayerCtx.GetLBGuild();
                return lbGuild.CheckGuildPermission(GuildPermission.GuildPermission_DeclareWar);
            }
        }
     

        /// <summary>
        /// The request uses the system id from the cached info. The callback runs only when a reply
        /// arrived without a network error. A result of 0 counts as success and triggers a fresh
        /// info request and update, while any other value is shown as an error-code tip.
        /// </summary>
        private void SendGuildSovereignBattleRequestNetworkTask(System.Action<bool> callback)
        {
            if (this.m_guildSolarSystemInfo == null)
            {
                Debug.LogError("ERROR !!! m_curSolarSystemInfo == null");
                return;
            }
            var task = new GuildSovereignBattleStartReqNetTask(this.m_guildSolarSystemInfo.m_solarSystemId);

            task.EventOnStop += ((EllaLio.ZendaNex.Runtime.TaskNs.Task t) =>
            {
                var netTask = t as GuildSovereignBattleStartUITask.GuildSovereignBattleStartReqNetTask;
                if (netTask != null && !netTask.IsNetworkError)
                {
                    Debug.Log(string.Format("<color=red>开始主权宣战 返回值 = {0}</color>", netTask.Result));
                    if (netTask.Result != 0)
                    {
                        TipWindowUITask.ShowTipWindowWithErrorCode(netTask.Result);
                    }
                    else
                    {
                        TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_SuccessfullyLaunchedADeclarationOfWar));
                        this.SendGuildSolarSystemInfoReq(this.m_solarSystemId, (bool bo) =>
                        {
                            if (bo)
                            {
                                this.StartUpdatePipeLine();
                            }
                        });
                    }

                    if (callback != null)
                    {
                        callback(netTask.Result == 0);
                    }
                }
            });

            task.Start();
        }

        /// <summary>
        /// Requests the declare cost for this system as a sovereignty battle. A network error or a
        /// non-zero result both report (false, 0), and only the result error shows a tip. Success
        /// passes the server's battle cost.
        /// </summary>
        private void SendSovereignBattleCostReq(System.Action<bool, long> onEnd)
        {
            var netTask = new GuildBattleDeclareCostReqNetTask(m_solarSystemId, 0UL, GuildBattleType.SovereignBattle);
            netTask.EventOnStop += (EllaLio.ZendaNex.Runtime.TaskNs.Task t) =>
            {
                if (netTask.IsNetworkError)
                {
                    if (onEnd != null) onEnd(false, 0);
                    return;
                }

                if (netTask.m_result != 0)
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(netTask.m_result);
                    if (onEnd != null) onEnd(false, 0);
                    return;
                }

                if (onEnd != null) onEnd(true, netTask.m_battleCost);
                
            };
            netTask.Start();
        }

        /// <summary>
        /// The cached info and battle info change only when the request succeeds. onEnd always
        /// receives the result, so callers decide whether to update the view.
        /// </summary>
        private void SendGuildSolarSystemInfoReq(int solarSystemId, System.Action<bool> onEnd, bool forceRefresh = false)
        {
            GuildUIHelper.SendGuildSolarSystemInfoReq(solarSystemId, (bool res) =>
            {
                if (res)
                {
                    m_guildSolarSystemInfo = PlayerCtx.GetLBGuild().GetGuildSolarSystemInfo(solarSystemId);
                    m_sovereignBattleSimpleInfo = m_guildSolarSystemInfo == null ? null : m_guildSolarSystemInfo.GetSovereignBattleSimpleInfo();
                }

                if(onEnd!=null)
                {
                    onEnd(res);
                }
            }, forceRefresh);
        }

        /// <summary>
        /// An NPC-held system uses the extra sovereignty-battle reward, matched on difficulty
        /// alone. Otherwise the reward is matched on both the flourish level derived from the
        /// system's flourish value and the difficulty.
        /// </summary>
        private ConfigDataGuildBenefitsConfigInfo GetOccupiedReward()
        {
            int solarSystemId = m_guildSolarSystemInfo.m_solarSystemId;
            var gdbSolarSystem = ConfigDataHelper.GDBDataLoader.GetGDBSolarSystemInfo(solarSystemId);
            int difficultLevelBySolarSystem = CommonLogicUtil.GetSolarSystemDifficultLevel(solarSystemId, gdbSolarSystem);
            if (m_guildSolarSystemInfo.m_occupyGuildInfo.m_isOccupiedByNpc)
            {
                return GetGuildBenefitsConfig4SovereigntyBattleExtra(difficultLevelBySolarSystem);
            }

            var flourishValue = m_guildSolarSystemInfo.m_flourishValue;
            var levelByFloorishValue = CommonLogicUtil.GetFlourishLevelByValue(flourishValue, solarSystemId);
            return GetGuildBenefitsConfig4SovereigntyBattle(levelByFloorishValue, difficultLevelBySolarSystem);
        }

        /// <summary>
        /// The daily supply always matches on flourish level and difficulty, whoever holds the
        /// system.
        /// </summary>
        private ConfigDataGuildBenefitsConfigInfo GetSovereignDailySupply()
        {
            int solarSystemId = m_guildSolarSystemInfo.m_solarSystemId;
            var flourishValue = m_guildSolarSystemInfo.m_flourishValue;
            var gdbSolarSystem = ConfigDataHelper.GDBDataLoader.GetGDBSolarSystemInfo(solarSystemId);
            int difficultLevelBySolarSystem = CommonLogicUtil.GetSolarSystemDifficultLevel(solarSystemId, gdbSolarSystem);
            var levelByFloorishValue = CommonLogicUtil.GetFlourishLevelByValue(flourishValue, solarSystemId);

            return GetGuildBenefitsConfig4Sovereignty(levelByFloorishValue, difficultLevelBySolarSystem);
        }

        /// <summary>
        /// An entry with no conditions becomes the fallback, and a later one overwrites it. Entries
        /// with a single condition are ignored. The first entry matching both level and difficulty
        /// wins and stops the scan. For example, with entries A(no conditions), B(3,2) and C(4,2),
        /// level 4 and difficulty 2 give C, while level 5 gives A.
        /// </summary>
        private ConfigDataGuildBenefitsConfigInfo GetGuildBenefitsConfig4Sovereignty(int solarSystemFlourishLevel,int solarSystemDifficultValue)
        {
            List<ConfigDataGuildBenefitsConfigInfo> guildBenefitsSovereigntyConfigList = GetGuildBenefitsConfigListByType(GuildBenefitsType.GuildBenefitsType_Sovereignty, GuildBenefitsSubType.GuildBenefitsSubType_NotAvailable);
            ConfigDataGuildBenefitsConfigInfo result = null;
            foreach (var configInfo in guildBenefitsSovereigntyConfigList)
            {
                if (configInfo.CondParameterList.Count < 1)
                {
                    result = configInfo;
                    continue;
                }
                if (configInfo.CondParameterList.Count < 2)
                {
                    continue;
                }
                if (configInfo.CondParameterList[0] == solarSystemFlourishLevel && configInfo.CondParameterList[1] == solarSystemDifficultValue)
                {
                    result = configInfo;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Same fallback rule as above, but an entry matches on its first condition alone. With
        /// difficulty 2, the first entry whose condition list starts with 2 is returned.
        /// </summary>
        private ConfigDataGuildBenefitsConfigInfo GetGuildBenefitsConfig4SovereigntyBattleExtra(int solarSystemSignalDifficult)
        {
            List<ConfigDataGuildBenefitsConfigInfo> guildBenefitsCommonConfigList = GetGuildBenefitsConfigListByType(GuildBenefitsType.GuildBenefitsType_Common, GuildBenefitsSubType.GuildBenefitsSubType_SovereigntyBattleExtra);
            ConfigDataGuildBenefitsConfigInfo result = null;
            foreach (var item in guildBenefitsCommonConfigList)
            {
                if (item.CondParameterList.Count < 1)
                {
                    result = item;
                    continue;
                }
                if (item.CondParameterList[0] == solarSystemSignalDifficult)
                {
                    result = item;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Same two-condition matching as GetGuildBenefitsConfig4Sovereignty, applied to the common
        /// sovereignty-battle entries.
        /// </summary>
        private ConfigDataGuildBenefitsConfigInfo GetGuildBenefitsConfig4SovereigntyBattle(int solarSystemFlourishLevel, int solarSystemSignalDifficult)
        {
            List<ConfigDataGuildBenefitsConfigInfo> guildBenefitsCommonConfigList = GetGuildBenefitsConfigListByType(GuildBenefitsType.GuildBenefitsType_Common, GuildBenefitsSubType.GuildBenefitsSubType_SovereigntyBattle);
            ConfigDataGuildBenefitsConfigInfo result = null;
            foreach (var item in guildBenefitsCommonConfigList)
            {
                if (item.CondParameterList.Count < 1)
                {
                    result = item;
                    continue;
                }
                if (item.CondParameterList.Count < 2)
                {
                    continue;
                }
                if (item.CondParameterList[0] == solarSystemFlourishLevel && item.CondParameterList[1] == solarSystemSignalDifficult)
                {
                    result = item;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Scans the whole guild benefits table on every call and keeps entries whose type and
        /// subtype both match. The order follows the loader's enumeration, which decides fallback
        /// and first-match results above.
        /// </summary>
        private List<ConfigDataGuildBenefitsConfigInfo> GetGuildBenefitsConfigListByType(GuildBenefitsType benefitsType, GuildBenefitsSubType benefitsSubType)
        {
            List<ConfigDataGuildBenefitsConfigInfo> result = new List<ConfigDataGuildBenefitsConfigInfo>();
            IEnumerable<KeyValuePair<int, ConfigDataGuildBenefitsConfigInfo>> guildBenefitsConfigs = ConfigDataHelper.ConfigDataLoader.GetAllConfigDataGuildBenefitsConfigInfo();
            foreach (var item in guildBenefitsConfigs)
            {
                if (item.Value.Type == benefitsType && item.Value.SubType == benefitsSubType)
                {
                    result.Add(item.Value);
                }
            }
            return result;
        }
        #endregion

        #region Net

        /// <summary>
        /// Request/acknowledge transaction for starting the battle. The ack handler is attached to
        /// the player context only while the task is registered, the request goes out in
        /// StartNetWorking, and the ack stores the result and stops the task, which raises
        /// EventOnStop for the caller.
        /// </summary>
        public class GuildSovereignBattleStartReqNetTask : NetWorkTransactionTask
        {
            private int m_solarSystemId;
            private int m_result;

            public GuildSovereignBattleStartReqNetTask(int solarSystemId)
                : base(10f, true, false, false)
            {
                m_solarSystemId = solarSystemId;
            }

            protected override void RegisterNetworkEvent()
            {
                base.RegisterNetworkEvent();
                var pc = GameManager.Instance.PlayerContext as ProjectXPlayerContext;

                if (pc != null)
                {
                    pc.EventOnGuildSovereignBattleStartReqAck += OnGuildSovereignBattleStartAck;
                }
            }

            protected override void UnregisterNetworkEvent()
            {
                base.UnregisterNetworkEvent();
                var pc = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                if (pc != null)
                {
                    pc.EventOnGuildSovereignBattleStartReqAck -= OnGuildSovereignBattleStartAck;
                }
            }

            /// <summary>
            /// Returns false when the player context is missing, so nothing is sent.
            /// </summary>
            protected override bool StartNetWorking()
            {
                base.StartNetWorking();

                var pc = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                if (pc != null)
                {
                    return pc.SendGuildSovereignBattleStartReq(m_solarSystemId);
                }

                return false;
            }

            /// <summary>
            /// Result keeps its default of 0 until an ack arrives. That is why the caller checks
            /// IsNetworkError before reading it.
            /// </summary>
            void OnGuildSovereignBattleStartAck(int result)
            {
                m_result = result;
                Stop();
            }

            public int Result
            {
                get { return m_result; }
            }
        }
        #endregion

        /// <summary>
        /// Target name used by StartGuildWarUITask when it builds the intent.
        /// </summary>
        public const string TaskName = "GuildSovereignBattleStartUITask";
    }
}
