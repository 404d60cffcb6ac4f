using EllaLio.ZendaNex.Runtime;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    /// <summary>
    /// An effect played at a weapon slot (muzzle flash, charge glow), pooled by SpaceEffectManager
    /// by its asset. It is shown for its lifetime at the LOD level of its ship; at LOD Nothing it
    /// is not shown at all.
    /// </summary>
    public class SlotEffectObject
    {
        public GameObject m_effectAsset;
        public GameObject m_effectObject;
        public CRIAudioSourceHelperImpl m_audioHelper;
        public BulletTargetProviderWarpper m_target;

        protected int m_LODLevel;
        protected float m_effectLifeTime;

        public void SetLODLevel(int LODLevel)
        {
            m_LODLevel = LODLevel;
        }

        public void SetScale(float scale)
        {
            if (m_effectObject != null)
            {
                m_effectObject.transform.localScale = Vector3.one * scale;
            }
        }

        /// <summary>
        /// Seconds the effect plays; zero or less keeps the durations of its particle systems.
        /// </summary>
        public void SetEffectLifeTime(float lifeTime)
        {
            m_effectLifeTime = lifeTime;
        }

        public void PlayEffect()
        {
            if (m_effectObject == null)
            {
                return;
            }
            bool isVisible = m_LODLevel < (int)LODPropDefine.LODLevel.Nothing;
            m_effectObject.SetActive(isVisible);
            if (!isVisible)
            {
                return;
            }
            foreach (ParticleSystem ps in m_effectObject.GetComponentsInChildren<ParticleSystem>(true))
            {
                if (m_effectLifeTime > 0 && !ps.main.loop)
                {
                    ParticleSystem.MainModule main = ps.main;
                    main.duration = m_effectLifeTime;
                }
                ps.Play();
            }
        }

        /// <summary>
        /// Readies the effect for the pool: hidden and without a target.
        /// </summary>
        public void Reset()
        {
            m_target = null;
            m_effectLifeTime = 0;
            if (m_effectObject != null)
            {
                m_effectObject.SetActive(false);
            }
        }

        public void Destory()
        {
            if (m_effectObject != null)
            {
                Object.Destroy(m_effectObject);
                m_effectObject = null;
            }
            m_effectAsset = null;
            m_audioHelper = null;
            m_target = null;
        }
    }
}
