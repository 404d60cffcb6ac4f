/*
 * Shows one row of a wingman confirmation list: a captain icon, a current-ship icon with rank
 * badges, a name and a score. OnBindFiledsCompleted instantiates the captain and ship icon prefabs
 * under their dummies and keeps their controllers. SetCaptainWingManItemInfo then fills both icons
 * from a hired captain and a dictionary of resources. It also records a store item built from the
 * ship's config, which OnShipItemClick forwards to EventOnShipItemClick subscribers.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;

using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Protocol;
using System;
using EllaLio.ProjectX.Common.Client;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class CaptainWingManSetConfirmItemUIController : UIControllerBase
    {
        #region BindField
        private CommonCaptainIconUIController m_captainIconCtrl;

        private CommonItemIconUIController m_shipIconCtrl;

        /// <summary>
        /// Rebuilt on each SetCaptainWingManItemInfo call and null before the first one, so a click
        /// before then passes null to listeners.
        /// </summary>
        private ILBStoreItemClient m_ship;

        [AutoBind("./CaptainDummy", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject CaptainIconDummy;

        [AutoBind("./ShipDummy", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject ShipIconDummy;

        [AutoBind("./NameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text WingManNameText;


        [AutoBind("./ScorceNum", AutoBindAttribute.InitState.NotInit, false)]
        public Text ScoreText;

        #endregion
        protected override void OnBindFiledsCompleted()
        {
            AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();
            GameObject captainIconPrefab = GetAssetInContainer<GameObject>("CaptainIconPrefab");
            GameObject captainIconObj = GameObject.Instantiate(captainIconPrefab);
            captainIconObj.transform.SetParent(CaptainIconDummy.transform, false);
            PrefabControllerCreater.CreateAllControllers(captainIconObj);
            m_captainIconCtrl = captainIconObj.GetComponent<CommonCaptainIconUIController>();

            GameObject shipIconPrefab = GetAssetInContainer<GameObject>("ShipIconPrefab");
            GameObject shipIconObj = GameObject.Instantiate(shipIconPrefab);
            shipIconObj.transform.SetParent(ShipIconDummy.transform, false);
            PrefabControllerCreater.CreateAllControllers(shipIconObj);
            m_shipIconCtrl = shipIconObj.GetComponent<CommonItemIconUIController>();
            m_shipIconCtrl.Init(false);
         }

        #region ExtraUIBind

        /// <summary>
        /// captain must be non-null and have a current ship whose m_ship is an
        /// LBStaticHiredCaptainShipClient. Otherwise the `as` cast yields null and the next line
        /// throws.
        /// </summary>
        public void SetCaptainWingManItemInfo(LBStaticHiredCaptain captain, Dictionary<string, UnityEngine.Object> resDict)
        {
            m_captainIconCtrl.SetCaptainInfo(captain, false, resDict, -1, DiplomacyState.Neutral, false);
            LBStaticHiredCaptainShipClient currShip = captain.GetCurrShip().m_ship as LBStaticHiredCaptainShipClient;
            string shipIconPath = currShip.GetLBResouce().GetIconArtResourcePath();
            ConfigDataSpaceShipInfo shipInfo = captain.GetCurrShipConfigInfo();
            // Rank and SubRank are taken from the ship's config entry rather than the ship
            // instance, and each is turned into a badge resource path.
            string shipRankIconPath = ClientStoreItemBaseHelper.GetItemRankLevelResFullPath(shipInfo.Rank);
            string shipSubRankIconPath = ClientStoreItemBaseHelper.GetItemSubRankLevelResFullPath(shipInfo.SubRank);
            // All three sprites are read from resDict by path rather than loaded here.
            Sprite shipIcon = CommonUIUtil.GetSpriteFromCache(resDict, shipIconPath, true);
            Sprite shipRankIcon = CommonUIUtil.GetSpriteFromCache(resDict, shipRankIconPath, true);
            Sprite shipSubRankIcon = CommonUIUtil.GetSpriteFromCache(resDict, shipSubRankIconPath, true);
            m_shipIconCtrl.SetCommonItemIconInfo(shipIcon, false, false, string.Empty, null, shipRankIcon, shipSubRankIcon, null, false);
            // The item is built from the config ID and bind-on-pick flag with a count of 1. Click
            // listeners therefore get a type-and-ID description of the ship rather than the
            // captain's ship object.
            m_ship = new FakeLBStoreItem(StoreItemType.StoreItemType_Ship, shipInfo.ID, shipInfo.IsBindOnPick, false, 1);
            WingManNameText.text = captain.GetName();
            ScoreText.text = captain.CalcHiredCaptainScore().ToString();
        }

		/// <summary>
		/// The ctrl argument is not read. The event carries whatever ship item the last
		/// SetCaptainWingManItemInfo call stored.
		/// </summary>
		public void OnShipItemClick(UIControllerBase ctrl)
		{
			if (EventOnShipItemClick != null)
			{
				EventOnShipItemClick(m_ship);
			}
		}


		public event Action<ILBStoreItemClient> EventOnShipItemClick;
		#endregion
    }
}
