using System.Collections.Generic;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    /// <summary>
    /// A ship state effect reached through one or more ShipNamedEffectType keys (e.g. the shield
    /// effect serves recover, resist up and resist down). Each key is started and stopped on its
    /// own; the effect is active while any key is. A key whose art only plays once (no looping
    /// particle system) stops by itself when the art has played.
    /// </summary>
    public abstract class SpaceShipNamedEffect
    {
        /// <summary>
        /// A started key: its art instances and when it ends by itself (never when negative).
        /// </summary>
        protected class NamedEffectInstance
        {
            public readonly List<string> m_assetNames = new List<string>();
            public readonly List<GameObject> m_effectObjects = new List<GameObject>();
            public float m_leftLifeTime = -1f;
        }

        protected SpaceShipController m_ownerShip;
        protected readonly Dictionary<ShipNamedEffectType, NamedEffectInstance> m_activeEffects =
            new Dictionary<ShipNamedEffectType, NamedEffectInstance>();
        protected readonly List<ShipNamedEffectType> m_endedEffectTypes = new List<ShipNamedEffectType>();
        protected ISpaceTargetProvider m_target;

        protected SpaceShipNamedEffect(SpaceShipController ownerShip)
        {
            m_ownerShip = ownerShip;
        }

        public bool IsEffectActive
        {
            get { return m_activeEffects.Count > 0; }
        }

        public bool IsEffectTypeActive(ShipNamedEffectType effectType)
        {
            return m_activeEffects.ContainsKey(effectType);
        }

        /// <summary>
        /// Whether the key shows art of its own; keys that only drive the ship's model do not.
        /// </summary>
        public virtual bool IsNeedEffectAsset(ShipNamedEffectType effectType)
        {
            return true;
        }

        /// <summary>
        /// Adds the art path of the key (from its config name) to resList.
        /// </summary>
        public virtual void CollectAllDynamicResPath(ShipNamedEffectType effectType, List<string> resList)
        {
            if (!IsNeedEffectAsset(effectType))
            {
                return;
            }
            ConfigDataShipNamedEffectTypeInfo conf = ConfigDataHelper.ConfigDataLoader.GetConfigDataShipNamedEffectTypeInfo((int)effectType);
            if (conf != null && !string.IsNullOrEmpty(conf.Name))
            {
                resList.Add(CommonLogicUtil.GetShipEffectArtResFullPath(conf.Name));
            }
        }

        /// <summary>
        /// Starts the key again from the beginning if it is already playing. effectAssets is null
        /// for keys without art.
        /// </summary>
        public void StartEffect(ShipNamedEffectType effectType, Dictionary<string, GameObject> effectAssets, ISpaceTargetProvider target)
        {
            if (m_activeEffects.ContainsKey(effectType))
            {
                StopEffectInstance(effectType);
            }
            m_target = target;
            NamedEffectInstance instance = CreateEffectInstance(effectAssets);
            m_activeEffects[effectType] = instance;
            OnEffectStart(effectType, instance);
        }

        public void StopEffect(ShipNamedEffectType effectType)
        {
            if (!m_activeEffects.ContainsKey(effectType))
            {
                return;
            }
            StopEffectInstance(effectType);
        }

        public virtual void Tick(float deltaTime, uint currTime)
        {
            foreach (KeyValuePair<ShipNamedEffectType, NamedEffectInstance> item in m_activeEffects)
            {
                NamedEffectInstance instance = item.Value;
                if (instance.m_leftLifeTime < 0)
                {
                    continue;
                }
                instance.m_leftLifeTime -= deltaTime;
                if (instance.m_leftLifeTime <= 0)
                {
                    m_endedEffectTypes.Add(item.Key);
                }
            }
            foreach (ShipNamedEffectType effectType in m_endedEffectTypes)
            {
                StopEffectInstance(effectType);
            }
            m_endedEffectTypes.Clear();
        }

        /// <summary>
        /// What the key does to the ship when it starts.
        /// </summary>
        protected virtual void OnEffectStart(ShipNamedEffectType effectType, NamedEffectInstance instance)
        {
        }

        /// <summary>
        /// What the key undoes on the ship when it stops, by hand or at the end of its art.
        /// </summary>
        protected virtual void OnEffectStop(ShipNamedEffectType effectType)
        {
        }

        protected NamedEffectInstance CreateEffectInstance(Dictionary<string, GameObject> effectAssets)
        {
            NamedEffectInstance instance = new NamedEffectInstance();
            if (effectAssets == null)
            {
                return instance;
            }
            Transform root = m_ownerShip != null ? m_ownerShip.transform : null;
            bool isLoop = false;
            float lifeTime = 0;
            foreach (KeyValuePair<string, GameObject> asset in effectAssets)
            {
                instance.m_assetNames.Add(asset.Key);
                if (asset.Value == null)
                {
                    continue;
                }
                GameObject effectObject = Object.Instantiate(asset.Value);
                if (root != null)
                {
                    effectObject.transform.SetParent(root, false);
                    effectObject.layer = root.gameObject.layer;
                }
                instance.m_effectObjects.Add(effectObject);
                foreach (ParticleSystem ps in effectObject.GetComponentsInChildren<ParticleSystem>(true))
                {
                    isLoop |= ps.main.loop;
                    lifeTime = Mathf.Max(lifeTime, ps.main.startDelayMultiplier + ps.main.duration);
                }
            }
            if (!isLoop && lifeTime > 0)
            {
                instance.m_leftLifeTime = lifeTime * 1.1f;
            }
            return instance;
        }

        protected void StopEffectInstance(ShipNamedEffectType effectType)
        {
            NamedEffectInstance instance;
            if (!m_activeEffects.TryGetValue(effectType, out instance))
            {
                return;
            }
            m_activeEffects.Remove(effectType);
            foreach (GameObject effectObject in instance.m_effectObjects)
            {
                if (effectObject != null)
                {
                    Object.Destroy(effectObject);
                }
            }
            ShipEffectController effectCtrl = m_ownerShip != null ? m_ownerShip.GetShipEffectCtrl() : null;
            if (effectCtrl != null && instance.m_assetNames.Count > 0)
            {
                effectCtrl.ReleaseAssets(instance.m_assetNames);
            }
            OnEffectStop(effectType);
        }

        /// <summary>
        /// The ship model of the current LOD level; null while there is none.
        /// </summary>
        protected SpaceShipLODController CurrShipLODCtrl
        {
            get { return m_ownerShip != null ? m_ownerShip.GetSpaceShipLODController() : null; }
        }
    }
}
