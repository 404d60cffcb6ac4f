/*
 * Shows a guild battle report's kill and loss figures per guild, with attackers and defenders
 * paired row by row and ranked by bound money lost. StartWarGuildKillLostUITask runs an init
 * pipeline that builds no data, loads no dynamic resources and pauses the task once the view is
 * set up. ShowWarGuildKillLostPanel then writes the report and the immediate-open flag into the
 * current intent and hands it back to the UI manager. When the task resumes with that intent, it
 * reads the parameters, rebuilds the paired rows, collects guild logo sprite paths to load, fills
 * the controller and plays the open process. HideGuildKillLostPanel plays the close process and
 * pauses again. Clicks on icons, rows or names are turned into guild ids and raised through
 * EventOnGuildIconClick.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common;
using EllaLio.ConfigData;
using static EllaLio.ProjectX.Common.ConfigDataHelper;
using EllaLio.ZendaNex.Runtime.Scene;

namespace EllaLio.ProjectX.Runtime.UI
{
    // 攻防战战报 势力损毁值 界面 UITask
    public sealed class WarGuildKillLostUITask : UITaskBase
    {
        public WarGuildKillLostUITask(string name)
            : base(name)
        {
        }

        /// <summary>
        /// Intent keys: ShowWarGuildKillLostPanel writes both values, and InitDataFromIntent reads
        /// them on resume.
        /// </summary>
        public const string ParamKeyGuildBattleReportInfo = "GuildBattleReportInfo";
        public const string ParamKeyGuildOpenImmediate = "OpenImmediate";

        private GuildBattleReportInfo m_battleReportInfo = null;
        private bool m_isShowOpenAnimImmediate = false;
        /// <summary>
        /// Raised with a guild id, both for icon clicks on a row and for clicks on the attacker or
        /// defender name in the header.
        /// </summary>
        public event Action<uint> EventOnGuildIconClick;
        /// <summary>
        /// One entry per displayed row, with the attacker in Key and the defender in Value; either
        /// side is null when one group has more guilds than the other.
        /// </summary>
        private List<KeyValuePair<GuildBattleGuildKillLostStatInfo, GuildBattleGuildKillLostStatInfo>> m_guildKillLossAttackerDefenderList = new List<KeyValuePair<GuildBattleGuildKillLostStatInfo, GuildBattleGuildKillLostStatInfo>>();

        /// <summary>
        /// Set by UpdateView during the init pipeline so that PostUpdateView pauses the task
        /// instead of running the base step.
        /// </summary>
        private bool m_isTaskInit = false;

        /// <summary>
        /// The cast yields null if the manager returns a task of another type.
        /// </summary>
        public static WarGuildKillLostUITask StartWarGuildKillLostUITask(Action onResLoadEnd, Action<bool> onPipelineEnd)
        {
            var intent = new UIIntentCustom("WarGuildKillLostUITask");
            var task = UIManager.Instance.StartUITask(
                intent, true, false, onResLoadEnd, onPipelineEnd) as WarGuildKillLostUITask;
            return task;
        }
        public void ShowWarGuildKillLostPanel(GuildBattleReportInfo reportInfo, bool isImmediate, Action<bool> onEnd)
        {
            // Relies on the intent being the UIIntentCustom made in StartWarGuildKillLostUITask;
            // any other intent type leaves this null before SetParam is called.
            var intent = CurrentIntent as UIIntentCustom;
            intent.SetParam(ParamKeyGuildBattleReportInfo, reportInfo);
            intent.SetParam(ParamKeyGuildOpenImmediate, isImmediate);
            UIManager.Instance.StartUITask(
                intent, dependencyCheck: false, forceRestart: false,
                onResLoadEnd: null, onPipelineEnd: onEnd);
        }

        public void HideGuildKillLostPanel(bool isImmediate, Action<bool> onEnd)
        {
            // When the task is not running (for example, already paused), the close process is
            // skipped and the callback still gets true.
            if (State != Task.TaskState.Running)
            {
                if (onEnd != null)
                {
                    onEnd(true);
                }
                return;
            }

            // The first argument is false here for the closing process; UpdateView passes true to
            // get the opening one.
            var process = m_warGuildKillLostUIController.GetGuildInfoPanelUIProcess(false, isImmediate, false);
            PlayUIProcess(process, true, (process1, res) =>
                {
                    // Pausing after the close animation keeps the task alive, so a later Show can
                    // resume it with a new report.
                    Pause();
                    if (onEnd != null)
                    {
                        onEnd(res);
                    }
                });
        }

        public void SetPanelPosition(Vector3 position)
        {
            if (m_warGuildKillLostUIController != null)
            {
                m_warGuildKillLostUIController.SetPanelPosition(position);
            }
        }
        public void BringLayerToTop()
        {
            // Only a layer already in the scene stack can be raised; otherwise nothing happens.
            if (MainLayer != null && MainLayer.State == SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.BringLayerToTop((MainLayer as UISceneLayer));
            }
        }
        /// <summary>
        /// Unsubscribes the three controller handlers added in InitAllUIControllers and drops every
        /// external subscriber of EventOnGuildIconClick.
        /// </summary>
        protected override void OnStop()
        {
            if (m_warGuildKillLostUIController != null)
            {
                m_warGuildKillLostUIController.EvenOnGuildIconClick -= OnGuildIconClick;
                m_warGuildKillLostUIController.EvenOnItemFilled -= OnItemFilled;
                m_warGuildKillLostUIController.EventOnGuildNameClick -= OnGuildNameClick;
            }
            EventOnGuildIconClick = null;
            base.OnStop();
        }

        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            // The parameters must be read before base.OnResume runs the pipeline, because
            // UpdateDataCache and UpdateView use m_battleReportInfo.
            InitDataFromIntent(intent as UIIntentCustom);

            // The layer is pushed again only when it has left the stack, which avoids pushing it
            // twice.
            if (MainLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(MainLayer);
            }
            return base.OnResume(intent, onPipelineEnd);
        }

        /// <summary>
        /// The data cache is rebuilt only outside the init pipeline, since the report exists only
        /// after ShowWarGuildKillLostPanel.
        /// </summary>
        protected override bool IsNeedUpdateDataCache()
        {
            return !m_currPipeLineCtx.m_isInitPipeLine;
        }

        /// <summary>
        /// Rebuilds the rows from the report. For example, attacker losses 500, 100 and 300 with
        /// one defender at 400 sort to 500, 300, 100 and produce the rows (500, 400), (300, null)
        /// and (100, null).
        /// </summary>
        protected override void UpdateDataCache()
        {
            m_guildKillLossAttackerDefenderList.Clear();

            List<GuildBattleGuildKillLostStatInfo> attackerStatInfos = new List<GuildBattleGuildKillLostStatInfo>();
            List<GuildBattleGuildKillLostStatInfo> defenderStatInfos = new List<GuildBattleGuildKillLostStatInfo>();

            foreach (var lossInfo in m_battleReportInfo.m_guildKillLostStatInfoList)
            {
                // Entries whose guild id is 0 get no row at all.
                if (lossInfo.m_guildInfo.m_guild == 0)
                {
                    continue;
                }
                // Any group type other than Attacker is placed on the defender side.
                if (lossInfo.m_groupType == GuildBattleGroupType.Attacker)
                {
                    attackerStatInfos.Add(lossInfo);
                }
                else
                {
                    defenderStatInfos.Add(lossInfo);
                }
            }

            // Each side is sorted by its own losses, so a row pairs the guilds of equal rank, not
            // guilds that fought each other.
            attackerStatInfos.Sort(GuildKillLossComparer);
            defenderStatInfos.Sort(GuildKillLossComparer);
            int minCount = Math.Min(attackerStatInfos.Count, defenderStatInfos.Count);;

            for (int i = 0; i < minCount; i++)
            {
                m_guildKillLossAttackerDefenderList.Add(
                    new KeyValuePair<GuildBattleGuildKillLostStatInfo, GuildBattleGuildKillLostStatInfo>(
                        attackerStatInfos[i], defenderStatInfos[i]));
            }
            // Rows beyond the shorter side keep only the guild from the longer side, with null on
            // the other side.
            for (int i = minCount; i < attackerStatInfos.Count; i++)
            {
                m_guildKillLossAttackerDefenderList.Add(
                    new KeyValuePair<GuildBattleGuildKillLostStatInfo, GuildBattleGuildKillLostStatInfo>(
                        attackerStatInfos[i], null));
            }
            for (int i = minCount; i < defenderStatInfos.Count; i++)
            {
                m_guildKillLossAttackerDefenderList.Add(
                    new KeyValuePair<GuildBattleGuildKillLostStatInfo, GuildBattleGuildKillLostStatInfo>(
                        null, defenderStatInfos[i]));
            }
        }
        protected override bool IsNeedLoadDynamicRes()
        {
            return !m_currPipeLineCtx.m_isInitPipeLine;
        }
        /// <summary>
        /// Gathers the logo sprite paths for every guild in the rows, then the report's defender
        /// logo (or the NPC logo) and the attacker logo. The loaded results end up in
        /// m_dynamicResCacheDict, which the controllers read.
        /// </summary>
        protected override List<string> CollectAllDynamicResForLoad()
        {
            var resList = new List<string>();

            foreach (var battleLostInfoPair in m_guildKillLossAttackerDefenderList)
            {
                if (battleLostInfoPair.Key != null && battleLostInfoPair.Key.m_guildInfo.m_guild > 0)
                {
                    CollectLogoResForLoad(battleLostInfoPair.Key.m_guildInfo.m_logoInfo, resList);
                }
                if (battleLostInfoPair.Value != null && battleLostInfoPair.Value.m_guildInfo.m_guild > 0)
                {
                    CollectLogoResForLoad(battleLostInfoPair.Value.m_guildInfo.m_logoInfo, resList);
                }
            }

            // An NPC defender has no player logo, so its logo path comes from the NPC guild config
            // id.
            if (!GuildUIHelper.IsNpcDefender(m_battleReportInfo))
            {
                CollectLogoResForLoad(m_battleReportInfo.m_defenderGuildInfo.m_logoInfo, resList);
            }
            else
            {
                GuildUIHelper.GetNpcLogoResPath(m_battleReportInfo.m_npcGuildConfigId, resList);
            }
            CollectLogoResForLoad(m_battleReportInfo.m_attackerGuildInfo.m_logoInfo, resList);

            return resList;
        }
        /// <summary>
        /// Each logo has a background part and a painting part. A part with no config entry is
        /// skipped, and the Contains check keeps the list free of duplicates when guilds share
        /// parts.
        /// </summary>
        private void CollectLogoResForLoad(GuildLogoInfo logoInfo, List<string> resList)
        {
            var configDataGuildIconBGList = ConfigDataLoader.GetConfigDataGuildIconBGList(logoInfo.GetBgId());
            if (configDataGuildIconBGList != null)
            {
                var path = CommonLogicUtil.GetIconSpriteResFullPath(
                    "Assets/GameProject/RuntimeAssets/UI/FunUIImages/ArmyGroup/Group_ABS/", configDataGuildIconBGList.AssetPath);
                if (!string.IsNullOrEmpty(path) && !resList.Contains(path))
                {
                    resList.Add(path);
                }
            }
            var configDataGuildIconPaintingList = ConfigDataLoader.GetConfigDataGuildIconPaintingList(logoInfo.GetPaintingId());
            if (configDataGuildIconPaintingList != null)
            {
                var path = CommonLogicUtil.GetIconSpriteResFullPath(
                    "Assets/GameProject/RuntimeAssets/UI/FunUIImages/ArmyGroup/Group_ABS/", configDataGuildIconPaintingList.AssetPath);
                if (!string.IsNullOrEmpty(path) && !resList.Contains(path))
                {
                    resList.Add(path);
                }
            }
        }

        protected override void InitAllUIControllers()
        {
            // The base call must run first so that m_uiCtrlArray is filled before the controller
            // is taken from it and its events are subscribed.
            base.InitAllUIControllers();
            AutomationInitUIControllers();
            m_warGuildKillLostUIController.EvenOnGuildIconClick += OnGuildIconClick;
            m_warGuildKillLostUIController.EvenOnItemFilled += OnItemFilled;
            m_warGuildKillLostUIController.EventOnGuildNameClick += OnGuildNameClick;
        }

        private void AutomationInitUIControllers()
        {
            // The controller is taken from the first slot; with an empty array the field stays
            // null.
            if (m_uiCtrlArray.Length >= 1)
            {
                m_warGuildKillLostUIController = m_uiCtrlArray[0] as WarGuildKillLostUIController;
            }
        }

        protected override void UpdateView()
        {
            // During the init pipeline nothing is drawn; the flag lets PostUpdateView pause the
            // task right after setup.
            if (m_currPipeLineCtx.m_isInitPipeLine)
            {
                m_isTaskInit = true;
                return;
            }

            // Only the row count is passed here; each row's content is filled later through
            // OnItemFilled, using the item index.
            m_warGuildKillLostUIController.UpdateWarGuildKillLossUI(
                m_battleReportInfo, m_guildKillLossAttackerDefenderList.Count, m_dynamicResCacheDict);

            // m_isShowOpenAnimImmediate comes from the intent and is reset there after reading, so
            // later resumes animate unless Show asks otherwise.
            var process = m_warGuildKillLostUIController.GetGuildInfoPanelUIProcess(true, m_isShowOpenAnimImmediate, false);
            PlayUIProcess(process, true);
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

        private void OnGuildIconClick(UIControllerBase ctrl, bool isLeft)
        {
            if (EventOnGuildIconClick != null)
            {
                var lossStatPair = m_guildKillLossAttackerDefenderList[((WarGuildKillLostItemGroupUIController)ctrl).GetItemIndex()];
                // isLeft selects Value, the defender side, and a right-side click selects Key, the
                // attacker side.
                EventOnGuildIconClick(isLeft ? lossStatPair.Value.m_guildInfo.m_guild : lossStatPair.Key.m_guildInfo.m_guild);
            }
        }

        private void OnItemFilled(UIControllerBase ctrl)
        {
            var warGuildKillLostItemUIController = (WarGuildKillLostItemGroupUIController)ctrl;
            var killLostPair = m_guildKillLossAttackerDefenderList[warGuildKillLostItemUIController.GetItemIndex()];
            // The defender (Value) is passed before the attacker (Key), matching the left/right
            // order used in OnGuildIconClick.
            warGuildKillLostItemUIController.UpdateWarGuildKillLostItemGroupUI(
                killLostPair.Value, killLostPair.Key, m_dynamicResCacheDict);
        }

        private void OnGuildNameClick(bool isDefend)
        {
            if(EventOnGuildIconClick != null)
            {
                // isDefend picks the report's defender guild id; otherwise the attacker's guild id
                // is sent.
                EventOnGuildIconClick(
                    isDefend ? m_battleReportInfo.m_defenderGuildInfo.m_guild : m_battleReportInfo.m_attackerGuildInfo.m_guild);
            }
        }

        /// <summary>
        /// Returns 1 when B lost more, so larger bound money losses sort first; equal values return
        /// 0, and List.Sort does not keep their input order.
        /// </summary>
        private int GuildKillLossComparer(GuildBattleGuildKillLostStatInfo lossA, GuildBattleGuildKillLostStatInfo lossB)
        {
            if (lossB.m_killingLostBindMoney > lossA.m_killingLostBindMoney)
            {
                return 1;
            }
            else if (lossB.m_killingLostBindMoney < lossA.m_killingLostBindMoney)
            {
                return -1;
            }
            return 0;
        }

        private void InitDataFromIntent(UIIntentCustom intent)
        {
            if (intent != null)
            {
                m_battleReportInfo = intent.GetClassParam<GuildBattleReportInfo>(ParamKeyGuildBattleReportInfo);
                m_isShowOpenAnimImmediate = intent.GetStructParam<bool>(ParamKeyGuildOpenImmediate);

                // The flag is reset in the intent so that a later resume with this same intent
                // plays the full open animation.
                intent.SetParam(ParamKeyGuildOpenImmediate, false);
            }
        }

        private WarGuildKillLostUIController m_warGuildKillLostUIController;

        // ui prefab path
        private readonly LayerDesc[] m_layerDescArray = new LayerDesc[]
        {
            new LayerDesc()
            {
                // This layer name must match m_attachLayerName in the controller description
                // below.
                m_layerName = "GuildWarLossUILayer",
                m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/Guild_ABS/War/GuildWarLossUIPrefab.prefab",
                m_isUILayer = true
            },
        };

        // ui ctrls
        private readonly UIControllerDesc[] m_uiCtrlDescArray = new UIControllerDesc[]
        {
            new UIControllerDesc
            {
                // The controller sits at the layer root and is created from the type name given in
                // m_ctrlTypeDNName.
                m_attachLayerName = "GuildWarLossUILayer",
                m_attachPath = @"./",
                m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.WarGuildKillLostUIController"),
                m_ctrlName = "WarGuildKillLostUIController"
            }
        };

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
