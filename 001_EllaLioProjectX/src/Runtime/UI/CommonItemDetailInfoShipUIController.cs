/*
 * Fills a ship detail panel with resource, defense and base-data readouts. The data comes either
 * from a live ship's computed properties or from a ship's static config record. Fields are bound
 * to child Text and Image objects by their AutoBind paths, so the prefab hierarchy must match
 * those paths. Each public UpdateShipDetailInfoUI overload passes into a private fill routine that
 * calls the small Set* methods, and each of those formats one value and writes it to its widget.
 * Only the config overload activates the panel's GameObject and fills the tech and quality rows.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// Panel controller that holds no state beyond its bound widgets. Each update overwrites only
    /// the widgets it touches, so after a live-ship update the tech and quality rows still show
    /// whatever was last set.
    /// </summary>
    class CommonItemDetailInfoShipUIController : UIControllerBase
    {
        /// <summary>
        /// Resource rows, each bound to the ValueText child of a row under ResourceInfo, with paths
        /// relative to this controller's object.
        /// </summary>
        [AutoBind("./Viewport/Content/ResourceInfo/CPUInfo/ValueText")]
        public Text CPUNumber;
        [AutoBind("./Viewport/Content/ResourceInfo/PowerInfo/ValueText")]
        public Text PowerNumber;
        [AutoBind("./Viewport/Content/ResourceInfo/EnergyInfo/ValueText")]
        public Text EnergyValueNumber;
        [AutoBind("./Viewport/Content/ResourceInfo/AutomationEnergyInfo/ValueText")]
        public Text AutoRestoreEnergyValueNumber;
        [AutoBind("./Viewport/Content/ResourceInfo/LowSlotInfo/ValueText")]
        public Text LowSlotNumber;
        [AutoBind("./Viewport/Content/ResourceInfo/VelocityInfo/ValueText")]
        public Text CruiseSpeedMaxNumber;
        [AutoBind("./Viewport/Content/ResourceInfo/Sensitivity/ValueText")]
        public Text SensitivityNumber;

        /// <summary>
        /// Shield resistance rows pair a value text with a ProgressBar image whose fill shows the
        /// same number.
        /// </summary>
        [AutoBind("./Viewport/Content/DefenseInfo/ShieldResistanceInfo/ElectricalDamage/ValueText")]
        public Text ShieldElectricalDamageResistNumber;
        [AutoBind("./Viewport/Content/DefenseInfo/ShieldResistanceInfo/ElectricalDamage/ProgressBar")]
        public Image ShieldElectricalDamageResistImage;
        [AutoBind("./Viewport/Content/DefenseInfo/ShieldResistanceInfo/EnergyDamage/ValueText")]
        public Text ShieldENDamageResistNumber;
        [AutoBind("./Viewport/Content/DefenseInfo/ShieldResistanceInfo/EnergyDamage/ProgressBar")]
        public Image ShieldENDamageResistImage;
        [AutoBind("./Viewport/Content/DefenseInfo/ShieldResistanceInfo/FireDamage/ValueText")]
        public Text ShieldFireDamageResistNumber;
        [AutoBind("./Viewport/Content/DefenseInfo/ShieldResistanceInfo/FireDamage/ProgressBar")]
        public Image ShieldFireDamageResistImage;

        /// <summary>
        /// Armor resistance rows use the same text-plus-bar pairing as the shield rows.
        /// </summary>
        [AutoBind("./Viewport/Content/DefenseInfo/ArmorResistanceInfo/ElectricalDamage/ValueText")]
        public Text ArmorElectricalDamageResistNumber;
        [AutoBind("./Viewport/Content/DefenseInfo/ArmorResistanceInfo/ElectricalDamage/ProgressBar")]
        public Image ArmorElectricalDamageResistImage;
        [AutoBind("./Viewport/Content/DefenseInfo/ArmorResistanceInfo/FireDamage/ValueText")]
        public Text ArmorFireDamageResistNumber;
        [AutoBind("./Viewport/Content/DefenseInfo/ArmorResistanceInfo/FireDamage/ProgressBar")]
        public Image ArmorFireDamageResistImage;
        [AutoBind("./Viewport/Content/DefenseInfo/ArmorResistanceInfo/EnergyDamage/ValueText")]
        public Text ArmorENDamageResistNumber;
        [AutoBind("./Viewport/Content/DefenseInfo/ArmorResistanceInfo/EnergyDamage/ProgressBar")]
        public Image ArmorENDamageResistImage;

        /// <summary>
        /// Value and bar pairs under the JamingComposeInfo row group, bound the same way as the
        /// shield and armor pairs.
        /// </summary>
        [AutoBind("./Viewport/Content/DefenseInfo/JamingComposeInfo/ElectricalDamage/ValueText")]
        public Text ElecResistElectricalDamageResistNumber;
        [AutoBind("./Viewport/Content/DefenseInfo/JamingComposeInfo/ElectricalDamage/ProgressBar")]
        public Image ElecResistElectricalDamageResistImage;
        [AutoBind("./Viewport/Content/DefenseInfo/JamingComposeInfo/EnergyDamage/ValueText")]
        public Text ElecResistFireDamageResistNumber;
        [AutoBind("./Viewport/Content/DefenseInfo/JamingComposeInfo/EnergyDamage/ProgressBar")]
        public Image ElecResistFireDamageResistImage;
        [AutoBind("./Viewport/Content/DefenseInfo/JamingComposeInfo/FireDamage/ValueText")]
        public Text ElecResistENDamageResistNumber;
        [AutoBind("./Viewport/Content/DefenseInfo/JamingComposeInfo/FireDamage/ProgressBar")]
        public Image ElecResistENDamageResistImage;

        /// <summary>
        /// Defense totals and hull readouts, shown either as plain numbers or as per-second rates.
        /// </summary>
        [AutoBind("./Viewport/Content/DefenseInfo/ShieldInfo/ValueText")]
        public Text ShieldNumber;
        [AutoBind("./Viewport/Content/DefenseInfo/AutomationShieldInfo/ValueText")]
        public Text ShieldRestoreNumber;
        [AutoBind("./Viewport/Content/DefenseInfo/ArmorInfo/ValueText")]
        public Text ArmorNumber;
        [AutoBind("./Viewport/Content/DefenseInfo/Volume/ValueText")]
        public Text VolumeNumber;
        [AutoBind("./Viewport/Content/DefenseInfo/WrapStabilityInfo/ValueText")]
        public Text JumpSteadyNumber;

        /// <summary>
        /// Base data rows. The tech and quality rows are hidden or shown by toggling their parent
        /// object, not just by clearing the text.
        /// </summary>
        [AutoBind("./Viewport/Content/BaseDataInfo/CapacityInfo/ValueText")]
        public Text StoreSizeNumber;
        [AutoBind("./Viewport/Content/BaseDataInfo/PackedSizeInfo/ValueText")]
        public Text PackedSizeNumber;
        [AutoBind("./Viewport/Content/BaseDataInfo/TechInfo/ValueText")]
        public Text TechText;
        [AutoBind("./Viewport/Content/BaseDataInfo/QualityInfo/ValueText")]
        public Text QualityText;

        protected override void OnBindFiledsCompleted()
        {
            // The flag is set before calling the base so that the base completion step already
            // sees it as true.
            AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();
        }

        /// <summary>
        /// Live-ship entry point. It does not activate the GameObject, so an inactive panel stays
        /// hidden after this call.
        /// </summary>
        public void UpdateShipDetailInfoUI(LBStaticPlayerShipClient shipInfo)
        {
            SetShipDetailInfoUI(shipInfo);
        }

        /// <summary>
        /// Most stats are the calculator's value for a property id. Low slots and packed size come
        /// from the ship's config info instead, and sensitivity comes from the basic context.
        /// Integer rows truncate through the cast, so a computed CPU of 312.8 displays as 312.
        /// Energy and shield regeneration read _Base ids rather than _Final ids.
        /// </summary>
        void SetShipDetailInfoUI(LBStaticPlayerShipClient shipInfo)
        {

            SetCPUMaxNumber((int)shipInfo.GetLBPropertiesCalc().CalcPropertiesById(PropertiesId.PropertiesId_ShipCPU_Final));
            SetPowerMaxNumber((int)shipInfo.GetLBPropertiesCalc().CalcPropertiesById(PropertiesId.PropertiesId_ShipPower_Final));
            SetEnergyMaxNumber((int)shipInfo.GetLBPropertiesCalc().CalcPropertiesById(PropertiesId.PropertiesId_ShipEnergy_Final));
            // The value is cast to int before reaching the float parameter, so fractional
            // regeneration is dropped: 2.7 shows as 2.
            SetEnergyGrowNumber((int)shipInfo.GetLBPropertiesCalc().CalcPropertiesById(PropertiesId.PropertiesId_ShipEnergyPassiveRecovery_Base));
            SetLowSlotDesc(shipInfo.GetShipConfInfo().LowSlotCount);
            SetShieldNumber((int)shipInfo.GetLBPropertiesCalc().CalcPropertiesById(PropertiesId.PropertiesId_ShipShield_Final));
            SetArmorNumber((int)shipInfo.GetLBPropertiesCalc().CalcPropertiesById(PropertiesId.PropertiesId_ShipArmor_Final));
            SetSheildGrowNumber((int)shipInfo.GetLBPropertiesCalc().CalcPropertiesById(PropertiesId.PropertiesId_ShipShieldPassiveRecovery_Base));

            // The Fire setters receive heat resistance and the EN setters receive kinetic
            // resistance, while electric maps directly, both here and in the config path.
            SetShieldElectricalDamageResistNumber(shipInfo.GetLBPropertiesCalc().CalcPropertiesById(PropertiesId.PropertiesId_ShipShieldElectricDamageResist_Final));
            SetShieldFireDamageResistNumber(shipInfo.GetLBPropertiesCalc().CalcPropertiesById(PropertiesId.PropertiesId_ShipShieldHeatDamageResist_Final));
            SetShieldENDamageResistNumber(shipInfo.GetLBPropertiesCalc().CalcPropertiesById(PropertiesId.PropertiesId_ShipShieldKineticDamageResist_Final));
            SetArmorElectricalDamageResistNumber(shipInfo.GetLBPropertiesCalc().CalcPropertiesById(PropertiesId.PropertiesId_ShipArmorElectricDamageResist_Final));
            SetArmorFireDamageResistNumber(shipInfo.GetLBPropertiesCalc().CalcPropertiesById(PropertiesId.PropertiesId_ShipArmorHeatDamageResist_Final));
            SetArmorENDamageResistNumber(shipInfo.GetLBPropertiesCalc().CalcPropertiesById(PropertiesId.PropertiesId_ShipArmorKineticDamageResist_Final));
            // Passed without an int cast, so cruise speed keeps its fraction when it reaches the
            // speed formatter.
            SetCruiseSpeedMaxNumber(shipInfo.GetLBPropertiesCalc().CalcPropertiesById(PropertiesId.PropertiesId_ShipMaxSpeedNoBooster_Final));
            SetStoreSizeNumber((int)shipInfo.GetLBPropertiesCalc().CalcPropertiesById(PropertiesId.PropertiesId_ShipItemStoreSize_Final));
            SetPackedSizeNumber(shipInfo.GetShipConfInfo().PackedSize);
            SetJumpSteadyNumber(shipInfo.GetLBPropertiesCalc().CalcPropertiesById(PropertiesId.PropertiesId_ShipJumpSteady_Final));
            SetVolumBaseNumber((int)shipInfo.GetLBPropertiesCalc().CalcPropertiesById(PropertiesId.PropertiesId_Volumn_Base));
            // Sensitivity comes from the ship's basic context rather than the property calculator,
            // then is truncated to int.
            SetSensitiveNumber((int)shipInfo.GetLBStaticBasicCtx().CalcShipSensitivity());
        }

        /// <summary>
        /// Config-based entry point. It shows the panel first, then fills it from the item's
        /// ConfigDataSpaceShipInfo record instead of from computed properties.
        /// </summary>
        public void UpdateShipDetailInfoUI(ILBItem shipInfo)
        {
            gameObject.SetActive(true);
            var shipConfigInfo = shipInfo.GetConfigInfo<ConfigDataSpaceShipInfo>();
            SetShipDetailInfoUIByConfig(shipConfigInfo);
        }

        /// <summary>
        /// Fills every row from static config, including tech and quality, which the live path
        /// never sets. No property modifiers apply, so the numbers are the ship's raw config
        /// values.
        /// </summary>
        void SetShipDetailInfoUIByConfig(ConfigDataSpaceShipInfo shipConfigInfo)
        {
            SetCPUMaxNumber(shipConfigInfo.CPUMax);
            SetPowerMaxNumber(shipConfigInfo.PowerMax);
            SetEnergyMaxNumber(shipConfigInfo.EnergyMax);
            SetLowSlotDesc(shipConfigInfo.LowSlotCount);
            SetShieldNumber(shipConfigInfo.ShieldMax);
            SetArmorNumber(shipConfigInfo.ArmorMax);
            SetSheildGrowNumber(shipConfigInfo.ShieldGrow);
            SetEnergyGrowNumber(shipConfigInfo.EnergyGrow);
            SetVolumBaseNumber(shipConfigInfo.FightSizeParam);
            // Sensitivity is the configurable constant divided by Mass times MassInertiaParam. For
            // example, a constant of 1000 with mass 50 and parameter 2 gives 1000 / 100 = 10.
            var SensitiveCof = ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst((int)ConfigableConstId.ConfigableConstId_ShipSensitivityCalcValue).Value;
            SetSensitiveNumber(SensitiveCof / (shipConfigInfo.Mass * shipConfigInfo.MassInertiaParam));

            // Shield and armor each reference their own resist record by id. The same local is
            // reused for the armor lookup once the shield rows are written.
            var resistInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataDamageResistInfo(shipConfigInfo.ShieldDamageResistInfoId);
            SetShieldElectricalDamageResistNumber(resistInfo.Resist2Electric);
            SetShieldFireDamageResistNumber(resistInfo.Resist2Heat);
            SetShieldENDamageResistNumber(resistInfo.Resist2Kinetic);

            resistInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataDamageResistInfo(shipConfigInfo.ArmorDamageResistInfoId);
            SetArmorElectricalDamageResistNumber(resistInfo.Resist2Electric);
            SetArmorFireDamageResistNumber(resistInfo.Resist2Heat);
            SetArmorENDamageResistNumber(resistInfo.Resist2Kinetic);

            SetCruiseSpeedMaxNumber(shipConfigInfo.CruiseSpeedMax);
            SetStoreSizeNumber(shipConfigInfo.StoreSize);
            SetPackedSizeNumber(shipConfigInfo.PackedSize);
            SetJumpSteadyNumber(shipConfigInfo.JumpSteady);
            SetTechText(shipConfigInfo.Rank);
            SetQualityText(shipConfigInfo.SubRank);
        }

        /// <summary>
        /// Whole-number rows use plain ToString, so they appear with no unit and no digit grouping.
        /// </summary>
        public void SetCPUMaxNumber(int number)
        {
            CPUNumber.text = number.ToString();
        }
        public void SetPowerMaxNumber(int number)
        {
            PowerNumber.text = number.ToString();
        }
        public void SetEnergyMaxNumber(int number)
        {
            EnergyValueNumber.text = number.ToString();
        }
        /// <summary>
        /// Regeneration goes through the per-second formatter, unlike the plain numeric rows.
        /// </summary>
        public void SetEnergyGrowNumber(float number)
        {
            AutoRestoreEnergyValueNumber.text = StringFormatUtil.ConvertNumberToStringWithUnitPerSecondString(number);
        }

        public void SetLowSlotDesc(int lowSlotNumber)
        {
            LowSlotNumber.text = lowSlotNumber.ToString();
        }

        public void SetSensitiveNumber(int number)
        {
            SensitivityNumber.text = number.ToString();
        }

        public void SetShieldNumber(int shieldNumber)
        {
            ShieldNumber.text = shieldNumber.ToString();
        }

        /// <summary>
        /// Takes an int, so the config ShieldGrow and the live cast value both arrive as whole
        /// numbers before per-second formatting.
        /// </summary>
        public void SetSheildGrowNumber(int number)
        {
            ShieldRestoreNumber.text = StringFormatUtil.ConvertNumberToStringWithUnitPerSecondString(number);
        }

        public void SetArmorNumber(int armorNumber)
        {
            ArmorNumber.text = armorNumber.ToString();
        }

        /// <summary>
        /// The text and the bar show the same value. Unity clamps fillAmount to 0..1, so 0.35 fills
        /// the bar 35% and any value above 1 shows a full bar.
        /// </summary>
        public void SetShieldElectricalDamageResistNumber(float number)
        {
            ShieldElectricalDamageResistNumber.text = StringFormatUtil.ConvertFloatToPercentageString(number);
            ShieldElectricalDamageResistImage.fillAmount = number;
        }

        public void SetShieldFireDamageResistNumber(float number)
        {
            ShieldFireDamageResistNumber.text = StringFormatUtil.ConvertFloatToPercentageString(number);
            ShieldFireDamageResistImage.fillAmount = number;
        }

        public void SetShieldENDamageResistNumber(float number)
        {
            ShieldENDamageResistNumber.text = StringFormatUtil.ConvertFloatToPercentageString(number);
            ShieldENDamageResistImage.fillAmount = number;
        }

        public void SetArmorElectricalDamageResistNumber(float number)
        {
            ArmorElectricalDamageResistNumber.text = StringFormatUtil.ConvertFloatToPercentageString(number);
            ArmorElectricalDamageResistImage.fillAmount = number;
        }

        public void SetArmorFireDamageResistNumber(float number)
        {
            ArmorFireDamageResistNumber.text = StringFormatUtil.ConvertFloatToPercentageString(number);
            ArmorFireDamageResistImage.fillAmount = number;
        }

        public void SetArmorENDamageResistNumber(float number)
        {
            ArmorENDamageResistNumber.text = StringFormatUtil.ConvertFloatToPercentageString(number);
            ArmorENDamageResistImage.fillAmount = number;

        }

        /// <summary>
        /// Both callers' speed values reach the speed formatter here, and it adds the unit.
        /// </summary>
        public void SetCruiseSpeedMaxNumber(double number)
        {
            CruiseSpeedMaxNumber.text = StringFormatUtil.ConvertSpeedFloatWithUnitToString(number);
        }

        public void SetStoreSizeNumber(int number)
        {
            //将数据转化成需要的数据类型，并根据数据匹配合适的单位，防止数据过大后无法匹配单位
            StoreSizeNumber.text = StringFormatUtil.ConvertVolumeWithUnitToString(number);

        }
        public void SetPackedSizeNumber(int number)
        {
            //将数据转化成需要的数据类型，并根据数据匹配合适的单位，防止数据过大后无法匹配单位
            PackedSizeNumber.text = StringFormatUtil.ConvertVolumeWithUnitToString(number);
        }

        /// <summary>
        /// Looks up a localization key for the rank. A null or empty key hides the whole row
        /// through the text's parent. Otherwise the row is shown again and its text is taken from
        /// the default string table. Re-showing matters because an earlier call may have hidden the
        /// row.
        /// </summary>
        public void SetTechText(RankType rankType)
        {
            var rankStrKey = ClientStoreItemBaseHelper.GetItemRankLevelStrFKey(rankType);

            if (String.IsNullOrEmpty(rankStrKey))
            {
                TechText.transform.parent.gameObject.SetActive(false);
            }
            else
            {
                TechText.transform.parent.gameObject.SetActive(true);
                TechText.text = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(rankStrKey);
            }
        }

        /// <summary>
        /// Same hide-or-show rule as SetTechText, but keyed by sub-rank through the sub-rank
        /// helper.
        /// </summary>
        public void SetQualityText(SubRankType subRankType)
        {
            var rankStrKey = ClientStoreItemBaseHelper.GetItemSubRankLevelStrKey(subRankType);

            if (String.IsNullOrEmpty(rankStrKey))
            {
                QualityText.transform.parent.gameObject.SetActive(false);
            }
            else
            {
                QualityText.transform.parent.gameObject.SetActive(true);
                QualityText.text = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(rankStrKey);
            }
        }

        /// <summary>
        /// Raw float ToString with no unit or fixed precision, so the digits shown depend on the
        /// value itself.
        /// </summary>
        public void SetJumpSteadyNumber(float number)
        {
            JumpSteadyNumber.text = number.ToString();
        }
        /// <summary>
        /// The live path passes the _Base volume property cast to int, and the config path passes
        /// FightSizeParam.
        /// </summary>
        public void SetVolumBaseNumber(int number)
        {
            VolumeNumber.text = number.ToString();

        }

    }
}
