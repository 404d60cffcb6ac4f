/*
 * Fills a menu item's labels with one planet's data and unit strings, and reports itself to the
 * menu base class as a planet entry. SetPlanetInfoByGDBData must run first. It stores the planet
 * record that GetGDBPlanetInfo returns and writes the name label that GetMenuItemName reads back,
 * so before that call both give their default or prefab content.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using static EllaLio.ProjectX.Common.ConfigDataHelper;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class CelestialPlanetMenuItemUIController : MenuItemUIControllerBase
    {
        [AutoBind("./TargetInfo/Info/NameText")]
        public Text m_planetNameText;

        [AutoBind("./Detail/PlanetTypeItem/ValueText")]
        public Text m_planetTypeText;

        [AutoBind("./Detail/OrbitRadiusItem/ValueText")]
        public Text m_orbitRadiusText;

        [AutoBind("./Detail/OrbitPeriodItem/ValueText")]
        public Text m_orbitPeriodText;

        [AutoBind("./Detail/EccentricityItem/ValueText")]
        public Text m_eccentricityText;

        [AutoBind("./Detail/PlanetRadiusItem/ValueText")]
        public Text m_planetRadiusText;

        [AutoBind("./Detail/PlanetMassRadius/ValueText")]
        public Text m_planetMassText;

        [AutoBind("./Detail/PlanetGravityItem/ValueText")]
        public Text m_planetGravityText;

        [AutoBind("./Detail/EscapeVelocityItem/ValueText")]
        public Text m_escapeVelocityText;

        [AutoBind("./Detail/TemperatureItem/ValueText")]
        public Text m_temperatureText;

        [AutoBind("./Detail/JumpButton")]
        public Button m_jumpButton;

        /// <summary>
        /// Record last passed to SetPlanetInfoByGDBData; it keeps its default value until that
        /// call.
        /// </summary>
        private GDBPlanetInfo m_gdbPlanetInfo;

        public void SetPlanetInfoByGDBData(GDBSolarSystemInfo solarSystemInfo, GDBPlanetInfo planetInfo)
        {
            m_gdbPlanetInfo = planetInfo;

            // The type label is found in two steps: a config row keyed by planetInfo.Type, then
            // that row's name key looked up in the default string table.
            ConfigDataGEPlanetDataInfo configInfo = ConfigDataLoader.GetConfigDataGEPlanetDataInfo(planetInfo.Type);

            string planetTypeString = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(configInfo.NameStrKey);

            m_planetNameText.text = CommonLogicUtil.GetPlanetName(solarSystemInfo, planetInfo.Id);
            m_planetTypeText.text = planetTypeString;
            // The radius is divided by 15000000000.0 and shown with two decimals, so 30000000000
            // gives "2.00" followed by the AU unit string.
            m_orbitRadiusText.text = string.Format("{0:0.00}", planetInfo.OrbitRadius / 15000000000.0) + StringFormatUtil.GetUnitAUString();
            // Dividing by 86400, the seconds in a day, turns 172800 into "2.00", which the helper
            // joins with the day unit.
            m_orbitPeriodText.text = StringFormatUtil.GetStringByTwoNounsConcatenation(string.Format("{0:0.00}", planetInfo.OrbitalPeriod / 86400.0), StringFormatUtil.GetUnitDayString());
            m_eccentricityText.text = string.Format("{0:0.00}", planetInfo.Eccentricity);
            m_planetRadiusText.text = StringFormatUtil.ConvertDistanceWithKmeterUnitToString(planetInfo.Radius);
            // The custom format keeps up to three decimals and a signed two-digit exponent, so
            // 5.972e24 gives "5.972E+24".
            m_planetMassText.text = planetInfo.Mass.ToString("#.###E+00") + StringFormatUtil.GetUnitKilogramString();
            // Dividing by standard gravity 9.80665 shows multiples of g with one decimal, so
            // 19.6133 gives "2.0".
            m_planetGravityText.text = string.Format("{0:0.0}", planetInfo.Gravity / 9.80665f) + StringFormatUtil.GetUnitGravityUnitString();
            // The unit string acts as the format pattern, and the number fills its placeholder; an
            // escape velocity of 11186 becomes "11.2".
            m_escapeVelocityText.text = string.Format(StringFormatUtil.GetUnitKMeterPerSecondeString(), string.Format("{0:0.0}", planetInfo.EscapeVelocity / 1000.0f));
            m_temperatureText.text = planetInfo.Temperature.ToString() + StringFormatUtil.GetUnitTemperatureString();
        }

        public GDBPlanetInfo GetGDBPlanetInfo()
        {
            return m_gdbPlanetInfo;
        }

        public override MenuItemType GetMenuItemType()
        {
            return MenuItemType.CelestialPlanet;
        }

        public override string GetMenuItemName()
        {
            // This returns the label text written by SetPlanetInfoByGDBData, not a value read
            // again from the stored record.
            return m_planetNameText.text;
        }
    }
}
