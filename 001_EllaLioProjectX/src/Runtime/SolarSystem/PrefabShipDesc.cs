using System;
using System.Collections.Generic;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    /// <summary>
    /// Sits on a ship model: its body, collision grid, shield, effect roots, scales and weapon
    /// slots.
    /// </summary>
    public class PrefabShipDesc : MonoBehaviour
    {
        /// <summary>
        /// One logical weapon slot of the ship and the real mount points it fires from.
        /// </summary>
        [Serializable]
        public class LogicWeaponSlotDesc
        {
            public List<GameObject> RealSlots = new List<GameObject>();
        }

        /// <summary>
        /// The logical slots of one weapon group.
        /// </summary>
        [Serializable]
        public class LogicWeaponGroupDesc
        {
            public List<LogicWeaponSlotDesc> LogicWeaponSlots = new List<LogicWeaponSlotDesc>();
        }

        public GameObject m_shipBody;
        public GameObject m_shipRoughGrid;
        public GameObject m_shipShield;
        public GameObject m_shipInvisibleBody;
        public GameObject m_deathEffect;

        public GameObject m_noScaleEffectRoot;
        public GameObject m_scaleEffectRoot;
        public GameObject m_customUniformScaleEffectRoot;

        public float m_shipScale = 1f;
        public float m_shipWeaponScale = 1f;
        public float m_shipWeaponEffectScale = 1f;
        public float m_shipSuperWeaponScale = 1f;

        public List<LogicWeaponGroupDesc> LogicWeaponGroupList = new List<LogicWeaponGroupDesc>();
        public List<LogicWeaponSlotDesc> NormalWeaponSlotList = new List<LogicWeaponSlotDesc>();
        public List<LogicWeaponSlotDesc> SuperWeaponSlotList = new List<LogicWeaponSlotDesc>();
    }
}
