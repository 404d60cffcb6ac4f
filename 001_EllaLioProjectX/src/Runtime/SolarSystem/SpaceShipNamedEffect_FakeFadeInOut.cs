/*
 * Fades a ship's body in or out over one second by driving the blink strength of its current LOD
 * controller from Tick. OnEffectStart resets the shared timer m_fadeTime and stops the opposite
 * fade, and a fade-in makes the ship's parts visible before it begins. Tick adds each frame's time
 * and turns it into progress. When progress reaches 1 it stops the finished effect and, for a
 * fade-out, hides the parts. IsNeedEffectAsset returns false for every type, so no art is loaded.
 */
using EllaLio.ConfigData;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    /// <summary>
    /// A ship fading in or out over FadeTime: the blink shader value of the body goes from 1 to 0
    /// (fade in) or 0 to 1 (fade out), and a faded-out ship's parts are hidden at the end.
    /// </summary>
    public class SpaceShipNamedEffect_FakeFadeInOut : SpaceShipNamedEffect
    {
        public const float FadeTime = 1f;

        /// <summary>
        /// Seconds since the current fade started. Both directions share it, and OnEffectStart
        /// resets it.
        /// </summary>
        protected float m_fadeTime;

        public SpaceShipNamedEffect_FakeFadeInOut(SpaceShipController ownerShip) : base(ownerShip)
        {
        }

        public override bool IsNeedEffectAsset(ShipNamedEffectType effectType)
        {
            return false;
        }

        public override void Tick(float deltaTime, uint currTime)
        {
            base.Tick(deltaTime, currTime);
            bool isFadeIn = IsEffectTypeActive(ShipNamedEffectType.ShipNamedEffectType_ShipFakeFadeIn);
            bool isFadeOut = IsEffectTypeActive(ShipNamedEffectType.ShipNamedEffectType_ShipFakeFadeOut);
            // With neither fade active, the timer is left alone and the blink strength is
            // untouched.
            if (!isFadeIn && !isFadeOut)
            {
                return;
            }
            m_fadeTime += deltaTime;
            // E.g. after 0.25 s progress is 0.25, so a fade-in sets strength 0.75 and a fade-out
            // 0.25. Later frames stay clamped at 1.
            float progress = Mathf.Clamp01(m_fadeTime / FadeTime);
            if (CurrShipLODCtrl != null)
            {
                // If both fades were active at once, the fade-in direction wins here and below.
                CurrShipLODCtrl.SetShipBlinkEffectStrength(isFadeIn ? 1f - progress : progress);
            }
            if (progress >= 1f)
            {
                StopEffectInstance(isFadeIn ? ShipNamedEffectType.ShipNamedEffectType_ShipFakeFadeIn : ShipNamedEffectType.ShipNamedEffectType_ShipFakeFadeOut);
                // Parts are hidden only once the fade-out is complete, so the body stays visible
                // while its strength rises.
                if (isFadeOut && m_ownerShip != null)
                {
                    m_ownerShip.SetShipPartVisible(false);
                }
            }
        }

        protected override void OnEffectStart(ShipNamedEffectType effectType, NamedEffectInstance instance)
        {
            m_fadeTime = 0f;
            if (effectType == ShipNamedEffectType.ShipNamedEffectType_ShipFakeFadeIn)
            {
                StopEffect(ShipNamedEffectType.ShipNamedEffectType_ShipFakeFadeOut);
                if (m_ownerShip != null)
                {
                    m_ownerShip.SetShipPartVisible(true);
                }
            }
            else
            {
                StopEffect(ShipNamedEffectType.ShipNamedEffectType_ShipFakeFadeIn);
            }
        }
    }
}
