/*
 * Shows one fleet on a delegate mission: an item icon for the first captain's current ship, its
 * rank and sub-rank badges, a status label, and a live countdown. OnBindFiledsCompleted must run
 * before SetDelegateMissionFleetInfo, because it creates the icon controller that the setter fills
 * in. The setter keeps the mission instance id. Each frame, Update looks the mission up again by
 * that id in the player context to refresh the timer. A click on the attached ButtonEx raises
 * EventOnItemClick with the same id.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class DelegateMissionFleetItemUIController : UIControllerBase
    {
        /// <summary>
        /// Gets the mission instance id, which is 0 if clicked before SetDelegateMissionFleetInfo.
        /// </summary>
        public event Action<ulong> EventOnItemClick;

        [AutoBind(".", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_uiStateCtrl;

        [AutoBind("./ItemDummy", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject IconItemDummy;
        [AutoBind("./TimeRoot", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject TimeRoot;
        [AutoBind("./TimeRoot/ProgressBar", AutoBindAttribute.InitState.NotInit, false)]
        public Image TimeProgressBar;
        [AutoBind("./TimeRoot/TimeText", AutoBindAttribute.InitState.NotInit, false)]
        public Text MissionTime;

        /// <summary>
        /// 0 means no mission is assigned, and Update then does nothing.
        /// </summary>
        private ulong m_delegateInstanceId;
        private CommonItemIconUIController m_fleetIconCtrl;

        /// <summary>
        /// Names of UI states handed to m_uiStateCtrl, one per fleet status shown.
        /// </summary>
        private const string FleetState_Fighting = "Fighting";
        private const string FleetState_Collecting = "Collecting";
        private const string FleetState_BeInvading = "BeInvading";
        private const string FleetState_Transporting = "Transporting";
        private const string FleetState_AlreadyReturned = "AlreadyReturned";
        private const string AssetName_CommonItem = "CommonItem";

        protected override void OnBindFiledsCompleted()
        {
            AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();

            // Stops a repeated bind from adding a second icon under IconItemDummy.
            if (m_fleetIconCtrl == null)
            {
                var resGo = GetAssetInContainer<GameObject>(AssetName_CommonItem);
                var ctrlGo = GameObject.Instantiate(resGo);
                // Passing false keeps the prefab's local layout relative to the dummy instead of
                // its world placement.
                ctrlGo.transform.SetParent(IconItemDummy.transform, false);
                // Builds the prefab's controllers before the icon controller is fetched from it.
                PrefabControllerCreater.CreateAllControllers(ctrlGo);
                m_fleetIconCtrl = ctrlGo.GetComponent<CommonItemIconUIController>();
            }

            var buttonEx = gameObject.GetComponent<ButtonEx>();
            if (buttonEx != null)
            {
                // A listener is added on each bind. Clear removes every listener on this ButtonEx,
                // not only this one.
                buttonEx.onClick.AddListener(() =>
                {
                    OnItemClick();
                });
            }
        }

        public override void Clear()
        {
            var buttonEx = gameObject.GetComponent<ButtonEx>();
            if (buttonEx != null)
            {
                buttonEx.onClick.RemoveAllListeners();
            }
        }

        public void SetDelegateMissionFleetInfo(LBDelegateMission mission, Dictionary<string, UnityEngine.Object> resDict)
        {
            m_delegateInstanceId = mission.GetInstanceId();

            // Only the first captain's ship is shown, so the captain list must not be empty.
            var captain = mission.GetCaptainList()[0];
            LBStaticHiredCaptainShipClient currShip =
                captain.GetCurrShip().m_ship as LBStaticHiredCaptainShipClient;
            string iconPath = currShip.GetLBResouce().GetIconArtResourcePath();

            ConfigDataSpaceShipInfo shipInfo = captain.GetCurrShipConfigInfo();

            string rankLevelResPath =
                   ClientStoreItemBaseHelper.GetItemRankLevelResFullPath(shipInfo.Rank);
            string subRankLevelResPath =
                ClientStoreItemBaseHelper.GetItemSubRankLevelResFullPath(shipInfo.SubRank);

            Sprite spriteIcon = CommonUIUtil.GetSpriteFromCache(resDict, iconPath, true);
            Sprite spriteRank = CommonUIUtil.GetSpriteFromCache(resDict, rankLevelResPath, true);
            Sprite spriteSubRank = CommonUIUtil.GetSpriteFromCache(resDict, subRankLevelResPath, true);

            // Only the ship icon and the two rank sprites are set; the other icon features are
            // left off or empty.
            m_fleetIconCtrl.SetCommonItemIconInfo(spriteIcon, false, false, string.Empty, null,
                spriteRank, spriteSubRank, null, false);

            // The state controller is only changed for the cases below. For a Working mission
            // whose signal type is not listed, or for a state with no case, the label set before
            // stays as it was.
            switch (mission.GetState())
            {
                case DelegateMissionState.Working:
                    switch (mission.GetSourceSignal().GetSignalType())
                    {
                        case ConfigData.SignalType.SignalType_DelegateFight:
                        case ConfigData.SignalType.SignalType_PVP2DelegateFight:
                            m_uiStateCtrl.SetToUIStateExtra(FleetState_Fighting, false, true, null);
                            break;
                        case ConfigData.SignalType.SignalType_DelegateMineral:
                        case ConfigData.SignalType.SignalType_PVP2DelegateMineral:
                            m_uiStateCtrl.SetToUIStateExtra(FleetState_Collecting, false, true, null);
                            break;
                        case ConfigData.SignalType.SignalType_DelegateTransport:
                        case ConfigData.SignalType.SignalType_PVP2DelegateTransport:
                            m_uiStateCtrl.SetToUIStateExtra(FleetState_Transporting, false, true, null);
                            break;
                    }
                    break;
                // All three end states read as returned; Update hides the timer for the same three
                // states.
                case DelegateMissionState.Complete:
                case DelegateMissionState.Cancel:
                case DelegateMissionState.CancelByPlayer:
                    m_uiStateCtrl.SetToUIStateExtra(FleetState_AlreadyReturned, false, true, null);
                    break;
                case DelegateMissionState.Invading:
                    m_uiStateCtrl.SetToUIStateExtra(FleetState_BeInvading, false, true, null);
                    break;
                default:
                    break;
            }
        }

        void Update()
        {
            if (m_delegateInstanceId == 0)
            {
                return;
            }
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // Fetched again every frame so the timer follows the current mission record, not the
            // object passed to the setter.
            LBDelegateMission mission = playerContext.GetLBDelegateMission().GetMissionByInstanceId(m_delegateInstanceId);
            if (mission == null)
            {
                return;
            }
            if (mission.GetState() != DelegateMissionState.Complete
                && mission.GetState() != DelegateMissionState.CancelByPlayer
                && mission.GetState() != DelegateMissionState.Cancel)
            {
                UnityUtil.SetGameObjectActive(TimeRoot, true);
                DateTime currTime = playerContext.GetCurrServerTime();
                DateTime compeleTime = mission.GetCompeletime();
                var t = compeleTime.Subtract(currTime);
                MissionTime.text = StringFormatUtil.ConvertTimpSpanToString(t);

                // Elapsed time divided by total duration. Example: start 10:00, complete 10:40,
                // server time 10:10 gives 600/2400 = 0.25.
                float progress = (float)((currTime - mission.GetStartTime()).TotalSeconds
                                / (mission.GetCompeletime() - mission.GetStartTime()).TotalSeconds);
                // Keeps the bar full once completion time has passed, and empty if server time is
                // before the start.
                progress = Mathf.Clamp(progress, 0f, 1f);
                TimeProgressBar.fillAmount = progress;
            }
            else
            {
                UnityUtil.SetGameObjectActive(TimeRoot, false);
            }
        }

        private void OnItemClick()
        {
            // With no subscriber the click is ignored rather than throwing.
            if (EventOnItemClick != null)
            {
                EventOnItemClick(m_delegateInstanceId);
            }
        }
    }
}
