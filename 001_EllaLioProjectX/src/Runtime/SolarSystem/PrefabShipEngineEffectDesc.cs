/*
 * Holds a ship engine's effect objects and tuning numbers, set in the inspector; it has no
 * behaviour, so the code reading these fields decides how they are used.
 */
using System.Collections.Generic;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    /// <summary>
    /// Sits on a ship's engine: its flames, flares and trails and how they follow the speed.
    /// Brightness values are percentages.
    /// </summary>
    public class PrefabShipEngineEffectDesc : MonoBehaviour
    {
        public List<Renderer> FlameList = new List<Renderer>();
        public List<Renderer> FlareList = new List<Renderer>();
        public List<TrailRenderer> TrailList = new List<TrailRenderer>();
        public GameObject EngineBoosterGo;

        /// <summary>
        /// Each Min/Max pair is a range; nothing here checks that Min stays at or below Max.
        /// </summary>
        public float m_flameSpeedMin;
        public float m_flameSpeedMax;
        public float m_flameIntensityMin;
        public float m_flameIntensityMax;
        public float m_flareIntensityMin;
        public float m_flareIntensityMax;

        /// <summary>
        /// These caps start at 100, the full percentage.
        /// </summary>
        public float MaxFlameBrightnessOnNormalCruise = 100f;
        public float MaxFlameBrightnessOnJumping = 100f;
        public float MaxFlameBrightnessForEquipExtra = 100f;
        public float SpeedRatioForJumpingMaxFlameBrightness = 1f;

        /// <summary>
        /// These have no initializer, so they stay 0 until set on the prefab.
        /// </summary>
        public float TrailMaxBrightnessShipSpeed;
        public float TrailDisappearShipSpeed;
        public float TrailLifeTimeMin;
        public float TrailLifeTimeMax;
    }
}
