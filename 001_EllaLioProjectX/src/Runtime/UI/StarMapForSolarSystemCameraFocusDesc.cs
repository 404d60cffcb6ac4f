using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// Inspector-set camera placement when the solar system star map focuses on a celestial body
    /// or a guild building: the horizontal and vertical angles off the line to the sun and the
    /// distance to the target, by kind of target, with defaults for the others. Angles are in
    /// degrees. It holds values only and has no behaviour.
    /// </summary>
    public class StarMapForSolarSystemCameraFocusDesc : MonoBehaviour
    {
        public float m_cameraOffsetX;

        public float m_focusTargetCameraOffsetAngleOnHorizontalDefault;
        public float m_focusTargetCameraOffsetAngleOnVerticalDefault;
        public float m_focusTargetDistanceToTargetDefault;

        public float m_focusTargetCameraOffsetAngleOnHorizontal_Sun;
        public float m_focusTargetCameraOffsetAngleOnVertical_Sun;
        public float m_focusTargetDistanceToTarget_Sun;

        public float m_focusTargetCameraOffsetAngleOnHorizontal_LavaPlanet;
        public float m_focusTargetCameraOffsetAngleOnVertical_LavaPlanet;
        public float m_focusTargetDistanceToTarget_LavaPlanet;

        public float m_focusTargetCameraOffsetAngleOnHorizontal_StormPlanet;
        public float m_focusTargetCameraOffsetAngleOnVertical_StormPlanet;
        public float m_focusTargetDistanceToTarget_StormPlanet;

        public float m_focusTargetCameraOffsetAngleOnHorizontal_EarthPlanet;
        public float m_focusTargetCameraOffsetAngleOnVertical_EarthPlanet;
        public float m_focusTargetDistanceToTarget_EarthPlanet;

        public float m_focusTargetCameraOffsetAngleOnHorizontal_OceanPlanet;
        public float m_focusTargetCameraOffsetAngleOnVertical_OceanPlanet;
        public float m_focusTargetDistanceToTarget_OceanPlanet;

        public float m_focusTargetCameraOffsetAngleOnHorizontal_IcePlanet;
        public float m_focusTargetCameraOffsetAngleOnVertical_IcePlanet;
        public float m_focusTargetDistanceToTarget_IcePlanet;

        public float m_focusTargetCameraOffsetAngleOnHorizontal_GasPlanet;
        public float m_focusTargetCameraOffsetAngleOnVertical_GasPlanet;
        public float m_focusTargetDistanceToTarget_GasPlanet;

        public float m_focusTargetCameraOffsetAngleOnHorizontal_DesertPlanet;
        public float m_focusTargetCameraOffsetAngleOnVertical_DesertPlanet;
        public float m_focusTargetDistanceToTarget_DesertPlanet;

        public float m_focusTargetCameraOffsetAngleOnHorizontal_RockPlanet;
        public float m_focusTargetCameraOffsetAngleOnVertical_RockPlanet;
        public float m_focusTargetDistanceToTarget_RockPlanet;

        public float m_focusTargetCameraOffsetAngleOnHorizontal_GuildBuilding;
        public float m_focusTargetCameraOffsetAngleOnVertical_GuildBuilding;
        public float m_focusTargetDistanceToTarget_GuildBuilding;
    }
}
