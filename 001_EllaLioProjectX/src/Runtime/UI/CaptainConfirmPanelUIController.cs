/*
 * A confirmation dialog with two sub-panels: one compares the current captain with the wingman
 * about to be replaced, the other confirms learning or forgetting. OnBindFiledsCompleted builds
 * item controllers on the two wingman slots and routes their ship clicks to
 * EventOnWingManShipItemClick, together with the position of ShipInfoDummy. The Update methods use
 * those controllers, so they can only be called after binding has completed. Hide turns off both
 * sub-panels and the root, and each Update method turns the root back on.
 */
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using EllaLio.ProjectX.Common.Client;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class CaptainConfirmPanelUIController : UIControllerBase
    {
        [AutoBind("./SetWingManConfirmPanel")]
        public GameObject SetWingManConfirmPanel;

        [AutoBind("./SetWingManConfirmPanel/Wingman1")]
        public GameObject CurrCaptainDummy;

        [AutoBind("./SetWingManConfirmPanel/Wingman2")]
        public GameObject ReplacedWingManDummy;

        [AutoBind("./SetWingManConfirmPanel/ConfirmButton")]
        public ButtonEx WingManReplaceConfirmButton;

        [AutoBind("./SetWingManConfirmPanel/CancelButton")]
        public ButtonEx WingManReplaceCancelButton;
        
        [AutoBind("./SetWingManConfirmPanel/Text")]
        public Text InfoText;

        [AutoBind("./SetWingManConfirmPanel/ShipInfoDummy")]
        public Transform ShipInfoDummy;

        /// <summary>
        /// These are filled in OnBindFiledsCompleted from components on the two wingman dummies,
        /// not by AutoBind.
        /// </summary>
        public CaptainWingManSetConfirmItemUIController m_currCaptainCtrl;
        public CaptainWingManSetConfirmItemUIController m_replacedWingmanCtrl;

        [AutoBind("./LeaningConfirmPanel")]
        public CommonUIStateController LeaningConfirmPanelCtrl;

        [AutoBind("./LeaningConfirmPanel/ConfirmButton")]
        public ButtonEx LeaningConfirmButton;

        [AutoBind("./LeaningConfirmPanel/CancelButton")]
        public ButtonEx LeaningCancelButton;

        /// <summary>
        /// Listeners receive the clicked ship and the world position of ShipInfoDummy, so they can
        /// place a ship info popup at that spot.
        /// </summary>
        public event Action<ILBStoreItemClient, Vector3> EventOnWingManShipItemClick;

        protected override void OnBindFiledsCompleted()
        {
            AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();
            SetWingManConfirmPanel.SetActive(true);
            // The controllers must be created on the dummy before GetComponent runs; otherwise the
            // lookup returns null and the event subscription below throws.
            PrefabControllerCreater.CreateAllControllers(CurrCaptainDummy);
            m_currCaptainCtrl = CurrCaptainDummy.GetComponent<CaptainWingManSetConfirmItemUIController>();
            m_currCaptainCtrl.EventOnShipItemClick += ShowShipSimpleInfo;
            PrefabControllerCreater.CreateAllControllers(ReplacedWingManDummy);
            m_replacedWingmanCtrl = ReplacedWingManDummy.GetComponent<CaptainWingManSetConfirmItemUIController>();
            m_replacedWingmanCtrl.EventOnShipItemClick += ShowShipSimpleInfo;
            SetWingManConfirmPanel.SetActive(true);
        }

        /// <summary>
        /// Both sub-panels are switched off as well as the root, so a later Update call shows only
        /// the panel it turns on.
        /// </summary>
        public void Hide()
        {
            SetWingManConfirmPanel.gameObject.SetActive(false);
            LeaningConfirmPanelCtrl.gameObject.SetActive(false);
            gameObject.SetActive(false);
        }

        /// <summary>
        /// index chooses the wingman being replaced and must be a valid position in wingManList.
        /// The text shows it one-based: index 0 is displayed as 1.
        /// </summary>
        public void UpdateWingManSetConfirmPanel(List<LBStaticHiredCaptain> wingManList, LBStaticHiredCaptain currCaptain, Dictionary<string, UnityEngine.Object> resDict, int index)
        {
            gameObject.SetActive(true);
            SetWingManConfirmPanel.gameObject.SetActive(true);
            m_currCaptainCtrl.SetCaptainWingManItemInfo(currCaptain, resDict);
            m_replacedWingmanCtrl.SetCaptainWingManItemInfo(wingManList[index], resDict);
            InfoText.text = string.Format(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_CaptainWingMan_ReplaceWingMan), index + 1);
        }

        /// <summary>
        /// This leaves SetWingManConfirmPanel as it is, so the wingman panel is hidden here only if
        /// Hide was called first.
        /// </summary>
        public void UpdateLeaningConfirmPanel(bool isForget)
        {
            LeaningConfirmPanelCtrl.gameObject.SetActive(true);
            gameObject.SetActive(true);
            // isForget true selects the "Forget" state and false selects "Learn".
            LeaningConfirmPanelCtrl.SetToUIStateExtra(isForget ? "Forget" : "Learn", false, true, null);
        }

        /// <summary>
        /// This handles clicks from both wingman slots and forwards them only when a subscriber
        /// exists.
        /// </summary>
        public void ShowShipSimpleInfo(ILBStoreItemClient ship)
        {
            if (EventOnWingManShipItemClick != null)
            {
                EventOnWingManShipItemClick(ship, ShipInfoDummy.position);
            }
        }
    }
}
