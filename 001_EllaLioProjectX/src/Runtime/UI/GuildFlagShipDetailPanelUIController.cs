/*
 * Fills a guild flagship detail panel from one static flagship, with a stats page (damage, range,
 * shield and armor, resistances, speed, depot, teleport radius) and a captain page (captain,
 * guild, location, ship state and fuel). Binding setup must run first: it opens the captain page
 * and creates the captain icon child that the captain fill later writes to.
 * UpdateFlagShipDetailInfo then fills the stats page and then the captain page. The title button
 * switches between the two pages through UI states. The unpacking flag is worked out again on each
 * captain fill and read back through IsCurrShipUnpacking.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public sealed class GuildFlagShipDetailPanelUIController : UIControllerBase
    {
        //公共UI
        //<当前模式：DetailPanel、CaptainMode>
        private string m_currMode;
        //界面模式
        private const string TextMode = "DetailPanel";
        /// <summary>
        /// The captain page's UI state is named "SpiderDiagramPanel", and the panel opens in this
        /// page once its fields are bound.
        /// </summary>
        private const string CaptainMode = "SpiderDiagramPanel";
        //船长UI下部显示
        private const string CaptainStateNone = "RegisterCaptain";
        private const string CaptainStateSelf = "UnRegisterCaptainSelf";
        private const string CaptainStateOther = "UnRegisterCaptainOther";
        //<船长UI_API_Start>

        [AutoBind("./CaptainDetail/BottonImage")]
        public CommonUIStateController CaptainStateCtrl;
        [AutoBind("./CaptainDetail/BarGroup/BarNumberText")]
        public Text EnergyValueText;
        [AutoBind("./CaptainDetail/BarGroup/BarImage")]
        public Image EnergyProcessImage;
        [AutoBind("./CaptainDetail/ButtonGroup/UnregisterOtherButton")]
        public ButtonEx UnregisterOtherButton;
        [AutoBind("./CaptainDetail/ButtonGroup/UnresgisterSelfButton")]
        public ButtonEx UnresgisterSelfButton;
        [AutoBind("./CaptainDetail/ButtonGroup/StarMapButton")]
        public ButtonEx StarMapButton;
        //</船长UI_API_End>

        //旗舰状态
        //<旗舰UI_API_Start>
        //State:InSpace、InStation、Unpacking
        private const string ShipStateInSpace = "InSpace";
        private const string ShipStateInStation = "InStation";
        private const string ShipStateUnpacking = "Unpacking";
        [AutoBind("./CaptainDetail/StateTitle")]
        public CommonUIStateController FlagShipStateUICtrl;
        [AutoBind("./CaptainDetail/ButtonGroup/RegisterButton")]
        public ButtonEx RegisterButton;
        /// <summary>
        /// Cleared at the start of each captain fill and set only while the unpack preparation time
        /// has not yet passed, so it reflects the most recent UpdateFlagShipDetailInfo call.
        /// </summary>
        bool isUnpacking = false;
        [AutoBind("./CaptainDetail/ButtonGroup")]
        public CommonUIStateController ButtonGroupCommonUIStateController;
        [AutoBind("./CaptainDetail/LocationTitleText/LocationText")]
        public Text LocationText;
        [AutoBind("./CaptainDetail/LocationTitleText/LocationText")]
        public Button LocationButton;
        //</旗舰UI_API_end>

        //船长UI
        //<船长旗舰UI_API_Start>
		const string CaptainUIAssetName = "CaptainItem";
        [AutoBind("./CaptainDetail/CaptainItem/GuildNamerText")]
        public Text GuildNamerText;
        [AutoBind("./CaptainDetail/CaptainItem/CaptainNameText")]
        public Text CaptainNameText;
        [AutoBind("./CaptainDetail/CaptainItem/CaptainDummy")]
        public RectTransform CaptainDummy;
        /// <summary>
        /// Taken from the CaptainItem instance created in OnBindFiledsCompleted, so it stays null
        /// until that runs.
        /// </summary>
        private CommonCaptainIconUIController m_registerCaptainIconUICtrl;
        //</船长旗舰UI_API_End>

        //舰船详情UI
        //<舰船详情_文本UI_API_Start>
        [AutoBind("./ShipDetail/ValueTexts/AttackValueText")]
        public Text AttackValueText;
        [AutoBind("./ShipDetail/ValueTexts/MaxRangeValueText")]
        public Text MaxRangeValueText;
        [AutoBind("./ShipDetail/ValueTexts/ShieldValueText")]
        public Text ShieldValueText;
        [AutoBind("./ShipDetail/ValueTexts/ArmorValueText")]
        public Text ArmorValueText;
        [AutoBind("./ShipDetail/ValueTexts/ShieldElectricValueText")]
        public Text ShieldElectricValueText;
        [AutoBind("./ShipDetail/ValueTexts/ShieldKineticValueText")]
        public Text ShieldKineticValueText;
        [AutoBind("./ShipDetail/ValueTexts/ShieldHeatValueText")]
        public Text ShieldHeatValueText;
        [AutoBind("./ShipDetail/ValueTexts/VolumnValueText")]
        public Text VolumnValueText;
        [AutoBind("./ShipDetail/ValueTexts/JumpSteadyValueText")]
        public Text JumpSteadyValueText;
        [AutoBind("./ShipDetail/ValueTexts/SpeedValueText")]
        public Text SpeedValueText;
        [AutoBind("./ShipDetail/ValueTexts/DepotValueText")]
        public Text DepotValueText;
        [AutoBind("./ShipDetail/ValueTexts/ElectricValueText")]
        public Text ElectricValueText;
        [AutoBind("./ShipDetail/ShieldDefense/ElectricDF/ProgressBar")]
        public Image ShieldElectricProgBar;
        [AutoBind("./ShipDetail/ShieldDefense/KineticDF/ProgressBar")]
        public Image ShieldKineticProgBar;
        [AutoBind("./ShipDetail/ShieldDefense/HeatDF/ProgressBar")]
        public Image ShieldHeatProgBar;
        [AutoBind("./ShipDetail/ArmorDefense/ElectricDF/ProgressBar")]
        public Image ArmorElectricProgBar;
        [AutoBind("./ShipDetail/ArmorDefense/KineticDF/ProgressBar")]
        public Image ArmorKineticProgBar;
        [AutoBind("./ShipDetail/ArmorDefense/HeatDF/ProgressBar")]
        public Image ArmorHeatProgBar;
        //</舰船详情_文本UI_API_End>
        //舰船详情_UIState

        //续接船长UI_API
        [AutoBind("./")]
        public CommonUIStateController UIStateController;
        [AutoBind("./TitleIconButton")]
        public ButtonEx TitleIconButton;

        /// <summary>
        /// Both fills use bound fields and the captain icon controller, so call this only after
        /// binding has completed; resDic is passed through to the captain icon.
        /// </summary>
        public void UpdateFlagShipDetailInfo(ILBStaticFlagShip ship,
            Dictionary<string, UnityEngine.Object> resDic)
        {
            UpdateTextPanelInfo(ship);
            UpdateCaptainPanelInfo(ship, resDic);
        }

        /// <summary>
        /// Returns false before the first update, because the flag starts false and only the
        /// captain fill can set it.
        /// </summary>
        public bool IsCurrShipUnpacking()
        {
            return this.isUnpacking;
        }

        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
            this.SetButtonClickListener("TitleIconButton", this.OnTitleIconButtonClick);

            m_currMode = CaptainMode;
            // The current mode and the shown UI state are set together, so the first title click
            // moves to the DetailPanel page.
            UIStateController.SetToUIStateExtra(CaptainMode);

            GameObject go = GetAssetInContainer<GameObject>(
                                CaptainUIAssetName);
            var captainGo = GameObject.Instantiate(go);
            // Passing false as the second argument keeps the instance's local layout, placing it
            // at the dummy rather than keeping its world position.
            captainGo.transform.SetParent(CaptainDummy, false);
            PrefabControllerCreater.CreateAllControllers(captainGo);
            // The controller is read only after controllers are created on the new instance;
            // UpdateCaptainPanelInfo calls SetCommanderInfo on it.
            this.m_registerCaptainIconUICtrl =
                captainGo.GetComponent<CommonCaptainIconUIController>();
        }

        private void UpdateTextPanelInfo(ILBStaticFlagShip shipInfo)
        {
            // Every value below except the depot size and the teleport radius comes from this
            // static basic context.
            var staticBaseCtx = shipInfo.GetLBStaticBasicCtx();

            AttackValueText.text = staticBaseCtx.GetShipTotalDPSValue().ToString();
            MaxRangeValueText.text =
                StringFormatUtil.ConvertDistanceFloatWithUnitToString(
                    staticBaseCtx.GetShipMaxAttackRangeValue());
            ShieldValueText.text = staticBaseCtx.GetShipSheildValue().ToString();
            ArmorValueText.text = staticBaseCtx.GetShipArmorValue().ToString();

            var electricDF = staticBaseCtx.GetShipShieldElectricDamageResistValue();
            // Each resistance value feeds both the bar fill and the percentage text, so the bar
            // and its label always show the same figure; fillAmount only draws values from 0 to 1.
            ShieldElectricProgBar.fillAmount = electricDF;
            ShieldElectricValueText.text =
                StringFormatUtil.ConvertFloatToPercentageString(electricDF);

            var kineticDF = staticBaseCtx.GetShipShieldKineticDamageResistValue();
            ShieldKineticProgBar.fillAmount = kineticDF;
            ShieldKineticValueText.text =
                StringFormatUtil.ConvertFloatToPercentageString(kineticDF);

            var heatDF = staticBaseCtx.GetShipShieldHeatDamageResistValue();
            ShieldHeatProgBar.fillAmount = heatDF;
            ShieldHeatValueText.text =
                StringFormatUtil.ConvertFloatToPercentageString(heatDF);

            VolumnValueText.text = staticBaseCtx.GetShipVolumnRatioValue().ToString();
            JumpSteadyValueText.text = staticBaseCtx.GetShipJumpStableValue().ToString();

            var speed = staticBaseCtx.GetShipMaxSpeed();
            SpeedValueText.text =
                StringFormatUtil.ConvertSpeedFloatWithUnitToString(speed);

            // The depot size is read from the flagship config record found through the ship
            // config's RelativeFlagShipDataId, not from the basic context.
            var flagShipRelativeData =
                Common.ConfigDataHelper.ConfigDataLoader.GetConfigDataFlagShipRelativeData(
                shipInfo.GetShipConfInfo().RelativeFlagShipDataId);

            DepotValueText.text =
                StringFormatUtil.ConvertVolumeWithUnitToString(
                    flagShipRelativeData.EnergyPackageStoreSize);

            // "0.0#" keeps one to two decimals before the light-year string, so a radius of 5
            // shows as "5.0" and 5.126 shows as "5.13".
            ElectricValueText.text = string.Format("{0:0.0#}{1}",
                shipInfo.GetLBPropertiesCalc().CalcPropertiesById(PropertiesId.PropertiesId_FlagShipTeleportRadius_Final),
                StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_LightYear));
        }

        private void UpdateCaptainPanelInfo(ILBStaticFlagShip shipInfo,
            Dictionary<string, UnityEngine.Object> resDic)
        {
            var flagShipContainer =
                (IStaticFlagShipDataContainer)shipInfo.GetShipDataContainer();
            PlayerSimplestInfo captainInfo =
                flagShipContainer.GetFlagShipCaptainInfo();
            // With no captain, only the bottom state is switched to the register view; the captain
            // icon, name and guild texts are left as they were.
            if (captainInfo == null)
            {
                CaptainStateCtrl.SetToUIStateExtra(CaptainStateNone);
            }
            else
            {
                // The guild comes from the local player's context, not from the captain's record,
                // so the guild line shows the viewer's own guild as "[code]name".
                var guildClient =
                    PlayerCtx.GetLBGuild();
                ////公会船长
                m_registerCaptainIconUICtrl.SetCommanderInfo(
                    captainInfo, resDic, false);
                // The captain is read from the container again and compared with the local
                // player's user id: a match shows the self-unregister state, anything else shows
                // the other-unregister state.
                CaptainStateCtrl.SetToUIStateExtra(
                    (flagShipContainer.GetFlagShipCaptainInfo().m_gameUserId ==
                    PlayerCtx.m_gameUserId) ?
                    CaptainStateSelf : CaptainStateOther);
                CaptainNameText.text = captainInfo.m_name;
                GuildNamerText.text = string.Format("[{0}]{1}",
                    guildClient.GetGuildCodeName(), guildClient.GetGuildName());
            }

            ////旗舰状态
            LocationText.text = CommonLogicUtil.GetSolarSystemName(
                flagShipContainer.GetSolarSystemId());

            isUnpacking = false;
            // Only a ship in space with a player shows InSpace; every other state is treated as
            // docked and split into Unpacking or InStation by the unpack timer.
            if (flagShipContainer.GetShipState() == ShipState.InSpaceWithPlayer)
            {
                FlagShipStateUICtrl.SetToUIStateExtra(ShipStateInSpace);
            }
            else
            {
                // Example: unpacked at 10:00:00 with a 600 second preparation time gives a ready
                // time of 10:10:00, so at server time 10:05:00 the ship shows Unpacking and the
                // flag is true.
                var unpackReadyTime =
                            flagShipContainer.GetUnpackTime().AddSeconds(
                            flagShipContainer.GetConfRelativeData().UnpackPrepareTime);
                if (unpackReadyTime > PlayerCtx.GetCurrServerTime())
                {
                    isUnpacking = true;
                    FlagShipStateUICtrl.SetToUIStateExtra(ShipStateUnpacking);
                }
                else
                {
                    FlagShipStateUICtrl.SetToUIStateExtra(ShipStateInStation);
                    // The fuel bar and text are written only in the InStation branch, so they keep
                    // their earlier values while the ship is in space or unpacking.
                    var shipFuel = flagShipContainer.GetCurrShipFuel();
                    var fuelMax = flagShipContainer.GetConfRelativeData().EnergyPackageStoreSize;

                    // The cast to float prevents integer division; for example, 300 fuel with a
                    // store size of 1200 gives a fill of 0.25 and the text "300/1200".
                    EnergyProcessImage.fillAmount = (float)shipFuel / fuelMax;
                    EnergyValueText.text = string.Format("{0}/{1}", shipFuel, fuelMax);
                }
            }
        }

        private void OnTitleIconButtonClick(UIControllerBase ctrl)
        {
            // Each click swaps the mode and applies the matching UI state; any other mode value
            // leaves the panel unchanged.
            switch (m_currMode)
            {
                case CaptainMode:
                    m_currMode = TextMode;
                    UIStateController.SetToUIStateExtra(m_currMode);
                    break;

                case TextMode:
                    m_currMode = CaptainMode;
                    UIStateController.SetToUIStateExtra(m_currMode);
                    break;

                default:
                    break;
            }
        }

        private ProjectXPlayerContext PlayerCtx
        {
            get
            {
                // The as cast yields null if the game's player context is a different type.
                return GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            }
        }
    }
}
