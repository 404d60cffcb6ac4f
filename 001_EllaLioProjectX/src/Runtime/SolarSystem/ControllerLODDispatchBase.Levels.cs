using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    /// <summary>
    /// The per-object-type part of the LOD dispatch: which controllers each level's object gets,
    /// the name of each level's prefab in the resource container, and the level roots.
    /// </summary>
    public abstract partial class ControllerLODDispatchBase
    {
        private const string LODPrefabNameFormat = "LOD{0}Asset";
        private const string LODRootNameFormat = "LOD{0}Root";

        /// <summary>
        /// Controllers added to the level's object; the first is its ILODController.
        /// </summary>
        protected abstract IEnumerable<ControllerDesc> GetLODCtrlsDesc(int LODLevel);

        protected IEnumerable<ControllerDesc> LOD0CtrlsDesc
        {
            get { return GetLODCtrlsDesc(0); }
        }

        protected IEnumerable<ControllerDesc> LOD1CtrlsDesc
        {
            get { return GetLODCtrlsDesc(1); }
        }

        protected IEnumerable<ControllerDesc> LOD2CtrlsDesc
        {
            get { return GetLODCtrlsDesc(2); }
        }

        /// <summary>
        /// A controller of this assembly's solar system namespace, on the level object's root.
        /// </summary>
        protected static ControllerDesc CreateCtrlDesc(string typeName, string ctrlName)
        {
            return new ControllerDesc()
            {
                m_attachPath = "./",
                m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.SolarSystem." + typeName),
                m_ctrlName = ctrlName
            };
        }

        /// <summary>
        /// The name of the level's prefab in the object's resource container, e.g. "LOD0Asset".
        /// </summary>
        protected virtual string GetLODObjectPrefabNameByLODLevel(int LODLevel)
        {
            return string.Format(LODPrefabNameFormat, LODLevel);
        }

        /// <summary>
        /// Makes the missing level roots. They wait under the unused node until their level is
        /// shown.
        /// </summary>
        protected void InitAllLODRoot()
        {
            if (m_LOD0Root == null)
            {
                m_LOD0Root = CreateLODRoot((int)LODPropDefine.LODLevel.FullMesh);
            }
            if (m_LOD1Root == null)
            {
                m_LOD1Root = CreateLODRoot((int)LODPropDefine.LODLevel.LowMesh);
            }
            if (m_LOD2Root == null)
            {
                m_LOD2Root = CreateLODRoot((int)LODPropDefine.LODLevel.Nothing);
            }
        }

        private GameObject CreateLODRoot(int LODLevel)
        {
            var root = new GameObject(string.Format(LODRootNameFormat, LODLevel));
            root.layer = gameObject.layer;
            root.transform.SetParent(GetUnusedLODRoot(), false);
            return root;
        }

        /// <summary>
        /// Hands the level controller the object it shows.
        /// </summary>
        protected virtual void InitLODController(ILODController lodController)
        {
            if (lodController == null)
            {
                Debug.LogError(string.Format("InitLODController: {0} has no LOD controller", name));
                return;
            }
            lodController.Create(m_clientSpaceObject, m_dynamicAssetProvider, m_camera);
        }
    }
}
