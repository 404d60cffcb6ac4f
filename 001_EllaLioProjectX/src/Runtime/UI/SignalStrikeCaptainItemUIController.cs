/*
 * Fills one row of the signal strike captain list from a hired captain and sets its look to one of
 * three states. UpdateCaptainInfo writes the portrait, name, level, ship icon, faction frame and
 * ship name, taking the sprites from the caller's resource dictionary. SetSelectionState picks the
 * row's state, and a click on the selection button raises EventOnSelectionButtonClick with
 * ItemIndex, which the owning list sets.
 */
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// One captain in the signal strike list: portrait, name and level, the ship with its
    /// faction frame, and whether the captain is chosen, free to choose, or its ship under repair.
    /// A click reports the row's index.
    /// </summary>
    public class SignalStrikeCaptainItemUIController : UIControllerBase
    {
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_stateCtrl;
        [AutoBind("./SelectionButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx SelectionButton;
        [AutoBind("./CaptainIconImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image CaptainIconImage;
        [AutoBind("./CaptainNameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text CaptainNameText;
        [AutoBind("./LevelText", AutoBindAttribute.InitState.NotInit, false)]
        public Text LevelText;
        [AutoBind("./Ship/ShipIconImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image ShipIconImage;
        [AutoBind("./Ship/ShipBGImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image ShipBGImage;
        [AutoBind("./Ship/ShipNameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text ShipNameText;

        public event Action<int> EventOnSelectionButtonClick;

        public int ItemIndex { get; set; }

        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
            // The lambda reads ItemIndex at click time, so a row given a new index reports that
            // index without being bound again.
            SelectionButton.onClick.AddListener(() =>
            {
                if (EventOnSelectionButtonClick != null)
                {
                    EventOnSelectionButtonClick(ItemIndex);
                }
            });
        }

        /// <summary>
        /// The sprites are looked up in resDict by the paths the task loads for each captain.
        /// </summary>
        public void UpdateCaptainInfo(LBStaticHiredCaptain captain, Dictionary<string, UnityEngine.Object> resDict)
        {
            // The portrait path joins the character image folder with the ResPath of the talker
            // config found by the captain's res id.
            ConfigDataNpcTalkerResInfo talkerResInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcTalkerResInfo(captain.GetResId());
            CaptainIconImage.sprite = CommonUIUtil.GetSpriteFromCache(resDict,
                CommonLogicUtil.GetSquareIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/UIImages/Character/", talkerResInfo.ResPath), true);
            CaptainNameText.text = captain.GetName();
            LevelText.text = captain.GetLevel().ToString();

            LBStaticHiredCaptain.ShipInfo shipInfo = captain.GetCurrShip();
            // The ship icon is only set when the ship is a LBStaticHiredCaptainShipClient;
            // otherwise the image is left as it was.
            var shipClient = shipInfo.m_ship as LBStaticHiredCaptainShipClient;
            if (shipClient != null)
            {
                ShipIconImage.sprite = CommonUIUtil.GetSpriteFromCache(resDict, shipClient.GetLBResouce().GetShipLargeIconArtResourcePath(), true);
            }
            // The frame and the ship name come from the space ship config found by the npc captain
            // ship id, and the frame is chosen by the config's grand faction.
            ConfigDataSpaceShipInfo spaceShipInfo = LBStaticHiredCaptain.GetConfigDataSpaceShipInfoByNpcCaptainShipId(shipInfo.m_npcCaptainShipId);
            ShipBGImage.sprite = CommonUIUtil.GetSpriteFromCache(resDict, StoreItemUIHelper.GetShipBGIconPathByFaction(spaceShipInfo.GrandFaction), true);
            ShipNameText.text = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(spaceShipInfo.NameStrKey);
        }

        /// <summary>
        /// Repair wins over the choice: a ship under repair cannot be chosen.
        /// </summary>
        public void SetSelectionState(bool needRepair, bool isSelected)
        {
            // With needRepair and isSelected both true the state is "Repair"; with only isSelected
            // it is "Selected", and with neither it is "Normal".
            m_stateCtrl.SetToUIStateExtra(needRepair ? "Repair" : (isSelected ? "Selected" : "Normal"), true, true, null);
        }
    }
}
