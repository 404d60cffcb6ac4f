/*
 * With no art for any key, each key is only a shader value on the current ship LOD controller:
 * starting writes 1 and stopping writes 0. The hit key's strength also decays linearly in Tick, by
 * deltaTime / 0.3 per frame, so at 60 fps it loses about 0.056 per frame and stops itself after
 * about 18 frames. Without a current LOD controller the writes are skipped.
 */
using EllaLio.ConfigData;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    /// <summary>
    /// Armor hit, recover, resist up and resist down: shader values of the ship's body. A hit
    /// flashes the body and fades out over ArmorOnHitFadeTime; the other keys hold their value
    /// while they are active.
    /// </summary>
    public class SpaceShipNamedEffect_Armor : SpaceShipNamedEffect
    {
        public const float ArmorOnHitFadeTime = 0.3f;

        /// <summary>
        /// Only used while the hit key is active; start sets it to 1 and stop sets it to 0.
        /// </summary>
        protected float m_onHitStrength;

        public SpaceShipNamedEffect_Armor(SpaceShipController ownerShip) : base(ownerShip)
        {
        }

        public override bool IsNeedEffectAsset(ShipNamedEffectType effectType)
        {
            return false;
        }

        public override void Tick(float deltaTime, uint currTime)
        {
            // Runs the base lifetime handling first, then fades the hit key.
            base.Tick(deltaTime, currTime);
            if (!IsEffectTypeActive(ShipNamedEffectType.ShipNamedEffectType_ArmorOnHit))
            {
                return;
            }
            // Clamped at 0 so a long frame cannot drive the shader value negative.
            m_onHitStrength = Mathf.Max(0f, m_onHitStrength - deltaTime / ArmorOnHitFadeTime);
            if (CurrShipLODCtrl != null)
            {
                CurrShipLODCtrl.SetShipOnHitEffectStrength(m_onHitStrength);
            }
            if (m_onHitStrength <= 0)
            {
                // Goes through OnEffectStop, which writes 0 once more and clears the strength.
                StopEffectInstance(ShipNamedEffectType.ShipNamedEffectType_ArmorOnHit);
            }
        }

        protected override void OnEffectStart(ShipNamedEffectType effectType, NamedEffectInstance instance)
        {
            if (effectType == ShipNamedEffectType.ShipNamedEffectType_ArmorOnHit)
            {
                m_onHitStrength = 1f;
            }
            // For the hit key this writes full strength at once; the fade begins on the next Tick.
            SetArmorValue(effectType, 1f);
        }

        protected override void OnEffectStop(ShipNamedEffectType effectType)
        {
            if (effectType == ShipNamedEffectType.ShipNamedEffectType_ArmorOnHit)
            {
                m_onHitStrength = 0f;
            }
            SetArmorValue(effectType, 0f);
        }

        protected void SetArmorValue(ShipNamedEffectType effectType, float value)
        {
            SpaceShipLODController lodCtrl = CurrShipLODCtrl;
            if (lodCtrl == null)
            {
                return;
            }
            // Key types not listed here leave the ship unchanged.
            switch (effectType)
            {
                case ShipNamedEffectType.ShipNamedEffectType_ArmorOnHit:
                    lodCtrl.SetShipOnHitEffectStrength(value);
                    break;
                case ShipNamedEffectType.ShipNamedEffectType_ArmorRecover:
                    lodCtrl.SetArmorRecoverValue(value);
                    break;
                case ShipNamedEffectType.ShipNamedEffectType_ArmorResistUp:
                    lodCtrl.SetArmorResistUpValue(value);
                    break;
                case ShipNamedEffectType.ShipNamedEffectType_ArmorResistDown:
                    lodCtrl.SetArmorResistDownValue(value);
                    break;
            }
        }
    }
}
