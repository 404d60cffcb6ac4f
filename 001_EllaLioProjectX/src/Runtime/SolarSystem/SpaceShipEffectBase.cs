using System.Collections.Generic;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    /// <summary>
    /// An effect played on a ship: instances of its assets placed on the ship while it plays.
    /// The assets were allocated by the ship's ShipEffectController, and are given back to it
    /// when the effect stops.
    /// </summary>
    public abstract class SpaceShipEffectBase
    {
        protected SpaceShipController m_ownerShip;
        protected ISpaceTargetProvider m_target;
        protected readonly List<string> m_effectAssetNames = new List<string>();
        protected readonly List<GameObject> m_effectObjects = new List<GameObject>();
        protected bool m_isPlaying;
        protected bool m_isPaused;
        protected float m_playTime;

        protected SpaceShipEffectBase(SpaceShipController ownerShip)
        {
            m_ownerShip = ownerShip;
        }

        public bool IsPlaying
        {
            get { return m_isPlaying; }
        }

        /// <summary>
        /// Called every frame while the effect is in the controller's lists.
        /// </summary>
        public virtual void Tick(float deltaTime, uint currTime)
        {
            if (!m_isPlaying || m_isPaused)
            {
                return;
            }
            m_playTime += deltaTime;
            UpdateEffect(deltaTime);
        }

        /// <summary>
        /// The per-frame work of a playing effect.
        /// </summary>
        protected virtual void UpdateEffect(float deltaTime)
        {
        }

        /// <summary>
        /// Hides the effect's objects; they keep their state until ResumeEffect.
        /// </summary>
        public void PauseEffect()
        {
            m_isPaused = true;
            SetEffectObjectsActive(false);
        }

        public void ResumeEffect()
        {
            m_isPaused = false;
            SetEffectObjectsActive(m_isPlaying);
        }

        public virtual void StopEffect()
        {
            m_isPlaying = false;
            m_isPaused = false;
            m_target = null;
            DestroyEffectObjects();
        }

        /// <summary>
        /// Places one instance of each asset on the ship. The names are kept to give the assets
        /// back on stop.
        /// </summary>
        protected void CreateEffectObjects(Dictionary<string, GameObject> effectAssets)
        {
            if (effectAssets == null)
            {
                return;
            }
            Transform root = GetEffectRoot();
            foreach (KeyValuePair<string, GameObject> asset in effectAssets)
            {
                m_effectAssetNames.Add(asset.Key);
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
                m_effectObjects.Add(effectObject);
            }
        }

        protected void DestroyEffectObjects()
        {
            foreach (GameObject effectObject in m_effectObjects)
            {
                if (effectObject != null)
                {
                    Object.Destroy(effectObject);
                }
            }
            m_effectObjects.Clear();
            ReleaseEffectAssets();
        }

        protected void ReleaseEffectAssets()
        {
            ShipEffectController effectCtrl = m_ownerShip != null ? m_ownerShip.GetShipEffectCtrl() : null;
            if (effectCtrl != null && m_effectAssetNames.Count > 0)
            {
                effectCtrl.ReleaseAssets(m_effectAssetNames);
            }
            m_effectAssetNames.Clear();
        }

        protected void SetEffectObjectsActive(bool isActive)
        {
            foreach (GameObject effectObject in m_effectObjects)
            {
                if (effectObject != null)
                {
                    effectObject.SetActive(isActive);
                }
            }
        }

        protected Transform GetEffectRoot()
        {
            return m_ownerShip != null ? m_ownerShip.transform : null;
        }
    }
}
