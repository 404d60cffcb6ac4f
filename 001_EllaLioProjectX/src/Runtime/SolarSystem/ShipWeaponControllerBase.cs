using System.Collections.Generic;
using EllaLio.ProjectX.Runtime.SolarSystem.Weapon;
using EllaLio.ZendaNex.Runtime.Prefab;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    /// <summary>
    /// What the weapon and super weapon controllers of a ship model LOD share: the owner they
    /// mount on, the charge and muzzle effects shown at the launch points until their time is up,
    /// the charge points kept between a charge and its fire, and turning the mounts to a target.
    /// </summary>
    public abstract class ShipWeaponControllerBase : PrefabControllerBase
    {
        /// <summary>
        /// How long a muzzle effect stays when the fire call gives no duration, in seconds.
        /// </summary>
        protected const float DefaultFireEffectLastTime = 2f;

        protected IWeaponOwnerProvider m_ownerProvider;
        protected readonly Dictionary<ulong, Transform> m_chargePointDict = new Dictionary<ulong, Transform>();
        protected readonly List<WeaponEffectInstance> m_chargeEffectList = new List<WeaponEffectInstance>();
        protected readonly List<WeaponEffectInstance> m_fireEffectList = new List<WeaponEffectInstance>();

        /// <summary>
        /// An effect object shown at a launch point and the time (Time.time) it is removed.
        /// </summary>
        protected class WeaponEffectInstance
        {
            public GameObject m_effectObject;
            public float m_endTime;
        }

        public void StopAllFire()
        {
            DestroyEffects(m_fireEffectList);
        }

        public void StopAllCharge()
        {
            DestroyEffects(m_chargeEffectList);
        }

        public void AddChargePoint(uint processId, ushort unitIndex, Transform chargePoint)
        {
            m_chargePointDict[GetChargePointKey(processId, unitIndex)] = chargePoint;
        }

        /// <summary>
        /// The charge point stored for the process and unit, taken out; null when none is stored.
        /// </summary>
        public Transform GetAndRemoveChargePoint(uint processId, ushort unitIndex)
        {
            ulong key = GetChargePointKey(processId, unitIndex);
            Transform chargePoint;
            if (!m_chargePointDict.TryGetValue(key, out chargePoint))
            {
                return null;
            }
            m_chargePointDict.Remove(key);
            return chargePoint;
        }

        protected Transform GetOwnerRoot()
        {
            if (m_ownerProvider != null && m_ownerProvider.GetWeaponOwnerRoot() != null)
            {
                return m_ownerProvider.GetWeaponOwnerRoot();
            }
            return transform;
        }

        /// <summary>
        /// Removes the charge and muzzle effects whose time is up.
        /// </summary>
        protected void RemoveEndedEffects()
        {
            RemoveEndedEffects(m_chargeEffectList);
            RemoveEndedEffects(m_fireEffectList);
        }

        /// <summary>
        /// Turns every mount of the logic slots toward the target location.
        /// </summary>
        protected static void TraceTarget(List<LogicWeaponSlot> logicSlotList, Vector3 targetLocation, float deltaTime)
        {
            foreach (LogicWeaponSlot logicSlot in logicSlotList)
            {
                foreach (RealWeaponSlot realSlot in logicSlot.RealWeaponSlotList)
                {
                    realSlot.m_targetPosition = targetLocation;
                    realSlot.TraceTarget(deltaTime);
                }
            }
        }

        /// <summary>
        /// Places a copy of the effect asset on the launch point, scaled, until lastTime seconds
        /// from now; nothing without an asset or a point.
        /// </summary>
        protected static void ShowEffect(List<WeaponEffectInstance> effectList, GameObject effectAsset, Transform launchPoint, float scale, float lastTime)
        {
            if (effectAsset == null || launchPoint == null)
            {
                return;
            }
            GameObject effectObject = Instantiate(effectAsset);
            effectObject.transform.SetParent(launchPoint, false);
            effectObject.transform.localScale = effectObject.transform.localScale * scale;
            effectObject.SetActive(true);
            effectList.Add(new WeaponEffectInstance { m_effectObject = effectObject, m_endTime = Time.time + Mathf.Max(0f, lastTime) });
        }

        protected static void RemoveEndedEffects(List<WeaponEffectInstance> effectList)
        {
            float now = Time.time;
            for (int i = effectList.Count - 1; i >= 0; i--)
            {
                if (effectList[i].m_endTime <= now)
                {
                    if (effectList[i].m_effectObject != null)
                    {
                        Destroy(effectList[i].m_effectObject);
                    }
                    effectList.RemoveAt(i);
                }
            }
        }

        protected static void DestroyEffects(List<WeaponEffectInstance> effectList)
        {
            foreach (WeaponEffectInstance effect in effectList)
            {
                if (effect.m_effectObject != null)
                {
                    Destroy(effect.m_effectObject);
                }
            }
            effectList.Clear();
        }

        protected static ulong GetChargePointKey(uint processId, ushort unitIndex)
        {
            return ((ulong)processId << 16) | unitIndex;
        }
    }
}
