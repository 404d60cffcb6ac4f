/*
 * Shows the local player's ship stats in a scrollable panel and rewrites only the text fields
 * whose input changed since the last call. The regular-ship and flagship update methods share the
 * same cache fields. Maximum energy or fuel is read from the player context when the current value
 * changes. The damage bars are written on every call, and DPS has its own method.
 */
using System;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class SolarSystemShipInfoUIController : UIControllerBase
    {
        /// <summary>
        /// Every cache starts at Int32.MinValue so the first update writes each field. An input
        /// equal to that value counts as unchanged and is never drawn.
        /// </summary>
        private int m_rangeMax = Int32.MinValue;
        private int m_shield = Int32.MinValue;
        private int m_shieldEx = Int32.MinValue;
        private int m_armor = Int32.MinValue;
        private int m_electric = Int32.MinValue;
        private int m_fuel = Int32.MinValue;
        /// <summary>
        /// This double holds the int start value. Speed is compared by exact equality, so any tiny
        /// change redraws it.
        /// </summary>
        private double m_speed = Int32.MinValue;

        [AutoBind("./ScrollView/Viewport/Content/DPS/ValueText")]
        public Text DPSText;
        [AutoBind("./ScrollView/Viewport/Content/RangeMax/ValueText")]
        public Text RangeMaxText;
        [AutoBind("./ScrollView/Viewport/Content/Shield/ValueText")]
        public Text ShieldText;
        [AutoBind("./ScrollView/Viewport/Content/Armor/ValueText")]
        public Text ArmorText;
        [AutoBind("./ScrollView/Viewport/Content/Electric/ValueText")]
        public Text ElectricText;
        [AutoBind("./ScrollView/Viewport/Content/Speed/ValueText")]
        public FrequentChangeText SpeedText;
        [AutoBind("./ScrollView/Viewport/Content/DamageCompose/ElectronicDamage/ProgressBar")]
        public Image ElectronicDamageProgressBar;
        [AutoBind("./ScrollView/Viewport/Content/DamageCompose/ElectronicDamage/ValueText")]
        public Text ElectronicDamageValueText;
        [AutoBind("./ScrollView/Viewport/Content/DamageCompose/KineticDamage/ProgressBar")]
        public Image KineticDamageProgressBar;
        [AutoBind("./ScrollView/Viewport/Content/DamageCompose/KineticDamage/ValueText")]
        public Text KineticDamageValueText;
        [AutoBind("./ScrollView/Viewport/Content/DamageCompose/HeatDamage/ProgressBar")]
        public Image HeatDamageProgressBar;
        [AutoBind("./ScrollView/Viewport/Content/DamageCompose/HeatDamage/ValueText")]
        public Text HeatDamageValueText;
        [AutoBind("./CloseButton")]
        public ButtonEx CloseButton;

        /// <summary>
        /// Each cached stat is compared with its last shown value, and only the ones that differ
        /// rewrite their Text. The three damage fractions are written every time.
        /// </summary>
        public void UpdateShipInfo(int rangeMax, int shield, int shieldEx, int armor, int electric, double speed, float electronicDamageProgressBar, float kineticDamageProgressBar, float heatDamageProgressBar)
        {
            if (rangeMax != this.m_rangeMax)
            {
                // Range goes through the distance formatter with units, while the flagship path
                // prints the bare integer.
                this.RangeMaxText.text = StringFormatUtil.ConvertDistanceFloatWithUnitToString(rangeMax);
                this.m_rangeMax = rangeMax;
            }

            // Either number changing redraws the text. For example, shield 1200 and shieldEx 300
            // become 1200(<color=green>+300</color>), a rich text tag that colours the bonus.
            if (shield != this.m_shield || shieldEx != this.m_shieldEx)
            {
                this.ShieldText.text = string.Format("{0}(<color=green>+{1}</color>)", shield.ToString(), shieldEx.ToString());
                this.m_shield = shield;
                this.m_shieldEx = shieldEx;
            }

            if (armor != this.m_armor)
            {
                this.ArmorText.text = armor.ToString();
                this.m_armor = armor;
            }

            if (electric != this.m_electric)
            {
                // The maximum is read only when current energy changes, so a new maximum on its
                // own does not refresh the text.
                var shipElectricMax =
                    (int) this.PlayerCtx.SelfShip.GetLBBasicCtx().GetEnergyMax();
                this.ElectricText.text = string.Format("{0}/{1}", electric, shipElectricMax);
                this.m_electric = electric;
            }

            if (speed != this.m_speed)
            {
                CommonUIUtil.SetSpeedValueToFcText(this.SpeedText, speed);
                this.m_speed = speed;
            }


            this.ElectronicDamageProgressBar.fillAmount = electronicDamageProgressBar;
            // The 0% format multiplies by 100 and rounds to a whole percent, so 0.456 shows as
            // 46%.
            this.ElectronicDamageValueText.text = string.Format("{0:0%}", electronicDamageProgressBar);

            this.KineticDamageProgressBar.fillAmount = kineticDamageProgressBar;
            this.KineticDamageValueText.text = string.Format("{0:0%}", kineticDamageProgressBar);

            this.HeatDamageProgressBar.fillAmount = heatDamageProgressBar;
            this.HeatDamageValueText.text = string.Format("{0:0%}", heatDamageProgressBar);
        }

        /// <summary>
        /// This follows the same flow, but range shows as a bare integer, and fuel over max fuel
        /// fills the ElectricText field, cached in m_fuel apart from m_electric.
        /// </summary>
        public void UpdateFlagShipInfo(int rangeMax, int shield, int shieldEx, int armor, int fuel, double speed, float electronicDamageProgressBar, float kineticDamageProgressBar, float heatDamageProgressBar)
        {
            if (rangeMax != this.m_rangeMax)
            {
                this.RangeMaxText.text = rangeMax.ToString();
                this.m_rangeMax = rangeMax;
            }

            if (shield != this.m_shield || shieldEx != this.m_shieldEx)
            {
                this.ShieldText.text = string.Format("{0}(<color=green>+{1}</color>)", shield.ToString(), shieldEx.ToString());
                this.m_shield = shield;
                this.m_shieldEx = shieldEx;
            }

            if (armor != this.m_armor)
            {
                this.ArmorText.text = armor.ToString();
                this.m_armor = armor;
            }

            if (fuel != this.m_fuel)
            {
                // The as cast yields null when the self ship is not of the flagship type, so this
                // branch expects the player to be in a flagship.
                var flagShip = PlayerCtx.SelfShip as ClientSolarSystemNs.ClientSelfPlayerSpaceShip4FlagShip;
                var maxFuel = (int)flagShip.GetLBFlagShipBasicInfo().GetMaxFuel();
                this.ElectricText.text = string.Format("{0}/{1}", fuel, maxFuel);
                this.m_fuel = fuel;
            }

            if (speed != this.m_speed)
            {
                CommonUIUtil.SetSpeedValueToFcText(this.SpeedText, speed);
                this.m_speed = speed;
            }


            this.ElectronicDamageProgressBar.fillAmount = electronicDamageProgressBar;
            this.ElectronicDamageValueText.text = string.Format("{0:0%}", electronicDamageProgressBar);

            this.KineticDamageProgressBar.fillAmount = kineticDamageProgressBar;
            this.KineticDamageValueText.text = string.Format("{0:0%}", kineticDamageProgressBar);

            this.HeatDamageProgressBar.fillAmount = heatDamageProgressBar;
            this.HeatDamageValueText.text = string.Format("{0:0%}", heatDamageProgressBar);
        }

        /// <summary>
        /// There is no cache here, so the text is rewritten on every call.
        /// </summary>
        public void UpdateShipDPS(int DPS)
        {
            this.DPSText.text = DPS.ToString();
        }

        /// <summary>
        /// This is resolved afresh from the GameManager singleton on each access, and the as cast
        /// yields null for any other context type.
        /// </summary>
        private PlayerContext.ProjectXPlayerContext PlayerCtx
        {
            get
            {
                return GameManager.Instance.PlayerContext as PlayerContext.ProjectXPlayerContext;
            }
        }
    }
}
