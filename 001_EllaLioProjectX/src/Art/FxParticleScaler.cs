/*
 * Compensates mesh-mode particle systems for the scale of their transform hierarchy. StartScale
 * divides each start size multiplier by the combined x scale and caches the child particle
 * systems, including inactive ones, on its first call. ResetScale multiplies the value back, and
 * does nothing until that cache exists, so StartScale must run first.
 */
using UnityEngine;

namespace EllaLio.ProjectX.Art
{
    public class FxParticleScaler : MonoBehaviour
    {
        protected ParticleSystem[] m_particleSystems = null;
        
        public void StartScale()
        {
            if (null == m_particleSystems)
            {
                m_particleSystems = gameObject.GetComponentsInChildren<ParticleSystem>(true);
            }
            if (null != m_particleSystems)
            {
                // With its own x scale at 1 under a parent at 2, the factor is 2, so a multiplier
                // of 1 becomes 0.5.
                var _scale = GetHierarchyScale(gameObject.transform);
                foreach (var _particle in m_particleSystems)
                {
                    var _mainModule = _particle.main;
                    // Only systems in Hierarchy scaling mode that are rendered as meshes are
                    // changed.
                    if (_mainModule.scalingMode == ParticleSystemScalingMode.Hierarchy)
                    {
                        var _particleRenderer = _particle.GetComponent<ParticleSystemRenderer>();
                        if (_particleRenderer && _particleRenderer.renderMode == ParticleSystemRenderMode.Mesh)
                        {
                            // The main module is a struct view onto the particle system, so
                            // writing through this copy changes the system itself.
                            var _targetModule = _particle.main;
                            _targetModule.startSizeMultiplier = _particle.main.startSizeMultiplier/_scale;
                        }
                    }
                }
            }
        }

        public void ResetScale()
        {
            if (null == m_particleSystems)
            {
                return ;
            }
            // The original size comes back only if the hierarchy scale is the same as when
            // StartScale ran.
            var _scale = GetHierarchyScale(gameObject.transform);
            foreach (var _particle in m_particleSystems)
            {
                var _mainModule = _particle.main;
                if (_mainModule.scalingMode == ParticleSystemScalingMode.Hierarchy)
                {
                    var _particleRenderer = _particle.GetComponent<ParticleSystemRenderer>();
                    if (_particleRenderer && _particleRenderer.renderMode == ParticleSystemRenderMode.Mesh)
                    {
                        var _targetModule = _particle.main;
                        _targetModule.startSizeMultiplier = _particle.main.startSizeMultiplier*_scale;
                    }
                }
            }
        }

        /// <summary>
        /// Multiplies localScale.x up to the root and ignores y and z; the null parent above the
        /// root contributes 1.
        /// </summary>
        private float GetHierarchyScale(Transform go)
        {
            if (null == go)
            {
                return 1f;
            }
            var _localScale = go.localScale;
            return _localScale.x * GetHierarchyScale(go.parent);
        }
    }
}
