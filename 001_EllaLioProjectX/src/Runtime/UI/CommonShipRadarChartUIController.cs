/*
 * Draws a five-axis ship radar chart and fills the matching value labels. After binding,
 * OnBindFiledsCompleted builds a sorted threshold list per ability from every ability-level config
 * entry. UpdateRadarChart later places a ship's raw stats against those lists to get 0–1 axis
 * values, so binding must finish before either ship-context overload is called. The config
 * overload skips the thresholds and copies five precomputed values straight onto the chart.
 */
namespace EllaLio.ProjectX.Runtime.UI
{
    using EllaLio.ZendaNex.Runtime.Prefab;
    using EllaLio.ZendaNex.Runtime.UI;
    using EllaLio.ConfigData;
    using EllaLio.ProjectX.Common;
    using EllaLio.ProjectX.Common.Client;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;

    public class CommonShipRadarChartUIController : UIControllerBase
    {
        protected const float minNormalValue = 0.1f;
        /// <summary>
        /// Maps each ability to the ascending list of its level thresholds, with one entry per
        /// ability-level config record; it is filled once in OnBindFiledsCompleted and only read
        /// afterwards.
        /// </summary>
        protected Dictionary<ShipAbilityType, List<int>> m_shipAbilityLevelDict;
        [AutoBind("./RadarChart", AutoBindAttribute.InitState.NotInit, false)]
        public UIRadarChart ShipRadarChart;
        [AutoBind("./AttackOrMining/AttackText", AutoBindAttribute.InitState.NotInit, false)]
        public Text AttackTitle;
        [AutoBind("./AttackOrMining/MiningText", AutoBindAttribute.InitState.NotInit, false)]
        public Text MiningTitle;
        [AutoBind("./AttackOrMining/ValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text AttackOrMiningValueText;
        [AutoBind("./Range/ValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text RangeValueText;
        [AutoBind("./Energy/ValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text EnergyValueText;
        [AutoBind("./Defense/ValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text DefenseValueText;
        [AutoBind("./Speed/ValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text SpeedValueText;

        public CommonShipRadarChartUIController()
        {
        }

        public void UpdateShipRadarChartInfo(LBStaticHiredCaptainShipClient shipInfo)
        {
            this.UpdateRadarChart(shipInfo.GetLBStaticBasicCtx());
        }

        public void UpdateShipRadarChartInfo(ILBStaticPlayerShip playerShip)
        {
            this.UpdateRadarChart(playerShip.GetLBStaticBasicCtx());
        }

        /// <summary>
        /// Always shows the attack title, since this path has no mining check. The chart values are
        /// replaced only when the list has exactly five entries; otherwise the previous values
        /// stay, yet the chart is still redrawn.
        /// </summary>
        public void UpdateShipRadarChartInfo(ConfigDataSpaceShipInfo confInfo)
        {
            AttackTitle.gameObject.SetActive(true);
            MiningTitle.gameObject.SetActive(false);
            if ((confInfo.ShipGeneralInfoList != null) && (confInfo.ShipGeneralInfoList.Count == 5))
            {
                this.ShipRadarChart.values = new float[] { confInfo.ShipGeneralInfoList[0], confInfo.ShipGeneralInfoList[1], confInfo.ShipGeneralInfoList[2], confInfo.ShipGeneralInfoList[3], confInfo.ShipGeneralInfoList[4] };
            }
            ShipRadarChart.SetVerticesDirty();
        }

        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
            // Every ability gets an empty list first so the loop below can index all six keys
            // without a missing-key exception.
            this.m_shipAbilityLevelDict = new Dictionary<ShipAbilityType, List<int>>(new ShipAbilityTypeComparer());
            this.m_shipAbilityLevelDict[ShipAbilityType.Attack] = new List<int>();
            this.m_shipAbilityLevelDict[ShipAbilityType.Range] = new List<int>();
            this.m_shipAbilityLevelDict[ShipAbilityType.Defence] = new List<int>();
            this.m_shipAbilityLevelDict[ShipAbilityType.Speed] = new List<int>();
            this.m_shipAbilityLevelDict[ShipAbilityType.Energy] = new List<int>();
            this.m_shipAbilityLevelDict[ShipAbilityType.Collect] = new List<int>();
            Dictionary<int, ConfigDataShipAbilityLevelInfo> allConfigDataShipAbilityLevelInfo = ConfigDataHelper.ConfigDataLoader.GetAllConfigDataShipAbilityLevelInfo();
            foreach (KeyValuePair<int, ConfigDataShipAbilityLevelInfo> pair in allConfigDataShipAbilityLevelInfo)
            {
                this.m_shipAbilityLevelDict[ShipAbilityType.Attack].Add(pair.Value.Attack);
                this.m_shipAbilityLevelDict[ShipAbilityType.Range].Add(pair.Value.Range);
                this.m_shipAbilityLevelDict[ShipAbilityType.Defence].Add(pair.Value.Defence);
                this.m_shipAbilityLevelDict[ShipAbilityType.Speed].Add(pair.Value.Speed);
                this.m_shipAbilityLevelDict[ShipAbilityType.Energy].Add(pair.Value.Energy);
                this.m_shipAbilityLevelDict[ShipAbilityType.Collect].Add(pair.Value.Collect);
            }
            // Sorting ascending is required by GetNormalValue, which scans for the first threshold
            // above a value and interpolates between neighbours.
            foreach (KeyValuePair<ShipAbilityType, List<int>> abilityLevels in this.m_shipAbilityLevelDict)
            {
                abilityLevels.Value.Sort(new System.Comparison<int>(this.ShipAbilityValueCompare));
            }
        }

        /// <summary>
        /// Ascending comparison: negative when a is smaller, zero when equal.
        /// </summary>
        protected int ShipAbilityValueCompare(int a, int b)
        {
            return (a - b);
        }

        private void UpdateRadarChart(LogicBlockShipCompStaticBasicCtx lbStaticCtx)
        {
            float collectionValue = lbStaticCtx.GetShipCollectionAbilityValue();
            // A ship counts as a miner when its collection ability is positive; the first axis and
            // label then show collection instead of total DPS, normalised against the Collect
            // thresholds rather than Attack.
            bool isMiningShip = collectionValue > 0f;
            if (isMiningShip)
            {
                AttackTitle.gameObject.SetActive(false);
                MiningTitle.gameObject.SetActive(true);
            }
            else
            {
                AttackTitle.gameObject.SetActive(true);
                MiningTitle.gameObject.SetActive(false);
            }
            float attackOrMiningValue = !isMiningShip ? lbStaticCtx.GetShipTotalDPSValue() : collectionValue;
            float shipMaxAttackRangeValue = lbStaticCtx.GetShipMaxAttackRangeValue();
            int equivalentHPMax = lbStaticCtx.GetShipEquivalentHPMaxValue();
            float shipMaxSpeed = lbStaticCtx.GetShipMaxSpeed();
            int shipEnergyValue = lbStaticCtx.GetShipEnergyValue();
            float normalValue = this.GetNormalValue(attackOrMiningValue, !isMiningShip ? this.m_shipAbilityLevelDict[ShipAbilityType.Attack] : this.m_shipAbilityLevelDict[ShipAbilityType.Collect]);
            // Range is divided by 1000 before the threshold lookup, while the label below formats
            // the raw range with its unit.
            float rangeNormalValue = this.GetNormalValue(shipMaxAttackRangeValue / 1000f, this.m_shipAbilityLevelDict[ShipAbilityType.Range]);
            float defenceNormalValue = this.GetNormalValue(equivalentHPMax, this.m_shipAbilityLevelDict[ShipAbilityType.Defence]);
            float speedNormalValue = this.GetNormalValue(shipMaxSpeed, this.m_shipAbilityLevelDict[ShipAbilityType.Speed]);
            float energyNormalValue = this.GetNormalValue(shipEnergyValue, this.m_shipAbilityLevelDict[ShipAbilityType.Energy]);
            // Axis order is attack-or-mining, range, defence, speed, energy; SetVerticesDirty
            // makes the chart rebuild its mesh with the new values.
            this.ShipRadarChart.values = new float[] { normalValue, rangeNormalValue, defenceNormalValue, speedNormalValue, energyNormalValue };
            ShipRadarChart.SetVerticesDirty();
            this.AttackOrMiningValueText.text = attackOrMiningValue.ToString();
            this.RangeValueText.text = StringFormatUtil.ConvertDistanceFloatWithUnitToString(shipMaxAttackRangeValue);
            this.DefenseValueText.text = equivalentHPMax.ToString();
            this.SpeedValueText.text = StringFormatUtil.ConvertSpeedFloatWithUnitToString(shipMaxSpeed);
            this.EnergyValueText.text = shipEnergyValue.ToString();
        }

        /// <summary>
        /// Maps a value onto 0.15–1 by a saturating curve: a value of 0 gives 0.15, a value equal
        /// to maxValue gives 0.15 + 0.85 = 1, and anything larger is clamped to 1.
        /// </summary>
        private float GetNormalValue(float value, float maxValue)
        {
            float normalValue = 0.15f + ((1.7f * value) / (value + maxValue));
            if (normalValue > 1f)
            {
                normalValue = 1f;
            }
            return normalValue;
        }

        /// <summary>
        /// Turns a raw stat into a 0–1 position along the sorted thresholds. The loop finds the
        /// last threshold not above value: a value below the first threshold gives 0, at or past
        /// the last gives 1, and an empty list also gives 1 because index stays 0. Otherwise each
        /// gap between neighbours spans 1/(Count-1), so thresholds [0,10,20,40] with value 25 give
        /// index 2 and (1/3)*(2 + 5/20) = 0.75. The next threshold is always strictly greater, so
        /// the divisor is positive.
        /// </summary>
        private float GetNormalValue(float value, List<int> abilityList)
        {
            int index = 0;
            for (int i = 0; i < abilityList.Count; i++)
            {
                if (abilityList[i] > value)
                {
                    index = i - 1;
                    break;
                }
                if (i == (abilityList.Count - 1))
                {
                    index = i;
                }
            }
            if (index < 0f)
            {
                return 0f;
            }
            if (index >= (abilityList.Count - 1))
            {
                return 1f;
            }
            if (abilityList.Count <= 0)
            {
                return 0f;
            }
            float normalValue = (1f / (abilityList.Count - 1)) * (index + ((value - abilityList[index]) / (abilityList[index + 1] - abilityList[index])));
            return normalValue;
        }

        protected enum ShipAbilityType
        {
            Attack,
            Range,
            Defence,
            Speed,
            Energy,
            Collect
        }

        /// <summary>
        /// Compares ability keys by enum value and hashes each one as its underlying int.
        /// </summary>
        protected struct ShipAbilityTypeComparer : IEqualityComparer<CommonShipRadarChartUIController.ShipAbilityType>
        {
            public bool Equals(CommonShipRadarChartUIController.ShipAbilityType x, CommonShipRadarChartUIController.ShipAbilityType y)
            {
                return (x == y);
            }

            public int GetHashCode(CommonShipRadarChartUIController.ShipAbilityType obj)
            {
                return (int) obj;
            }
        }
    }
}
