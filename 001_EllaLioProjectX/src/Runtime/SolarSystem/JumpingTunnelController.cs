/*
 * Drives a tunnel effect's shader parameters from a current and a maximum speed. Awake takes this
 * renderer's material and sets starting warp, distortion and highlight values.
 * OnBindFiledsCompleted caches the red-shift and blue-shift child materials, keeping each colour
 * scaled so its brightest channel is 1. UpdateJumpingTunnelWithSpeedValue then maps speed to
 * fade-in, shift brightness, distortion and highlight, and writes each one through a small setter.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    public class JumpingTunnelController : PrefabControllerBase
    {
        /// <summary>
        /// The fade-in limits are fractions of maxSpeed, while the distortion and highlight limits
        /// are compared against currSpeed / maxSpeed.
        /// </summary>
        public float FadeInLowSpeedValue = 0.0000016f;
        public float FadeInHighSpeedValue = 0.05f;
        public float DistortionLowSpeedValue = 0.0000016f;
        public float DistortionHighSpeedValue = 0.9f;
        public float HighLightLowSpeedValue = 0.05f;
        public float HighLightHighSpeedValue = 0.4f;
        public float ShiftBrightnessHighValue = 0.53f;
        public Material m_material;
        protected Material m_redShiftMaterial;
        protected Color m_oriRedShiftColor;
        protected Material m_blueShiftMaterial;
        protected Color m_oriBlueShiftColor;
        [AutoBind("./Mesh_FX_Redshift")] protected GameObject RedShift;
        [AutoBind("./Mesh_FX_Blueshift")] protected GameObject BlueShift;

        void Awake()
        {
            // Reading Renderer.material gives this renderer its own material instance, so the
            // SetFloat calls below do not change other objects.
            m_material = GetComponent<MeshRenderer>().material;
            UpdateTunnelWarpSpeed(-4.5f);
            UpdateTunnelDistortion(0.025f);
            UpdateTunnelHighLight(1f);
        }

        protected override void OnBindFiledsCompleted()
        {
            m_redShiftMaterial = RedShift.GetComponent<MeshRenderer>().material;
            // Dividing by the largest channel keeps the hue and drops the brightness. For example,
            // (0.4, 0.2, 0.1) has brightness 0.4 and becomes (1, 0.5, 0.25). UpdateShiftBrightness
            // multiplies it back later.
            var brightness = GetBrightnessValue(m_redShiftMaterial.color);
            m_oriRedShiftColor = new Color(m_redShiftMaterial.color.r / brightness, m_redShiftMaterial.color.g / brightness,
                m_redShiftMaterial.color.b / brightness, m_redShiftMaterial.color.a);
            m_blueShiftMaterial = BlueShift.GetComponent<MeshRenderer>().material;
            brightness = GetBrightnessValue(m_blueShiftMaterial.color);
            m_oriBlueShiftColor = new Color(m_blueShiftMaterial.color.r / brightness,
                m_blueShiftMaterial.color.g / brightness,
                m_blueShiftMaterial.color.b / brightness, m_blueShiftMaterial.color.a);
        }
        
        /// <summary>
        /// 获取颜色的亮度
        /// </summary>
        /// <param name="col"></param>
        /// <returns></returns>
        private float GetBrightnessValue(Color col)
        {
            // Brightness here is the largest of r, g and b; alpha is ignored.
            float brightness = col.r;
            if (brightness < col.g)
                brightness = col.g;
            if (brightness < col.b)
                brightness = col.b;
            return brightness;
        }
        
        public void UpdateJumpingTunnelWithSpeedValue(double currSpeed, double maxSpeed)
        {
            if (m_material == null)
            {
                return;
            }

            var effectLowerLimit = (float) (FadeInLowSpeedValue * maxSpeed);
            var effectUpperLimit = (float)(FadeInHighSpeedValue * maxSpeed);
            // Fade-in is placed on a log scale between the two limits. With maxSpeed 1000 the
            // limits are 0.0016 and 50. A currSpeed of 50 or more gives 1, and about 0.283, their
            // geometric mean, gives 0.5.
            float effectFadeIn = Mathf.Clamp((float) currSpeed, effectLowerLimit, effectUpperLimit);
            effectFadeIn = (Mathf.Log(effectFadeIn) - Mathf.Log(effectLowerLimit)) /
                           (Mathf.Log(effectUpperLimit) - Mathf.Log(effectLowerLimit));
            effectFadeIn = Mathf.Lerp(0, 1, effectFadeIn);

            UpdateTunnelFadeValue(effectFadeIn);
            //设置时空隧道闪烁颜色亮度
            var gearEffectBrightness = Mathf.Lerp(0.0f, ShiftBrightnessHighValue, effectFadeIn);
            UpdateShiftBrightness(gearEffectBrightness);
            var speedScale = (float) (currSpeed / maxSpeed);


            float newDistortion = speedScale;
            // Linear remap of the speed ratio into distortion 0.025 to 0.1. A ratio of 0.45 gives
            // about 0.5, and so 0.0625.
            newDistortion = Mathf.Clamp(speedScale, DistortionLowSpeedValue, DistortionHighSpeedValue);
            newDistortion = (newDistortion - DistortionLowSpeedValue) /
                            (DistortionHighSpeedValue - DistortionLowSpeedValue);
            newDistortion = Mathf.Lerp(0.025f, 0.1f, newDistortion);
            UpdateTunnelDistortion(newDistortion);

            float highLight = speedScale;
            highLight = Mathf.Clamp(speedScale, HighLightLowSpeedValue, HighLightHighSpeedValue);
            highLight = (highLight - HighLightLowSpeedValue) /
                        (HighLightHighSpeedValue - HighLightLowSpeedValue);
            // Highlight runs the opposite way, from 1.0 at low speed down to 0.1 at a ratio of 0.4
            // or more. A ratio of 0.225 gives 0.55.
            highLight = Mathf.Lerp(1.0f, 0.1f, highLight);
            UpdateTunnelHighLight(highLight);
        }
        
        
        /// <summary>
        /// Each setter writes one named float on m_material, so it needs Awake to have run first.
        /// </summary>
        public void UpdateTunnelWarpSpeed(float warpSpeed)
        {
            m_material.SetFloat("_WarpSpeed", warpSpeed);
        }

        public void UpdateTunnelDistortion(float distortion)
        {
            m_material.SetFloat("_DistortionAmount", distortion);
        }

        public void UpdateTunnelHighLight(float hlValue)
        {
            m_material.SetFloat("_HighLightValue", hlValue);
        }

        public void UpdateTunnelFadeValue(float effectFadeIn)
        {
            m_material.SetFloat("_EffectFadeIn", effectFadeIn);
        }

        /// <summary>
        /// Scales the cached unit-brightness colours and keeps their alpha; needs
        /// OnBindFiledsCompleted to have run first.
        /// </summary>
        public void UpdateShiftBrightness(float brightness)
        {
            m_redShiftMaterial.SetColor("_Color",
                new Color(m_oriRedShiftColor.r * brightness, m_oriRedShiftColor.g * brightness,
                    m_oriRedShiftColor.b * brightness, m_oriRedShiftColor.a));
            m_blueShiftMaterial.SetColor("_Color",
                new Color(m_oriBlueShiftColor.r * brightness, m_oriBlueShiftColor.g * brightness,
                    m_oriBlueShiftColor.b * brightness, m_oriBlueShiftColor.a));
        }
        
    }
}
