/*
 * Drives the scene view of one space ship. It builds the ship model from the client ship's art
 * resource, adds helper controllers for effects, buffs, movement and equipment, and passes most
 * visual and combat queries to the current LOD controller of the LOD dispatch. A cached animator
 * request records the last animation started, so that after an LOD switch the new model can replay
 * it. A per-frame Tick runs a delayed logic activation, expires the cached request, and ticks the
 * LOD controller and helper controllers. One destroy event is fired on release, on death and on a
 * low-speed jump. Bullets targeting the ship subscribe to it through the target provider
 * interfaces.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;
using EllaLio.ProjectX.ClientSolarSystemNs;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.Common;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Runtime.UI;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    /// <summary>
    /// Most members assume the LOD dispatch exists. Methods that check it return fallbacks such as
    /// null, zero vectors or 1.0 when it is missing, so callers must handle those values.
    /// </summary>
    public class SpaceShipController : SpaceLODObjectController, ISpaceShipController, IBulletTargetProvider, ISpaceTargetProvider
    {
        #region Ship AnimatorParam
        /// <summary>
        /// Animator parameter names shared with the LOD controllers. Rest is triggered on the old
        /// model before an LOD switch, and IsDead is set when the ship explodes.
        /// </summary>
        public static string ShipAnimatorParam_Rest = "RestAni";
        public static string ShipAnimatorParam_Jump = "JumpStart";
        public static string ShipAnimatorParam_SuperWeaponLaunch = "FightStart";
        public static string ShipAnimatorParam_IsDead = "IsDead";

        /// <summary>
        /// These two names, BlinkState and InvisibleState are the only non-empty names that
        /// IsLoopAnimation treats as one-shot. Each is therefore replayed at most once per LOD
        /// level.
        /// </summary>
        public static string ShipAnimatorParam_FakeJumpIn = "FakeJumpIn";
        public static string ShipAnimatorParam_FakeJumpOut = "FakeJumpOut";

        public static string ShipAnimatorParam_Custom0 = "Custom0";
        public static string ShipAnimatorParam_Custom1 = "Custom1";
        public static string ShipAnimatorParam_Custom2 = "Custom2";
        public static string ShipAnimatorParam_Custom3 = "Custom3";
        public static string ShipAnimatorParam_Custom4 = "Custom4";
        public static string ShipAnimatorParam_BlinkState = "BlinkState";
        public static string ShipAnimatorParam_InvisibleState = "InvisibleState";


        /// <summary>
        /// Remembers the last animator parameter requested for the ship. It also keeps one played
        /// flag per LOD level, and OnPostLODLevelChanged uses these to decide whether to replay the
        /// request on a newly created model.
        /// </summary>
        protected class CachedShipAnimatorStateInfo
        {
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            public bool IsNeedSetAnimatorState(int LODLevel)
            {
                // Looping requests are reapplied after every LOD switch, whatever the flags say.
                if (IsLoopAnimation())
                {
                    return true;
                }

                // One-shot requests replay only on LOD levels that have not yet played them.
                return m_LODAnimatorPlayedStates[LODLevel] == false;
            }

            public void Tick()
            {
                // DateTime.MinValue means no timeout is pending.
                if (AnimatorOutTime != DateTime.MinValue)
                {
                    // Once the ten-second window from OnStart has passed, every level is marked as
                    // played, so a later LOD switch will not restart the one-shot. Example:
                    // started at t, switch at t+12 gives no replay, switch at t+3 replays on the
                    // new level.
                    if (AnimatorOutTime < Timer.m_currTime)
                    {
                        for (int i = 0; i < (int)ShipLODLevel.Max; ++i)
                        {
                            m_LODAnimatorPlayedStates[i] = true;
                        }

                        AnimatorOutTime = DateTime.MinValue;
                    }
                }
            }

            /// <summary>
            /// Clears the request, the trigger flag, the timeout and every per-level flag.
            /// StartPlayShipAnimation calls it before storing a new request.
            /// </summary>
            public void Rest()
            {
                AnimatorParamName = string.Empty;
                AnimatorParamValue = null;
                IsTrigger = false;
                AnimatorOutTime = DateTime.MinValue;

                for (int i = 0; i < (int)ShipLODLevel.Max; ++i)
                {
                    m_LODAnimatorPlayedStates[i] = false;
                }
            }

            public void OnStart()
            {
                // Starts the ten-second window measured against Timer.m_currTime, the same clock
                // Tick compares with.
                AnimatorOutTime = Timer.m_currTime.AddSeconds(10);
            }

            public void SetAnimatorParam(string paramName, object paramValue, bool isTrigger)
            {
                AnimatorParamName = paramName;
                AnimatorParamValue = paramValue;
                IsTrigger = isTrigger;
            }

            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            public void SetLODAnimationPlayed(int LODLevel)
            {
                m_LODAnimatorPlayedStates[LODLevel] = true;
            }

            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            protected bool IsLoopAnimation()
            {
                // An empty or null name counts as non-looping. Any other name not listed here
                // counts as looping, including IsDead and the Custom names.
                return !(
                    string.IsNullOrEmpty(AnimatorParamName) ||
                    AnimatorParamName == SpaceShipController.ShipAnimatorParam_FakeJumpIn ||
                    AnimatorParamName == SpaceShipController.ShipAnimatorParam_FakeJumpOut ||
                    AnimatorParamName == SpaceShipController.ShipAnimatorParam_BlinkState ||
                    AnimatorParamName == SpaceShipController.ShipAnimatorParam_InvisibleState);
            }

            public string AnimatorParamName;
            public object AnimatorParamValue;
            public bool IsTrigger;
            /// <summary>
            /// Indexed by LOD level, from 0 up to ShipLODLevel.Max minus one.
            /// </summary>
            protected bool[] m_LODAnimatorPlayedStates = new bool[(int)ShipLODLevel.Max];
            /// <summary>
            /// A fresh instance holds default(DateTime), which equals DateTime.MinValue, so no
            /// timeout is pending until OnStart runs.
            /// </summary>
            protected DateTime AnimatorOutTime;
        }

        /// <summary>
        /// Shared by StartPlayShipAnimation, Tick and OnPostLODLevelChanged.
        /// </summary>
        protected CachedShipAnimatorStateInfo m_cachedShipAnimatorStateInfo = new CachedShipAnimatorStateInfo();
        #endregion

        /// <summary>
        /// Computed on first read and cached in m_displayNameForUI. Player ships that are
        /// ClientPlayerSpaceShip instances combine the owner name with the guild code name. Other
        /// ships use the owner name alone, and a null name becomes an empty string so the cache
        /// counts as filled.
        /// </summary>
        public override string DisplayNameForUI
        {
            get
            {
                if (m_displayNameForUI == null)
                {
                    if (this.ClientSpaceObject.IsPlayerShip())
                    {
                        ClientPlayerSpaceShip clientPlayerSpaceShip = this.ClientSpaceObject as ClientPlayerSpaceShip;
                        if(clientPlayerSpaceShip != null)
                        {
                            m_displayNameForUI = CharacterUIHelper.GetPlayerFullName(this.ClientSpaceObject.GetLBSpaceObject().GetOwnerName(),
                                                                                        clientPlayerSpaceShip.GetLBGuildInfo().GetGuildCodeName());
                        }
                        else
                        {
                            m_displayNameForUI = this.ClientSpaceObject.GetLBSpaceObject().GetOwnerName();
                        }
                    }
                    else
                    {
                        m_displayNameForUI = this.ClientSpaceObject.GetLBSpaceObject().GetOwnerName();
                        if (m_displayNameForUI == null)
                        {
                            m_displayNameForUI = string.Empty;
                        }
                    }
                }

                return m_displayNameForUI;
            }
        }

        #region AudioHelper
        /// <summary>
        /// Taken from the ship root in InitSpaceObjectPrefab. It is null when the prefab has no
        /// such component or the prefab failed to load, which is why every audio method checks it.
        /// </summary>
        public CRIAudioSourceHelperImpl AudioPlayer
        {
            get
            {
                return m_audioPlayer;
            }
        }

        private CRIAudioSourceHelperImpl m_audioPlayer;
        #endregion

        #region LOD Controller
        /// <summary>
        /// Null when the base dispatch is missing or is not a ship dispatch.
        /// </summary>
        public SpaceShipControllerLODDispatch LODDispatch
        {
            get
            {
                return m_LODDispatch as SpaceShipControllerLODDispatch;
            }
        }
        #endregion

        #region Member
        public ClientSpaceShip ClientSpaceObject
        {
            get
            {
                return m_clientSpaceObject as ClientSpaceShip;
            }
        }
        #endregion

        #region Ship Prefab
        /// <summary>
        /// The instantiated ship model. It is the parent of the LOD dispatch, and SetActive toggles
        /// it.
        /// </summary>
        public GameObject m_shipRoot = null;

        /// <summary>
        /// These descriptors are bound from the ShipRoot child by the attribute path. The two
        /// weapon descriptors are passed to the LOD dispatch in CreateLODDispatch.
        /// </summary>
        [AutoBind("./ShipRoot", AutoBindAttribute.InitState.NotInit, true)]
        public PrefabSuperWeaponEffectDesc m_superWeaponEffectDesc;

        [AutoBind("./ShipRoot", AutoBindAttribute.InitState.NotInit, true)]
        public PrefabWeaponEffectDesc m_normalWeaponEffectDesc;

        [AutoBind("./ShipRoot", AutoBindAttribute.InitState.NotInit, true)]
        public PrefabShipDroneInfoDesc m_prefabShipDroneInfoDesc;
        #endregion

        #region Ship Controller/Component
        protected ShipEffectController m_shipEffectCtrl;
        protected ShipBuffEffectController m_shipBuffEffectCtrl;
        protected ShipSuperEquipController m_shipSuperEquipEffectCtrl;
        protected ShipTacticalEquipController m_shipTacticalEquipEffectCtrl;
        protected ShipLocalMovementController m_shipLocalMovementCtrl;
        protected ShipSuperLaserEffectController m_shipSuperLaserEffectCtrl;
        protected SpaceShipGuildBuildingController m_spaceShipGuildBuildingCtrl;
        #endregion

        #region Event
        /// <summary>
        /// Invoked with this controller as argument. Listeners join through
        /// RegisterTargetDestroyEvent and also include the removal callbacks of launched drones and
        /// lasers.
        /// </summary>
        protected CustomAction<object> m_eventOnShipDestory = new CustomAction<object>();
        #endregion

        /// <summary>
        /// Adds nothing beyond logging when base creation fails.
        /// </summary>
        public override bool Create(ClientSpaceObject clientObj, IDynamicAssetProvider dynamicAssetProvider, bool initActive = true, Camera camera = null)
        {
            if (!base.Create(clientObj, dynamicAssetProvider, initActive, camera))
            {
                #region Log
                Debug.LogError("SpaceShipController.Create failed!");
                #endregion
                return false;
            }

            return true;
        }

        /// <summary>
        /// The destroy event fires before anything is released, so handlers still see a complete
        /// ship. Drones, weapon controllers and lasers are then torn down before base.Release.
        /// </summary>
        public override void Release()
        {
            // 触发Destory事件
            if (m_eventOnShipDestory != null)
            {
                m_eventOnShipDestory.Invoke(this);
            }

            ReleaseAllDroneCtrl();

            // Weapon controllers come from the current LOD controller, so the ones released are
            // those of the active LOD level.
            IShipWeaponController shipWeaponCtrl = GetShipWeaponController();
            if (shipWeaponCtrl != null)
            {
                shipWeaponCtrl.Release();
            }

            IShipSuperWeaponController superWeaponEffectCtrl = GetShipSuperWeaponController();
            if (superWeaponEffectCtrl != null)
            {
                superWeaponEffectCtrl.Release();
            }

            ReleaseAllLaserCtrl();

            base.Release();
        }

        /// <summary>
        /// The ship root is a separate instantiated child, so it is toggled along with the base
        /// object.
        /// </summary>
        protected override void SetActive(bool isActive)
        {
            base.SetActive(isActive);

            if (m_shipRoot != null)
            {
                UnityUtil.SetGameObjectActive(m_shipRoot, isActive);
            }
        }

        /// <summary>
        /// Kept so OnPostLODLevelChanged can apply it again to the controller of the next LOD
        /// level.
        /// </summary>
        protected bool m_isShipPartVisible = true;
        public void SetShipPartVisible(bool isVisible)
        {
            m_isShipPartVisible = isVisible;
            if (LODDispatch != null && LODDispatch.CurrLODController != null)
            {
                LODDispatch.CurrLODController.SetShipPartVisible(isVisible);
            }
        }

        /// <summary>
        /// Unlike part visibility, this is not stored, so it affects only the current LOD
        /// controller.
        /// </summary>
        public void SetEffectVisible(bool isVisible)
        {
            if (this.LODDispatch != null && this.LODDispatch.CurrLODController != null)
            {
                this.LODDispatch.CurrLODController.SetEffectVisible(isVisible);
            }
        }

        /// <summary>
        /// Adds the dispatch component to m_shipRoot by type name, so the ship root must already
        /// exist. It then subscribes the before and after LOD-change handlers and hands over the
        /// weapon effect descriptors.
        /// </summary>
        protected override ControllerLODDispatchBase CreateLODDispatch()
        {
            PrefabControllerBase ctrl = PrefabControllerBase.AddControllerToGameObject(m_shipRoot, "./",
                    new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.SolarSystem.SpaceShipControllerLODDispatch"),
                    "SpaceShipControllerLODDispatch", null, false);

            SpaceShipControllerLODDispatch shipLODDispatch = ctrl as SpaceShipControllerLODDispatch;

            shipLODDispatch.EventOnBeforeLODLevelChanged += OnBeforeLODLevelChanged;
            shipLODDispatch.EventOnPostLODLevelChanged += OnPostLODLevelChanged;
            shipLODDispatch.SetShipNormalWeaponEffectDesc(m_normalWeaponEffectDesc);
            shipLODDispatch.SetShipSuperWeaponEffectDesc(m_superWeaponEffectDesc);

            return ctrl as ControllerLODDispatchBase;
        }

        /// <summary>
        /// Loads the ship art prefab and falls back to a default error prefab. If both are missing
        /// it returns early, leaving no ship root, no audio player and no helper controllers.
        /// </summary>
        protected override void InitSpaceObjectPrefab()
        {
            GameObject prefab = AllocAsset<GameObject>(ClientSpaceObject.GetLBResource().GetArtResourcePath());
            if (prefab == null)
            {
                #region Log
                Debug.LogError(string.Format("Create Ship Error: ship configId:{0}, not find asset: {1} ",
                                                            ClientSpaceObject.GetShipConfInfo().ID,
                                                            ClientSpaceObject.GetLBResource().GetArtResourcePath()));
                #endregion
                // Create Default Error Prefab
                prefab = SpaceObjectUtil.GetShipDefaultErrorPrefab(m_dynamicAssetProvider);
            }
            #region Log
            if (prefab == null)
            {
                Debug.LogError("Create Ship Error: GetShipDefaultErrorPrefab Fail == null");
                return;
            }
            #endregion
            // Named ShipRoot so that the AutoBind path ./ShipRoot on the descriptor fields finds
            // it.
            m_shipRoot = GameObject.Instantiate<GameObject>(prefab);
            m_shipRoot.name = "ShipRoot";
            // Passing false keeps the prefab's local position, rotation and scale relative to the
            // controller object.
            m_shipRoot.transform.SetParent(this.gameObject.transform, false);

            m_audioPlayer = m_shipRoot.GetComponent<CRIAudioSourceHelperImpl>();

            // 可选性创建
            CreateShipEffectCtrl();
            // The effect, buff and movement controllers are always created. The controllers after
            // this depend on the ship's equipment, so their getters may return null.
            CreateShipBuffEffectCtrl();
            CreateShipLocalMovementController();

            // The super laser effect controller exists only when the super weapon group is in the
            // laser category.
            var superWeaponGroup = ClientSpaceObject.GetLBInSpaceWeaponEquip().GetSuperWeaponGroup();
            if (superWeaponGroup != null && superWeaponGroup.GetWeaponCategory() == WeaponCategory.WeaponCategory_Laser)
            {
                CreateShipSuperLaserEffectController();
            }

            var superEquipGroup = ClientSpaceObject.GetLBInSpaceWeaponEquip().GetSuperEquipGroup();
            if (superEquipGroup != null)
            {
                CreateShipSuperEquipEffectCtrl();
            }

            var tacticalEquipGroup = ClientSpaceObject.GetLBInSpaceWeaponEquip().GetTacticalEquipGroup();
            if (tacticalEquipGroup != null)
            {
                CreateShipTacticalEquipEffectCtrl();
            }

            // Applies the stored logic-active flag now. It then starts a five-second countdown
            // after which Tick forces logic active.
            SetLogicActive(m_isLogicActive);
            m_forceActiveLeftTime = ForceActiveDelayTime;
        }

        /// <summary>
        /// The LOD0 asset is loaded and handed to the dispatch only when the minimum LOD level is
        /// fixed at L0.
        /// </summary>
        protected override void OnCreateInternalComplete()
        {
            if (m_fixedMinLODLevel == (int)ShipLODLevel.L0)
            {
                GameObject lod0Prefab = AllocAsset<GameObject>(ClientSpaceObject.GetLBResource().GetArtLOD0ResourcePath());
                (m_LODDispatch as SpaceShipControllerLODDispatch).SetShipLOD0Asset(lod0Prefab);
            }
        }

        /// <summary>
        /// Each Create method follows the same pattern. It adds the component by type name, fetches
        /// the typed instance with GetComponent, then calls Init with this controller.
        /// </summary>
        protected void CreateShipEffectCtrl()
        {
            // AddComponent
            PrefabControllerBase ctrl = PrefabControllerBase.AddControllerToGameObject(this.gameObject, "./",
                new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.SolarSystem.ShipEffectController"),
                "ShipEffectController", null, false);

            m_shipEffectCtrl = this.GetComponent<ShipEffectController>();
            m_shipEffectCtrl.Init(this, m_dynamicAssetProvider);
        }

        protected void CreateShipBuffEffectCtrl()
        {
            // AddComponent
            PrefabControllerBase ctrl = PrefabControllerBase.AddControllerToGameObject(this.gameObject, "./",
                new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.SolarSystem.ShipBuffEffectController"),
                "ShipBuffEffectController", null, false);

            m_shipBuffEffectCtrl = this.GetComponent<ShipBuffEffectController>();
            m_shipBuffEffectCtrl.Init(this);
        }

        protected void CreateShipSuperEquipEffectCtrl()
        {
            // AddComponent
            PrefabControllerBase ctrl = PrefabControllerBase.AddControllerToGameObject(this.gameObject, "./",
                new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.SolarSystem.ShipSuperEquipController"),
                "ShipSuperEquipController", null, false);

            m_shipSuperEquipEffectCtrl = this.GetComponent<ShipSuperEquipController>();
            m_shipSuperEquipEffectCtrl.Init(this);
        }

        protected void CreateShipTacticalEquipEffectCtrl()
        {
            // AddComponent
            PrefabControllerBase ctrl = PrefabControllerBase.AddControllerToGameObject(this.gameObject, "./",
                new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.SolarSystem.ShipTacticalEquipController"),
                "ShipTacticalEquipController", null, false);

            m_shipTacticalEquipEffectCtrl = this.GetComponent<ShipTacticalEquipController>();
            m_shipTacticalEquipEffectCtrl.Init(this);
        }

        /// <summary>
        /// Unlike the other helper controllers, this one gets no Init call.
        /// </summary>
        protected void CreateShipLocalMovementController()
        {
            // AddComponent
            PrefabControllerBase ctrl = PrefabControllerBase.AddControllerToGameObject(this.gameObject, "./",
                new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.SolarSystem.ShipLocalMovementController"),
                "ShipLocalMovementController", null, true);

            m_shipLocalMovementCtrl = this.GetComponent<ShipLocalMovementController>();
        }

        protected void CreateShipSuperLaserEffectController()
        {
            PrefabControllerBase ctrl = PrefabControllerBase.AddControllerToGameObject(this.gameObject, "./",
                new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.SolarSystem.ShipSuperLaserEffectController"),
                "ShipSuperLaserEffectController", null, true);
            m_shipSuperLaserEffectCtrl = this.GetComponent<ShipSuperLaserEffectController>();
            m_shipSuperLaserEffectCtrl.Init(this);
        }

        public ShipBuffEffectController GetShipBuffEffectCtrl()
        {
            return m_shipBuffEffectCtrl;
        }

        public ShipSuperEquipController GetShipSuperEquipCtrl()
        {
            return m_shipSuperEquipEffectCtrl;
        }

        public ShipTacticalEquipController GetShipTacticalEquipCtrl()
        {
            return m_shipTacticalEquipEffectCtrl;
        }

        public ShipEffectController GetShipEffectCtrl()
        {
            return m_shipEffectCtrl;
        }

        public ShipLocalMovementController GetShipLocalMovementCtrl()
        {
            return m_shipLocalMovementCtrl;
        }

        public ShipSuperLaserEffectController GetShipSuperLaserEffectCtrl()
        {
            return m_shipSuperLaserEffectCtrl;
        }

        public ShipEffectLODController GetShipEffectLODCtrl()
        {
            return LODDispatch.CurrLODController.GetShipEffectLODController();
        }

        /// <summary>
        /// The guild building controller is added on first request and reused after that.
        /// </summary>
        public SpaceShipGuildBuildingController GetShipGuildBuildingController()
        {
            if (m_spaceShipGuildBuildingCtrl == null)
            {
                m_spaceShipGuildBuildingCtrl = this.gameObject.AddComponent<SpaceShipGuildBuildingController>();
                m_spaceShipGuildBuildingCtrl.Init(this);
            }

            return m_spaceShipGuildBuildingCtrl;
        }

        /// <summary>
        /// Fires the destroy event without releasing anything, so listeners drop the ship as a
        /// target while its visuals stay.
        /// </summary>
        public void EnterLowSpeedJump()
        {
            // 触发Destory事件
            if (m_eventOnShipDestory != null)
            {
                m_eventOnShipDestory.Invoke(this);
            }
        }

        /// <summary>
        /// Death sequence: notify listeners, destroy drones, tell weapons the ship died, clear buff
        /// visuals, destroy lasers, then start the explosion. Unlike Release, the weapon
        /// controllers stay alive.
        /// </summary>
        public void OnDead()
        {
            // 触发Destory事件
            if (m_eventOnShipDestory != null)
            {
                m_eventOnShipDestory.Invoke(this);
            }

            ReleaseAllDroneCtrl();

            IShipWeaponController shipWeaponCtrl = GetShipWeaponController();
            if (shipWeaponCtrl != null)
            {
                shipWeaponCtrl.OnShipDeath();
            }

            ShipBuffEffectController shipBuffEffectCtrl = GetShipBuffEffectCtrl();
            if (shipBuffEffectCtrl != null)
            {
                shipBuffEffectCtrl.ClearShipBuff();
            }

            ReleaseAllLaserCtrl();

            StartShipExplosion();
        }

        #region Bullet Ctrl
        /// <summary>
        /// Drones launched by this ship. Each one removes itself through its own destroy event.
        /// </summary>
        protected List<BulletDroneController> m_launchDroneCtrlList = new List<BulletDroneController>();
        public void AddDroneCtrlToShip(BulletDroneController droneCtrl)
        {
            m_launchDroneCtrlList.Add(droneCtrl);
            droneCtrl.m_eventOnBulletDestory.AddAction(RemoveDroneCtrlFromShip);
        }
        /// <summary>
        /// Unsubscribes first and then removes, so a drone is never handled twice by this ship.
        /// </summary>
        protected void RemoveDroneCtrlFromShip(object bulletCtrl)
        {
            BulletDroneController droneCtrl = bulletCtrl as BulletDroneController;
            droneCtrl.m_eventOnBulletDestory.RemoveAction(RemoveDroneCtrlFromShip);
            m_launchDroneCtrlList.Remove(droneCtrl);
        }
        /// <summary>
        /// Iterates over a copy. If DestroyBullet fires the destroy event, RemoveDroneCtrlFromShip
        /// then changes the live list, which the loop is not enumerating.
        /// </summary>
        protected void ReleaseAllDroneCtrl()
        {
            List<BulletDroneController> tempList = new List<BulletDroneController>();
            tempList.AddRange(m_launchDroneCtrlList);
            foreach (var ctrl in tempList)
            {
                ctrl.DestroyBullet();
            }
        }

        protected List<BulletLaserController> m_launchLaserCtrlList = new List<BulletLaserController>();
        public void AddLaserCtrlToShip(BulletLaserController laserCtrl)
        {
            m_launchLaserCtrlList.Add(laserCtrl);
            laserCtrl.m_eventOnBulletDestory.AddAction(RemoveLaserCtrlFromShip);
        }
        protected void RemoveLaserCtrlFromShip(object bulletCtrl)
        {
            BulletLaserController laserCtrl = bulletCtrl as BulletLaserController;
            laserCtrl.m_eventOnBulletDestory.RemoveAction(RemoveLaserCtrlFromShip);
            m_launchLaserCtrlList.Remove(laserCtrl);
        }
        /// <summary>
        /// Same copy-then-destroy approach as for drones, for the same reason.
        /// </summary>
        protected void ReleaseAllLaserCtrl()
        {
            List<BulletLaserController> tempList = new List<BulletLaserController>();
            tempList.AddRange(m_launchLaserCtrlList);
            foreach (var ctrl in tempList)
            {
                ctrl.DestroyBullet();
            }
        }
        #endregion

        #region Effect
        public bool IsNeedFrozenCamera()
        {
            if (m_shipEffectCtrl != null)
            {
                return m_shipEffectCtrl.IsNeedFrozenCamera();
            }

            return false;
        }

        public bool IsNeedStartCameraAnimator(out string paramName, out bool isEnable)
        {
            return m_shipEffectCtrl.IsNeedStartCameraAnimator(out paramName, out isEnable);
        }

        /// <summary>
        /// Null when there is no LOD dispatch.
        /// </summary>
        public PrefabShipCelestialWeaponDesc GetPrefabShipCelestialWeaponDesc()
        {
            if (LODDispatch != null)
            {
                return LODDispatch.CurrLODController.GetPrefabShipCelestialWeaponDesc();
            }

            return null;
        }

        public PrefabShipDroneInfoDesc GetPrefabShipDroneInfoDesc()
        {
            return m_prefabShipDroneInfoDesc;
        }

        /// <summary>
        /// Next rally point slot to hand out. The count defaults to 8 until a drone info descriptor
        /// supplies a rally point root.
        /// </summary>
        protected int m_nextLaunchDroneRallyPointIndex = 0;
        protected int m_droneRallyPointCount = 8;

        /// <summary>
        /// Hands out rally points in turn. The count is read from the rally root's child count, and
        /// the index is wrapped by subtracting the count. Example with 8 children: successive calls
        /// return 0 through 7, then 0 again.
        /// </summary>
        public int GetNextDroneRallyPointIndex()
        {
            PrefabShipDroneInfoDesc droneInfoDesc = GetPrefabShipDroneInfoDesc();
            if (droneInfoDesc != null && droneInfoDesc.DroneRallyPointRoot != null)
            {
                m_droneRallyPointCount = droneInfoDesc.DroneRallyPointRoot.childCount;
            }
            if (m_nextLaunchDroneRallyPointIndex >= m_droneRallyPointCount)
            {
                m_nextLaunchDroneRallyPointIndex -= m_droneRallyPointCount;
            }
            int rallyPointIndex = m_nextLaunchDroneRallyPointIndex;
            ++m_nextLaunchDroneRallyPointIndex;

            return rallyPointIndex;
        }
        #endregion

        #region LOD Event
        /// <summary>
        /// Only the old model is reset. The cached request is kept so it can be replayed after the
        /// switch.
        /// </summary>
        protected void OnBeforeLODLevelChanged(int LODLevel)
        {
            // 在切换前，先停止一下模型动画类型的特效
            if (LODDispatch.CurrLODController != null)
            {
                LODDispatch.CurrLODController.StartPlayShipAnimation(ShipAnimatorParam_Rest, true, true);
            }
        }

        /// <summary>
        /// Runs once the new LOD model exists. The played flag is set from the dispatch's current
        /// level, not from the LODLevel argument.
        /// </summary>
        protected void OnPostLODLevelChanged(int LODLevel)
        {
            // 实例化新LOD完成后，需要恢复一下原有的状态
            {
                LODDispatch.CurrLODController.SetShipPartVisible(m_isShipPartVisible);
            }

            {
                if (m_cachedShipAnimatorStateInfo != null)
                {
                    if (m_cachedShipAnimatorStateInfo.IsNeedSetAnimatorState(LODLevel))
                    {
                        // Replays the remembered parameter, value and trigger flag exactly as
                        // StartPlayShipAnimation sent them.
                        LODDispatch.CurrLODController.StartPlayShipAnimation(m_cachedShipAnimatorStateInfo.AnimatorParamName,
                                                                                m_cachedShipAnimatorStateInfo.AnimatorParamValue,
                                                                                    m_cachedShipAnimatorStateInfo.IsTrigger);

                        m_cachedShipAnimatorStateInfo.SetLODAnimationPlayed(LODDispatch.GetCurrLODLevel());
                    }
                }
            }
        }
        #endregion

        #region Interface
        /// <summary>
        /// Seconds left until logic is forced active. It is set to ForceActiveDelayTime in
        /// InitSpaceObjectPrefab.
        /// </summary>
        protected float m_forceActiveLeftTime = 0;
        protected const float ForceActiveDelayTime = 5;

        /// <summary>
        /// Called each frame by the owner. The cached animator state is ticked before the LOD
        /// controller and helper controllers.
        /// </summary>
        public void Tick()
        {
            if (m_forceActiveLeftTime > 0)
            {
                // Counts down in real frame time. At zero it is clamped and logic is switched on
                // once.
                m_forceActiveLeftTime -= UnityEngine.Time.deltaTime;
                if (m_forceActiveLeftTime <= 0)
                {
                    m_forceActiveLeftTime = 0;
                    SetLogicActive(true);
                }
            }

            if (m_cachedShipAnimatorStateInfo != null)
            {
                m_cachedShipAnimatorStateInfo.Tick();
            }

            var lodCtrl = GetSpaceShipLODController();
            if (lodCtrl != null)
            {
                lodCtrl.Tick();
            }

            if (m_shipEffectCtrl != null)
            {
                m_shipEffectCtrl.Tick();
            }

            if(m_shipLocalMovementCtrl != null)
            {
                m_shipLocalMovementCtrl.Tick();
            }

            if(m_shipSuperLaserEffectCtrl != null)
            {
                m_shipSuperLaserEffectCtrl.Tick();
            }
        }
        #endregion

        #region Synch From ClientSpaceShip
        /// <summary>
        /// Applies the pose to this object and to the current LOD controller, then sets the engine
        /// sound from the speed ratio. Example: currSpeed 30 with currMaxSpeed 200 gives 0.15,
        /// raised to the 0.2 floor. 150 with 200 gives 0.75.
        /// </summary>
        public virtual void UpdateShipMoveState(Vector3 location, Vector3 rotation,
                double currSpeed, double currMaxSpeed, double defaultMaxSpeed, double jumpMaxSpeed, bool isJumping, bool isBooster, bool isGridChanged)
        {
            SetLocation(location);
            SetRotation(rotation);

            if (LODDispatch != null)
            {
                LODDispatch.CurrLODController.UpdateShipMoveState(location, rotation,
                                            currSpeed, currMaxSpeed, defaultMaxSpeed, jumpMaxSpeed, isJumping, isBooster, isGridChanged);
            }

            //引擎音效：按照屏幕的速度比例
            float speedRatio = (float)(currSpeed / currMaxSpeed);
            if (AudioPlayer != null)
            {
                AudioPlayer.SetSoundParameter("Speed_GenShip1", speedRatio < 0.2f ? 0.2f : speedRatio);
            }
        }

        #endregion
        #region Ship Special Event
        /// <summary>
        /// IsDead goes through StartPlayShipAnimation so it is cached. Because it counts as
        /// looping, it is reapplied after every later LOD switch.
        /// </summary>
        public void StartShipExplosion()
        {
            StartPlayShipAnimation(ShipAnimatorParam_IsDead, true);

            if (LODDispatch != null)
            {
                LODDispatch.CurrLODController.StartShipExplosion();
            }
        }
        #endregion

        #region Ship Animator Control
        /// <summary>
        /// Clears the cache, stores the new request, plays it on the current LOD and marks that
        /// level as played, then opens the ten-second window. Other levels replay it on a switch
        /// only while the window lasts, unless the request is looping.
        /// </summary>
        public void StartPlayShipAnimation(string animaionParamName, object animaionParamValue, bool isTrigger = false)
        {
            m_cachedShipAnimatorStateInfo.Rest();
            m_cachedShipAnimatorStateInfo.SetAnimatorParam(animaionParamName, animaionParamValue, isTrigger);
            if (this.LODDispatch != null)
            {
                this.LODDispatch.CurrLODController.StartPlayShipAnimation(animaionParamName, animaionParamValue, isTrigger);
                m_cachedShipAnimatorStateInfo.SetLODAnimationPlayed(this.LODDispatch.GetCurrLODLevel());
            }
            m_cachedShipAnimatorStateInfo.OnStart();
        }
        #endregion

        #region Audio
        /// <summary>
        /// 播放音频
        /// </summary>
        /// <param name="audioName">播放的声音在声音列表中的名字</param>
        /// <param name="playOption">播放选项 Start从头开始播放，Resume当声音停止时从头开始播放，之前的声音播放时，让之前的声音恢复播放 </param>
        public void PlaySound(string audioName, PlaySoundOption playOption, bool isLoop)
        {
            // Does nothing when the ship root has no audio component.
            if (AudioPlayer != null)
            {
                AudioPlayer.PlaySoundByName(audioName, playOption, isLoop);
            }
        }

        /// <summary>
        /// 设置一个播放参数
        /// </summary>
        /// <param name="paramName">参数名称</param>
        /// <param name="value">参数值</param>
        public void SetSoundParameter(string paramName, float value)
        {
            if (AudioPlayer != null)
            {
                AudioPlayer.SetSoundParameter(paramName, value);
            }
        }

        /// <summary>
        /// 停止声音
        /// </summary>
        public void StopSound(string audioName)
        {
            if (AudioPlayer != null)
            {
                AudioPlayer.Stop(audioName);
            }
        }
        #endregion

        #region interface for ship system
        #region controller
        /// <summary>
        /// Returns null when there is no dispatch. Tick relies on this.
        /// </summary>
        public SpaceShipLODController GetSpaceShipLODController()
        {
            if (LODDispatch != null)
            {
                return LODDispatch.CurrLODController;
            }

            return null;
        }
        /// <summary>
        /// The weapon controller belongs to the current LOD controller, so callers should fetch it
        /// again after an LOD switch.
        /// </summary>
        public IShipWeaponController GetShipWeaponController()
        {
            if (LODDispatch != null)
            {
                return LODDispatch.CurrLODController.GetShipWeaponController();
            }

            return null;
        }

        public IShipSuperWeaponController GetShipSuperWeaponController()
        {
            if (LODDispatch != null)
            {
                return LODDispatch.CurrLODController.GetShipSuperWeaponController();
            }

            return null;
        }

        public ShipEngineEffectController GetShipEngineEffectController()
        {
            if (LODDispatch != null)
            {
                return LODDispatch.CurrLODController.GetShipEngineEffectController();
            }

            return null;
        }

        public ShipShieldController GetShipShieldController()
        {
            if (LODDispatch != null)
            {
                return LODDispatch.CurrLODController.GetShipShieldController();
            }

            return null;
        }
        #endregion
        #endregion

        #region About Ship Info
        protected float m_shipRadius = -1.0f;
        /// <summary>
        /// Returns the dispatch's radius, or 1.0 when there is no dispatch. ISpaceTargetProvider
        /// also reports this value as the target size.
        /// </summary>
        public float GetShipRadius()
        {
            if (LODDispatch != null)
            {
                return LODDispatch.GetShipRadius();
            }
            return 1.0f;
        }
        #endregion

        #region Target Interface for BulletController
        /// <summary>
        /// The explicit interface members forward to the protected members below, so subclasses
        /// change behaviour by overriding those.
        /// </summary>
        void ISpaceTargetProvider.RegisterTargetDestroyEvent(Action<object> onTargetDestroy)
        {
            RegisterTargetDestroyEvent(onTargetDestroy);
        }

        void ISpaceTargetProvider.UnregisterTargetDestroyEvent(Action<object> onTargetDestroy)
        {
            UnRegisterTargetDestroyEvent(onTargetDestroy);
        }

        Transform ISpaceTargetProvider.GetTargetTransform()
        {
            return GetTargetTransform();
        }

        float ISpaceTargetProvider.GetTargetSize()
        {
            return GetShipRadius();
        }

        Vector3 IBulletTargetProvider.GetLocalTargetAimPointForHit()
        {
            return GetLocalTargetAimPointForHit();
        }

        void IBulletTargetProvider.GetLocalHitPoint(Vector3 worldBulletLocation, Vector3 localAimPoint, bool isHit,
                                                            out Vector3 localHitPoint, out Vector3 localHitPointNormal, out bool isHitOnShield)
        {
            GetLocalHitPoint(worldBulletLocation, localAimPoint, isHit, out localHitPoint, out localHitPointNormal, out isHitOnShield);
        }

        bool IBulletTargetProvider.GetLocalHitPointAfterPenetration(Vector3 worldBulletLocation, Vector3 localAimPoint, bool isHit,
                                                            out Vector3 localHitPoint, out Vector3 localHitPointNormal, 
                                                            out Vector3 localHitPointAfterPenetration, out Vector3 localHitPointNormalAfterPenetration, out bool isHitOnShield)
        {
            return GetLocalHitPointAfterPenetration(worldBulletLocation, localAimPoint, isHit, out localHitPoint, out localHitPointNormal,
                                                out localHitPointAfterPenetration, out localHitPointNormalAfterPenetration, out isHitOnShield);
        }

        void IBulletTargetProvider.OnBulletHit(Vector3 worldHitPoint, bool m_isHitOnShield)
        {
            OnBulletHit(worldHitPoint, m_isHitOnShield);
        }

        float IBulletTargetProvider.GetTargetScale()
        {
            return GetTargetScale();
        }

        bool IBulletTargetProvider.IsTargetHasShield()
        {
            return IsTargetHasShield();
        }

        protected void RegisterTargetDestroyEvent(Action<object> onTargetDestroy)
        {
            if (m_eventOnShipDestory != null)
            {
                m_eventOnShipDestory.AddAction(onTargetDestroy);
            }
        }

        protected void UnRegisterTargetDestroyEvent(Action<object> onTargetDestroy)
        {
            if (m_eventOnShipDestory != null)
            {
                m_eventOnShipDestory.RemoveAction(onTargetDestroy);
            }
        }

        /// <summary>
        /// If reading the transform throws, the error is logged and null is returned instead of the
        /// exception spreading into bullet code.
        /// </summary>
        protected Transform GetTargetTransform()
        {
            try
            {
                return this.gameObject.transform;
            }
            catch (Exception ex)
            {
                Debug.LogError("SpaceShipController GetTargetTransform Exception: " + ex.Message);
            }

            return null;
        }

        /// <summary>
        /// Returns the local origin when there is no dispatch.
        /// </summary>
        protected virtual Vector3 GetLocalTargetAimPointForHit()
        {
            if (LODDispatch != null)
            {
                return LODDispatch.CurrLODController.GetLocalTargetAimPointForHit();
            }

            return Vector3.zero;
        }

        protected virtual void GetLocalHitPoint(Vector3 worldBulletLocation, Vector3 localAimPoint, bool isHit,
            out Vector3 localHitPoint, out Vector3 localHitPointNormal, out bool isHitOnShield)
        {
            // This class never reports shield hits here. The flag stays false unless an override
            // sets it.
            isHitOnShield = false;
            if (LODDispatch != null)
            {
                LODDispatch.CurrLODController.GetLocalHitPoint(worldBulletLocation, localAimPoint, isHit, out localHitPoint, out localHitPointNormal);
            }
            else
            {
                localHitPoint = Vector3.zero;
                localHitPointNormal = Vector3.zero;
            }
        }

        protected bool GetLocalHitPointAfterPenetration(Vector3 worldBulletLocation, Vector3 localAimPoint, bool isHit,
            out Vector3 localHitPoint, out Vector3 localHitPointNormal,
            out Vector3 localHitPointAfterPenetration, out Vector3 localHitPointNormalAfterPenetration, out bool isHitOnShield)
        {
            // Returns false with every output set to zero when there is no dispatch.
            isHitOnShield = false;
            if (LODDispatch != null)
            {
                return LODDispatch.CurrLODController.GetLocalHitPointAfterPenetration(worldBulletLocation, localAimPoint, isHit,
                    out localHitPoint, out localHitPointNormal, out localHitPointAfterPenetration, out localHitPointNormalAfterPenetration);
            }
            else
            {
                localHitPoint = Vector3.zero;
                localHitPointNormal = Vector3.zero;
                localHitPointAfterPenetration = Vector3.zero;
                localHitPointNormalAfterPenetration = Vector3.zero;
                return false;
            }
        }

        /// <summary>
        /// A shield hit goes only to the shield controller, while an armour hit plays the armour
        /// effect. Nothing is shown when there is no dispatch.
        /// </summary>
        protected virtual void OnBulletHit(Vector3 worldHitPoint, bool isHitOnShield)
        {
            if (LODDispatch != null)
            {
                if (isHitOnShield)
                {
                    LODDispatch.CurrLODController.GetShipShieldController().OnBulletHit(worldHitPoint);
                }
                else
                {
                    // 盾上面如果中弹，就不显示在身体上了
                    m_shipEffectCtrl.PlayNamedEffect(ShipNamedEffectType.ShipNamedEffectType_ArmorOnHit, null);
                }
            }
        }

        /// <summary>
        /// Defaults to a scale of 1.0 without a dispatch.
        /// </summary>
        protected float GetTargetScale()
        {
            if (LODDispatch != null)
            {
                return LODDispatch.CurrLODController.GetTargetScale();
            }

            return 1.0f;
        }

        protected bool IsTargetHasShield()
        {
            // Reads the current shield value from the logic context, so the ship counts as having
            // a shield only while that value is above zero.
            return this.ClientSpaceObject.GetLBBasicCtx().GetCurrShield() > 0;
        }
        #endregion
    }
}
