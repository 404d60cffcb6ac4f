/*
 * Shows a guild battle's ship losses as rows that pair an attacker loss entry with a defender loss
 * entry. StartWarShipLossUITask starts the task on an empty custom intent, and that first pipeline
 * only marks the task as initialised and pauses it. ShowWarShipLossPanel then writes the report
 * and flags onto the same intent and starts the task again, and OnResume reads them back. When a
 * rebuild is needed, UpdateDataCache sorts and pairs the entries, CollectAllDynamicResForLoad
 * gathers ship icon and guild logo paths, and UpdateView passes both to the single
 * WarShipLossUIController. Ship icon clicks and guild name clicks from that controller are
 * forwarded to the two public events.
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
    public sealed class WarShipLossUITask : UITaskBase
    {
        public const string ParamKeyGuildBattleReportInfo = "GuildBattleReportInfo";
        public const string ParamKeyGuildOpenImmediate = "OpenImmediate";
        public const string ParamKeyRemainLastIntent = "RemainLastIntent";

        /// <summary>
        /// Set only by the initial pipeline's UpdateView so that PostUpdateView pauses the task
        /// instead of running the base step, then cleared.
        /// </summary>
        private bool m_isTaskInit;
        private GuildBattleReportInfo m_battleReportInfo;
        private bool m_isShowOpenAnimImmediate;
        /// <summary>
        /// True unless the intent carried RemainLastIntent; when false, the cached rows, controller
        /// view and logos from the previous showing are kept.
        /// </summary>
        private bool m_needUpdate;
        /// <summary>
        /// Largest m_selfLostCount on each side, recomputed by UpdateDataCache and passed to every
        /// row fill.
        /// </summary>
        private int m_attackerMaxLossShipCount;
        private int m_defenderMaxLossShipCount;
        /// <summary>
        /// Key is the attacker entry and Value the defender entry; either side may be null once the
        /// shorter side runs out.
        /// </summary>
        private List<KeyValuePair<GuildBattleShipLostStatInfo, GuildBattleShipLostStatInfo>> m_shipLosAttackerDefendersList = new List<KeyValuePair<GuildBattleShipLostStatInfo, GuildBattleShipLostStatInfo>>();

        public WarShipLossUITask(string name) : base(name)
        {
        }

        public static WarShipLossUITask StartWarShipLossUITask(Action onResLoadEnd, Action<bool> onPipelineEnd)
        {
            var intent = new UIIntentCustom("WarShipLossUITask", null);
            return UIManager.Instance.StartUITask(intent, true, false, onResLoadEnd, onPipelineEnd) as WarShipLossUITask;
        }

        public void ShowWarShipLossPanel(GuildBattleReportInfo reportInfo, bool isImmediate, Action<bool> onEnd)
        {
            // Reuses the intent the task was started with, so the cast assumes it is the
            // UIIntentCustom built in StartWarShipLossUITask.
            UIIntentCustom intent = (UIIntentCustom)CurrentIntent;
            intent.SetParam(ParamKeyGuildBattleReportInfo, reportInfo);
            intent.SetParam(ParamKeyGuildOpenImmediate, isImmediate);
            UIManager.Instance.StartUITask(intent, false, false, null, onEnd);
        }

        public void HideShipLossPanel(bool isImmediate, Action<bool> onEnd)
        {
            // When the task is not running there is nothing to hide, so the callback is reported
            // as successful at once.
            if (State != Task.TaskState.Running)
            {
                if (onEnd != null)
                {
                    onEnd(true);
                }

                return;
            }

            // The same process getter as in UpdateView, with false as the first argument here and
            // true there; the task is paused only after the process finishes, and its result goes
            // to onEnd.
            var process = m_warShipLossUIController.GetGuildInfoPanelUIProcess(false, isImmediate, false);
            PlayUIProcess(process, true, (UIProcess uiprocess, bool result) =>
                          {
                              Pause();
                              if (onEnd != null)
                              {
                                  onEnd(result);
                              }
                          }, false);
        }

        public void SetPanelPosition(Vector3 position)
        {
            // Before the controllers are bound this is a no-op.
            if (m_warShipLossUIController != null)
            {
                m_warShipLossUIController.SetPanelPosition(position);
            }
        }

        public void BringLayerToTop()
        {
            // Only a layer already in the scene stack is raised.
            if (MainLayer != null && MainLayer.State == SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.BringLayerToTop(MainLayer as UISceneLayer);
            }
        }

        public void EnterToOtherTaskFromSimpleInfo()
        {
            UIIntentCustom intent = (UIIntentCustom)CurrentIntent;
            // Makes the next resume skip the data rebuild, so returning from another task shows
            // the same rows without reloading logos.
            intent.SetParam(ParamKeyRemainLastIntent, true);
        }

        /// <summary>
        /// Unhooks from the controller and clears outside listeners so a stopped task keeps no
        /// callbacks. EventOnGuildNameClick is cleared here as well.
        /// </summary>
        protected override void OnStop()
        {
            if (m_warShipLossUIController != null)
            {
                m_warShipLossUIController.EvenOnShipIconClick -= OnShipIconClick;
                m_warShipLossUIController.EvenOnItemFilled -= OnItemFilled;
                m_warShipLossUIController.EventOnGuildNameClick -= OnGuildNameClick;
            }

            EventOnShipIconClick = null;
            EventOnGuildNameClick = null;
            base.OnStop();
        }

        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            // The layer is pushed before the intent is read, so resuming after a Pause puts the
            // panel back on screen.
            if (MainLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(MainLayer);
            }

            InitDataFromIntent(intent as UIIntentCustom);
            return base.OnResume(intent, onPipelineEnd);
        }

        protected override bool IsNeedUpdateDataCache()
        {
            return m_needUpdate;
        }

        protected override void UpdateDataCache()
        {
            // All rows and both maxima are rebuilt from scratch, so nothing from an earlier report
            // survives.
            m_shipLosAttackerDefendersList.Clear();
            m_attackerMaxLossShipCount = 0;
            m_defenderMaxLossShipCount = 0;
            var attackersList = new List<GuildBattleShipLostStatInfo>();
            var defendersList = new List<GuildBattleShipLostStatInfo>();
            foreach (var lossInfo in m_battleReportInfo.m_shipLostStatInfoList)
            {
                // Every group type other than Attacker is counted on the defender side.
                if (lossInfo.m_groupType == GuildBattleGroupType.Attacker)
                {
                    attackersList.Add(lossInfo);
                    // For example, attacker losses of 4, 9 and 2 leave m_attackerMaxLossShipCount
                    // at 9.
                    if (m_attackerMaxLossShipCount < lossInfo.m_selfLostCount)
                    {
                        m_attackerMaxLossShipCount = lossInfo.m_selfLostCount;
                    }
                }
                else
                {
                    defendersList.Add(lossInfo);
                    if (m_defenderMaxLossShipCount < lossInfo.m_selfLostCount)
                    {
                        m_defenderMaxLossShipCount = lossInfo.m_selfLostCount;
                    }
                }
            }

            attackersList.Sort(ShipLossComparer);
            defendersList.Sort(ShipLossComparer);
            // Rows pair entries by sorted position; with 3 attackers and 1 defender, minCount is 1
            // and the rows are (A0,D0), (A1,null), (A2,null), three in all.
            var minCount = Math.Min(attackersList.Count, defendersList.Count);
            for (int i = 0; i < minCount; i++)
            {
                m_shipLosAttackerDefendersList.Add(new KeyValuePair<GuildBattleShipLostStatInfo, GuildBattleShipLostStatInfo>(attackersList[i], defendersList[i]));
            }

            for (int i = minCount; i < attackersList.Count; i++)
            {
                m_shipLosAttackerDefendersList.Add(new KeyValuePair<GuildBattleShipLostStatInfo, GuildBattleShipLostStatInfo>(attackersList[i], null));
            }

            for (int i = minCount; i < defendersList.Count; i++)
            {
                m_shipLosAttackerDefendersList.Add(new KeyValuePair<GuildBattleShipLostStatInfo, GuildBattleShipLostStatInfo>(null, defendersList[i]));
            }
        }

        protected override bool IsNeedLoadDynamicRes()
        {
            // Resources are loaded on the initial pipeline and on every rebuild, but not when the
            // last intent is kept.
            return m_needUpdate || m_currPipeLineCtx.m_isInitPipeLine;
        }

        protected override List<string> CollectAllDynamicResForLoad()
        {
            var resList = new List<string>();
            // The common item icon resources are collected only once, on the initial pipeline.
            if (m_currPipeLineCtx.m_isInitPipeLine)
            {
                StoreItemUIHelper.CollectCommonItemIconCommonResPath(resList);
            }

            foreach (var item in m_shipLosAttackerDefendersList)
            {
                // Each row side that is present adds its ship icon path; these are not checked for
                // duplicates, unlike the logo paths.
                if (item.Key != null)
                {
                    resList.Add(ClientStoreItemBaseHelper.GetItemIconResFullPath(StoreItemType.StoreItemType_Ship, item.Key.m_shipConfigId));
                }

                if (item.Value != null)
                {
                    resList.Add(ClientStoreItemBaseHelper.GetItemIconResFullPath(StoreItemType.StoreItemType_Ship, item.Value.m_shipConfigId));
                }
            }

            if (m_needUpdate)
            {
                // An NPC defender takes its logo from the NPC guild config id rather than from a
                // guild logo.
                if (!GuildUIHelper.IsNpcDefender(m_battleReportInfo))
                {
                    CollectLogoResForLoad(m_battleReportInfo.m_defenderGuildInfo.m_logoInfo, resList);
                }
                else
                {
                    GuildUIHelper.GetNpcLogoResPath(m_battleReportInfo.m_npcGuildConfigId, resList, null);
                }

                CollectLogoResForLoad(m_battleReportInfo.m_attackerGuildInfo.m_logoInfo, resList);
            }

            return resList;
        }

        private void CollectLogoResForLoad(GuildLogoInfo logoInfo, List<string> resList)
        {
            // Background and painting are looked up separately; a missing config, an empty path or
            // a path already in the list adds nothing.
            var bgInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataGuildIconBGList(logoInfo.GetBgId());
            if (bgInfo != null)
            {
                var path = CommonLogicUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/FunUIImages/ArmyGroup/Group_ABS/", bgInfo.AssetPath);
                if (!string.IsNullOrEmpty(path) && !resList.Contains(path))
                {
                    resList.Add(path);
                }
            }

            var paintingInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataGuildIconPaintingList(logoInfo.GetPaintingId());

            if (paintingInfo != null)
            {
                var path = CommonLogicUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/FunUIImages/ArmyGroup/Group_ABS/", paintingInfo.AssetPath);
                if (!string.IsNullOrEmpty(path) && !resList.Contains(path))
                {
                    resList.Add(path);
                }
            }
        }

        protected override void InitAllUIControllers()
        {
            // The base runs first, and the controller is then taken from slot 0 before the three
            // handlers are attached; OnStop detaches the same three.
            base.InitAllUIControllers();
            AutomationInitUIControllers();
            m_warShipLossUIController.EvenOnShipIconClick += OnShipIconClick;
            m_warShipLossUIController.EvenOnItemFilled += OnItemFilled;
            m_warShipLossUIController.EventOnGuildNameClick += OnGuildNameClick;
        }

        private void AutomationInitUIControllers()
        {
            if (m_uiCtrlArray.Length >= 1)
                m_warShipLossUIController = m_uiCtrlArray[0] as WarShipLossUIController;
        }

        protected override void UpdateView()
        {
            // The initial pipeline has no report to show yet, so it only marks the task for the
            // pause in PostUpdateView.
            if (m_currPipeLineCtx.m_isInitPipeLine)
            {
                m_isTaskInit = true;
                return;
            }

            if (m_needUpdate)
            {
                // The controller gets the row count and resource cache; individual rows are filled
                // later through OnItemFilled.
                m_warShipLossUIController.UpdateWarShipLossUI(m_battleReportInfo, m_shipLosAttackerDefendersList.Count, m_dynamicResCacheDict);
            }

            // The open process is played on every showing, immediately or animated according to
            // the intent flag.
            PlayUIProcess(m_warShipLossUIController.GetGuildInfoPanelUIProcess(true, m_isShowOpenAnimImmediate, false), true, null, false);
        }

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

        private void OnShipIconClick(UIControllerBase ctrl, bool isLeft, Vector3 pos)
        {
            // The row index comes from the item group controller that raised the click.
            var item = m_shipLosAttackerDefendersList[((WarShipLostItemGroupUIController)ctrl).GetItemIndex()];
            // The left side is the defender (Value) and the right side is the attacker (Key),
            // matching the argument order in OnItemFilled.
            var shipConfigId = isLeft ? item.Value.m_shipConfigId : item.Key.m_shipConfigId;
            var shipConfig = ConfigDataHelper.ConfigDataLoader.GetConfigDataSpaceShipInfo(shipConfigId);
            if (shipConfig == null)
            {
                return;
            }

            if (EventOnShipIconClick != null)
            {
                // The ship is wrapped as a store item with a count of 1 and shown in detail-only
                // mode at the clicked position.
                EventOnShipIconClick(new FakeLBStoreItem(StoreItemType.StoreItemType_Ship, shipConfigId, false, false, 1), pos, "OnlyDetail", ItemSimpleInfoUITask.PositionType.UseInput);
            }
        }

        private void OnItemFilled(UIControllerBase ctrl)
        {
            var ctrlInst = (WarShipLostItemGroupUIController)ctrl;
            var item = m_shipLosAttackerDefendersList[ctrlInst.GetItemIndex()];
            // Each side's bar is scaled against its own side's maximum loss count.
            ctrlInst.UpdateWarGuildLostItemUI(item.Value, m_defenderMaxLossShipCount, item.Key, m_attackerMaxLossShipCount, m_dynamicResCacheDict);
        }

        private void OnGuildNameClick(bool isDefend)
        {
            if (EventOnGuildNameClick != null)
            {
                // The guild id of the clicked side is passed to listeners.
                EventOnGuildNameClick(isDefend ? m_battleReportInfo.m_defenderGuildInfo.m_guild : m_battleReportInfo.m_attackerGuildInfo.m_guild);
            }
        }

        private void InitDataFromIntent(UIIntentCustom intent)
        {
            // A null intent leaves all fields as they were.
            if (intent != null)
            {
                // The report parameter is not cleared, so a later resume reuses the same report
                // unless a new one is set.
                m_battleReportInfo = intent.GetClassParam<GuildBattleReportInfo>(ParamKeyGuildBattleReportInfo);
                m_isShowOpenAnimImmediate = intent.GetStructParam<bool>(ParamKeyGuildOpenImmediate);
                m_needUpdate = !intent.GetStructParam<bool>(ParamKeyRemainLastIntent);

                // 用完及时清理
                intent.SetParam(ParamKeyGuildOpenImmediate, false);
                intent.SetParam(ParamKeyRemainLastIntent, false);
            }
        }

        private int ShipLossComparer(GuildBattleShipLostStatInfo lossA, GuildBattleShipLostStatInfo lossB)
        {
            // Entries for the same ship compare equal before any config lookup.
            if (lossA.m_shipConfigId == lossB.m_shipConfigId)
            {
                return 0;
            }

            var shipInfoA = ConfigDataHelper.ConfigDataLoader.GetConfigDataSpaceShipInfo(lossA.m_shipConfigId);
            if (shipInfoA == null)
            {
                // An entry whose ship config is missing sorts first; if both are missing, A is
                // still ordered first.
                return -1;
            }

            var shipInfoB = ConfigDataHelper.ConfigDataLoader.GetConfigDataSpaceShipInfo(lossB.m_shipConfigId);
            if (shipInfoB == null)
            {
                return 1;
            }

            // For example, A size 3 and B size 5 return 2, so B comes before A.
            if (shipInfoA.Size != shipInfoB.Size)
            {
                // 大的在前
                return shipInfoB.Size - shipInfoA.Size;
            }

            if (shipInfoA.Rank != shipInfoB.Rank)
            {
                // Higher rank comes first, in the same way as size.
                return (int)shipInfoB.Rank - (int)shipInfoA.Rank;
            }

            if (shipInfoA.SubRank != shipInfoB.SubRank)
            {
                // 高的在前
                return (int)shipInfoB.SubRank - (int)shipInfoA.SubRank;
            }

            // Ships equal in size, rank and sub-rank fall back to ascending config id.
            return lossA.m_shipConfigId - lossB.m_shipConfigId;
        }

        public event Action<ILBStoreItemClient, Vector3, string, ItemSimpleInfoUITask.PositionType> EventOnShipIconClick;

        public event Action<uint> EventOnGuildNameClick;

        /// <summary>
        /// Reads the shared player context from GameManager and casts it to the project's context
        /// type.
        /// </summary>
        private ProjectXPlayerContext PlayerCtx
        {
            get
            {
                return GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            }
        }

        private LogicBlockGuildClient LbGuild
        {
            get
            {
                return PlayerCtx.GetLBGuild();
            }
        }

        private WarShipLossUIController m_warShipLossUIController;
        /// <summary>
        /// The single layer's name must match m_attachLayerName in the controller description
        /// below.
        /// </summary>
        private readonly UITaskBase.LayerDesc[] m_layerDescArray = new UITaskBase.LayerDesc[1] {
            new UITaskBase.LayerDesc{ m_layerName = "GuildShipLossUILayer",
            m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/Guild_ABS/War/GuildShipLossUIPrefab.prefab",
            m_isUILayer = true }
        };
        protected override UITaskBase.LayerDesc[] LayerDescArray { get { return m_layerDescArray; } }

        /// <summary>
        /// Attached at the layer root; AutomationInitUIControllers expects this controller in slot
        /// 0.
        /// </summary>
        private readonly UITaskBase.UIControllerDesc[] m_uiCtrlDescArray = new UITaskBase.UIControllerDesc[1] {
            new UITaskBase.UIControllerDesc { m_attachLayerName = "GuildShipLossUILayer", m_attachPath = "./", m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.WarShipLossUIController"), m_ctrlName = "WarShipLossUIController" }
        };
        protected override UITaskBase.UIControllerDesc[] UICtrlDescArray { get { return m_uiCtrlDescArray; } }
    }
}
