/*
 * Shows a newly obtained ship in a popup. After binding, it instantiates an item-icon prefab under
 * ShipDummy and finds the radar-chart controller. Either ShowNewShipInfo overload then fills the
 * icon, name, type, rank sprite, radar chart and description, from a player ship or from a config
 * id. Get3DModelViewScreenRect turns the model-view background into a viewport rect through
 * UICamera, so InitUICamera must be called first. Show and close run as a state-effect process on
 * m_stateCtrl, and index callbacks go through a lock-free event.
 */
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.Runtime.UI;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class NewShipGetUIController : UIControllerBase
    {
        /// <summary>
        /// Key looked up with GetAssetInContainer to find the ship icon prefab.
        /// </summary>
        private string m_shipAssetName = "ShipItemUIPrefab";
        public Camera UICamera;
        /// <summary>
        /// Delegate behind EventOnHighSlotButtonClick; it is null while there are no subscribers.
        /// </summary>
        private Action<int> scp;

        protected CommonShipRadarChartUIController m_shipRadarChartCtrl;

        private CommonItemIconUIController m_shipUICtrl;

        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_stateCtrl;

        [AutoBind("./BGImage", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx BGButton;

        [AutoBind("./ItemModelViewBG", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject ItemModelViewBG;

        [AutoBind("./ShipShowPanel/ShipRadarChart/ShipGroup/ShipTypeText", AutoBindAttribute.InitState.NotInit, false)]
        public Text ShipTypeText;

        [AutoBind("./ShipShowPanel/ShipRadarChart/ShipGroup/ItemNameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text ShipNameText;

        [AutoBind("./ShipShowPanel/ShipRadarChart/ShipGroup/RankImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image ShipTechImage;

        [AutoBind("./ShipShowPanel/ShipRadarChart/ShipGroup/ItemDummy", AutoBindAttribute.InitState.NotInit, false)]
        public Transform ShipDummy;

        [AutoBind("./ShipShowPanel/ShipRadarChart", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject ShipRadarChart;

        [AutoBind("./ShipDescText", AutoBindAttribute.InitState.NotInit, false)]
        public Text ShipDescText;

        [AutoBind("./SimpleInfoDummy", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject SimpleInfoDummy;

        /// <summary>
        /// The order matters: controllers are created on the new instance before GetComponent, so
        /// the icon controller exists when Init runs. SetParent with false keeps the prefab's local
        /// layout under the dummy. The base call runs last, after both controllers are set.
        /// </summary>
        protected override void OnBindFiledsCompleted()
        {
            GameObject modelViewPrefab = GetAssetInContainer(m_shipAssetName) as GameObject;
            GameObject sceneObj = GameObject.Instantiate(modelViewPrefab);
            sceneObj.transform.SetParent(ShipDummy.transform, false);
            PrefabControllerCreater.CreateAllControllers(sceneObj);
            m_shipUICtrl = sceneObj.GetComponent<CommonItemIconUIController>();
            m_shipUICtrl.Init(false);
            // The chart controller is created only if a subclass or an earlier pass has not
            // already assigned it.
            if (m_shipRadarChartCtrl == null)
            {
                PrefabControllerCreater.CreateAllControllers(ShipRadarChart);
                m_shipRadarChartCtrl = ShipRadarChart.GetComponent<CommonShipRadarChartUIController>();

            }
            base.OnBindFiledsCompleted();
        }

        public void InitUICamera(Camera camera)
        {
            UICamera = camera;
        }

        /// <summary>
        /// Needs OnBindFiledsCompleted to have run, because the icon and radar controllers are used
        /// without null checks. resDict supplies cached assets, such as the rank sprite found by
        /// its path.
        /// </summary>
        public void ShowNewShipInfo(ILBStaticPlayerShip newShip, Dictionary<string, UnityEngine.Object> resDict)
        {
            ConfigDataSpaceShipInfo shipConf = newShip.GetShipConfInfo();
            CommonItemIconUICtrlHelper.UpdateCommonItemIconWithItem(StoreItemType.StoreItemType_Ship, shipConf, false, false, m_shipUICtrl, resDict);
            ShipTypeText.text = StoreItemUIHelper.GetShipTypeName(shipConf.Type);
            ShipNameText.text = StoreItemUIHelper.GetShipFullForceName(newShip);
            string shipRankImageName = ClientStoreItemBaseHelper.GetItemRankLevelResFullPathWithoutShadow(shipConf.Rank);
            ShipTechImage.sprite = CommonUIUtil.GetSpriteFromCache(resDict, shipRankImageName);
            m_shipRadarChartCtrl.UpdateShipRadarChartInfo(newShip);
            ShipDescText.text = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(shipConf.SimpleDescStrKey);
        }

        /// <summary>
        /// Same display as the player-ship overload, but built from static config alone. An unknown
        /// id logs an error and returns, leaving whatever the widgets showed before.
        /// </summary>
        public void ShowNewShipInfo(int shipConfigId, Dictionary<string, UnityEngine.Object> resDict)
        {
            var shipConf = ConfigDataHelper.ConfigDataLoader.GetConfigDataSpaceShipInfo(shipConfigId);

            if (shipConf == null)
            {
                Debug.LogError($"ShowNewShipInfo error: ship configId {shipConfigId} has no config");
                return;
            }

            CommonItemIconUICtrlHelper.UpdateCommonItemIconWithItem(StoreItemType.StoreItemType_Ship, shipConf, false, false, m_shipUICtrl, resDict);
            string shipRankImageName = ClientStoreItemBaseHelper.GetItemRankLevelResFullPathWithoutShadow(shipConf.Rank);
            ShipTechImage.sprite = CommonUIUtil.GetSpriteFromCache(resDict, shipRankImageName);
            ShipNameText.text = StoreItemUIHelper.GetShipFullForceName(shipConf);
            ShipTypeText.text = StoreItemUIHelper.GetShipTypeName(shipConf.Type);

            m_shipRadarChartCtrl.UpdateShipRadarChartInfo(shipConf);
            ShipDescText.text = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(shipConf.SimpleDescStrKey);
        }

        /// <summary>
        /// Returns the background's area in viewport space of UICamera, from 0 to 1 on each axis.
        /// GetWorldCorners fills bottom-left, top-left, top-right, bottom-right, so corners 0 and 2
        /// bound the rect. For example, 0 at (0.25, 0.1) and 2 at (0.75, 0.9) give Rect(0.25, 0.1,
        /// 0.5, 0.8).
        /// </summary>
        public Rect Get3DModelViewScreenRect()
        {
            // A missing background yields a zero-size rect instead of an exception.
            if (ItemModelViewBG == null)
            {
                Debug.LogError("This should not run into");
                return new Rect(0, 0, 0, 0);
            }

            RectTransform rectTransform = ItemModelViewBG.transform as RectTransform;
            Vector3[] corners = new Vector3[4];
            rectTransform.GetWorldCorners(corners);
            for (int i = 0; i < corners.Length; ++i)
            {
                corners[i] = UICamera.WorldToViewportPoint(corners[i]);
            }

            return new Rect(corners[0].x, corners[0].y, corners[2].x - corners[0].x, corners[2].y - corners[0].y);
        }

        /// <summary>
        /// isShow picks the "Show" or "Close" state on m_stateCtrl. immediateComplete and
        /// allowToRefreshSameState are passed straight into the effect info.
        /// </summary>
        public UIProcess CreateMainWindowProcess(bool isShow, bool immediateComplete, bool allowToRefreshSameState, UIProcess.ProcessExecMode mode = UIProcess.ProcessExecMode.Parallel)
        {
            return UIProcessFactory.CreateCommonUIStateEffectProcess(mode, new UIPlayingEffectInfo(m_stateCtrl, isShow ? "Show" : "Close", immediateComplete, allowToRefreshSameState)
                );
        }

        /// <summary>
        /// Passes the index to every subscriber; does nothing when none are attached.
        /// </summary>
        private void OnHighSlotButtonClick(int itemIndex)
        {
            if (scp != null)
            {
                scp(itemIndex);
            }
        }

        public event System.Action<int> EventOnHighSlotButtonClick
        {
            // Lock-free add: combine the handler with a snapshot of scp, then swap only if scp
            // still equals the snapshot. If another thread changed it in between, CompareExchange
            // returns the newer value and the loop retries on it.
            add
            {
                Action<int> orgScp;
                Action<int> nextScp = scp;
                do
                {
                    orgScp = nextScp;
                    System.Action<int> newScp = (System.Action<int>)System.Delegate.Combine(orgScp, value);
                    nextScp = System.Threading.Interlocked.CompareExchange(ref scp, newScp, orgScp);
                } while(nextScp != orgScp);
            }
            // Same retry loop as add. Delegate.Remove leaves scp unchanged when value is not
            // subscribed, and returns null once the last handler is removed.
            remove
            {
                Action<int> orgScp;
                Action<int> nextScp = scp;
                do
                {
                    orgScp = nextScp;
                    System.Action<int> newScp = (System.Action<int>)System.Delegate.Remove(orgScp, value);
                    nextScp = System.Threading.Interlocked.CompareExchange(ref scp, newScp, orgScp);
                } while(nextScp != orgScp);
            }
        }
    }
}
