using System;
using UnityEngine;
using UnityEngine.Rendering;

namespace EllaLio.ZendaNex.Runtime.Scene
{
    /// <summary>
    /// Put in a 3D layer's prefab to give the render setting (fog, environment light) that holds
    /// while the layer is the top 3D layer.
    /// </summary>
    public class LayerRenderSettingDesc : MonoBehaviour
    {
        [Serializable]
        public class FogDesc
        {
            public bool EnableFog;
        }

        [Serializable]
        public class EnviornmentLightingDesc
        {
            public AmbientMode AmbientSource = AmbientMode.Skybox;
            public Material SkyBox;
            public Color AmbientColor;
            public float AmbientIntensity = 1f;
        }

        public FogDesc fog = new FogDesc();
        public EnviornmentLightingDesc enviornmentLighting = new EnviornmentLightingDesc();

        /// <summary>
        /// Takes over the fog and environment lighting of the other setting.
        /// </summary>
        public void CopyFrom(LayerRenderSettingDesc other)
        {
            if (other == null)
            {
                return;
            }
            fog.EnableFog = other.fog.EnableFog;
            enviornmentLighting.AmbientSource = other.enviornmentLighting.AmbientSource;
            enviornmentLighting.SkyBox = other.enviornmentLighting.SkyBox;
            enviornmentLighting.AmbientColor = other.enviornmentLighting.AmbientColor;
            enviornmentLighting.AmbientIntensity = other.enviornmentLighting.AmbientIntensity;
        }
    }
}
