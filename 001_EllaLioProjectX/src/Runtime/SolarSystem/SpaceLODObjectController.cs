using UnityEngine;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    /// <summary>
    /// A space object whose model is switched by level of detail. After the model is built the
    /// subclass adds its LOD dispatch (CreateLODDispatch), which picks the level from the camera
    /// distance within the fixed limits set by SetFixedMinMaxLODLevel.
    /// </summary>
    public abstract class SpaceLODObjectController : SpaceObjectControllerBase
    {
        protected ControllerLODDispatchBase m_LODDispatch;

        protected int m_fixedMaxLODLevel = (int)LODPropDefine.LODLevel.Nothing;
        protected int m_fixedMinLODLevel = (int)LODPropDefine.LODLevel.FullMesh;

        /// <summary>
        /// Pins the LOD levels the dispatch may choose; equal values fix one level. Call before
        /// Create.
        /// </summary>
        public void SetFixedMinMaxLODLevel(int minLODLevel, int maxLODLevel)
        {
            m_fixedMinLODLevel = minLODLevel;
            m_fixedMaxLODLevel = maxLODLevel;
        }

        /// <summary>
        /// Adds the LOD dispatch to the model; null when the model is missing.
        /// </summary>
        protected abstract ControllerLODDispatchBase CreateLODDispatch();

        protected override void OnCreateInternal()
        {
            m_LODDispatch = CreateLODDispatch();
            if (m_LODDispatch == null)
            {
                Debug.LogError(string.Format("SpaceLODObjectController: {0} has no LOD dispatch", name));
                return;
            }
            m_LODDispatch.BindFields();
            m_LODDispatch.InitLODDispatch(m_clientSpaceObject, m_dynamicAssetProvider, m_camera, m_fixedMaxLODLevel, m_fixedMinLODLevel);
        }

        /// <summary>
        /// Asks the dispatch to choose the level for the current camera distance now.
        /// </summary>
        public void ComputeLODLevel()
        {
            if (m_LODDispatch != null)
            {
                m_LODDispatch.ComputeLODLevel();
            }
        }

        /// <summary>
        /// Switches the model to the given level now, clamped into the fixed limits.
        /// </summary>
        public void SetLODLevel(int LODLevel)
        {
            if (m_LODDispatch != null)
            {
                m_LODDispatch.SetLODLevel(LODLevel);
            }
        }

        public override void Release()
        {
            if (m_LODDispatch != null)
            {
                m_LODDispatch.Release();
            }
            base.Release();
        }
    }
}
