/*
 * Drives a ship's engine visuals each frame: flame speed and brightness, flare brightness, and
 * trail color and length are interpolated between ranges on a descriptor component found at bind
 * time, based on current speed and whether the ship is jumping. A booster adds extra flame and
 * flare brightness and narrows the flame mask over a 1.25 second fade in or out. That fade is
 * tracked in instance fields that UpdateEngineEffect advances. One static MaterialPropertyBlock
 * and its shader property IDs are shared by all instances and filled on the first bind that finds
 * a descriptor. UpdateEngineEffect, UpdateShipTrail and the visibility setters return early when
 * no descriptor was found.
 */
using UnityEngine;
using EllaLio.ZendaNex.Runtime.Prefab;

using System;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    public class ShipEngineEffectController : PrefabControllerBase
    {
        /// <summary>
        /// Found on the same GameObject in OnBindFiledsCompleted; stays null if absent, and then
        /// the update and visibility methods do nothing.
        /// </summary>
        protected PrefabShipEngineEffectDesc m_engineEffectDesc;

        /// <summary>
        /// Shared by every instance and cleared before each renderer gets its values, so a value
        /// set for one renderer does not carry into the next.
        /// </summary>
        static MaterialPropertyBlock s_materialPropertyBlock;
        static int s_ColorID;
        static int s_FlameSpeedID;
        static int s_FlameIntensityID;
        static int s_FlareIntensityID;

        /// <summary>
        /// Starts false, and bind applies it to every trail, so trails stay disabled until
        /// SetActiveTrail(true) is called.
        /// </summary>
        protected bool m_isTrailEnable;
        protected bool m_isFlareEnable = true;

        /// <summary>
        /// Booster direction: true fades the extras up and the flame mask tiling down, false
        /// reverses both.
        /// </summary>
        protected bool m_isEngineBoosterOpen;
        protected bool m_isDuringEngineBoosterFade;
        /// <summary>
        /// Seconds left in the current fade, set to EngineBoosterFadeOutTime and counted down by
        /// TickEngineBoosterFadeState.
        /// </summary>
        protected float m_engineBoosterFadeLeftTime;
        protected float m_currEngineBoosterFlameIntensity;
        protected float m_currEngineBoosterFlareIntensity;
        /// <summary>
        /// Vertical scale of the _FlameMask texture, kept between EngineBoosterFlameUVTilingMin and
        /// EngineBoosterFlameUVTilingMax.
        /// </summary>
        protected float m_currEngineBoosterFlameUVTiling = 1.0f;
        protected const float EngineBoosterLifeTime = 8.0f;
        protected const float EngineBoosterFadeOutTime = 1.25f;
        /// <summary>
        /// The rates match the 1.25 s fade: flame extra at 0.8 per second reaches 1.0, flare extra
        /// at 2.0 per second reaches 2.5, and tiling at 0.4 per second falls from 1.0 to 0.5, each
        /// in 1.25 s.
        /// </summary>
        protected const float EngineBoosterFlameIntensityFadeSpeed = 0.8f;
        protected const float EngineBoosterFlameUVTilingFadeSpeed = 0.4f;
        protected const float EngineBoosterFlameIntensityMax = 1.0f;
        protected const float EngineBoosterFlareIntensityFadeSpeed = 2.0f;
        protected const float EngineBoosterFlareIntensityMax = 2.5f;
        protected const float EngineBoosterFlameUVTilingMin = 0.5f;
        protected const float EngineBoosterFlameUVTilingMax = 1.0f;

        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();

            m_engineEffectDesc = this.GetComponent<PrefabShipEngineEffectDesc>();

            if (null != m_engineEffectDesc)
            {
                // Applies the initial trail flag so renderer state matches m_isTrailEnable before
                // any SetActiveTrail call, which only acts when the flag changes.
                for (var i = 0; i < m_engineEffectDesc.TrailList.Count; i++)
                {
                    if (null != m_engineEffectDesc.TrailList[i])
                    {
                        m_engineEffectDesc.TrailList[i].enabled = m_isTrailEnable;
                    }
                }
            }

            if (m_engineEffectDesc == null)
            {
                return;
            }

            // Created once by whichever instance first binds with a descriptor; later instances
            // reuse it and the cached IDs.
            if (s_materialPropertyBlock == null)
            {
                s_materialPropertyBlock = new MaterialPropertyBlock();
                s_ColorID = Shader.PropertyToID("_Color");
                s_FlameSpeedID = Shader.PropertyToID("_FlameSpeed");
                s_FlameIntensityID = Shader.PropertyToID("_FlameIntensity");
                s_FlareIntensityID = Shader.PropertyToID("_FlareIntensity");
            }

            // Each flame, flare and trail renderer gets its sorting order set by SpaceObjectUtil
            // from its material.
            foreach (var flame in m_engineEffectDesc.FlameList)
            {
                SpaceObjectUtil.SetRendererSortingOrderByMaterial(flame);
            }

            foreach (var flare in m_engineEffectDesc.FlareList)
            {
                SpaceObjectUtil.SetRendererSortingOrderByMaterial(flare);
            }

            foreach (var trail in m_engineEffectDesc.TrailList)
            {
                SpaceObjectUtil.SetRendererSortingOrderByMaterial(trail);
            }
        }

        public void SetCamera(Camera camera)
        {
        }

        /// <summary>
        /// Erases points already recorded by every trail; it reads the descriptor directly, so
        /// callers need one to exist.
        /// </summary>
        public void ClearAllTrail()
        {
            foreach (var trail in m_engineEffectDesc.TrailList)
            {
                if (trail != null)
                {
                    trail.Clear();
                }
            }
        }

        /// <summary>
        /// The cruise branch scales currSpeed against currMaxSpeed; the jump branch scales it
        /// against currMaxSpeed times the descriptor's jump ratio.
        /// </summary>
        public void UpdateEngineEffect(double currSpeed, double currMaxSpeed, double defaultMaxSpeed,
            double jumpMaxSpeed, bool isJumping)
        {
            if (m_engineEffectDesc == null)
            {
                return;
            }

            double flameSpeed = 0.0;
            double flameIntensity = 0.0;
            double flareIntensity = 0.0;
            double ratio = 0;

            // Example: ratio 0.4 with a flame speed range of 1 to 6 gives 1 + 5 × 0.4 = 3; both
            // intensities interpolate the same way.
            if (isJumping)
            {
                ratio = CalcEngineEffectParamsOnJumping(currSpeed, currMaxSpeed);
                flameSpeed = m_engineEffectDesc.m_flameSpeedMin + (m_engineEffectDesc.m_flameSpeedMax - m_engineEffectDesc.m_flameSpeedMin) * ratio;
                flameIntensity = m_engineEffectDesc.m_flameIntensityMin + (m_engineEffectDesc.m_flameIntensityMax - m_engineEffectDesc.m_flameIntensityMin) * ratio;
                flareIntensity = m_engineEffectDesc.m_flareIntensityMin + (m_engineEffectDesc.m_flareIntensityMax - m_engineEffectDesc.m_flareIntensityMin) * ratio;
            }
            else
            {
                ratio = CalcEngineEffectParamsOnNormalCruise(currSpeed, currMaxSpeed);
                flameSpeed = m_engineEffectDesc.m_flameSpeedMin + (m_engineEffectDesc.m_flameSpeedMax - m_engineEffectDesc.m_flameSpeedMin) * ratio;
                flameIntensity = m_engineEffectDesc.m_flameIntensityMin + (m_engineEffectDesc.m_flameIntensityMax - m_engineEffectDesc.m_flameIntensityMin) * ratio;
                flareIntensity = m_engineEffectDesc.m_flareIntensityMin + (m_engineEffectDesc.m_flareIntensityMax - m_engineEffectDesc.m_flareIntensityMin) * ratio;

                // The booster fade only advances in this branch, so while jumping the fade timer,
                // tiling and extras are paused and no extra brightness is added.
                if (m_isDuringEngineBoosterFade)
                {
                    TickEngineBoosterFadeState();
                }

                // Extras are scaled by MaxFlameBrightnessForEquipExtra percent: at 50, a full
                // booster adds 1.0 × 0.5 to flame and 2.5 × 0.5 = 1.25 to flare intensity. The
                // flame getter runs first and may clear the fade flag, so the flare getter in that
                // same frame jumps straight to its max or zero.
                flameIntensity += GetExtraFlameIntensityParamFromEngineBooster() * (m_engineEffectDesc.MaxFlameBrightnessForEquipExtra / 100.0);
                flareIntensity += GetExtraFlareIntensityParamFromEngineBooster() * (m_engineEffectDesc.MaxFlameBrightnessForEquipExtra / 100.0);
            }

            for (var i = 0; i < m_engineEffectDesc.FlameList.Count; i++)
            {
                if (m_engineEffectDesc.FlameList[i] != null)
                {
                    // Only speed and intensity are set here; the shared block is cleared so a
                    // trail color or flare value from an earlier renderer is not applied to
                    // flames.
                    ShipEngineEffectController.s_materialPropertyBlock.Clear();
                    ShipEngineEffectController.s_materialPropertyBlock.SetFloat(ShipEngineEffectController.s_FlameSpeedID, (float)flameSpeed);
                    ShipEngineEffectController.s_materialPropertyBlock.SetFloat(ShipEngineEffectController.s_FlameIntensityID, (float)flameIntensity);
                    m_engineEffectDesc.FlameList[i].SetPropertyBlock(ShipEngineEffectController.s_materialPropertyBlock);
                }
            }

            for (var i = 0; i < m_engineEffectDesc.FlareList.Count; i++)
            {
                if (m_engineEffectDesc.FlareList[i] != null)
                {
                    ShipEngineEffectController.s_materialPropertyBlock.Clear();
                    ShipEngineEffectController.s_materialPropertyBlock.SetFloat(ShipEngineEffectController.s_FlareIntensityID, (float)flareIntensity);
                    m_engineEffectDesc.FlareList[i].SetPropertyBlock(ShipEngineEffectController.s_materialPropertyBlock);
                }
            }
        }

        public void SetActiveTrail(bool active)
        {
            if (m_engineEffectDesc == null)
            {
                return;
            }

            // Returning when nothing changed keeps repeated per-frame calls from touching every
            // trail renderer.
            if (m_isTrailEnable == active)
            {
                return;
            }

            m_isTrailEnable = active;
            for (var i = 0; i < m_engineEffectDesc.TrailList.Count; i++)
            {
                if (m_engineEffectDesc.TrailList[i] != null)
                {
                    m_engineEffectDesc.TrailList[i].enabled = m_isTrailEnable;
                }
            }
        }

        public void UpdateShipTrail(double currSpeed, bool isJumping, bool isGridChanged, bool isSelfShip = false)
        {
            if (m_engineEffectDesc == null)
            {
                return;
            }

            // Trails are switched off only when both isJumping and isSelfShip are true; isSelfShip
            // defaults to false.
            if (isJumping && isSelfShip)
            {
                SetActiveTrail(false);
            }
            else
            {
                SetActiveTrail(true);

                // On a grid change, trail points already recorded are removed before new ones are
                // added.
                if (isGridChanged)
                {
                    ClearAllTrail();
                }

                // Linear ramp from TrailDisappearShipSpeed (0) to TrailMaxBrightnessShipSpeed (1),
                // then clamped to 0..1: with disappear speed 10, max speed 50 and current speed
                // 30, the result is 20 / 40 = 0.5.
                float intensity = (float)((1.0 / (m_engineEffectDesc.TrailMaxBrightnessShipSpeed - m_engineEffectDesc.TrailDisappearShipSpeed) * (currSpeed - m_engineEffectDesc.TrailDisappearShipSpeed)));
                intensity = intensity < 0.0f ? 0.0f : intensity > 1.0f ? 1.0f : intensity;

                for (int i = 0; i < m_engineEffectDesc.TrailList.Count; i++)
                {
                    if (m_engineEffectDesc.TrailList[i] != null)
                    {
                        ShipEngineEffectController.s_materialPropertyBlock.Clear();
                        ShipEngineEffectController.s_materialPropertyBlock.SetColor(ShipEngineEffectController.s_ColorID, new Color(intensity, intensity, intensity));
                        m_engineEffectDesc.TrailList[i].SetPropertyBlock(ShipEngineEffectController.s_materialPropertyBlock);
                        // TrailRenderer.time is the point lifetime in seconds, so brighter trails
                        // are also longer: a lifetime range of 0.5 to 2.5 at intensity 0.5 gives
                        // 1.5 s.
                        m_engineEffectDesc.TrailList[i].time = (float)((m_engineEffectDesc.TrailLifeTimeMax - m_engineEffectDesc.TrailLifeTimeMin) * intensity + m_engineEffectDesc.TrailLifeTimeMin);
                    }
                }
            }
        }

        public void SetFlareActive(bool active)
        {
            if (m_engineEffectDesc == null)
            {
                return;
            }

            // Flares keep their own flag, which starts true as the prefab's renderers are enabled.
            if (m_isFlareEnable == active)
            {
                return;
            }

            m_isFlareEnable = active;
            for (var i = 0; i < m_engineEffectDesc.FlareList.Count; i++)
            {
                if (m_engineEffectDesc.FlareList[i] != null)
                {
                    m_engineEffectDesc.FlareList[i].enabled = active;
                }
            }
        }

        /// <summary>
        /// Both directions restart the 1.25 s fade; only m_isEngineBoosterOpen decides whether the
        /// extras rise or fall.
        /// </summary>
        public void PlayEngineBoosterEffect(bool isEnable)
        {
            if (isEnable)
            {
                StartEngineBooster();
            }
            else
            {
                StopEngineBooster();
            }
        }

        protected void StartEngineBooster()
        {
            m_isEngineBoosterOpen = true;
            StartEngineBoosterFade();

            // The booster object switches at once, while the brightness change follows the fade
            // over the next frames.
            if (m_engineEffectDesc != null && m_engineEffectDesc.EngineBoosterGo != null)
            {
                m_engineEffectDesc.EngineBoosterGo.SetActive(true);
            }
        }

        protected void StopEngineBooster()
        {
            m_isEngineBoosterOpen = false;
            StartEngineBoosterFade();

            if (m_engineEffectDesc != null && m_engineEffectDesc.EngineBoosterGo != null)
            {
                m_engineEffectDesc.EngineBoosterGo.SetActive(false);
            }
        }

        protected void StartEngineBoosterFade()
        {
            // Restarting mid-fade resets the timer but not the current intensities or tiling, so a
            // reversed fade continues from where the previous one stopped.
            m_engineBoosterFadeLeftTime = EngineBoosterFadeOutTime;
            m_isDuringEngineBoosterFade = true;
        }

        /// <summary>
        /// Called from UpdateEngineEffect once per frame while fading and not jumping, after its
        /// descriptor null check. When the timer reaches zero the fade ends, but the tiling update
        /// and texture write still run that frame.
        /// </summary>
        protected void TickEngineBoosterFadeState()
        {
            m_engineBoosterFadeLeftTime -= Time.deltaTime;
            if (m_engineBoosterFadeLeftTime <= 0.0f)
            {
                m_engineBoosterFadeLeftTime = 0.0f;
                m_isDuringEngineBoosterFade = false;
            }

            if (m_isEngineBoosterOpen)
            {
                // When open, tiling falls from 1.0 by 0.4 per second down to 0.5; when closed, it
                // rises back to 1.0.
                m_currEngineBoosterFlameUVTiling -= EngineBoosterFlameUVTilingFadeSpeed * Time.deltaTime;
                if (m_currEngineBoosterFlameUVTiling < EngineBoosterFlameUVTilingMin)
                {
                    m_currEngineBoosterFlameUVTiling = EngineBoosterFlameUVTilingMin;
                }
            }
            else
            {
                m_currEngineBoosterFlameUVTiling += EngineBoosterFlameUVTilingFadeSpeed * Time.deltaTime;
                if (m_currEngineBoosterFlameUVTiling > EngineBoosterFlameUVTilingMax)
                {
                    m_currEngineBoosterFlameUVTiling = EngineBoosterFlameUVTilingMax;
                }
            }

            foreach (var v in m_engineEffectDesc.FlameList)
            {
                if (v != null)
                {
                    // Writes the _FlameMask scale on each flame's own material rather than through
                    // the shared property block.
                    v.material.SetTextureScale("_FlameMask", new Vector2(1.0f, m_currEngineBoosterFlameUVTiling));
                }
            }
        }

        /// <summary>
        /// Advances the booster flame extra by Time.deltaTime and returns it; reaching 1.0 or 0
        /// also ends the fade, besides the timer. Outside a fade it holds 1.0 when open and 0 when
        /// closed.
        /// </summary>
        protected float GetExtraFlameIntensityParamFromEngineBooster()
        {
            if (m_isEngineBoosterOpen)
            {
                if (m_isDuringEngineBoosterFade)
                {
                    m_currEngineBoosterFlameIntensity += EngineBoosterFlameIntensityFadeSpeed * Time.deltaTime;
                    if (m_currEngineBoosterFlameIntensity >= EngineBoosterFlameIntensityMax)
                    {
                        m_currEngineBoosterFlameIntensity = EngineBoosterFlameIntensityMax;
                        m_isDuringEngineBoosterFade = false;
                    }
                }
                else
                {
                    m_currEngineBoosterFlameIntensity = EngineBoosterFlameIntensityMax;
                }
            }
            else
            {
                if (m_isDuringEngineBoosterFade)
                {
                    m_currEngineBoosterFlameIntensity -= EngineBoosterFlameIntensityFadeSpeed * Time.deltaTime;
                    if (m_currEngineBoosterFlameIntensity <= 0.0f)
                    {
                        m_currEngineBoosterFlameIntensity = 0.0f;
                        m_isDuringEngineBoosterFade = false;
                    }
                }
                else
                {
                    m_currEngineBoosterFlameIntensity = 0.0f;
                }
            }

            return m_currEngineBoosterFlameIntensity;
        }

        /// <summary>
        /// Same scheme as the flame extra with a range of 0 to 2.5, but reaching a limit does not
        /// end the fade; the timer or the flame getter does.
        /// </summary>
        protected float GetExtraFlareIntensityParamFromEngineBooster()
        {
            if (m_isEngineBoosterOpen)
            {
                if (m_isDuringEngineBoosterFade)
                {
                    m_currEngineBoosterFlareIntensity += EngineBoosterFlareIntensityFadeSpeed * Time.deltaTime;
                    if (m_currEngineBoosterFlareIntensity >= EngineBoosterFlareIntensityMax)
                    {
                        m_currEngineBoosterFlareIntensity = EngineBoosterFlareIntensityMax;
                    }
                }
                else
                {
                    m_currEngineBoosterFlareIntensity = EngineBoosterFlareIntensityMax;
                }
            }
            else
            {
                if (m_isDuringEngineBoosterFade)
                {
                    m_currEngineBoosterFlareIntensity -= EngineBoosterFlareIntensityFadeSpeed * Time.deltaTime;
                    if (m_currEngineBoosterFlareIntensity <= 0.0f)
                    {
                        m_currEngineBoosterFlareIntensity = 0.0f;
                    }
                }
                else
                {
                    m_currEngineBoosterFlareIntensity = 0.0f;
                }
            }

            return m_currEngineBoosterFlareIntensity;
        }

        /// <summary>
        /// Trails are toggled by GameObject activation, which SetActiveTrail's renderer flag cannot
        /// undo. Flares go through SetFlareActive so its flag stays in sync, and flames toggle the
        /// renderer directly.
        /// </summary>
        public void SetAllEngineEffectVisible(bool visible)
        {
            if (m_engineEffectDesc == null)
            {
                return;
            }

            for (int i = 0; i < m_engineEffectDesc.TrailList.Count; i++)
            {
                if (m_engineEffectDesc.TrailList[i] != null)
                {
                    m_engineEffectDesc.TrailList[i].gameObject.SetActive(visible);
                }
            }

            SetFlareActive(visible);

            foreach (var v in m_engineEffectDesc.FlameList)
            {
                if (v != null)
                {
                    v.enabled = visible;
                }
            }
        }

        /// <summary>
        /// Speed as a fraction of the max, capped at 1, times MaxFlameBrightnessOnNormalCruise
        /// percent: speed 50, max 100 and 80 percent give 0.5 × 0.8 = 0.4. Without a descriptor it
        /// returns 1.0.
        /// </summary>
        protected double CalcEngineEffectParamsOnNormalCruise(double currSpeed, double defaultMaxSpeed)
        {
            if (m_engineEffectDesc != null)
            {
                return Math.Min(1, currSpeed / defaultMaxSpeed) * (m_engineEffectDesc.MaxFlameBrightnessOnNormalCruise / 100.0);
            }
            else
            {
                return 1.0;
            }
        }

        /// <summary>
        /// Full brightness is reached at the max speed times
        /// SpeedRatioForJumpingMaxFlameBrightness: speed 300, max 100 and ratio 5 give 300 / 500 =
        /// 0.6, which is then multiplied by MaxFlameBrightnessOnJumping percent.
        /// </summary>
        protected double CalcEngineEffectParamsOnJumping(double currSpeed, double defaultMaxSpeed)
        {
            if (m_engineEffectDesc != null)
            {
                return Math.Min(1, currSpeed / (defaultMaxSpeed * m_engineEffectDesc.SpeedRatioForJumpingMaxFlameBrightness)) * (m_engineEffectDesc.MaxFlameBrightnessOnJumping / 100.0);
            }
            else
            {
                return 1.0;
            }
        }
    }
}
