/*
 * Drives the driving license screen, a UI task with one layer and two controllers. On Init it
 * builds fixed lists of ship types, factions and ranks. Each pipeline pass then groups the
 * selected faction's license configs by ship type, and UpdateView shows the nodes of the selected
 * rank. Pipeline masks set by start, resume, upgrade notices and input handlers decide which parts
 * of the cache, resource list and view are rebuilt. Per-faction progress is the sum of owned skill
 * levels over the sum of max levels. Static entry points open either the license check or this
 * screen aimed at a missing prerequisite, and an optional quest parameter runs a non-forced guide.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Runtime;
using EllaLio.ProjectX.Runtime.SDK;
using UnityEngine;
using static EllaLio.ProjectX.Common.ConfigDataHelper;
using UnityEngine.UI;


namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// Lifecycle: OnStart sets the Init mask and starts the pipeline. InitAllUIControllers wires
    /// the controllers and events. Pause and resume toggle the 3D blur and the upgrade
    /// subscription, and OnStop tears the events down.
    /// </summary>
    public class DrivingLicenseInfoUITask : UITaskBase
    {
        /// <summary>
        /// Node whose tip is shown. OnNodeClick sets it before enabling the SelectedNode mask, and
        /// HideNodeTips clears it after switching its toggle off.
        /// </summary>
        private DrivingLicenseNodeInfoUIController m_currSlectedNode;
        /// <summary>
        /// Cleared and refilled on each UpdateDataCache pass with the selected faction's license
        /// configs, keyed by ship type and kept in skill-tree order. UpdateView filters each list
        /// by the selected rank.
        /// </summary>
        private Dictionary<ShipType, List<ConfigDataDrivingLicenseInfo>> m_currDrivingSkillInfoDic2ShipType =
            new Dictionary<ShipType, List<ConfigDataDrivingLicenseInfo>>(new CommonEnumComparerUtil.ShipTypeComparer());
        /// <summary>
        /// Faction whose tree is shown. It defaults to the player's mother land on Init, and an
        /// intent parameter, a faction toggle or UpdatePanel can change it.
        /// </summary>
        private GrandFaction m_selectedGrandfactionType;
        /// <summary>
        /// Rank whose nodes are listed. It defaults to T1, and changing faction resets it to T1.
        /// </summary>
        private RankType m_selectedRankType;
        /// <summary>
        /// Rank that UpdateView switches to while the NoticeNeedSkill mask is set. It comes from
        /// the intent's Tech parameter or from the clicked item's needed-skill rank.
        /// </summary>
        private RankType m_noticeRankType;
        /// <summary>
        /// Skill id and level that NoticePlayerNeedSkill points at. They are filled from the intent
        /// or from a clicked item in state 2.
        /// </summary>
        private int m_needSkillID;
        private int m_needSkillLevel;
        /// <summary>
        /// Built only on Init passes and never cleared, so the Exists checks below keep them free
        /// of duplicates.
        /// </summary>
        private List<ShipType> m_shipTypeList = new List<ShipType>();
        private List<GrandFaction> m_grandFactionList = new List<GrandFaction>();
        private List<RankType> m_rankTypeList = new List<RankType>();
        /// <summary>
        /// One progress fraction per faction, appended in m_grandFactionList order and read back by
        /// faction index in OnDrivingLicenseUpgradeNtf and by the toggle list's progress bars.
        /// </summary>
        private List<float> m_processValueList = new List<float>();
        private DrivingLicenseInfoUIController m_mainCtrl;
        private DrivingToggleListUIController m_toggleListCtrl;

        /// <summary>
        /// The single UI layer, loaded from the prefab path. Its name must match the attach layer
        /// name of both controller descriptors below.
        /// </summary>
        private UITaskBase.LayerDesc[] m_layerDescArray = new UITaskBase.LayerDesc[]
        {
            new UITaskBase.LayerDesc
            {
                m_layerName = "DrivingLicenseUILayer",
                m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/Commander_ABS/DrivingLicenseUIPrefab.prefab",
                m_isUILayer = true,
            }
        };

        /// <summary>
        /// Order matters: InitAllUIControllers casts element 0 to the main controller and element 1
        /// to the faction toggle list. The second controller attaches to the prefab's
        /// GrandFactionToggleGroup child.
        /// </summary>
        private UITaskBase.UIControllerDesc[] m_uiCtrlDescArray = new UITaskBase.UIControllerDesc[]
        {
            new UITaskBase.UIControllerDesc
            {
                m_attachLayerName = "DrivingLicenseUILayer",
                m_attachPath = "DrivingLicenseUIPrefab",
                m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.DrivingLicenseInfoUIController"),
                m_ctrlName = "DrivingLicenseInfoUIController",
            },
            new UITaskBase.UIControllerDesc
            {
                m_attachLayerName = "DrivingLicenseUILayer",
                m_attachPath = "DrivingLicenseUIPrefab/GrandFactionToggleGroup",
                m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.DrivingToggleListUIController"),
                m_ctrlName = "DrivingToggleListUIController",
            },
        };

        /// <summary>
        /// Intent parameter keys. The GrandFaction, Tech and NeedNoticePlayer values are
        /// overwritten with false or Invalid after being read, so each request applies once.
        /// </summary>
        private const string ParmaStringKey_GranFaction = "GrandFaction";
        private const string ParmaStringKey_Tech = "Tech";
        private const string ParmaStringKey_ShipType = "Type";
        private const string ParmaStringKey_NeedNoticePlayer = "ParmaStringKey_NeedNoticePlayer";
        private const string ParmaStringKey_NeedSkillID = "ParmaStringKey_NeedSkillID";
        private const string ParmaStringKey_NeedSkillLevel = "ParmaStringKey_NeedSkillLevel";
        /// <summary>
        /// Key for the background manager. It is read from the intent on Init and Resume passes and
        /// forwarded to the license check task.
        /// </summary>
        public const string ParamKey_BackgroundManager = "BackgroundManager";
        private IUIBackgroundManager m_backgroundManager;
        public const string TaskName = "DrivingLicenseInfoUITask";

        #region 普通非强制新手引导相关

        /// <summary>
        /// True while the non-forced guide runs. It is set when the intent carries quest info and
        /// cleared by ResetGuideState.
        /// </summary>
        private bool m_isDuringNotForceUserGuide;
        private LBProcessingQuestBase m_userGuideQuestInfo;

        /// <summary>
        /// Guide steps advance Start → GotoCheck → None through GetNextGuideState. Leaving
        /// GotoCheck resets all guide fields.
        /// </summary>
        private enum GuideState
        {
            None = 0,
            Start,
            GotoCheck,
        };

        private DrivingLicenseInfoUITask.GuideState m_currGuideState;
        /// <summary>
        /// Ship type whose check button the guide highlights, taken as the P1 of the quest's first
        /// complete condition.
        /// </summary>
        private ShipType m_userGuideSelectShipType;
        private const string ParamKey_UserGuideQuestInfo = "UserGuideQuestInfo";

        #endregion

        public DrivingLicenseInfoUITask(string name) : base(name)
        {
        }

        /// <summary>
        /// Blur is turned on here and off again in OnPause and OnStop. The Init mask makes the
        /// first pass build the lists, load icons and play the open animation.
        /// </summary>
        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            m_currPipeLineCtx = GetPipeLineCtx();
            SceneManager.Instance.Enable3DLayerBlur(true);
            EnablePipelineStateMask(PipeLineMask.Init);
            return StartUpdatePipeLine(intent, false, false, true, onPipelineEnd);
        }

        /// <summary>
        /// The main layer is pushed back only if it left the scene stack while paused. The upgrade
        /// handler is re-subscribed because OnPause removed it. The Resume mask makes the pass
        /// re-read intent parameters and recompute progress.
        /// </summary>
        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            if (MainLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(MainLayer);
            }

            PlayerCtx.EventOnDrivingLicenseUpgradeNtf += OnDrivingLicenseUpgradeNtf;
            SceneManager.Instance.Enable3DLayerBlur(true);
            EnablePipelineStateMask(PipeLineMask.Resume);
            return base.OnResume(intent, onPipelineEnd);
        }

        /// <summary>
        /// Unsubscribing while paused stops upgrade notices from refreshing a hidden screen.
        /// </summary>
        protected override void OnPause()
        {
            SceneManager.Instance.Enable3DLayerBlur(false);
            PlayerCtx.EventOnDrivingLicenseUpgradeNtf -= OnDrivingLicenseUpgradeNtf;
            base.OnPause();
        }

        /// <summary>
        /// UnRegisterUIEvent is guarded by m_mainCtrl because the controllers exist only after
        /// InitAllUIControllers. The upgrade handler is removed again since it may still be
        /// subscribed if the task stops without a pause.
        /// </summary>
        protected override void OnStop()
        {
            if (m_mainCtrl != null)
            {
                m_mainCtrl.Clear();
                this.UnRegisterUIEvent();
            }
            
            SceneManager.Instance.Enable3DLayerBlur(false);
            if (PlayerCtx != null)
            {
                PlayerCtx.EventOnDrivingLicenseUpgradeNtf -= OnDrivingLicenseUpgradeNtf;
            }
            base.OnStop();
        }

        /// <summary>
        /// Returning true makes the base pipeline load the paths gathered in
        /// CollectAllDynamicResForLoad.
        /// </summary>
        protected override bool IsNeedLoadDynamicRes()
        {
            return true;
        }

        protected override bool IsNeedUpdateDataCache()
        {
            return true;
        }

        /// <summary>
        /// Order matters. Clear empties the grouping so Refresh does not append duplicates. Init
        /// runs before Refresh so the selected faction is already set from the player or the
        /// intent. The guide step runs last.
        /// </summary>
        protected override void UpdateDataCache()
        {
            UpdateDataCache_Clear();
            UpdateDataCache_Init();
            UpdateDataCache_Refresh();

            UpdateDataCache_NotForceUserGuide();
        }

        /// <summary>
        /// Takes the first passive-skill type config whose faction matches the selected one and
        /// groups its skill-tree ids by license Type. Example: tree ids A and B of type X and C of
        /// type Y give {X: [A, B], Y: [C]}.
        /// </summary>
        protected void UpdateDataCache_Refresh()
        {
            // With an invalid faction the dictionary stays empty, so UpdateView passes an empty id
            // list.
            if (m_selectedGrandfactionType != GrandFaction.GrandFaction_Invalid)
            {
                Dictionary<int, ConfigDataPassiveSkillTypeInfo> passiveSkillAllConfig =
                    ConfigDataLoader.GetAllConfigDataPassiveSkillTypeInfo();
                ConfigDataPassiveSkillTypeInfo passiveSkillTypeInfo = null;
                // Stops at the first match, so only one type config per faction contributes its
                // tree.
                foreach (var item in passiveSkillAllConfig)
                {
                    if (item.Value.GrandFaction == m_selectedGrandfactionType)
                    {
                        passiveSkillTypeInfo = item.Value;
                        break;
                    }
                }

                if (passiveSkillTypeInfo != null)
                {
                        foreach (int id in passiveSkillTypeInfo.SkillIdListForSkillTree)
                        {
                            ConfigDataDrivingLicenseInfo currDrivingSkillInfo =
                                ConfigDataLoader.GetConfigDataDrivingLicenseInfo(id);
                            List<ConfigDataDrivingLicenseInfo> infos = null;
                            // Appends to an existing list or starts a one-item list, which
                            // preserves the skill-tree order within each ship type.
                            if (m_currDrivingSkillInfoDic2ShipType.TryGetValue(currDrivingSkillInfo.Type, out infos))
                            {
                                infos.Add(currDrivingSkillInfo);
                            }
                            else
                            {
                                m_currDrivingSkillInfoDic2ShipType[currDrivingSkillInfo.Type] =
                                    new List<ConfigDataDrivingLicenseInfo>() { currDrivingSkillInfo };
                            }
                        }
                }
            }
        }

        /// <summary>
        /// The enum-based lists and the default selections are built only on Init passes. The
        /// intent block below runs on both Init and Resume passes.
        /// </summary>
        protected void UpdateDataCache_Init()
        {
            if (m_currPipeLineCtx.IsNeedUpdate((int)PipeLineMask.Init))
            {
                // 构建舰船类型列表
                foreach (ShipType value in Enum.GetValues(typeof(ShipType)))
                {
                    // These ship types get no column on this screen.
                    if (value == ShipType.ShipType_Invalid || value == ShipType.ShipType_Carrier ||
                        value == ShipType.ShipType_Flagship || value == ShipType.ShipType_Building ||
                        value == ShipType.ShipType_Industry)
                    {
                        continue;
                    }

                    if (!m_shipTypeList.Exists(e => e == value))
                    {
                        m_shipTypeList.Add(value);
                    }
                }

                // 构建势力列表
                foreach (GrandFaction value in Enum.GetValues(typeof(GrandFaction)))
                {
                    // Invalid, CIV, Max and TT are never shown as faction toggles.
                    if (value == GrandFaction.GrandFaction_Invalid || value == GrandFaction.GrandFaction_CIV ||
                        value == GrandFaction.GrandFaction_Max || value == GrandFaction.GrandFaction_TT)
                    {
                        continue;
                    }
                    // While SDKHelper.IsIosReview is true, USG is also left out of the faction
                    // list.
                    if (SDKHelper.IsIosReview && value == GrandFaction.GrandFaction_USG)
                    {
                        continue;
                    }
                    if (!m_grandFactionList.Exists(e => e == value))
                    {
                        m_grandFactionList.Add(value);
                    }
                }

                // 构建技术阶别列表
                foreach (RankType value in Enum.GetValues(typeof(RankType)))
                {
                    if (value == RankType.RankType_Invalid)
                    {
                        continue;
                    }

                    if (!m_rankTypeList.Exists(e => e == value))
                    {
                        m_rankTypeList.Add(value);
                    }
                }

                // 设置初始势力
                if (m_selectedGrandfactionType == GrandFaction.GrandFaction_Invalid)
                {
                    m_selectedGrandfactionType = PlayerCtx.m_motherLand;
                }
                
                if (m_selectedRankType == RankType.RankType_Invalid)
                {
                    m_selectedRankType = RankType.RankType_T1;
                }
            }
            if (IsPipelineStateMaskNeedUpdate(PipeLineMask.Init) ||
                IsPipelineStateMaskNeedUpdate(PipeLineMask.Resume))
            {
                // A non-custom intent skips all parameter handling and keeps the current selection
                // and background manager.
                UIIntentCustom preCustomIntent = (CurrentIntent as UIIntentCustom);
                if (preCustomIntent != null)
                {
                    //需要通知玩家自身解锁驾照
                    if (preCustomIntent.GetStructParam<bool>(ParmaStringKey_NeedNoticePlayer))
                    {
                        EnablePipelineStateMask(PipeLineMask.NoticeNeedSkill);
                    }

                    m_needSkillID = preCustomIntent.GetStructParam<int>(ParmaStringKey_NeedSkillID);
                    m_needSkillLevel = preCustomIntent.GetStructParam<int>(ParmaStringKey_NeedSkillLevel);

                    //让势力等于需要解锁的Id的势力
                    GrandFaction initGrandfactionType = preCustomIntent.GetStructParam<GrandFaction>(ParmaStringKey_GranFaction);
                    RankType initRankType = preCustomIntent.GetStructParam<RankType>(ParmaStringKey_Tech);

                    // The notice rank uses the same Tech value as the rank selection. UpdateView
                    // applies it only while NoticeNeedSkill is set.
                    m_noticeRankType = preCustomIntent.GetStructParam<RankType>(ParmaStringKey_Tech);
                    
                    // Only values present in the built lists are accepted. After the reset below
                    // the parameters read Invalid, which neither list contains, so later resumes
                    // keep the player's own choice.
                    if (m_grandFactionList.Exists(e => e == initGrandfactionType))
                    {
                        m_selectedGrandfactionType = initGrandfactionType;
                    }
                    
                    if (m_rankTypeList.Exists(e => e == initRankType))
                    {
                        m_selectedRankType = initRankType;
                    }

                    // The notice, faction and rank parameters are consumed once, so a later resume
                    // keeps the player's current selection.
                    preCustomIntent.SetParam(ParmaStringKey_NeedNoticePlayer, false);
                    preCustomIntent.SetParam(ParmaStringKey_GranFaction, GrandFaction.GrandFaction_Invalid);
                    preCustomIntent.SetParam(ParmaStringKey_Tech, RankType.RankType_Invalid);

                    // Re-read on each Init or Resume pass, since this parameter is never reset.
                    m_backgroundManager = preCustomIntent.GetClassParam<IUIBackgroundManager>(ParamKey_BackgroundManager);
                }

                // Recomputed for every faction on Init and Resume. Example: a tree of three
                // licenses with MaxLevel 5 each and owned levels 5, 2 and 0 gives 7 / 15 ≈ 0.467.
                m_processValueList.Clear();
                for (int i = 0; i < m_grandFactionList.Count; i++)
                {
                    Dictionary<int, ConfigDataPassiveSkillTypeInfo> passiveSkillAllConfig =
                        ConfigDataLoader.GetAllConfigDataPassiveSkillTypeInfo();
                    int maxValue = 0;
                    int currValue = 0;
                    foreach (var item in passiveSkillAllConfig)
                    {
                        if (item.Value.GrandFaction == m_grandFactionList[i])
                        {
                            foreach (int id in item.Value.SkillIdListForSkillTree)
                            {
                                ConfigDataDrivingLicenseInfo currSkillInfo = ConfigDataLoader.GetConfigDataDrivingLicenseInfo(id);
                                maxValue += currSkillInfo.MaxLevel;
                                // A null result adds nothing, so a license the player lacks counts
                                // as level 0 toward progress.
                                LBPassiveSkill passiveSkill = this.LBSkillClient.GetPassiveSkill(id, 0);
                                if (passiveSkill != null)
                                {
                                    currValue += passiveSkill.GetLevel();  
                                }
                                
                            }

                            // Casting to float keeps the fraction; integer division would give 0
                            // until the tree is maxed.
                            m_processValueList.Add(currValue / (float)maxValue);
                            break;
                        }
                    }
                }
            }
        }
        
        protected void UpdateDataCache_Clear()
        {
            m_currDrivingSkillInfoDic2ShipType.Clear();
        }

        /// <summary>
        /// Builds the icon paths for the base pipeline to load into m_dynamicResCacheDict, which
        /// InitAllUIControllers and UpdateView then read. Each mask adds only what its view changes
        /// need.
        /// </summary>
        protected override List<string> CollectAllDynamicResForLoad()
        {
            List<string> resList = new List<string>();

            if (IsPipelineStateMaskNeedUpdate(PipeLineMask.Init))
            {
                // 收集势力图标
                foreach (GrandFaction grandFaction in m_grandFactionList)
                {
                    // Factions without an icon path are skipped, so only non-empty paths are
                    // requested.
                    string factionIconRes = CommonUIUtil.GetFactionIconInDriving(grandFaction);
                    if (!string.IsNullOrEmpty(factionIconRes))
                    {
                        resList.Add(factionIconRes);
                    }
                }
                StoreItemUIHelper.CollectCommonItemIconCommonResPath(resList);
            }

            if (IsPipelineStateMaskNeedUpdate(PipeLineMask.GrandFactionChanged) || IsPipelineStateMaskNeedUpdate(PipeLineMask.Init) ||
                IsPipelineStateMaskNeedUpdate(PipeLineMask.Resume))
            {
                // With no faction selected, the return here skips the ship-type icons, the tree
                // icons and the SelectedNode ship icons.
                if (m_selectedGrandfactionType == GrandFaction.GrandFaction_Invalid)
                {
                    return resList;
                }

                //收集舰船类型图标资料
                foreach (ShipType shipType in m_shipTypeList)
                {
                    resList.Add(ClientStoreItemBaseHelper.GetShipTypeIconByShipType(shipType));
                }

                //收集技能树图标资料
                foreach (ShipType shipType in m_shipTypeList)
                {
                    // i runs from 1 to 5, so each ship type adds five node icon paths for the
                    // selected faction.
                    for (int i = 1; i < 6; i++)
                    {
                        resList.Add(CommonUIUtil.GetLicenseNodeIcon(m_selectedGrandfactionType, shipType, i));
                    }
                }
            }

            // Relies on OnNodeClick having set m_currSlectedNode before enabling this mask. Each
            // dependent ship's icon is added once; the Contains check drops repeats.
            if (IsPipelineStateMaskNeedUpdate(PipeLineMask.SelectedNode))
            {
                ConfigDataDrivingLicenseInfo info = ConfigDataLoader.GetConfigDataDrivingLicenseInfo(m_currSlectedNode.ConfigID);
                foreach (int id in info.DependsOnShips)
                {
                    string shipIcon = ClientStoreItemBaseHelper.GetItemIconResFullPath(StoreItemType.StoreItemType_Ship, id);
                    if (!string.IsNullOrEmpty(shipIcon) && !resList.Contains(shipIcon))
                    {
                        resList.Add(shipIcon);
                    }
                }
            }

            return resList;
        }

        /// <summary>
        /// The base call creates the controllers from UICtrlDescArray. The toggle list is built
        /// here, once, from the faction list and the already loaded icon cache.
        /// </summary>
        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();

            if (m_uiCtrlArray.Length > 0)
            {
                m_mainCtrl = m_uiCtrlArray[0] as DrivingLicenseInfoUIController;
                m_toggleListCtrl = m_uiCtrlArray[1] as DrivingToggleListUIController;
                this.RegisterUIEvent();

                // Subscribes on first creation; OnResume handles later resumes after OnPause has
                // unsubscribed.
                PlayerCtx.EventOnDrivingLicenseUpgradeNtf += OnDrivingLicenseUpgradeNtf;
                if (m_toggleListCtrl != null)
                {
                    m_toggleListCtrl.CreateAllToggles(m_grandFactionList, m_dynamicResCacheDict);
                }
            }
        }

        /// <summary>
        /// Order: the rank toggle is reset, the node list is rebuilt, the notice is shown, then the
        /// tip and the open animation run. NoticeNeedSkill overrides the rank before the list is
        /// built, so the list shows the needed rank.
        /// </summary>
        protected override void UpdateView()
        {
            this.m_mainCtrl.gameObject.SetActive(true);
            if (IsPipelineStateMaskNeedUpdate(PipeLineMask.GrandFactionChanged))
            {
                this.m_mainCtrl.ResetRankToggle(m_selectedRankType);
            }

            if (IsPipelineStateMaskNeedUpdate(PipeLineMask.NoticeNeedSkill))
            {
                m_selectedRankType = m_noticeRankType;
                this.m_mainCtrl.ResetRankToggle(m_selectedRankType);
            }

            // The id list follows m_shipTypeList order and skill-tree order inside each type. Only
            // configs whose Rank equals the selected rank are kept.
            if (IsNeedRefresh())
            {
                List<int> elementIDList = new List<int>();
                foreach (ShipType value in m_shipTypeList)
                {
                    List<ConfigDataDrivingLicenseInfo> licenseInfoList = null;
                    if (m_currDrivingSkillInfoDic2ShipType.TryGetValue(value, out licenseInfoList))
                    {
                        foreach (ConfigDataDrivingLicenseInfo info in licenseInfoList)
                        {
                            if (info.Rank == this.m_selectedRankType)
                            {
                                elementIDList.Add(info.ID);
                            }
                        }
                    }
                }

                // The character level is passed with the ids, and the node controller receives the
                // icon cache loaded by this pass.
                m_mainCtrl.UpdateNodeInfo(elementIDList, PlayerCtx.GetLBCharacter().GetLevel(),
                    m_dynamicResCacheDict);

                // The notice runs after UpdateNodeInfo so the nodes it refers to exist. The mask
                // is then cleared so later passes do not show it again.
                if (IsPipelineStateMaskNeedUpdate(PipeLineMask.NoticeNeedSkill))
                {
                    m_mainCtrl.NoticePlayerNeedSkill(m_needSkillID, m_needSkillLevel);
                    DisablePipelineStateMask(PipeLineMask.NoticeNeedSkill);
                }

                // Any rebuild hides the open tip and drops the selected node, since that node may
                // no longer be listed.
                this.HideNodeTips();
            }

            if (IsPipelineStateMaskNeedUpdate(PipeLineMask.SelectedNode) && m_currSlectedNode != null)
            {
                m_mainCtrl.ShowNodeTip(ConfigDataLoader.GetConfigDataDrivingLicenseInfo(m_currSlectedNode.ConfigID),
                    m_currSlectedNode.Level, m_dynamicResCacheDict);
            }

            // The open animation runs only on Init and Resume. The user-guide trigger and the
            // non-forced guide start from its completion callback, after the window is shown.
            if (IsPipelineStateMaskNeedUpdate(PipeLineMask.Init) ||
                IsPipelineStateMaskNeedUpdate(PipeLineMask.Resume))
            {
                this.PlayUIProcess(this.m_mainCtrl.CreateMainWindowProcess(true, false, true, UIProcess.ProcessExecMode.Parallel), 
                    true, (UIProcess p, bool r) =>
                    {
                        UserGuideUITask.ExecuteUserGuideTriggerPoint(this, UserGuideTriggerPoint.UserGuideTriggerPoint_EnterDrivingLicenseUI);
                        if (m_isDuringNotForceUserGuide)
                        {
                            ShowNotForceUserGuide();
                        }
                    }, false);

                this.m_mainCtrl.ResetRankToggle(m_selectedRankType);
                this.m_toggleListCtrl.ResetToggleSelected(m_selectedGrandfactionType);
                this.m_toggleListCtrl.SetProcessBar(m_processValueList);
            }
        }

        /// <summary>
        /// Opens the license check for the next level when every prerequisite of that level is
        /// owned; otherwise opens this screen on the license's faction and rank with a notice.
        /// Example: with the license at level 2, LevelInfoIdList[2] supplies the prerequisites, and
        /// success opens the check at level 3.
        /// </summary>
        public static Task StartDrivingLicenseUITask(UIIntent preIntent, ConfigDataDrivingLicenseInfo drivingLisceneInfo, IUIBackgroundManager backgroundManager = null)
        {
            ProjectXPlayerContext playerCtx =
                GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            
            int currSkillLevel = 0;
            // A missing skill counts as level 0, so the first level's info, index 0, is checked
            // and the check would open at level 1.
            LBPassiveSkill lbCurrSkill =
                playerCtx.GetLBCharacterSkill().GetPassiveSkill(drivingLisceneInfo.ID, 0);
            if (lbCurrSkill != null)
            {
                currSkillLevel = lbCurrSkill.GetLevel();
            }

            int currPlayerLevel = playerCtx.GetLBCharacter().GetLevel();
            ConfigDataPassiveSkillInfo info =
                ConfigDataLoader.GetConfigDataPassiveSkillInfo(drivingLisceneInfo.ID);

            ConfigDataPassiveSkillLevelInfo nextLevelInfo =
                ConfigDataLoader.GetConfigDataPassiveSkillLevelInfo(info.LevelInfoIdList[currSkillLevel]);

            bool isSatisfy = true;
            // Each dependency is looked up at its required level; a null result marks it unmet and
            // stops the loop at the first miss.
            foreach (ConfIdLevelInfo dependencyInfo in nextLevelInfo.DependPassiveSkillList)
            {
                LBPassiveSkill dependencySkill = GameManager.Instance
                    .GetPlayerContext<ProjectXPlayerContext>().GetLBCharacterSkill().GetPassiveSkill(dependencyInfo.Id, dependencyInfo.Level);
                if (dependencySkill == null)
                {
                    isSatisfy = false;
                    break;
                }
            }
            
            if (isSatisfy)
            {
                return DrivingLiscenseCheckUITask.StartDrivingLiscenseCheckUITask(preIntent, drivingLisceneInfo.ID, currSkillLevel + 1, backgroundManager:backgroundManager);
            }
            else
            {
                // A returnable intent lets the back button return to preIntent. The parameters are
                // consumed once in UpdateDataCache_Init.
                UIIntentReturnable drivingLisceneIntent = new UIIntentReturnable(preIntent, DrivingLicenseInfoUITask.TaskName);
                drivingLisceneIntent.SetParam(ParmaStringKey_GranFaction, drivingLisceneInfo.GrandFaction);
                drivingLisceneIntent.SetParam(ParmaStringKey_Tech, drivingLisceneInfo.Rank);
                drivingLisceneIntent.SetParam(ParmaStringKey_ShipType, drivingLisceneInfo.Type);
                drivingLisceneIntent.SetParam(ParmaStringKey_NeedNoticePlayer, true);
                drivingLisceneIntent.SetParam(ParmaStringKey_NeedSkillID, drivingLisceneInfo.ID);
                drivingLisceneIntent.SetParam(ParmaStringKey_NeedSkillLevel, currSkillLevel + 1);
                drivingLisceneIntent.SetParam(ParamKey_BackgroundManager, backgroundManager);
                UITaskBase drivingUITask = UIManager.Instance.StartUITask(drivingLisceneIntent, true);
                if (drivingUITask == null)
                {
                    Debug.LogError("Start DrivingLicenseInfoUITask failed");
                }

                // The unlock tip is shown even when starting the task fails, and the returned task
                // may then be null.
                ShowUnLockDrivingLicenseTip(drivingLisceneInfo.ID, currSkillLevel + 1);
                return drivingUITask;
            }
        }

        /// <summary>
        /// Ignored while input is disabled. The close animation plays first; its callback pauses
        /// this task and returns to the previous intent, if the current one is returnable.
        /// </summary>
        private void OnBackButtonClick(UIControllerBase ctrl)
        {
            if (!IsUIInputEnable)
            {
                return;
            }

            this.HideNodeTips();
            this.PlayUIProcess(this.m_mainCtrl.CreateMainWindowProcess(false, false, true, UIProcess.ProcessExecMode.Parallel), true,
                (UIProcess p, bool r) =>
                {
                    this.Pause();
                    UIIntentReturnable preIntent = m_currIntent as UIIntentReturnable;
                    if (preIntent != null)
                    {
                        UITaskBase retTask =
                            UIManager.Instance.ReturnUITask(preIntent.PrevTaskIntent);

                        // Returning to ShipHangarUITask also pauses the station background task.
                        if (preIntent.PrevTaskIntent.TargetTaskName == "ShipHangarUITask")
                        {
                            SpaceStationBGTask.PauseStationBgTask();
                        }
                        if (retTask == null)
                        {
                            Debug.LogError("DrivingLicenseInfoUITask::OnCloseButtonClick::Return To " + preIntent.PrevTaskIntent.TargetTaskName + " Fail !");
                        }
                    }
                }, false);
        }

        /// <summary>
        /// Plays the same close animation, then goes back to the basic UI task instead of the
        /// previous one.
        /// </summary>
        protected void OnCloseButtonClick(UIControllerBase ctrl)
        {
            if (!this.IsUIInputEnable)
            {
                return;
            }
            this.PlayUIProcess(this.m_mainCtrl.CreateMainWindowProcess(false, false, true, UIProcess.ProcessExecMode.Parallel), true,
                (UIProcess p, bool r) =>
                {
                    CommonUITaskHelper.ReturnToBasicUITask();
                }, false);
        }

        /// <summary>
        /// A toggle turning on selects that node and loads its tip through the SelectedNode pass.
        /// An off event hides the tip only if it comes from the node currently selected (same
        /// ConfigID and Level), so another node's off event leaves the current tip shown.
        /// </summary>
        private void OnNodeClick(UIControllerBase ctrl, bool isOn)
        {
            DrivingLicenseNodeInfoUIController nodeCtrl = ctrl as DrivingLicenseNodeInfoUIController;
            if (isOn)
            {
                m_currSlectedNode = ctrl as DrivingLicenseNodeInfoUIController;
                this.EnablePipelineStateMask(PipeLineMask.SelectedNode);
                StartUpdatePipeLine();
            }
            else
            {
                if (m_currSlectedNode != null)
                {
                    if (nodeCtrl.ConfigID == m_currSlectedNode.ConfigID && nodeCtrl.Level == m_currSlectedNode.Level)
                    {
                        HideNodeTips();
                    }
                }
            }
        }

        /// <summary>
        /// GetCurrentButtonState returns the action and outputs the license's current level. 1
        /// shows the completed message. 2 jumps to the missing prerequisite. 0 pauses this task and
        /// opens the check at level startLevel + 1. Other values do nothing.
        /// </summary>
        private void OnGotoButtonClick(UIControllerBase ctrl)
        {
            if (!this.IsUIInputEnable)
            {
                return;
            }

            this.HideNodeTips();
            DrivingLiscesceNodeListItemUIController itemCtrl = ctrl as DrivingLiscesceNodeListItemUIController;
            int startLevel = 0;
            switch (itemCtrl.GetCurrentButtonState(out startLevel))
            {
                case 1:
                    TipWindowUITask.ShowTipWindow(
                        StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_DrivingCheckCompelet));
                    break;
                case 2:
                    // Sets the notice fields before StartUpdatePipeLine, so UpdateView switches to
                    // the needed rank and highlights the skill.
                    EnablePipelineStateMask(PipeLineMask.NoticeNeedSkill);
                    m_noticeRankType = itemCtrl.NeedSkillRankType;
                    m_needSkillID = itemCtrl.NeedSkillID;
                    m_needSkillLevel = itemCtrl.NeedSkillLevel;
                    ShowUnLockDrivingLicenseTip(m_needSkillID, m_needSkillLevel);
                    StartUpdatePipeLine();
                    break;
                case 0:
                    this.Pause();
                    // While the guide is on its GotoCheck step, the quest info goes to the check
                    // task so the guide can continue there.
                    if (m_currGuideState == GuideState.GotoCheck)
                    {
                        DrivingLiscenseCheckUITask.StartDrivingLiscenseCheckUITaskForNotForceGuide(m_currIntent,
                            itemCtrl.SkillID, startLevel + 1,
                            this.m_userGuideQuestInfo, this.m_backgroundManager);
                    }
                    else
                    {
                        DrivingLiscenseCheckUITask.StartDrivingLiscenseCheckUITask(this.m_currIntent, itemCtrl.SkillID,
                        startLevel + 1, backgroundManager:this.m_backgroundManager);
                    }
                    
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Fills the unlock string with the skill's name from the default string table and the
        /// level converted by ConvertIntToRomeNum, then shows it in a tip window.
        /// </summary>
        private static void ShowUnLockDrivingLicenseTip(int needSkillID, int needSkillLevel)
        {
            string unlockDrivingLicenseTip = StringFormatUtil.GetStringInStringTableWithId(
                StringTableId.StringTableId_UnLockDrivingLicenseTip);
            
            ConfigDataPassiveSkillInfo needSkillConfIDInfo = ConfigDataLoader.GetConfigDataPassiveSkillInfo(needSkillID);
                string needSkillName =
                    StringTableProvider.GetStringInDefaultStringTable(needSkillConfIDInfo.NameStrKey);

                string tip = string.Format(unlockDrivingLicenseTip, needSkillName,
                    StringFormatUtil.ConvertIntToRomeNum(needSkillLevel));
                
                TipWindowUITask.ShowTipWindow(tip);
        }

        /// <summary>
        /// Ignores input while disabled and re-selection of the current faction. A new faction
        /// resets the rank to T1 and sets both masks, so the rank toggle resets, tree icons load
        /// and the node list rebuilds.
        /// </summary>
        private void OnFactionToggleSelected(GrandFaction grandFaction)
        {
            Debug.Log("DrivingLicenseUITask::OnToggleSelected");
            if (!IsUIInputEnable)
            {
                return;
            }

            if (m_selectedGrandfactionType == grandFaction)
            {
                return;
            }

            m_selectedGrandfactionType = grandFaction;
            m_selectedRankType = RankType.RankType_T1;
            EnablePipelineStateMask(PipeLineMask.GrandFactionChanged);
            EnablePipelineStateMask(PipeLineMask.RankSelectChanged);
            this.StartUpdatePipeLine();
        }

        /// <summary>
        /// Off events and re-selecting the current rank are ignored. The RankSelectChanged mask
        /// rebuilds the node list from the cached grouping without reloading tree icons. The T2 and
        /// T3 handlers follow the same pattern.
        /// </summary>
        private void OnRankT1ToggleSelected(UIControllerBase ctrl, bool isOn)
        {
            if (!IsUIInputEnable || !isOn)
            {
                return;
            }

            if (m_selectedRankType == RankType.RankType_T1)
            {
                return;
            }

            m_selectedRankType = RankType.RankType_T1;
            EnablePipelineStateMask(PipeLineMask.RankSelectChanged);
            this.StartUpdatePipeLine(null, true);
        }

        private void OnRankT2ToggleSelected(UIControllerBase ctrl, bool isOn)
        {
            if (!IsUIInputEnable || !isOn)
            {
                return;
            }

            if (m_selectedRankType == RankType.RankType_T2)
            {
                return;
            }

            m_selectedRankType = RankType.RankType_T2;
            EnablePipelineStateMask(PipeLineMask.RankSelectChanged);
            this.StartUpdatePipeLine(null, true);
        }

        private void OnRankT3ToggleSelected(UIControllerBase ctrl, bool isOn)
        {
            if (!IsUIInputEnable || !isOn)
            {
                return;
            }

            if (m_selectedRankType == RankType.RankType_T3)
            {
                return;
            }

            m_selectedRankType = RankType.RankType_T3;
            EnablePipelineStateMask(PipeLineMask.RankSelectChanged);
            this.StartUpdatePipeLine(null, true);
        }

        private void OnBackgroudButtonClick(UIControllerBase ctrl)
        {
            this.HideNodeTips();
        }

        /// <summary>
        /// Safe to call with nothing selected. Turning the toggle off before clearing the field
        /// lets OnNodeClick's off branch find no current node.
        /// </summary>
        private void HideNodeTips()
        {
            if (m_currSlectedNode != null)
            {
                m_currSlectedNode.SetToggleState(false);
                m_currSlectedNode = null;
                m_mainCtrl.HideNodeTip();
            }
        }

        /// <summary>
        /// Every subscription and listener here must be undone in UnRegisterUIEvent. Passing null
        /// there clears the listeners.
        /// </summary>
        protected void RegisterUIEvent()
        {
            this.m_toggleListCtrl.EventOnToggleSelected += this.OnFactionToggleSelected;

            this.m_mainCtrl.EventOnCheckButtonClick += this.OnGotoButtonClick;
            this.m_mainCtrl.EventOnNodeClick += this.OnNodeClick;
            this.m_mainCtrl.SetToggleValueChangedListener("T1Toggle", this.OnRankT1ToggleSelected);
            this.m_mainCtrl.SetToggleValueChangedListener("T2Toggle", this.OnRankT2ToggleSelected);
            this.m_mainCtrl.SetToggleValueChangedListener("T3Toggle", this.OnRankT3ToggleSelected);
            this.m_mainCtrl.SetButtonClickListener("CloseButton", this.OnCloseButtonClick);
            this.m_mainCtrl.SetButtonClickListener("BackButton", this.OnBackButtonClick);
            this.m_mainCtrl.SetButtonClickListener("BackGroundButton", this.OnBackgroudButtonClick);
        }

        protected void UnRegisterUIEvent()
        {
            this.m_toggleListCtrl.EventOnToggleSelected -= this.OnFactionToggleSelected;
            
            this.m_mainCtrl.EventOnCheckButtonClick -= this.OnGotoButtonClick;
            this.m_mainCtrl.EventOnNodeClick -= this.OnNodeClick;
            this.m_mainCtrl.SetToggleValueChangedListener("T1Toggle", null);
            this.m_mainCtrl.SetToggleValueChangedListener("T2Toggle", null);
            this.m_mainCtrl.SetToggleValueChangedListener("T3Toggle", null);
            
            this.m_mainCtrl.SetButtonClickListener("CloseButton", null);
            this.m_mainCtrl.SetButtonClickListener("BackGroundButton", null);
            this.m_mainCtrl.SetButtonClickListener("BackButton", null);
        }

        /// <summary>
        /// SelectedNode alone is not listed, so selecting a node shows its tip without rebuilding
        /// the node list or hiding tips.
        /// </summary>
        private bool IsNeedRefresh()
        {
            return IsPipelineStateMaskNeedUpdate(PipeLineMask.Init) ||
                   IsPipelineStateMaskNeedUpdate(PipeLineMask.Resume) ||
                   IsPipelineStateMaskNeedUpdate(PipeLineMask.RankSelectChanged) ||
                   IsPipelineStateMaskNeedUpdate(PipeLineMask.GrandFactionChanged) ||
                   IsPipelineStateMaskNeedUpdate(PipeLineMask.NoticeNeedSkill);
        }

        /// <summary>
        /// Recomputes progress for the upgraded license's faction only, using the same
        /// sum-of-levels over sum-of-max-levels rule as UpdateDataCache_Init. It writes the result
        /// at that faction's index in the progress list and restarts the pipeline.
        /// </summary>
        protected void OnDrivingLicenseUpgradeNtf(int skillID, int skillLevel)
        {
            //升级
            GrandFaction currGrandFaction = ConfigDataLoader.GetConfigDataDrivingLicenseInfo(skillID).GrandFaction;
            Dictionary<int, ConfigDataPassiveSkillTypeInfo> passiveSkillAllConfig =
                ConfigDataLoader.GetAllConfigDataPassiveSkillTypeInfo();
            int maxValue = 0;
            int currValue = 0;
            foreach (var item in passiveSkillAllConfig)
            {
                if (item.Value.GrandFaction == currGrandFaction)
                {
                    foreach (int id in item.Value.SkillIdListForSkillTree)
                    {
                        ConfigDataDrivingLicenseInfo currSkillInfo = ConfigDataLoader.GetConfigDataDrivingLicenseInfo(id);
                        maxValue += currSkillInfo.MaxLevel;
                        LBPassiveSkill passiveSkill = this.LBSkillClient.GetPassiveSkill(id, 0);
                        if (passiveSkill != null)
                        {
                            currValue += passiveSkill.GetLevel();  
                        }
                    }

                    m_processValueList[m_grandFactionList.IndexOf(currGrandFaction)] = currValue / (float)maxValue;
                    break;
                }
            }
            
            this.m_toggleListCtrl.SetProcessBar(m_processValueList);

            this.StartUpdatePipeLine(null, true);
        }
#region UI LOGIC
        /// <summary>
        /// Thin wrappers that pass the enum as an int to the pipeline context's update mask.
        /// </summary>
        protected bool IsPipelineStateMaskNeedUpdate(PipeLineMask state)
        {
            return m_currPipeLineCtx.IsNeedUpdate((int)state);
        }

        protected void EnablePipelineStateMask(PipeLineMask state)
        {
            m_currPipeLineCtx.AddUpdateMask((int)state);
        }
        
        protected void DisablePipelineStateMask(PipeLineMask state)
        {
            m_currPipeLineCtx.ClearUpdateMask((int)state);
        }

        /// <summary>
        /// The accessors and actions below expose layer parts and actions that guide tasks use to
        /// point at or press controls.
        /// </summary>
        public Camera GetLayerCamera()
        {
            return this.MainLayer.LayerCamera;
        }

        /// <summary>
        /// Returns the first toggle whose faction matches, or null when the toggle list is missing,
        /// empty or has no match.
        /// </summary>
        public RectTransform GetFactionToggleRect(GrandFaction faction)
        {
            if (m_toggleListCtrl != null && m_toggleListCtrl.m_ToggleList.Count > 0)
            {
                foreach (var VARIABLE in m_toggleListCtrl.m_ToggleList)
                {
                    if (VARIABLE.m_grandFaction == faction)
                    {
                        return VARIABLE.transform as RectTransform;
                    }
                }
            }

            return null;
        }
        
        public RectTransform GetSkillNodeRectBySkillConfId(int skillConfId)
        {
            return null;
        }

        public RectTransform GetDestroyerGoToCheckButtonRect()
        {
            return m_mainCtrl.GetDestroyerGoToCheckButtonRect();
        }

        private DrivingLiscesceNodeListItemUIController GetDestroyerGoToCheckButton()
        {
            return m_mainCtrl.GetDestroyerGoToCheckButton();
        }

        /// <summary>
        /// Opens the check at level 1 for the skill of the main controller's destroyer button and
        /// passes onEnd to it. This task pauses only if the check started. With no button,
        /// onEnd(false) is called at once.
        /// </summary>
        public void OnClickDestroyerCheckButton(Action<bool> onEnd)
        {
            DrivingLiscesceNodeListItemUIController info= GetDestroyerGoToCheckButton();
            if (null != info)
            {
                Task destroyerCheckTask = DrivingLiscenseCheckUITask.StartDrivingLiscenseCheckUITask(
                    this.m_currIntent, info.SkillID, 1, onEnd);
                if (destroyerCheckTask != null)
                {
                    Pause();
                }
            }
            else
            {
                onEnd(false);
            }
        }

        public void MoveScrollRectToLoction(Vector2 pos)
        {
            if (pos.x < 0f)
            {
                pos.x = 0;
            }

            if (pos.x > 1.0f)
            {
                pos.x = 1.0f;
            }

            if (pos.y < 0f)
            {
                pos.y = 0f;
            }

            if (pos.y > 1.0f)
            {
                pos.y = 1.0f;
            }
        }

        public void EnableScollview(bool enable)
        {
        }

        /// <summary>
        /// Does nothing when the faction is already selected. Otherwise it sets isOn on the
        /// ToggleEx of each matching toggle.
        /// </summary>
        public void SetFactionToggle(GrandFaction faction)
        {
            if (m_selectedGrandfactionType != faction && m_toggleListCtrl != null &&
                m_toggleListCtrl.m_ToggleList.Count > 0)
            {
                foreach (var VARIABLE in m_toggleListCtrl.m_ToggleList)
                {
                    if (VARIABLE.m_grandFaction == faction)
                    {
                        VARIABLE.gameObject.GetComponent<ToggleEx>().isOn = true;
                    }
                }
            }
        }

        /// <summary>
        /// Same selection change as OnFactionToggleSelected but without the input check, and onEnd
        /// is handed to the pipeline. If the faction is already shown, onEnd(true) is invoked at
        /// once.
        /// </summary>
        public void UpdatePanel(GrandFaction faction,Action<bool> onEnd)
        {
            if (m_selectedGrandfactionType == faction)
            {
                onEnd?.Invoke(true);
            }
            else
            {
                m_selectedGrandfactionType = faction;
                m_selectedRankType = RankType.RankType_T1;
                EnablePipelineStateMask(PipeLineMask.GrandFactionChanged);
                EnablePipelineStateMask(PipeLineMask.RankSelectChanged);
                this.StartUpdatePipeLine(null, false, false, true,onEnd);    
            }
        }
#endregion

#region Property
        protected override UITaskBase.LayerDesc[] LayerDescArray
        {
            get { return m_layerDescArray; }
        }

        protected override UITaskBase.UIControllerDesc[] UICtrlDescArray
        {
            get { return m_uiCtrlDescArray; }
        }

        /// <summary>
        /// Looked up through GameManager on each access.
        /// </summary>
        private ProjectXPlayerContext PlayerCtx
        {
            get { return GameManager.Instance.PlayerContext as ProjectXPlayerContext; }
        }

        private LogicBlockCharacterBasicPropertiesBase LbCharBasicProperties
        {
            get { return PlayerCtx.GetLBCharacterBasicProperties(); }
        }

        private LogicBlockDrivingLicenseClient LBDrivingClient
        {
            get { return PlayerCtx.GetLBDrivingLicense() as LogicBlockDrivingLicenseClient; }
        }

        private LogicBlockCharacterSkillClient LBSkillClient
        {
            get { return PlayerCtx.GetLBCharacterSkill() as LogicBlockCharacterSkillClient; }
        }

        /// <summary>
        /// Values are passed as ints to the pipeline context's mask methods.
        /// </summary>
        public enum PipeLineMask
        {
            Init = 1,
            Resume = 2,
            GrandFactionChanged = 3,
            RankSelectChanged = 4,
            NoticeNeedSkill = 5,
            SelectedNode = 6
        };
#endregion

        #region 新手引导
        /// <summary>
        /// Returns null when questInfo is null. The rank comes from the P2 of the quest's first
        /// complete condition, so that list must have at least one entry. The faction comes from
        /// the character's mother land.
        /// </summary>
        public static DrivingLicenseInfoUITask StartDrivingLicenseUITaskForNotForceGuide(UIIntent preIntent, LBProcessingQuestBase questInfo, IUIBackgroundManager backgroundManager = null)
        {
            if (questInfo == null)
            {
                return null;
            }

            var drivingLisceneIntent = new UIIntentReturnable(preIntent, DrivingLicenseInfoUITask.TaskName);
            drivingLisceneIntent.SetParam(ParmaStringKey_GranFaction, ((ProjectXPlayerContext)GameManager.Instance.PlayerContext).GetLBCharacter().GetMotherLand());
            drivingLisceneIntent.SetParam(ParmaStringKey_Tech, (RankType)questInfo.GetCompleteCondList()[0].P2);
            drivingLisceneIntent.SetParam(ParamKey_UserGuideQuestInfo, questInfo);
            drivingLisceneIntent.SetParam(ParamKey_BackgroundManager, backgroundManager);
            var drivingUITask = UIManager.Instance.StartUITask(drivingLisceneIntent, true) as DrivingLicenseInfoUITask;
            return drivingUITask;
        }

        /// <summary>
        /// Leaving GotoCheck calls ResetGuideState, so the guide ends after its single highlight
        /// step.
        /// </summary>
        private GuideState GetNextGuideState()
        {
            switch (m_currGuideState)
            {
                case GuideState.Start:
                    return GuideState.GotoCheck;
                case GuideState.GotoCheck:
                    ResetGuideState();
                    return GuideState.None;
                default:
                    return GuideState.None;
            }
        }

        /// <summary>
        /// On init or resume passes the quest info is taken from the intent and cleared there, so
        /// it starts the guide only once. A later resume without it resets the guide state.
        /// </summary>
        private void UpdateDataCache_NotForceUserGuide()
        {
            if (m_currPipeLineCtx.m_isInitPipeLine || m_currPipeLineCtx.m_isTaskResume)
            {
                m_userGuideQuestInfo = null;
                UIIntentCustom preCustomIntent = (m_currIntent as UIIntentCustom);
                if (preCustomIntent != null)
                {
                    object paramObj;
                    if (preCustomIntent.TryGetParam(ParamKey_UserGuideQuestInfo, out paramObj))
                    {
                        m_userGuideQuestInfo = paramObj as LBProcessingQuestBase;
                        preCustomIntent.SetParam(ParamKey_UserGuideQuestInfo, null);
                    }

                    if (m_userGuideQuestInfo != null)
                    {
                        m_isDuringNotForceUserGuide = true;
                        m_currGuideState = GuideState.Start;
                        m_userGuideSelectShipType = (ShipType)m_userGuideQuestInfo.GetCompleteCondList()[0].P1;
                    }
                    else
                    {
                        ResetGuideState();
                    }
                }
            }
        }

        /// <summary>
        /// Abandons the non-forced guide if another user guide is running. Otherwise it advances
        /// the state and, on GotoCheck, highlights the check button for the quest's ship type.
        /// </summary>
        private void ShowNotForceUserGuide()
        {
            if (UserGuideUITask.IsInUserGuide())
            {
                ResetGuideState();
                return;
            }
            
            m_currGuideState = GetNextGuideState();
            switch (m_currGuideState)
            {
                case GuideState.GotoCheck:
                {
                    RectTransform rect =
                        m_mainCtrl.GetGoToCheckButtonRectByShipType(m_userGuideSelectShipType);
                    RepeatableUserGuideUITask.StartRepeatableUserGuideUITask(MainLayer.LayerCamera, rect, OnClickReturn4NotForceUserGuide, true);
                }
                    break;
                    
                default:
                    break;
            }
        }
        
        /// <summary>
        /// A false result from the repeatable guide ends the non-forced guide.
        /// </summary>
        private void OnClickReturn4NotForceUserGuide(bool result)
        {
            if (!result)
            {
                ResetGuideState();
            }
        }

        /// <summary>
        /// Returns all guide fields to their idle values, so ShowNotForceUserGuide will not run
        /// again until new quest info arrives.
        /// </summary>
        private void ResetGuideState()
        {
            m_isDuringNotForceUserGuide = false;
            m_currGuideState = GuideState.None;
            m_userGuideSelectShipType = ShipType.ShipType_Invalid;
            m_userGuideQuestInfo = null;
        }
        #endregion
    }
}
