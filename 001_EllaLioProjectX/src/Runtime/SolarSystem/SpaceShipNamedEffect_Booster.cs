using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    /// <summary>
    /// The engine booster: the engine plays its booster effect while the key is active. Each
    /// switch on or off is also handed once to the camera, which starts or stops its booster
    /// animation and shake.
    /// </summary>
    public class SpaceShipNamedEffect_Booster : SpaceShipNamedEffect
    {
        public const string CameraAnimatorParamName = "EngineBooster";
        public const string CameraShakeType = "BoosterLoopShake";

        protected bool m_isBoosterOn;
        protected bool m_isCameraAnimatorChanged;
        protected bool m_isCameraShakeChanged;

        public SpaceShipNamedEffect_Booster(SpaceShipController ownerShip) : base(ownerShip)
        {
        }

        /// <summary>
        /// True once after each switch, with the camera animator parameter and its new value.
        /// </summary>
        public bool IsNeedStartCameraAnimator(out string paramName, out bool isEnable)
        {
            paramName = CameraAnimatorParamName;
            isEnable = m_isBoosterOn;
            bool isChanged = m_isCameraAnimatorChanged;
            m_isCameraAnimatorChanged = false;
            return isChanged;
        }

        /// <summary>
        /// True once after each switch, with the camera shake and whether it starts or stops.
        /// </summary>
        public bool IsNeedStartCameraShake(out string shakeType, out bool isEnable)
        {
            shakeType = CameraShakeType;
            isEnable = m_isBoosterOn;
            bool isChanged = m_isCameraShakeChanged;
            m_isCameraShakeChanged = false;
            return isChanged;
        }

        protected override void OnEffectStart(ShipNamedEffectType effectType, NamedEffectInstance instance)
        {
            SetBoosterOn(true);
        }

        protected override void OnEffectStop(ShipNamedEffectType effectType)
        {
            SetBoosterOn(false);
        }

        protected void SetBoosterOn(bool isOn)
        {
            if (m_isBoosterOn != isOn)
            {
                m_isBoosterOn = isOn;
                m_isCameraAnimatorChanged = true;
                m_isCameraShakeChanged = true;
            }
            ShipEngineEffectController engineEffectCtrl = m_ownerShip != null ? m_ownerShip.GetShipEngineEffectController() : null;
            if (engineEffectCtrl != null)
            {
                engineEffectCtrl.PlayEngineBoosterEffect(isOn);
            }
        }
    }
}
