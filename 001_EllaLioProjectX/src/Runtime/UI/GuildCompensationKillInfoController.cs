/*
 * Fills one side of a kill record, the victim or the killer, with a portrait icon, name texts and
 * a ship icon. When bindings complete, a captain icon and an item icon are instantiated from the
 * container's assets under their dummies and wired to click handlers. If an asset is missing, its
 * controller field stays null and UpdateView skips that part. UpdateView reads a
 * KillRecordOpponentInfo: the names go straight to the texts, and the ship's name and icon come
 * from the ship config looked up by its id. Portrait clicks are raised again through
 * EventOnCaptionIconClick, ship clicks through EventOnCommonIconClick.
 */
using System;
using System.Collections.Generic;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// One side of the kill behind a guild compensation (the victim or the killer): the
    /// player's portrait, name and guild, and the ship flown. A click on the portrait or on the
    /// ship is reported with its icon's controller.
    /// </summary>
    public class GuildCompensationKillInfoController : UIControllerBase
    {
        private const string CaptainAssetName = "CommonCaptainUIPrefab";
        private const string ItemIconAssetName = "CommonItemUIPrefab";

        /// <summary>
        /// Null when CommonCaptainUIPrefab is missing; UpdateView checks it before use.
        /// </summary>
        private CommonCaptainIconUIController m_captainIconCtrl;
        /// <summary>
        /// Likewise null without CommonItemUIPrefab.
        /// </summary>
        private CommonItemIconUIController m_shipIconCtrl;

        [AutoBind("./CaptainDummy", AutoBindAttribute.InitState.NotInit, false)]
        public RectTransform CaptainDummy;
        [AutoBind("./ShipDummy", AutoBindAttribute.InitState.NotInit, false)]
        public RectTransform ShipDummy;
        [AutoBind("./PlayerNameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text PlayerNameText;
        [AutoBind("./AllianceNameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text AllianceNameText;
        [AutoBind("./ShipNameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text ShipNameText;

        public event Action<UIControllerBase> EventOnCommonIconClick;
        public event Action<UIControllerBase> EventOnCaptionIconClick;

        protected override void OnBindFiledsCompleted()
        {
            AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();

            var captainGo = InstantiateUnder(CaptainAssetName, CaptainDummy);
            if (captainGo != null)
            {
                m_captainIconCtrl = captainGo.GetComponent<CommonCaptainIconUIController>();
                // Set to the commander look once here, then filled by each UpdateView through
                // SetCommanderInfo.
                m_captainIconCtrl.Init(true);
                m_captainIconCtrl.SetToCommanderUIState();
                // The click comes from the icon's own IconButton, not from an item click event as
                // it does for the ship.
                m_captainIconCtrl.SetButtonClickListener("IconButton", OnCaptainIconClick);
            }
            var shipGo = InstantiateUnder(ItemIconAssetName, ShipDummy);
            if (shipGo != null)
            {
                m_shipIconCtrl = shipGo.GetComponent<CommonItemIconUIController>();
                m_shipIconCtrl.Init(true);
                m_shipIconCtrl.RegisterItemClickEvent(OnShipIconClick);
            }
        }

        /// <summary>
        /// Logs and returns null when the container has no such asset; both callers test for null.
        /// </summary>
        private GameObject InstantiateUnder(string assetName, Transform parent)
        {
            var asset = GetAssetInContainer<GameObject>(assetName);
            if (asset == null)
            {
                Debug.LogError("GuildCompensationKillInfoController: no asset " + assetName);
                return null;
            }
            var go = UnityEngine.Object.Instantiate(asset);
            // worldPositionStays is false, and position and scale are then reset, so the icon sits
            // at the dummy's origin at scale 1 whatever the prefab held.
            go.transform.SetParent(parent, false);
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            // Controllers are made before the caller fetches its icon controller from the returned
            // object.
            PrefabControllerCreater.CreateAllControllers(go);
            return go;
        }

        /// <summary>
        /// The ship icon carries the opponent info as its data, which the ship's detail reads.
        /// </summary>
        public void UpdateView(KillRecordOpponentInfo info, Dictionary<string, UnityEngine.Object> resDict)
        {
            // CharacterUIHelper builds the full name from the player name and the guild code name.
            PlayerNameText.text = CharacterUIHelper.GetPlayerFullName(info.m_playerName, info.m_guildCodeName);
            AllianceNameText.text = info.m_allianceName;
            if (m_captainIconCtrl != null)
            {
                m_captainIconCtrl.SetCommanderInfo(info, resDict);
            }
            var shipConfig = ClientStoreItemBaseHelper.GetItemConfigData(StoreItemType.StoreItemType_Ship, info.m_shipId);
            // Without a ship config the name text is cleared; otherwise the item's name string key
            // is resolved in the default string table.
            ShipNameText.text = shipConfig == null ? string.Empty
                : GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(ClientStoreItemBaseHelper.GetItemNameStringKey(StoreItemType.StoreItemType_Ship, shipConfig));
            if (m_shipIconCtrl != null)
            {
                m_shipIconCtrl.SetData(CommonItemIconUIController.CommonItemIconDataType.ItemInfo, info);
                // The ship is drawn as bound and not freezing, and no count is passed.
                CommonItemIconUICtrlHelper.UpdateCommonItemIconWithItem(StoreItemType.StoreItemType_Ship, shipConfig, true, false, m_shipIconCtrl, resDict);
            }
        }

        private void OnCaptainIconClick(UIControllerBase ctrl)
        {
            if (EventOnCaptionIconClick != null)
            {
                EventOnCaptionIconClick(ctrl);
            }
        }

        private void OnShipIconClick(UIControllerBase ctrl)
        {
            if (EventOnCommonIconClick != null)
            {
                EventOnCommonIconClick(ctrl);
            }
        }
    }
}
