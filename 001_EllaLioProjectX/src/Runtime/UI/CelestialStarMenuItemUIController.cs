/*
 * Shows one star's data in a menu item's labels and identifies the item as a star entry.
 * SetStarInfoByGDBData keeps the star record for GetGDBStarInfo and fills the labels. The name
 * label holds the solar system's name, and GetMenuItemName returns that text.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using static EllaLio.ProjectX.Common.ConfigDataHelper;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class CelestialStarMenuItemUIController : MenuItemUIControllerBase
    {
        [AutoBind("./TargetInfo/Info/NameText")]
        public Text m_starNameText;

        [AutoBind("./Detail/SunAgeItem/ValueText")]
        public Text m_starAgeText;

        [AutoBind("./Detail/BrightnessItem/ValueText")]
        public Text m_brightnessText;

        [AutoBind("./Detail/SunRadiusItem/ValueText")]
        public Text m_starRadiusText;

        [AutoBind("./Detail/SunSpectrumItem/ValueText")]
        public Text m_starSpectrumText;

        [AutoBind("./Detail/TemperatureItem/ValueText")]
        public Text m_temperatureText;

        [AutoBind("./Detail/JumpButton")]
        public Button m_jumpButton;

        /// <summary>
        /// Record last passed to SetStarInfoByGDBData; it keeps its default value until that call.
        /// </summary>
        private GDBStarInfo m_gdbStarInfo;

        public void SetStarInfoByGDBData(GDBSolarSystemInfo solarSystemInfo, GDBStarInfo starInfo)
        {
            m_gdbStarInfo = starInfo;

            m_starNameText.text = StarMapUIHelper.GetSolarSystemName(solarSystemInfo);
            // Age is multiplied by 1e9 before formatting, so 4.6 gives "4.6E+09", followed by the
            // aeon format string.
            m_starAgeText.text = (starInfo.Age * 1000000000.0).ToString("#.##E+00") + StringFormatUtil.GetAEONStringFormat();
            // Brightness gets no unit suffix; 3.828e26 shows as "3.828E+26".
            m_brightnessText.text = starInfo.Brightness.ToString("#.###E+00");
            m_starRadiusText.text = StringFormatUtil.ConvertDistanceWithKmeterUnitToString(starInfo.Radius);

            // The spectrum label comes from the config row keyed by starInfo.Spectrum.
            ConfigDataGESubSpectrumDataInfo spectrumInfo = ConfigDataLoader.GetConfigDataGESubSpectrumDataInfo(starInfo.Spectrum);
            m_starSpectrumText.text = spectrumInfo.SubSpectrumName;
            // Unlike the planet view's plain ToString, temperature uses scientific format here, so
            // 5778 shows as "5.778E+03".
            m_temperatureText.text = starInfo.Temperature.ToString("#.###E+00") + StringFormatUtil.GetUnitTemperatureString();
        }

        public GDBStarInfo GetGDBStarInfo()
        {
            return m_gdbStarInfo;
        }

        public override MenuItemType GetMenuItemType()
        {
            return MenuItemType.CelestialStar;
        }

        public override string GetMenuItemName()
        {
            // The name comes from the label text, which holds the solar system's name once
            // SetStarInfoByGDBData has run.
            return m_starNameText.text;
        }
    }
}
