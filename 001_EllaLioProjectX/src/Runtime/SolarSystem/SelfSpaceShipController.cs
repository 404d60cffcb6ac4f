using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.ClientSolarSystemNs;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    /// <summary>
    /// Player-owned ship controller built on SpaceShipController. On top of the base prefab it
    /// creates three runtime children: an audio object, a jump tunnel and space dust. Each move
    /// update it watches jump and speed changes to drive the jump animation, the tunnel visuals and
    /// the warp tunnel events.
    /// </summary>
    public class SelfSpaceShipController : SpaceShipController
    {
        #region prefab field bind
        /// <summary>
        /// The bind path matches the name that CreateJumpingTunnelObject gives the instance it
        /// parents under this object. UpdateShipMoveState uses this field on every call without a
        /// null check.
        /// </summary>
        [AutoBind("./JumpingTunnelObj", AutoBindAttribute.InitState.NotInit, false)]
        protected JumpingTunnelController m_jumpingTunnelCtrl;

        [AutoBind("./SpaceDustObj", AutoBindAttribute.InitState.NotInit, false)]
        protected SpaceDustController m_spaceDustCtrl;
        #endregion
        
        /// <summary>
        /// Holds the isJumping value from the previous UpdateShipMoveState call, so the jump
        /// animation is started or stopped only when the value changes.
        /// </summary>
        private bool m_isInJumpState;
        /// <summary>
        /// Holds the speed from the previous UpdateShipMoveState call, so a threshold crossing
        /// between two consecutive updates can be detected.
        /// </summary>
        private double m_currSpeed;

        public override bool Create(ClientSpaceObject clientObj, IDynamicAssetProvider dynamicAssetProvider, bool initActive = true, Camera camera = null)
        {
            // When the base creation fails, the failure is logged and false is returned without
            // any further setup.
            if (!base.Create(clientObj, dynamicAssetProvider, initActive, camera))
            {
                Debug.LogError("SelfSpaceShipController.Create failed!");
                return false;
            }
            
            return true;
        }
        
        protected override ControllerLODDispatchBase CreateLODDispatch()
        {
            // The dispatch component is resolved by type name and added to m_shipRoot. The cast
            // below assumes the added component derives from SpaceShipControllerLODDispatch.
            var ctrlBase =
                PrefabControllerBase.AddControllerToGameObject(m_shipRoot, "./",
                    new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.SolarSystem.SelfSpaceShipControllerLODDispatch"),
                    "SelfSpaceShipControllerLODDispatch");

            // Both weapon effect descriptions are passed to the dispatch before it is returned, so
            // the dispatch already has them when the caller receives it.
            var lodDispatch = ctrlBase as SpaceShipControllerLODDispatch;
            lodDispatch.SetShipNormalWeaponEffectDesc(this.m_normalWeaponEffectDesc);
            lodDispatch.SetShipSuperWeaponEffectDesc(this.m_superWeaponEffectDesc);
            
            return ctrlBase as ControllerLODDispatchBase;
        }
        
        protected override void InitSpaceObjectPrefab()
        {
            // The base prefab is initialised first, and only then are the three extra child
            // objects created under this object.
            base.InitSpaceObjectPrefab();

            CreateShipAudioComponent();
            CreateJumpingTunnelObject();
            CreateSpaceDustObject();
        }

        protected void CreateShipAudioComponent()
        {
            // ClientSpaceObject here resolves to the property at the end of the class, so the
            // asset path comes from the ClientSelfPlayerSpaceShip cast. A null asset means no
            // audio object is created.
            var audioRes = AllocAsset<GameObject>(ClientSpaceObject.GetShipAudioAssetPath());
            if (audioRes != null)
            {
                // attention：ShipAudioComponent对象此时是没有父对象, 但是我们要让它成为模型对象的子对象. 所以此时不能Instantiate到模型对象下
                var go = UnityEngine.Object.Instantiate(audioRes);
                // Passing false to SetParent keeps the prefab's local position and rotation
                // relative to the ship rather than its world pose.
                go.name = "ShipAudioComponent";
                //挂点
                go.transform.SetParent(this.transform, false);
            }
        }

        protected void CreateJumpingTunnelObject()
        {
            var asset = this.AllocAsset<GameObject>(ClientSpaceObject.GetJumpingTunnelAssetPath());
            if (asset != null)
            {
                // attention：JumpingTunnelObj对象此时是没有父对象, 但是我们要让它成为模型对象的子对象. 所以此时不能Instantiate到模型对象下
                var go = UnityEngine.Object.Instantiate(asset);
                go.name = "JumpingTunnelObj";
                // Parenting with false keeps the prefab's local pose. The object starts inactive,
                // and UpdateShipMoveState switches it on only while jumping.
                go.transform.SetParent(this.gameObject.transform, false);
                go.SetActive(false);
                
                // The controller type is loaded by name at runtime. BindFields then resolves the
                // controller's bound fields against the freshly created object.
                var ctrlType = EllaLio.ZendaNex.Runtime.ClassLoader.Instance.LoadType(new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.SolarSystem.JumpingTunnelController"));
                var ctrl = go.AddComponent(ctrlType) as JumpingTunnelController;
                ctrl.BindFields();
            }
        }

        protected void CreateSpaceDustObject()
        {
            var asset = this.AllocAsset<GameObject>(ClientSpaceObject.GetSpaceDustAssetPath());
            if (asset != null)
            {
                // attention：SpaceDustObj对象此时是没有父对象, 但是我们要让它成为模型对象的子对象. 所以此时不能Instantiate到模型对象下
                var go = UnityEngine.Object.Instantiate(asset);
                go.name = "SpaceDustObj";
                go.transform.SetParent(this.gameObject.transform, false);
                // The dust sits at the ship's origin. Turning it 180 degrees about Y makes its
                // local forward point opposite to the ship's forward.
                go.transform.localPosition = Vector3.zero;
                go.transform.localRotation = Quaternion.Euler(new Vector3(0.0f, 180.0f, 0.0f));

                // The dust controller is added by type name, like the tunnel controller, but no
                // BindFields call is made here.
                var ctrlType = EllaLio.ZendaNex.Runtime.ClassLoader.Instance.LoadType(new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.SolarSystem.SpaceDustController"));
                go.AddComponent(ctrlType);
            }
        }

        /// <summary>
        /// Unlike the other create methods, this one loads through the caller's provider instead of
        /// AllocAsset. A null asset creates nothing, and the instance is placed at the ship's
        /// origin.
        /// </summary>
        public void CreateReflectionProbe(string resPath, IDynamicAssetProvider dynamicAssetProvider)
        {
            var asset = dynamicAssetProvider.AllocDynamicAsset<GameObject>(resPath);
            if (asset != null)
            {
                // 反射效果的资源对象没有父对象, 因此这里需要把它挂点到当前的SpaceShip下面
                var go = UnityEngine.Object.Instantiate(asset);
                go.name = "ReflectionProbe";
                go.transform.SetParent(this.gameObject.transform, false);
                go.transform.localPosition = Vector3.zero;
            }
        }

        protected void OnSelfShipEnterJumpState()
        {
            // Sets the jump animator parameter to true. The paired leave method below sets it back
            // to false.
            StartPlayShipAnimation(ShipAnimatorParam_Jump, true);
        }

        protected void OnSelfShipLeaveJumpState()
        {
            StartPlayShipAnimation(ShipAnimatorParam_Jump, false);
        }
        
        /// <summary>
        /// Runs the base update first, then jump transitions, tunnel visibility and warp events,
        /// then records the speed, and finally updates the dust.
        /// </summary>
        public override void UpdateShipMoveState(Vector3 location, Vector3 rotation, double currSpeed, double currMaxSpeed, double defaultMaxSpeed,
            double jumpMaxSpeed, bool isJumping, bool isBooster, bool isGridChanged)
        {
            base.UpdateShipMoveState(location, rotation, currSpeed, currMaxSpeed, defaultMaxSpeed, jumpMaxSpeed, isJumping, isBooster, isGridChanged);

            // Runs only on a change. For example, a false-to-true change calls the enter method
            // once, and later calls that pass true again do nothing here.
            if (m_isInJumpState != isJumping)
            {
                if (!isJumping)
                {
                    OnSelfShipLeaveJumpState();
                }
                else
                {
                    OnSelfShipEnterJumpState();
                }
                m_isInJumpState = isJumping;
            }
            
            // The tunnel's active state follows isJumping on every call, independent of the
            // transition check above.
            UnityUtil.SetGameObjectActive(m_jumpingTunnelCtrl.gameObject, isJumping);
            if (isJumping)
            {
                m_jumpingTunnelCtrl.UpdateJumpingTunnelWithSpeedValue(currSpeed, jumpMaxSpeed);

                // Uses strict comparisons between the previous and current speed. A previous speed
                // of 4000 and a current speed of 6000 raises the enter event, but a previous speed
                // of exactly 5000 does not. The leave event fires only when speed drops from above
                // 15000000000 to below it.
                if (m_currSpeed < 5000 && currSpeed > 5000)
                {
                    if (this.EventOnEnterWarpTunnelState != null)
                    {
                        this.EventOnEnterWarpTunnelState();
                    }
                }
                else if (m_currSpeed > 15000000000 && currSpeed < 15000000000)
                {
                    if (this.EventOnLeaveWarpTunnelState != null)
                    {
                        this.EventOnLeaveWarpTunnelState();
                    }
                }
            }

            // Recorded on every call, including calls where the ship is not jumping. A speed
            // crossing that happens before jumping starts therefore never raises an event later.
            m_currSpeed = currSpeed;

            // 星尘
            m_spaceDustCtrl.UpdateSpaceDust(currSpeed, currMaxSpeed, defaultMaxSpeed, jumpMaxSpeed, isJumping, isBooster);
        }
        
        protected override Vector3 GetLocalTargetAimPointForHit()
        {
            // The aim point comes from the current self LOD controller; for LOD1 and LOD2 that is
            // Vector3.zero.
            return LODDispatch.CurrSelfSpaceShipLODCtrl.GetLocalTargetAimPointForHit();
        }

        protected override void GetLocalHitPoint(Vector3 worldBulletLocation, Vector3 localAimPoint, bool isHit, out Vector3 localHitPoint, out Vector3 localHitPointNormal,
            out bool isHitOnShield)
        {
            // A current shield above zero routes the hit to the shield controller and sets
            // isHitOnShield. A shield of zero or below routes the hit to the hull LOD controller
            // instead.
            var ship = this.m_clientSpaceObject as ClientSpaceShip;
            
            if (ship.GetLBBasicCtx().GetCurrShield() > 0)
            {
                isHitOnShield = true;
                LODDispatch.CurrLODController.GetShipShieldController().GetLocalHitPoint(worldBulletLocation, localAimPoint, isHit, out localHitPoint, out localHitPointNormal);
            }
            else
            {
                isHitOnShield = false;
                LODDispatch.CurrSelfSpaceShipLODCtrl.GetLocalHitPoint(worldBulletLocation, localAimPoint, isHit, out localHitPoint, out localHitPointNormal);
            }
        }
        
        #region const define
        // 状态枚举与事件定义
        public event Action EventOnEnterWarpTunnelState;
        public event Action EventOnLeaveWarpTunnelState;
        #endregion

        #region property
        /// <summary>
        /// The as cast yields null when the stored dispatch is not a
        /// SelfSpaceShipControllerLODDispatch.
        /// </summary>
        protected SelfSpaceShipControllerLODDispatch LODDispatch
        {
            get { return m_LODDispatch as SelfSpaceShipControllerLODDispatch; }
        }

        /// <summary>
        /// This property shares its name with a type, and the asset-path calls in the create
        /// methods go through it.
        /// </summary>
        public ClientSelfPlayerSpaceShip ClientSpaceObject
        {
            get { return this.m_clientSpaceObject as ClientSelfPlayerSpaceShip;}
        }
        #endregion
    }

    /// <summary>
    /// Highest-detail LOD. It picks aim and hit points from the rough grid mesh found through
    /// PrefabShipDesc, and runs penetration raycasts against that grid's MeshCollider.
    /// </summary>
    public class SelfSpaceShipLOD0Controller : SelfSpaceShipLODController
    {
        /// <summary>
        /// These three are filled together on the first GetLocalHitPoint call that gets past the
        /// null checks, and are reused afterwards. Unity's Mesh.vertices and Mesh.normals return
        /// copies, so caching them avoids copying the arrays on every hit.
        /// </summary>
        protected Mesh m_toughGridMesh;
        protected Vector3[] m_toughGridVectors;
        protected Vector3[] m_toughGridNormals;

        public override Vector3 GetLocalTargetAimPointForHit()
        {
            // When the description or its rough grid is missing, the local origin is returned as
            // the aim point.
            var desc = GetPrefabShipDesc();
            if (desc == null || desc.m_shipRoughGrid == null)
            {
                return Vector3.zero;
            }

            var mesh = desc.m_shipRoughGrid.GetComponent<MeshFilter>().sharedMesh;
            // Random.Range with ints excludes the maximum. With 10 vertices the index falls in 0
            // to 8, so the last vertex is never chosen.
            var aimPoint = mesh.vertices[UnityEngine.Random.Range(0, mesh.vertexCount - 1 )];
            return aimPoint;
        }
        
        public override void GetLocalHitPoint(Vector3 worldBulletLocation, Vector3 localAimPoint, bool isHit, out Vector3 localHitPoint, out Vector3 localHitPointNormal)
        {
	        var desc = GetPrefabShipDesc();
            if (desc == null || desc.m_shipRoughGrid == null)
            {
                localHitPoint = Vector3.zero;
                localHitPointNormal = Vector3.up;
                
                return;
            }

            // The mesh is fetched only once, searching children including inactive ones. Later
            // changes to the description do not refresh the cache.
            if (this.m_toughGridMesh == null)
            {
	            this.m_toughGridMesh = desc.m_shipRoughGrid.GetComponentInChildren<MeshFilter>(true).sharedMesh;
	            this.m_toughGridVectors = this.m_toughGridMesh.vertices;
	            this.m_toughGridNormals = this.m_toughGridMesh.normals;
            }

            // The bullet position is turned into a local direction from the ship's origin. Every
            // vertex whose normal has a non-negative dot product with that direction is kept, and
            // one of them is chosen at random. With the bullet on +X, a normal of (0.6,0.8,0)
            // gives 0.6 and is kept, while (-1,0,0) gives -1 and is dropped.
            if (isHit)
            {
	            List<int> list = new List<int>();
	            var local = base.gameObject.transform.InverseTransformPoint(worldBulletLocation);
	            Vector3 normalized = local.normalized;
	            for (int i = 0; i < this.m_toughGridMesh.vertexCount; i++)
	            {
		            if (Vector3.Dot(normalized, this.m_toughGridNormals[i]) >= 0f)
		            {
			            list.Add(i);
		            }
	            }
	            
	            localHitPoint = this.m_toughGridVectors[list[UnityEngine.Random.Range(0, list.Count)]];
	            // The returned normal is always up, not the chosen vertex's own normal.
	            localHitPointNormal = Vector3.up;
            }
            else
            {
	            // For a miss the point comes from the shared utility, using m_shipRadius as set
	            // through SetShipRadius.
	            localHitPoint = SpaceObjectUtil.GetLocalHitPointWhenBulletHitMiss(worldBulletLocation, this.transform, m_shipRadius);
                localHitPointNormal = Vector3.up;
            }
        }

        public override bool GetLocalHitPointAfterPenetration(Vector3 worldBulletLocation, Vector3 localAimPoint, bool isHit, out Vector3 localHitPoint,
	        out Vector3 localHitPointNormal, out Vector3 localHitPointAfterPenetration, out Vector3 localHitPointNormalAfterPenetration)
        {
        	// Defaults are set first, so every early return leaves a zero point and an up normal
        	// in all four outputs.
        	localHitPoint = Vector3.zero;
            localHitPointNormal = Vector3.up; 
            
            localHitPointAfterPenetration = localHitPoint;
            localHitPointNormalAfterPenetration = localHitPointNormal;
            
            var desc = GetPrefabShipDesc();
            if (desc == null || desc.m_shipRoughGrid == null)
            {
		        return false;
            }

            // Penetration needs a MeshCollider on the rough grid object itself; without one the
            // error is logged and false is returned.
            var meshCollider = desc.m_shipRoughGrid.GetComponent<MeshCollider>();
            if (meshCollider == null)
            {
	            Debug.LogError("SelfSpaceShipLOD0Controller.GetLocalHitPointAfterPenetration failed, ship meshCollider can not be found!");
	            return false;
            }
            
            if (isHit)
            {
	            // Both rays run along the line from the bullet through the ship's centre. With the
	            // ship at the origin and the bullet at (0,0,-50), the direction is (0,0,1). The
	            // first ray starts at (0,0,-200) heading +Z and hits the entry surface; the second
	            // starts at (0,0,200) heading -Z and hits the exit surface.
	            Vector3 dir0 = (base.gameObject.transform.position - worldBulletLocation);
	            Vector3 normalized = dir0.normalized;
	            var startPos = base.gameObject.transform.position + -normalized * 200f;

	            var ray = new Ray(startPos, normalized);
	            
	            RaycastHit raycastHit;
	            // With a 200-unit offset and a 400-unit cast, only collider surface within 200
	            // units of the centre along the line can be found.
	            var hit = meshCollider.Raycast(ray, out raycastHit, 400);
	            if (!hit)
	            {
		            return false;
	            }
	            
	            // Both the point and the normal are converted into this object's local space
	            // before being returned.
	            localHitPoint = base.gameObject.transform.InverseTransformPoint(raycastHit.point);
	            localHitPointNormal = base.gameObject.transform.InverseTransformDirection(raycastHit.normal);
	            startPos = (base.gameObject.transform.position + normalized * 200f);
	            
	            var ray2 = new Ray(startPos, -normalized);
	            RaycastHit raycastHit2;
	            hit = meshCollider.Raycast(ray2, out raycastHit2, 400);
	            if (!hit)
	            {
		            return false;
	            }
	            
	            localHitPointAfterPenetration =
		            (base.gameObject.transform.InverseTransformPoint(raycastHit2.point));
	            localHitPointNormalAfterPenetration = base.gameObject.transform.InverseTransformDirection(raycastHit2.normal);

	            return true;
            }

            // A miss fills only the entry point and still returns false. The penetration outputs
            // keep the zero point and up normal set at the start.
            localHitPoint = SpaceObjectUtil.GetLocalHitPointWhenBulletHitMiss(worldBulletLocation, this.transform, m_shipRadius);
            
            return false;
        }

        protected override PrefabShipDesc GetPrefabShipDesc()
        {
            // The lookup repeats on each call until m_shipBodyRoot is set and holds a
            // PrefabShipDesc; after that the cached value is returned.
            if (m_prefabShipDesc == null && m_shipBodyRoot != null)
            {
                m_prefabShipDesc = m_shipBodyRoot.GetComponent<PrefabShipDesc>();
            }

            return m_prefabShipDesc;
        }
    }
    
    /// <summary>
    /// Reduced LOD that returns zero aim and hit points with a zero normal. Penetration falls
    /// through to the base version, which returns false.
    /// </summary>
    public class SelfSpaceShipLOD1Controller : SelfSpaceShipLODController
    {
        public override Vector3 GetLocalTargetAimPointForHit()
        {
            return Vector3.zero;
        }
        
        public override void GetLocalHitPoint(Vector3 worldBulletLocation, Vector3 localAimPoint, bool isHit, out Vector3 localHitPoint, out Vector3 localHitPointNormal)
        {
            localHitPoint = Vector3.zero;
            localHitPointNormal = Vector3.zero;
        }

        protected override PrefabShipDesc GetPrefabShipDesc()
        {
            if (m_prefabShipDesc == null && m_shipBodyRoot != null)
            {
                m_prefabShipDesc = m_shipBodyRoot.GetComponent<PrefabShipDesc>();
            }
            
            return m_prefabShipDesc;
        }
    }
    
    /// <summary>
    /// Lowest LOD, which keeps every base default.
    /// </summary>
    public class SelfSpaceShipLOD2Controller : SelfSpaceShipLODController
    {
    }
    
    /// <summary>
    /// Base class for the self-ship LOD controllers. It holds the bound body root, the cached
    /// prefab description and the ship radius, and provides zero/false defaults for the hit
    /// queries.
    /// </summary>
    public class SelfSpaceShipLODController : PrefabControllerBase
    {
        protected PrefabShipDesc m_prefabShipDesc;

        /// <summary>
        /// Bound to "./", which is this controller's own game object.
        /// </summary>
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_shipBodyRoot;

        /// <summary>
        /// Stays 0 until SetShipRadius is called; LOD0's miss paths pass it to the shared utility.
        /// </summary>
        protected float m_shipRadius;
        
        /// <summary>
        /// 基类不应该包含逻辑代码, 此方法只是为了方便 GetLocalHitPoint 相关方法的通用实现而做出的妥协
        /// </summary>
        protected virtual PrefabShipDesc GetPrefabShipDesc()
        {
            // The base class never fills the field itself; the LOD0 and LOD1 overrides fill it
            // lazily from m_shipBodyRoot.
            return m_prefabShipDesc;
        }
        
        #region 逻辑     
        public virtual Vector3 GetLocalTargetAimPointForHit()
        {
            return Vector3.zero;
        }

        public virtual void GetLocalHitPoint(Vector3 worldBulletLocation, Vector3 localAimPoint, bool isHit, out Vector3 localHitPoint, out Vector3 localHitPointNormal)
        {
            localHitPoint = Vector3.zero;
            localHitPointNormal = Vector3.zero;
        }

        public virtual bool GetLocalHitPointAfterPenetration(
            Vector3 worldBulletLocation, Vector3 localAimPoint, bool isHit, out Vector3 localHitPoint, out Vector3 localHitPointNormal,
            out Vector3 localHitPointAfterPenetration, out Vector3 localHitPointNormalAfterPenetration)
        {
            localHitPoint = Vector3.zero;
            localHitPointNormal = Vector3.zero;
            
            localHitPointAfterPenetration = Vector3.zero;
            localHitPointNormalAfterPenetration = Vector3.zero;

            // Returning false signals that no penetration points were computed, with all outputs
            // zero.
            return false;
        }

        
        /// <summary>
        /// SetShipRadius - 设置飞船半径
        /// </summary>
        /// <param name="shipRadius">飞船半径</param>
        public void SetShipRadius(float shipRadius)
        {
            m_shipRadius = shipRadius;
        }
        
        /// <summary>
        /// GetShipRadius - 获取飞船半径
        /// </summary>
        public float GetShipRadius()
        {
            return m_shipRadius;
        }
        #endregion
    }
}
