/*
 * Groups the starfield star map's drawing values into nested config classes marked Serializable,
 * so Unity saves each group inside this component and shows it as a foldout in the inspector. The
 * top-level fields hold one instance of each group, and the drawing and name-text groups nest
 * further groups the same way. The class computes nothing itself, and no value is checked or
 * clamped here. A Min and Max pair, or a start and end pair, holds whatever the inspector data
 * gives it.
 */
using System;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// Inspector-set drawing settings of the starfield star map. Most values are given for a
    /// range of map scales: between the Min and Max scale values a width, size or alpha runs
    /// between its own min and max. It holds values only and has no behaviour.
    /// </summary>
    public class StarMapDrawingStarfieldDesc : MonoBehaviour
    {
        /// <summary>
        /// Serializable lets Unity store this plain class as part of the component, so its fields
        /// are saved and edited with the rest of the settings.
        /// </summary>
        [Serializable]
        public class StarMapDrawingGlobalConfig
        {
            /// <summary>
            /// These are the bounds of the map's scale and the scale it starts at. The other
            /// groups' scale-value fields are points on this same scale.
            /// </summary>
            public float m_minScaleValue;
            public float m_maxScaleValue;
            public float m_defaultScaleValue;
            /// <summary>
            /// The scale the map takes when it centres on a given solar system.
            /// </summary>
            public float m_orientationScaleValue;
            /// <summary>
            /// These are the two scale values that match the map's lowest and highest alpha.
            /// </summary>
            public float m_scaleValueForStarMapAlphaMin;
            public float m_scaleValueForStarMapAlphaMax;
        }

        [Serializable]
        public class StarMapDrawingLineConfig
        {
            /// <summary>
            /// Each width has a min and a max, each tied to its own scale value. For example, the
            /// line is m_lineWidthMin wide at m_scaleValueForLineWidthMin.
            /// </summary>
            public Color m_starMapLineColor;
            public float m_lineWidthMin;
            public float m_lineWidthMax;
            public float m_scaleValueForLineWidthMin;
            public float m_scaleValueForLineWidthMax;
            /// <summary>
            /// This is a ratio applied to a width, not a width in its own right.
            /// </summary>
            public float m_detailNavigationLineWidthRatio;
        }

        [Serializable]
        public class StarMapDrawingPointConfig
        {
            public float m_pointWidthMin;
            public float m_pointWidthMax;
            public float m_scaleValueForPointWidthMin;
            public float m_scaleValueForPointWidthMax;
            /// <summary>
            /// These are the alpha ceilings of the SS point and the SS prefab. Each pair of scale
            /// values below marks where a fade starts and where it ends.
            /// </summary>
            public float m_SSPointAlphaMax;
            public float m_SSPrefabAlphaMax;
            public float m_scaleValueForSSPointFadeInStart;
            public float m_scaleValueForSSPointFadeInEnd;
            public float m_scaleValueForSSPrefabFadeOutStart;
            public float m_scaleValueForSSPrefabFadeOutEnd;
        }

        [Serializable]
        public class StarMapDrawingConfig
        {
            /// <summary>
            /// Field initialisers create every nested group, so a newly added component holds no
            /// null group before any values are set.
            /// </summary>
            public StarMapDrawingGlobalConfig m_starMapDrawingGlobalConfig = new StarMapDrawingGlobalConfig();
            public StarMapDrawingLineConfig m_starMapDrawingLineConfig = new StarMapDrawingLineConfig();
            public StarMapDrawingPointConfig m_starMapDrawingPointConfig = new StarMapDrawingPointConfig();
        }

        [Serializable]
        public class StarMapSolarSystemNameConfig
        {
            /// <summary>
            /// Visibility has its own scale window, separate from the text's size range and its
            /// alpha ceilings.
            /// </summary>
            public float m_solarSystemNameTextVisibleScaleMin;
            public float m_solarSystemNameTextVisibleScaleMax;
            public float m_solarSystemNameTextScaleMin;
            public float m_solarSystemNameTextScaleMax;
            public float m_solarSystemNameTextAlphaMax;
            public float m_solarSystemNameBGAlphaMax;
        }

        [Serializable]
        public class StarMapStargroupNameConfig
        {
            public float m_stargroupNameTextVisibleScaleMin;
            public float m_stargroupNameTextVisibleScaleMax;
            public float m_stargroupNameTextAlphaMax;
            public float m_stargroupNameBGAlphaMax;
        }

        [Serializable]
        public class StarMapStarfieldNameConfig
        {
            public float m_starfieldNameTextVisibleScaleMin;
            public float m_starfieldNameTextVisibleScaleMax;
            public float m_starfieldNameTextAlphaMax;
        }

        [Serializable]
        public class StarMapNameTextConfig
        {
            /// <summary>
            /// The three name groups cover solar systems, stargroups and starfields. Only the solar
            /// system group has text-scale fields.
            /// </summary>
            public StarMapSolarSystemNameConfig m_starMapSolarSystemNameConfig = new StarMapSolarSystemNameConfig();
            public StarMapStargroupNameConfig m_starMapStargroupNameConfig = new StarMapStargroupNameConfig();
            public StarMapStarfieldNameConfig m_starMapStarfieldNameConfig = new StarMapStarfieldNameConfig();
        }

        [Serializable]
        public class StarMapBorderLineConfig
        {
            /// <summary>
            /// Border lines, colour blocks and guild colours each pair an alpha ceiling with two
            /// scale values.
            /// </summary>
            public float m_starfieldBorderLineAlphaMax;
            public float m_scaleValueForBorderLineAlphaMin;
            public float m_scaleValueForBorderLineAlphaMax;
        }

        [Serializable]
        public class StarMapColorBlockConfig
        {
            public float m_starfieldColorBlockAlphaMax;
            public float m_scaleValueForStarfieldColorBlockAlphaMin;
            public float m_scaleValueForStarfieldColorBlockAlphaMax;
        }

        [Serializable]
        public class StarMapGuildColorConfig
        {
            public float m_starfieldGuildColorAlphaMax;
            public float m_scaleValueForStarfieldGuildColorAlphaMin;
            public float m_scaleValueForStarfieldGuildColorAlphaMax;
        }

        [Serializable]
        public class StarMapNavigationConfig
        {
            /// <summary>
            /// The navigation line has one fixed colour and width. Only its alpha is tied to scale
            /// values.
            /// </summary>
            public Color m_navigationLineColor;
            public float m_navigationLineWidth;
            public float m_scaleValueForNavigationLineAlphaMin;
            public float m_scaleValueForNavigationLineAlphaMax;
        }

        public StarMapDrawingConfig m_starMapDrawingConfig = new StarMapDrawingConfig();
        public StarMapNameTextConfig m_starMapNameTextConfig = new StarMapNameTextConfig();
        public StarMapBorderLineConfig m_starMapBorderLineConfig = new StarMapBorderLineConfig();
        public StarMapColorBlockConfig m_starMapColorBlockConfig = new StarMapColorBlockConfig();
        public StarMapGuildColorConfig m_starMapGuildColorConfig = new StarMapGuildColorConfig();
        public StarMapNavigationConfig m_starMapNavigationConfig = new StarMapNavigationConfig();
        /// <summary>
        /// The colours of the guild trade ships' routes, used in turn, one per ship.
        /// </summary>
        public Color[] m_starMapTradeShipPathColor = new Color[0];
    }
}
