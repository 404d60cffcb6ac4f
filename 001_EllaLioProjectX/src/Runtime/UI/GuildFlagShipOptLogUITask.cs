using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ProjectX.Common;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ConfigData;
using static EllaLio.ProjectX.Common.ConfigDataHelper;

namespace EllaLio.ProjectX.Runtime.UI
{
    public sealed class GuildFlagShipOptLogUITask : UITaskBase
    {
        public const string TaskName = "GuildFlagShipOptLogUITask";
        const string PanelStateClose = "Close";
        const string PanelStateShow = "Show";
        const string DropdownStateUp = "Up";
        const string DropdownStaeDown = "Down";

        private enum PipeLineStateMaskType
        {
            UpdateDataCache,
            UpdateViewOnLogArea,
            UpdateViewOnLogTypeFilterArea,
            UpdateViewOnSolarSystemFilterArea,
            UpdateLogTypeFilterSpecialIndex,
            UpdateSolarSystemFilterSpecialIndex,
        }

        public class GuildFlagShipLogTypeFilterItemInfo
        {
            public GuildFlagShipOptLogType m_type = new GuildFlagShipOptLogType();
            public string m_typeName;
            public bool m_enable;
        }

        public class GuildFlagShipLogSolarSystemFilterItemInfo
        {
            public int m_solarSystemId;
            public string m_solarSystemName;
            public bool m_enable;
        }

        public class GuildFlagShipOptLogInfoReqNetWorkTask : NetWorkTransactionTask
        {
            public GuildFlagShipOptLogInfoReqNetWorkTask(uint latestSeqId) : base(10.0f, true)
            {
                this.LatestSeqId = latestSeqId;
            }

            protected override bool StartNetWorking()
            {
                base.StartNetWorking();

                ProjectXPlayerContext playerCtx =
                    GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                return playerCtx != null && playerCtx.SendGuildFlagShipOptLogInfoReq(LatestSeqId);
            }

            protected override void RegisterNetworkEvent()
            {
                base.RegisterNetworkEvent();

                ProjectXPlayerContext playerCtx =
                    GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                if (playerCtx != null)
                    playerCtx.EventOnGuildFlagShipOptLogInfoAck += OnGuildFlagShipOptLogInfoAck;
            }

            protected override void UnregisterNetworkEvent()
            {
                base.UnregisterNetworkEvent();

                ProjectXPlayerContext playerCtx =
                    GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                if (playerCtx != null)
                    playerCtx.EventOnGuildFlagShipOptLogInfoAck -= OnGuildFlagShipOptLogInfoAck;
            }

            private void OnGuildFlagShipOptLogInfoAck(int result)
            {
                Result = result;
                Stop();
            }

            public int Result { get; private set; }
            public uint LatestSeqId { get; private set; }
        }

        public GuildFlagShipOptLogUITask(string name)
            : base(name)
        {

        }

        public static void StartGuildFlagShipOptLogUITask(Action redirectOnResLoadComplete = null, Action<bool> onPiplineEnd = null)
        {
            UIIntent intent = new UIIntent(TaskName);
            UIManager.Instance.StartUITask(intent, false, false, redirectOnResLoadComplete, onPiplineEnd);
        }

        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            GetPipeLineCtx();

            InitParams();

            return base.OnStart(intent, onPipelineEnd);
        }

        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            InitParams();

            if (MainLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(this.MainLayer);
            }

            return base.OnResume(intent, onPipelineEnd);
        }

        protected override bool IsNeedUpdateDataCache()
        {
            return IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.UpdateDataCache);
        }

        protected override void UpdateDataCache()
        {
            if (this.m_currPipeLineCtx.m_isInitPipeLine || this.m_currPipeLineCtx.m_isTaskResume)
            {
                LogicBlockGuildClient lbGuild = PlayerCtx.GetLBGuild();
                m_guildFlagShipOptLogInfos = lbGuild.GetGuildFlagShipOptLogInfoList();

                m_filteredOptLogInfos.Clear();
                m_filteredOptLogInfos.AddRange(m_guildFlagShipOptLogInfos);
                ResetFilterData();
            }
            else 
            {
                FilterLogByFilters();
            }
        }

        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();

            AutomationInitUIControllers();

            m_mainCtrl.SetButtonClickListener("m_backButton", OnCloseButtonClick);
            m_mainCtrl.SetButtonClickListener("m_closeButton", OnCloseButtonClick);
            m_mainCtrl.SetButtonClickListener("m_filterBackButton", OnFilterCloseButtonClick);
            m_mainCtrl.SetButtonClickListener("m_logTypeDropdownButton", OnTypeDropdownButtonClick);
            m_mainCtrl.SetButtonClickListener("m_solarSystemDropdownButton", OnSolarSystemDropdownButtonClick);

            m_mainCtrl.EventOnLogTypeFilterItemClick += OnLogTypeFilterItemClick;
            m_mainCtrl.EventOnSolarSystemFilterItemClick += OnSolarSystemFilterItemClick;
        }

        //AutomaticCodeGeneratorRegion-AutoGen-Begin
        //Code Generate For [EllaLio.ProjectX.Runtime.UI.GuildFlagShipOptLogUIController]
        private void AutomationInitUIControllers()
        {
            if (m_uiCtrlArray.Length >= 1)
            {
                m_mainCtrl = m_uiCtrlArray[0] as GuildFlagShipOptLogUIController;
            }
        }
        //AutomaticCodeGeneratorRegion-AutoGen-End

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

        protected override void UpdateView()
        {
            if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.UpdateViewOnLogArea))
            {
                m_mainCtrl.UpdateViewOnLogArea(m_filteredOptLogInfos);
            }

            if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.UpdateViewOnLogTypeFilterArea))
            {
                string dropdownState = m_logTypeFilterOpen ? DropdownStaeDown : DropdownStateUp;
                m_mainCtrl.UpdateViewOnLogTypeFilterArea(dropdownState, m_logTypeFilterOpen, m_logTypeFilterItemInfos);
            }
            else if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.UpdateLogTypeFilterSpecialIndex))
            {
                if (m_logTypeFilterOpen)
                {
                    m_mainCtrl.UpdateViewOnLogTypeFilterSpecialIndex(m_logTypeFilterSpecialIndex);
                }
            }

            if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.UpdateViewOnSolarSystemFilterArea))
            {
                string dropdownState = m_solarSystemFilterOpen ? DropdownStaeDown : DropdownStateUp;
                m_mainCtrl.UpdateViewOnSolarSystemFilterArea(dropdownState, m_solarSystemFilterOpen, m_solarSystemFilterItemInfos);
            }
            else if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.UpdateSolarSystemFilterSpecialIndex))
            {
                if (m_solarSystemFilterOpen)
                {
                    m_mainCtrl.UpdateViewOnSolarSystemFilterSpecialIndex(m_solarSystemFilterSpecialIndex);
                }
            }
            
            UnityUtil.SetGameObjectActive(
                this.m_mainCtrl.m_filterBackButton.gameObject,
                (m_logTypeFilterOpen || m_solarSystemFilterOpen));

            if (m_currPipeLineCtx.m_isInitPipeLine || m_currPipeLineCtx.m_isTaskResume)
            {
                PlayUIProcess(m_mainCtrl.CreateProjectPanelProcess(PanelStateShow));
            }
        }

        void OnCloseButtonClick(UIControllerBase ctrl)
        {
            if (!IsGlobalUIInputEnable)
                return;

            Debug.Log("GuildFlagShipOptLogUITask.OnCloseButtonClick");

            PlayUIProcess(m_mainCtrl.CreateProjectPanelProcess(PanelStateClose), true,
                (process, success) =>
                {
                    Pause();
                }
            );
        }

        void OnFilterCloseButtonClick(UIControllerBase ctrl)
        {
            if (!IsGlobalUIInputEnable)
                return;
            if (!m_logTypeFilterOpen && !m_solarSystemFilterOpen)
                return;

            Debug.Log("GuildFlagShipOptLogUITask.OnFilterCloseButtonClick");

            if (m_logTypeFilterOpen)
            {
                m_logTypeFilterOpen = false;
                EnablePipelineStateMask(PipeLineStateMaskType.UpdateViewOnLogTypeFilterArea);
            }
            if (m_solarSystemFilterOpen)
            {
                m_solarSystemFilterOpen = false;
                EnablePipelineStateMask(PipeLineStateMaskType.UpdateViewOnSolarSystemFilterArea);
            }

            StartUpdatePipeLine();
        }

        void OnTypeDropdownButtonClick(UIControllerBase ctrl)
        {
            if (!IsGlobalUIInputEnable)
                return;

            Debug.Log("GuildFlagShipOptLogUITask.OnTypeDropdownButtonClick");

            m_logTypeFilterOpen = !m_logTypeFilterOpen;
            EnablePipelineStateMask(PipeLineStateMaskType.UpdateViewOnLogTypeFilterArea);

            StartUpdatePipeLine();
        }

        void OnSolarSystemDropdownButtonClick(UIControllerBase ctrl)
        {
            if (!IsGlobalUIInputEnable)
                return;

            Debug.Log("GuildFlagShipOptLogUITask.OnSolarSystemDropdownButtonClick");

            m_solarSystemFilterOpen = !m_solarSystemFilterOpen;
            EnablePipelineStateMask(PipeLineStateMaskType.UpdateViewOnSolarSystemFilterArea);

            StartUpdatePipeLine();
        }


        void OnLogTypeFilterItemClick(int index)
        {
            if (!IsGlobalUIInputEnable)
                return;

            if (!m_logTypeFilterOpen)
                return;

            Debug.Log("GuildFlagShipOptLogUITask.OnLogTypeFilterItemClick");

            m_logTypeFilterSpecialIndex = index;
            m_logTypeFilterItemInfos[index].m_enable = !m_logTypeFilterItemInfos[index].m_enable;

            EnablePipelineStateMask(PipeLineStateMaskType.UpdateDataCache);
            EnablePipelineStateMask(PipeLineStateMaskType.UpdateViewOnLogArea);
            EnablePipelineStateMask(PipeLineStateMaskType.UpdateLogTypeFilterSpecialIndex);

            StartUpdatePipeLine();
        }

        void OnSolarSystemFilterItemClick(int index)
        {
            if (!IsGlobalUIInputEnable)
                return;

            if (!m_solarSystemFilterOpen)
                return;

            Debug.Log("GuildFlagShipOptLogUITask.OnSolarSystemFilterItemClick");

            m_solarSystemFilterSpecialIndex = index;
            m_solarSystemFilterItemInfos[index].m_enable = !m_solarSystemFilterItemInfos[index].m_enable;

            EnablePipelineStateMask(PipeLineStateMaskType.UpdateDataCache);
            EnablePipelineStateMask(PipeLineStateMaskType.UpdateViewOnLogArea);
            EnablePipelineStateMask(PipeLineStateMaskType.UpdateSolarSystemFilterSpecialIndex);

            StartUpdatePipeLine();
        }

        private void InitParams()
        {
            EnablePipelineStateMask(PipeLineStateMaskType.UpdateDataCache);
            EnablePipelineStateMask(PipeLineStateMaskType.UpdateViewOnLogArea);
            EnablePipelineStateMask(PipeLineStateMaskType.UpdateViewOnLogTypeFilterArea);
            EnablePipelineStateMask(PipeLineStateMaskType.UpdateViewOnSolarSystemFilterArea);
        }

        private void EnablePipelineStateMask(PipeLineStateMaskType state)
        {
            m_currPipeLineCtx.AddUpdateMask((int)state);
        }

        private bool IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType state)
        {
            return m_currPipeLineCtx.IsNeedUpdate((int)state);
        }

        private void ResetFilterData()
        {
            m_logTypeFilterOpen = false;
            m_solarSystemFilterOpen = false;

            m_logTypeFilterItemInfos.Clear();
            var enumValues = Enum.GetValues(typeof(GuildFlagShipOptLogType));
            foreach (GuildFlagShipOptLogType item in enumValues)
            {
                ConfigDataGuildFlagShipOptLogInfo cfg =
                    ConfigDataHelper.ConfigDataLoader.GetConfigDataGuildFlagShipOptLogInfo((int)item);
                string typeName = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(cfg.NameStrKey);

                m_logTypeFilterItemInfos.Add(new GuildFlagShipLogTypeFilterItemInfo()
                {
                    m_type = item,
                    m_typeName = typeName,
                    m_enable = true,
                });
            }

            m_solarSystemFilterItemInfos.Clear();
            foreach (var info in m_guildFlagShipOptLogInfos)
            {
                if (m_solarSystemFilterItemInfos.Exists(
                        item => item.m_solarSystemId == info.m_solarSystemId))
                    continue;

                GDBSolarSystemSimpleInfo cfg =
                    ConfigDataHelper.GDBDataLoader.GetGDBSolarSystemSimpleInfo(info.m_solarSystemId);
                string solarSystemName = CommonLogicUtil.GetSolarSystemName(cfg);

                m_solarSystemFilterItemInfos.Add(new GuildFlagShipLogSolarSystemFilterItemInfo()
                {
                    m_solarSystemId = info.m_solarSystemId,
                    m_solarSystemName = solarSystemName,
                    m_enable = true,
                });
            }
            m_solarSystemFilterItemInfos.Sort(
                (x, y) => string.Compare(x.m_solarSystemName, y.m_solarSystemName, StringComparison.Ordinal));
        }

        private void FilterLogByFilters()
        {
            m_filteredOptLogInfos.Clear();
            foreach (var info in m_guildFlagShipOptLogInfos)
            {
                bool enableByLogType = false;
                foreach (var item in m_logTypeFilterItemInfos)
                {
                    if (info.m_type == item.m_type)
                    {
                        enableByLogType = item.m_enable;
                        break;
                    }
                }
                bool enableBySolarSystem = false;
                foreach (var item in m_solarSystemFilterItemInfos)
                {
                    if (info.m_solarSystemId == item.m_solarSystemId)
                    {
                        enableBySolarSystem = item.m_enable;
                        break;
                    }
                }

                if (enableByLogType && enableBySolarSystem)
                {
                    m_filteredOptLogInfos.Add(info);
                }
            }
        }

        private static ProjectXPlayerContext PlayerCtx
        {
            get { return GameManager.Instance.PlayerContext as ProjectXPlayerContext; }
        }

        private List<GuildFlagShipOptLogInfo> m_guildFlagShipOptLogInfos;
        private readonly List<GuildFlagShipOptLogInfo> m_filteredOptLogInfos = new List<GuildFlagShipOptLogInfo>();
        private bool m_logTypeFilterOpen;
        private bool m_solarSystemFilterOpen;
        private int m_logTypeFilterSpecialIndex;
        private int m_solarSystemFilterSpecialIndex;
        private readonly List<GuildFlagShipLogTypeFilterItemInfo> m_logTypeFilterItemInfos = new List<GuildFlagShipLogTypeFilterItemInfo>();
        private readonly List<GuildFlagShipLogSolarSystemFilterItemInfo> m_solarSystemFilterItemInfos = new List<GuildFlagShipLogSolarSystemFilterItemInfo>();

        //UiControllerRegion. Do Not Edit.
        //AutomaticCodeGeneratorRegion-AutoGen-Begin
        private GuildFlagShipOptLogUIController m_mainCtrl;
        //AutomaticCodeGeneratorRegion-AutoGen-End

        readonly LayerDesc[] m_layerDescArray = new LayerDesc[]
        {
            new LayerDesc{m_layerName = "Main", m_layer2DSortOrder = 1},
        };

        readonly UIControllerDesc[] m_uiCtrlDescArray = new UIControllerDesc[]
        {
            new UIControllerDesc("MainCtrl", "Main", "UI/Prefab/Task/GuildFlagShipOptLog/GuildFlagShipOptLogUIPrefab") { m_attachPath = "./", m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.GuildFlagShipOptLogUIController") },
        };
    }
}
