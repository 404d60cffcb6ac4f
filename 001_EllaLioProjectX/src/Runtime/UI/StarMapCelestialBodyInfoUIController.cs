/*
 * Drives a star-map info panel for one selected celestial body. A caller first picks the kind of
 * body with SetCelestialInfoType, which switches the shared state controller to a named layout.
 * The caller then fills the name, type and physical-property labels through the text setters, each
 * of which writes one preformatted string into one Text field. No value is computed or formatted
 * here, and the setters do not depend on the chosen kind, so any label can be written in any
 * layout and in any order.
 */
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// The per-property labels sit under CelestialBodyInfoGroup, the same node the state controller
    /// is bound to, while the type and name labels sit outside it under CelestialNameInfoGroup.
    /// </summary>
    public class StarMapCelestialBodyInfoUIController : UIControllerBase
    {
        /// <summary>
        /// State controller whose Star, Planet and Moon states are chosen by SetCelestialInfoType;
        /// no other method in this class changes its state.
        /// </summary>
        [AutoBind("./WndRoot/WindowInfoGroup/CelestialBodyInfoGroup", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_uiStateCtrl = null;

        [AutoBind("./WndRoot/WindowInfoGroup/CelestialNameInfoGroup/CelestialTypeText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_celestialTypeText = null;


        [AutoBind("./WndRoot/WindowInfoGroup/CelestialNameInfoGroup/CelestialNameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_celestialNameText = null;

        [AutoBind("./WndRoot/WindowInfoGroup/CelestialBodyInfoGroup/PlanetTypeInfo/PlanetTypeInfoText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_planetTypeInfoText = null;

        [AutoBind("./WndRoot/WindowInfoGroup/CelestialBodyInfoGroup/OrbitRadiusInfo/OrbitRadiusInfoText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_orbitRadiusInfoText = null;

        [AutoBind("./WndRoot/WindowInfoGroup/CelestialBodyInfoGroup/OrbitalPeriodInfo/OrbitalPeriodInfoText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_orbitalPeriodInfoText = null;

        [AutoBind("./WndRoot/WindowInfoGroup/CelestialBodyInfoGroup/EccentricityInfo/EccentricityInfoText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_eccentricityInfoText = null;

        [AutoBind("./WndRoot/WindowInfoGroup/CelestialBodyInfoGroup/AgeInfo/AgeInfoText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_ageInfoText = null;

        [AutoBind("./WndRoot/WindowInfoGroup/CelestialBodyInfoGroup/BrightnessInfo/BrightnessInfoText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_brightnessInfoText = null;

        [AutoBind("./WndRoot/WindowInfoGroup/CelestialBodyInfoGroup/RadiusInfo/RadiusInfoText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_radiusInfoText = null;

        [AutoBind("./WndRoot/WindowInfoGroup/CelestialBodyInfoGroup/MassInfo/MassInfoText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_massInfoText = null;

        [AutoBind("./WndRoot/WindowInfoGroup/CelestialBodyInfoGroup/GravityInfo/GravityInfoText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_gravityInfoText = null;

        [AutoBind("./WndRoot/WindowInfoGroup/CelestialBodyInfoGroup/EscapeVelocityInfo/EscapeVelocityInfoText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_escapeVelocityInfoText = null;

        [AutoBind("./WndRoot/WindowInfoGroup/CelestialBodyInfoGroup/SpectrumInfo/SpectrumInfoText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_spectrumInfoText = null;

        [AutoBind("./WndRoot/WindowInfoGroup/CelestialBodyInfoGroup/TemperatureInfo/TemperatureInfoText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_temperatureInfoText = null;

        [AutoBind("", AutoBindAttribute.InitState.NotInit, false)]
        public Button m_backgroupButton = null;

        /// <summary>
        /// The values are fixed at 0, 1 and 2, and StarInfo, as value 0, is also the default of an
        /// unassigned field of this type.
        /// </summary>
        public enum CelestialInfoType
        {
            StarInfo = 0,
            PlanetInfo = 1,
            MoonInfo = 2,
        }
        /// <summary>
        /// Last kind passed to SetCelestialInfoType, kept only to skip repeated state changes; it
        /// is never given an initial value, so it starts as StarInfo.
        /// </summary>
        private CelestialInfoType m_celestialInfoType;
        /// <summary>
        /// Switches the layout only when the kind changes: calling with PlanetInfo twice sets the
        /// Planet state once, and the second call returns at once. Because the cached field starts
        /// as StarInfo, a first call with StarInfo also returns without touching m_uiStateCtrl.
        /// </summary>
        public void SetCelestialInfoType(CelestialInfoType type)
        {
            if (m_celestialInfoType == type)
            {
                return;
            }
            // Stored before the switch, so the cache is updated even for an enum value with no
            // matching case, which leaves the layout as it was.
            m_celestialInfoType = type;
            switch (type)
            {
                case CelestialInfoType.StarInfo:
                    {
                        // State names are plain strings that have to match the states set up on
                        // the controller's object, and this method does no check of its own.
                        m_uiStateCtrl.SetToUIStateExtra("Star", false, true, null);
                    }
                    break;
                case CelestialInfoType.PlanetInfo:
                    {
                        m_uiStateCtrl.SetToUIStateExtra("Planet", false, true, null);
                    }
                    break;
                case CelestialInfoType.MoonInfo:
                    {
                        m_uiStateCtrl.SetToUIStateExtra("Moon", false, true, null);
                    }
                    break;
            }
        }

        /// <summary>
        /// Each setter copies its argument into one label as given; the caller supplies the final
        /// display text, and nothing here keeps the value.
        /// </summary>
        public void SetCelestialTypeInfo(string text)
        {
            m_celestialTypeText.text = text;
        }

        public void SetCelestialNameInfo(string text)
        {
            m_celestialNameText.text = text;
        }

        public void SetPlanetTypeInfo(string text)
        {
            m_planetTypeInfoText.text = text;
        }

        public void SetOrbitRadiusInfo(string text)
        {
            m_orbitRadiusInfoText.text = text;
        }

        public void SetOrbitalPeriodInfo(string text)
        {
            m_orbitalPeriodInfoText.text = text;
        }

        public void SetEccentricityInfo(string text)
        {
            m_eccentricityInfoText.text = text;
        }

        public void SetAgeInfo(string text)
        {
            m_ageInfoText.text = text;
        }

        public void SetBrightnessInfo(string text)
        {
            m_brightnessInfoText.text = text;
        }

        public void SetRadiusInfo(string text)
        {
            m_radiusInfoText.text = text;
        }

        public void SetMassInfo(string text)
        {
            m_massInfoText.text = text;
        }

        public void SetGravityInfo(string text)
        {
            m_gravityInfoText.text = text;
        }

        public void SetEscapeVelocityInfo(string text)
        {
            m_escapeVelocityInfoText.text = text;
        }

        public void SetSpectrumInfo(string text)
        {
            m_spectrumInfoText.text = text;
        }

        public void SetTemperatureInfo(string text)
        {
            m_temperatureInfoText.text = text;
        }
    }
}
