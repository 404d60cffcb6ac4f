/*
 * Manages level-of-detail switching for a space object by keeping one root GameObject per level
 * and one lazily created ILODController per level. After InitLODDispatch attaches a LODSwitcher
 * and subscribes to its level-change event, each reported level goes through SetLODLevel.
 * SetLODLevel clamps the level, parks the old level's root under a hidden node, and moves the new
 * root under this transform. It then creates that level's object and controllers on first use and
 * hands state from the outgoing controller to the incoming one. The shared lists m_LODCtrlDescs
 * and m_cacheCtrls are scratch buffers that are overwritten on every creation call.
 */
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.ClientSolarSystemNs;
using SimpleLOD;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    public partial class ControllerLODDispatchBase : PrefabControllerBase
    {
        public GameObject m_LOD0Root;
        public GameObject m_LOD1Root;
        public GameObject m_LOD2Root;
        public Transform m_unusedLODRoot;

        protected LODSwitcher m_LODSwitcher;
        protected int m_currLODLevel = -1;

        protected ILODController m_currLODController;
        /// <summary>
        /// Indexed directly by LOD level, so it has one slot per level below NotExist; each slot
        /// stays null until SetLODLevel first switches to that level.
        /// </summary>
        protected ILODController[] m_LODCtrls = new ILODController[(int) LODPropDefine.LODLevel.NotExist];

        /// <summary>
        /// Reused buffers: each call to GetLODCtrlsDescByLODLevel or CreateLODController clears and
        /// refills them, so a returned list is only valid until the next call.
        /// </summary>
        protected List<ControllerDesc> m_LODCtrlDescs = new List<ControllerDesc>();
        protected List<PrefabControllerBase> m_cacheCtrls = new List<PrefabControllerBase>();

        protected ClientSpaceObject m_clientSpaceObject;
        protected Camera m_camera;
        protected IDynamicAssetProvider m_dynamicAssetProvider;

        protected int m_fixedMaxLODLevel;
        protected int m_fixedMinLODLevel;

        private const string UnusedNode = "UnusedNode";

        /// <summary>
        /// Must run before any level change, because it creates the LODSwitcher that drives
        /// OnLODLevelChanged and ComputeLODLevel. The handler is subscribed before Init runs, so
        /// any level the switcher reports during Init is already routed to SetLODLevel.
        /// </summary>
        public virtual void InitLODDispatch(ClientSpaceObject clientObject, IDynamicAssetProvider dynamicAssetProvider, Camera camera, int fixedMaxLODLevel = 2, int fixedMinLODLevel = 0)
        {
            m_clientSpaceObject = clientObject;
            m_dynamicAssetProvider = dynamicAssetProvider;
            m_camera = camera;
            m_fixedMaxLODLevel = fixedMaxLODLevel;
            m_fixedMinLODLevel = fixedMinLODLevel;
            LODSwitcherDesc lodSwitcherDesc = GetComponent<LODSwitcherDesc>();
            m_LODSwitcher = gameObject.AddComponent(
                ClassLoader.Instance.LoadType(new TypeDNName("Assembly-CSharp-firstpass@SimpleLOD.LODSwitcher"))) as LODSwitcher;
            m_LODSwitcher.EventLODLevelChanged += OnLODLevelChanged;
            m_LODSwitcher.Init(lodSwitcherDesc, camera);
            InitAllLODRoot();
        }

        /// <summary>
        /// Releases each controller created so far; levels that were never entered have null slots
        /// and are skipped.
        /// </summary>
        public void Release()
        {
            foreach (var lodCtrl in m_LODCtrls)
            {
                if (lodCtrl != null)
                {
                    lodCtrl.Release();
                }
            }
        }

        public void ComputeLODLevel()
        {
            if(m_LODSwitcher != null)
                m_LODSwitcher.ComputeLODLevel();
        }

        /// <summary>
        /// Does nothing if the clamped level equals the current one. On the first call
        /// m_currLODLevel is -1, which GetLODRootByLODLevel maps to m_LOD2Root, so that root is
        /// parked first and is moved back only if level 2 is the target.
        /// </summary>
        public void SetLODLevel(int LODLevel)
        {
            int suitableLODLevel = GetSuitableLODLevel(LODLevel);
            if(m_currLODLevel == suitableLODLevel)
                return;
            
            GetLODRootByLODLevel(m_currLODLevel).transform.SetParent(GetUnusedLODRoot());
            GetLODRootByLODLevel(suitableLODLevel).transform.SetParent(this.transform);

            // Raised before m_currLODLevel changes, so listeners receive the old level, which is
            // -1 on the very first switch.
            BeforeLODLevelChanged(m_currLODLevel);

            m_currLODLevel = suitableLODLevel;
            ILODController newCtrl = GetLODController(m_currLODLevel);
            if (newCtrl == null)
            {
                m_LODCtrls[m_currLODLevel] = CreateLODObject(m_currLODLevel);
                newCtrl = m_LODCtrls[m_currLODLevel];
            }
            
            // The outgoing controller's LeaveLODLevel result is passed to EnterLODLevel so
            // per-level state carries over; the first controller ever entered gets null.
            if(newCtrl != null && newCtrl != m_currLODController)
            {
                if (m_currLODController != null)
                {
                    object customState = m_currLODController.LeaveLODLevel();
                    newCtrl.EnterLODLevel(customState);
                    m_currLODController = newCtrl;
                }
                else
                {
                    newCtrl.EnterLODLevel(null);
                    m_currLODController = newCtrl;
                }
            
            }

            PostLODLevelChanged(m_currLODLevel);
        }

        public int GetCurrLODLevel()
        {
            return m_currLODLevel;
        }

        /// <summary>
        /// Clamps the request into [GetMinLODLevel, GetMaxLODLevel]; for example, when the minimum
        /// is 1, a request for 0 becomes 1.
        /// </summary>
        protected int GetSuitableLODLevel(int LODLevel)
        {
            int minLODLevel = GetMinLODLevel();
            int maxLODLevel = GetMaxLODLevel();
            if (LODLevel < minLODLevel)
            {
                return minLODLevel;
            }
            if (LODLevel > maxLODLevel)
            {
                return maxLODLevel;
            }
            return LODLevel;
        }

        /// <summary>
        /// Returns null for out-of-range levels such as the initial -1 instead of indexing outside
        /// the array.
        /// </summary>
        public ILODController GetLODController(int LODLevel)
        {
            if (LODLevel < (int)LODPropDefine.LODLevel.NotExist && LODLevel >= 0)
            {
                return m_LODCtrls[LODLevel];
            }
            return null;
        }

        /// <summary>
        /// Falls back to an empty GameObject when no prefab is found. Passing false to SetParent
        /// keeps the prefab's local transform relative to the level root.
        /// </summary>
        public ILODController CreateLODObject(int LODLevel)
        {
            GameObject prefab = GetLODPrefab(LODLevel);
            GameObject LODGameObject = null != prefab ? Instantiate(prefab) : new GameObject();
            LODGameObject.transform.SetParent(GetLODRootByLODLevel(LODLevel).transform, false);
            LODGameObject.name = GetLODGameObjectName();
            ILODController lodController = CreateLODController(LODGameObject, LODLevel);
            InitLODController(lodController);
            return lodController;
        }

        protected virtual GameObject GetLODPrefab(int LODLevel)
        {
            return GetAssetInContainer<GameObject>(GetLODObjectPrefabNameByLODLevel(LODLevel));
        }

        /// <summary>
        /// Any level other than FullMesh or LowMesh, including -1, resolves to m_LOD2Root.
        /// </summary>
        protected GameObject GetLODRootByLODLevel(int LODLevel)
        {
            if (LODLevel == (int) LODPropDefine.LODLevel.FullMesh)
            {
                return m_LOD0Root;
            }
            if (LODLevel == (int) LODPropDefine.LODLevel.LowMesh)
            {
                return m_LOD1Root;
            }
            return m_LOD2Root;
        }

        protected virtual string GetLODGameObjectName()
        {
            return "SpaceObjectBodyRoot";
        }

        /// <summary>
        /// The first descriptor that yields a controller is taken as the level's ILODController, so
        /// its order in the list matters. If none yields one, null is returned.
        /// </summary>
        public virtual ILODController CreateLODController(GameObject LODGameObject, int LODLevel)
        {
            List<ControllerDesc> ctrlDescs = GetLODCtrlsDescByLODLevel(LODLevel);
            m_cacheCtrls.Clear();
            foreach (ControllerDesc ctrlDesc in ctrlDescs)
            {
                PrefabControllerBase ctrl = AddControllerToGameObject(LODGameObject, ctrlDesc.m_attachPath, ctrlDesc.m_ctrlTypeDNName, ctrlDesc.m_ctrlName);
                // Controllers that AddControllerToGameObject fails to create are left out, so a
                // later descriptor can become the returned one.
                if (ctrl != null)
                {
                    m_cacheCtrls.Add(ctrl);
                }
            }
            // BindFields runs only after all controllers for the level are attached, so a
            // controller can bind to its siblings.
            foreach (PrefabControllerBase cacheCtrl in m_cacheCtrls)
            {
                cacheCtrl.BindFields();
            }
            // If the first controller added does not implement ILODController, the cast yields
            // null even when other controllers were created.
            return m_cacheCtrls.Count > 0 ? m_cacheCtrls[0] as ILODController : null;
        }

        protected virtual List<ControllerDesc> GetLODCtrlsDescByLODLevel(int LODLevel)
        {
            m_LODCtrlDescs.Clear();
            if (LODLevel == (int)LODPropDefine.LODLevel.FullMesh)
            {
                m_LODCtrlDescs.AddRange(LOD0CtrlsDesc);
            }
            else if (LODLevel == (int)LODPropDefine.LODLevel.LowMesh)
            {
                m_LODCtrlDescs.AddRange(LOD1CtrlsDesc);
            }
            else
            {
                m_LODCtrlDescs.AddRange(LOD2CtrlsDesc);
            }

            return m_LODCtrlDescs;
        }

        /// <summary>
        /// Compares the raw level from the switcher; SetLODLevel compares again after clamping, so
        /// an out-of-range level that clamps to the current one also ends with no change.
        /// </summary>
        protected void OnLODLevelChanged(int LODLevel)
        {
            if (m_currLODLevel == LODLevel)
            {
                return;
            }
            SetLODLevel(LODLevel);
        }

        public event Action<int> EventOnBeforeLODLevelChanged;
        protected virtual void BeforeLODLevelChanged(int oldLODLevel)
        {
            if (EventOnBeforeLODLevelChanged != null)
            {
                EventOnBeforeLODLevelChanged(oldLODLevel);
            }
        }

        public event Action<int> EventOnPostLODLevelChanged;

        protected virtual void PostLODLevelChanged(int LODLevel)
        {
            if (EventOnPostLODLevelChanged != null)
            {
                EventOnPostLODLevelChanged(LODLevel);
            }
        }

        public int GetMaxLODLevel()
        {
            // The upper bound is the smaller of the configured maximum and LODLevel.Nothing.
            return Mathf.Min(m_fixedMaxLODLevel, (int)LODPropDefine.LODLevel.Nothing);
        }

        public int GetMinLODLevel()
        {
            return Mathf.Max(m_fixedMinLODLevel, (int)LODPropDefine.LODLevel.FullMesh);
        }

        /// <summary>
        /// Created lazily as an inactive child named UnusedNode. Because it is inactive, any LOD
        /// root parked under it is inactive in the hierarchy.
        /// </summary>
        protected Transform GetUnusedLODRoot()
        {
            if (null == m_unusedLODRoot)
            {
                var unusedLODRoot = new GameObject();
                unusedLODRoot.SetActive(false);
                m_unusedLODRoot = unusedLODRoot.transform;
                m_unusedLODRoot.transform.SetParent(this.transform, false);
                unusedLODRoot.name = UnusedNode;
            }
            return m_unusedLODRoot;
        }

        public virtual ILODController CurrLODController
        {
            get
            {
                return m_currLODController;
            }
        }
    }
}
