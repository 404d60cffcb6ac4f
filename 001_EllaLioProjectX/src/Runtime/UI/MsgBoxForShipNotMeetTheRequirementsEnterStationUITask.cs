#if !LIB_ASSEMBLY
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Scene;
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
    public class MsgBoxForShipNotMeetTheRequirementsEnterStationUITask : UITaskBase, CommonStrikeUtil.IStrikeSrcUITask
    {
        public MsgBoxForShipNotMeetTheRequirementsEnterStationUITask(string name)
            : base(name)
        {

        }

        public static bool ShowMsgBoxForEnterStation_Quest(int questInstanceId, bool isReturnBase, Action onMsgBoxConfirm,
          Action onMsgBoxCancel)
        {
            var quest = (EllaLio.ZendaNex.Runtime.GameManager.Instance.PlayerContext as ProjectXPlayerContext).GetLBQuest();
            LBProcessingQuestBase pq = quest.GetProcessingQuestByInstanceId(questInstanceId);
            var shipturple = pq.GetValidShipTypeList();
            return ShowMsgBoxForEnterStation(isReturnBase, onMsgBoxConfirm, onMsgBoxCancel, shipturple);
        }

        public static bool ShowMsgBoxForEnterStation_GuildAction(ulong guildActionInstanceId, bool isReturnBase, Action onMsgBoxConfirm,
         Action onMsgBoxCancel)
        {
            var guid = (EllaLio.ZendaNex.Runtime.GameManager.Instance.PlayerContext as ProjectXPlayerContext).GetLBGuild();
            var pq = guid.GetAcionInfoByInstanceId(guildActionInstanceId);
            ConfigDataGuildActionInfo configDataGuildActionInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataGuildActionInfo(pq.m_configId);
            var shipturple = configDataGuildActionInfo.ShipTypeLimit;
            return ShowMsgBoxForEnterStation(isReturnBase, onMsgBoxConfirm, onMsgBoxCancel, shipturple);
        }

        private static bool ShowMsgBoxForEnterStation(bool isReturnBase, Action onMsgBoxConfirm,
         Action onMsgBoxCancel, List<ShipType> shipTypeList)
        {
            ProjectXPlayerContext playerCtx;
            playerCtx = EllaLio.ZendaNex.Runtime.GameManager.Instance.PlayerContext as ProjectXPlayerContext;

            if (playerCtx != null && !isReturnBase)
            {
                if (playerCtx.CurrSolarSystemInfo.SolarsystemType == SolarSystemType.SST_WormholeStabled)
                {
                    int wormholeGateSolarsystemId = playerCtx.GetLBCharacter().GetWormholeGateSolarsystemId();
                    if (wormholeGateSolarsystemId == 0)
                    {
                        Debug.LogError("GetWormholeGateSolarsystemId==0");
                        return false;
                    }
                }
            }

            var intent = new UIIntentCustom(UITaskNameDefine.MsgBoxForShipNotMeetTheRequirementsEnterStationUITask);
            intent.SetParam(ParamKeyEnterSpaceConfirmAction, onMsgBoxConfirm);
            intent.SetParam(ParamKeyCancelBtnClick, onMsgBoxCancel);
            intent.SetParam(ParamKeyShipTypeList, shipTypeList);
            intent.TargetMode = isReturnBase ? TaskModeEnterBase : TaskModeEnterStation;
            

            var ret = UIManager.Instance.StartUITask(intent);
            if (ret == null)
            {
                CommonLogHelper.LogImp.ErrorLog(true, "MsgBoxForShipNotMeetTheRequirementsEnterStationUITask start failed!");
                return false;
            }
            return true;
        }

        public override void InitlizeBeforeManagerStartIt()
        {
            base.InitlizeBeforeManagerStartIt();
            RegisterModesDefine(TaskModeEnterBase, TaskModeEnterStation);
        }

        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            if (MainLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(base.MainLayer);
                SceneManager.Instance.PushLayer(this.m_layerArray[1]);
            }
            return base.OnResume(intent, onPipelineEnd);
        }
        protected override void OnStop()
        {
            if (m_mainCtrl != null)
            {
                m_mainCtrl.Clear();
            }
            base.OnStop();
        }

        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();
            SceneManager.Instance.PushLayer(m_layerArray[1]);

            if (m_uiCtrlArray.Length > 0)
            {
                m_mainCtrl = m_uiCtrlArray[0] as MsgBoxForShipNotMeetTheRequirementsEnterStationUIController;
                if (m_mainCtrl != null)
                {
                    m_mainCtrl.SetButtonClickListener("m_confirmButton", OnConfirmButtonClick);
                    m_mainCtrl.SetButtonClickListener("m_cancelButton", OnCancelButtonClick);
                    m_mainCtrl.SetButtonClickListener("m_allowTypeButton", OnAllowTypeButton);
                }
                m_allowInShipGroupUIController = m_uiCtrlArray[1] as AllowInShipGroupUIController;
                if (m_allowInShipGroupUIController != null)
                {
                    m_allowInShipGroupUIController.SetPostion(m_mainCtrl.m_allowInShipGroupUIDummy.position);
                    m_allowInShipGroupUIController.SetButtonClickListener("BGButton", OnBGButtonClick);
                }
            }
        }
        protected override void UpdateView()
        {
            switch (m_currMode)
            {
                case TaskModeEnterBase:
                case TaskModeEnterStation:
                    {
                        if (MainLayer.State != SceneLayerBase.LayerState.InStack)
                        {
                            SceneManager.Instance.PushLayer(base.MainLayer);
                        }
                        UpdateMsgBoxInfo(m_currMode == TaskModeEnterBase);
                    }
                    break;

                default:
                    break;
            }
        }

        void UpdateMsgBoxInfo(bool isJumpToBase)
        {
            var intent = m_currIntent as UIIntentCustom;
            if (intent == null)
            {
                CommonLogHelper.LogImp.ErrorLog(true, "MsgBoxUITask.UpdateMsgBoxInfo failed, the UIIntent is not a UIIntentCustom");
                return;
            }
            var ssInfo = ConfigDataHelper.GDBDataLoader.GetGDBSolarSystemInfo(m_solarSystemId);

            int solarSystemJumpDistance = this.PlayerCtx.GetGDBHelper().CalcSolarSystemJumpDistance(
                this.PlayerCtx.CurrSolarSystemId, m_solarSystemId);
     

            m_mainCtrl.OnShowMsgBoxStart(ssInfo, m_spaceStationId, solarSystemJumpDistance, isJumpToBase, m_shipTypeList);
            SetMainWindowState();
        }

        protected override void StartLoadDynamicRes()
        {
            if (m_solarSystemId > 0)
            {
                m_loadingDynamicResCorutineCount++;
                this.PlayerCtx.GDBDataLoader.GetGDBSolarSystemInfoAsync(m_solarSystemId, (ssInfo) =>
                {
                    if (m_currMode == TaskModeEnterStation)
                    {
                        m_spaceStationId = GetNearstSpaceStationId(ssInfo);
                    }
                    m_loadingDynamicResCorutineCount--;
                    base.StartLoadDynamicRes();

                });
                
            }
            else
            {
                base.StartLoadDynamicRes();
            }
        }

        protected override bool IsNeedLoadDynamicRes()
        {
            return true;
        }

        protected override bool IsNeedUpdateDataCache()
        {
            return true;
        }

        protected override void UpdateDataCache()
        {
            base.UpdateDataCache();
            m_solarSystemId = 0;
            m_spaceStationId = 0;
            switch (m_currMode)
            {

                case TaskModeEnterBase:
                    m_solarSystemId = this.PlayerCtx.GetLBMotherShipBasic().GetSolarSystemId();
                    m_spaceStationId = this.PlayerCtx.GetLBMotherShipBasic().GetSpaceStationId();
                    break;

                case TaskModeEnterStation:
                    if (this.PlayerCtx.CurrSolarSystemInfo.SolarsystemType == EllaLio.ProjectX.Common.SolarSystemType.SST_WormholeStabled)
                    {
                        m_solarSystemId = this.PlayerCtx.GetLBCharacter().GetWormholeGateSolarsystemId();
                    }
                    else
                    {
                        m_solarSystemId = this.PlayerCtx.CurrSolarSystemId;
                    }
                    break;
                default:
                    break;

            }

            var intent = m_currIntent as EllaLio.ZendaNex.Runtime.UI.UIIntentCustom;
            if (intent != null)
            {
                m_onMsgBoxConfirm = intent.GetClassParam<System.Action>(ParamKeyEnterSpaceConfirmAction);
                m_onMsgBoxCancel = intent.GetClassParam<System.Action>(ParamKeyCancelBtnClick);
                m_shipTypeList = intent.GetClassParam<List<EllaLio.ConfigData.ShipType>>(ParamKeyShipTypeList);
            }
        }

        void EnterStation()
        {
            Debug.Log("准备进入空间站");
            if (this.PlayerCtx.CurrSolarSystemInfo.SolarsystemType == SolarSystemType.SST_WormholeStabled)
            {
                CommonStrikeUtil.StrikeForCelestial(this, NavigationNodeType.WormholeBackPoint, 0, m_solarSystemId);
            }
            else
            {
                CommonStrikeUtil.StrikeForCelestial(this, NavigationNodeType.EnterSpaceStation, m_spaceStationId, m_solarSystemId);
            }
        }

        int GetNearstSpaceStationId(EllaLio.ProjectX.Common.GDBSolarSystemInfo solarSystemInfo)
        {
            const int invalidDis = -1;

            double minDis = invalidDis;
            int minSpaceStationId = 0;
            foreach (var ssi in solarSystemInfo.SpaceStations)
            {
                var pos = new Dest.Math.Vector3D(ssi.LocationX, ssi.LocationY,ssi.LocationZ);
                var dis = Dest.Math.Vector3D.DistanceEx(this.PlayerCtx.SelfShip.Location, pos);
                if (minDis == invalidDis || dis < minDis)
                {
                    minDis = dis;
                    minSpaceStationId = ssi.Id;
                }
            }
            return minSpaceStationId;
        }

        public void OnStrikeEnd(bool success)
        {
            if (success)
            {
                SetMainWindowState(false, ()=> {
                    Pause();
                    if (m_onMsgBoxConfirm == null)
                    {
                        Debug.Log(false, "MsgBoxUITask.OnConfirmButtonClick has not any callback, do you forget to set the 'OnMsgBoxConfirm' param on UIIntent?");
                    }
                    else
                    {
                        Debug.Log("确认回站事件触发");
                        m_onMsgBoxConfirm();
                    }
                });
          
            }
        }

        public void BeforeChooseShipForStrike(Action<UIIntent, bool> onEnd)
        {

        }

        public void BeforeEnterSpaceStationUITask(Action onEnd)
        {

        }

        void OnConfirmButtonClick(UIControllerBase ctrl)
        {
            Debug.Log("OnConfirmButtonClick");
            if (!IsUIInputEnable)
            {
                return;
            }

            var intent = m_currIntent as EllaLio.ZendaNex.Runtime.UI.UIIntentCustom;
            if (intent == null)
            {
                CommonLogHelper.LogImp.ErrorLog(true, "MsgBoxUITask.OnConfirmButtonClick failed, m_currIntent is not a UIIntentCustom");
                return;
            }

            EnterStation();
           
        }

        void OnCancelButtonClick(UIControllerBase ctrl)
        {
            Debug.Log("OnCancelButtonClick");
            if (!IsUIInputEnable)
            {
                return;
            }

            var intent = m_currIntent as EllaLio.ZendaNex.Runtime.UI.UIIntentCustom;
            if (intent == null)
            {
                CommonLogHelper.LogImp.ErrorLog(true, "MsgBoxUITask.onMsgBoxCancelClick failed, m_currIntent is not a UIIntentCustom");
                return;
            }

            SetMainWindowState(false, ()=> {
                if (m_onMsgBoxCancel != null)
                {
                    m_onMsgBoxCancel();
                }
                Pause();
            });
        }

        void OnAllowTypeButton(UIControllerBase ctrl)
        {
            var processAllowInShipTypePanel = m_allowInShipGroupUIController.ShowAllowInShipTypePanel(m_shipTypeList);
            this.PlayUIProcess(processAllowInShipTypePanel, true);
        }
        void OnBGButtonClick(UIControllerBase controllerBase)
        {
            Debug.Log("弹出允许舰船下拉框");
            var process = m_allowInShipGroupUIController.GetEffectProcess();
            PlayUIProcess(process, true, (Process, bo) =>
            {
                m_allowInShipGroupUIController.gameObject.SetActive(false);
            });
        }

        private void SetMainWindowState(bool isShow = true,System.Action action = null)
        {
            var screenFadeEffect = m_mainCtrl.CreateMainWindownEffectInfo(isShow);
            var wcProcess = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Serial, screenFadeEffect);
            this.PlayUIProcess(wcProcess, true, delegate(UIProcess uiProcess, bool isComplete)
            {
                if (action != null)
                {
                    action();
                }
            });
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

        private ProjectXPlayerContext PlayerCtx
        {
            get
            {
                return EllaLio.ZendaNex.Runtime.GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            }
        }

        private LayerDesc[] m_layerDescArray = new LayerDesc[]
        {
            new LayerDesc{ m_layerName ="MsgBoxForShipNotMeetTheRequirementsEnterStationUILayer",
            m_layerResPath="Assets/GameProject/RuntimeAssets/UI/Prefabs/Common_ABS/NonconformityOfShipUIPrefab.prefab",
            m_isUILayer=true},
            new LayerDesc{ m_layerName ="AllowInShipGroupUILayer",
            m_layerResPath=AllowInShipGroupUILayerAssetName,
            m_isUILayer=true}
        };

        private UIControllerDesc[] m_uiCtrlDescArray = new UIControllerDesc[]
        {
             new UIControllerDesc{ m_attachLayerName ="MsgBoxForShipNotMeetTheRequirementsEnterStationUILayer",
             m_attachPath = "./",
            m_ctrlTypeDNName = new TypeDNName(typeof(MsgBoxForShipNotMeetTheRequirementsEnterStationUIController)),
            m_ctrlName = typeof(MsgBoxForShipNotMeetTheRequirementsEnterStationUIController).Name},
            new UIControllerDesc{ m_attachLayerName ="AllowInShipGroupUILayer",
             m_attachPath = "./",
            m_ctrlTypeDNName = new TypeDNName(typeof(AllowInShipGroupUIController)),
            m_ctrlName = typeof(AllowInShipGroupUIController).Name},
        };
        private int m_solarSystemId;
        private int m_spaceStationId;
        private MsgBoxForShipNotMeetTheRequirementsEnterStationUIController m_mainCtrl = null;
        private System.Action m_onMsgBoxConfirm = null;
        private System.Action m_onMsgBoxCancel = null;
        public const string ParamKeyEnterSpaceConfirmAction = "EnterSpaceConfirm";
        public const string ParamKeyCancelBtnClick = "EventCancelBtnClick";
        public const string ParamKeyShipTypeList = "ShipTypeList";
        protected const string AllowInShipGroupUILayerAssetName = "Assets/GameProject/RuntimeAssets/UI/Prefabs/Common_ABS/AllowInShipGroupUIPrefab.prefab";
        private List<ShipType> m_shipTypeList = new List<ShipType>();
        private AllowInShipGroupUIController m_allowInShipGroupUIController = null;
        public const string TaskModeEnterBase = "EnterBase";
        public const string TaskModeEnterStation = "EnterStation";
    }
}
#endif
