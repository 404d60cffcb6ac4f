/*
 * Presents one client space ship at a single level of detail on top of SpaceObjectLODController,
 * wiring the ship's visual sub-controllers to the logic-side ClientSpaceShip it is created with.
 * Create runs the base setup first and then prepares weapons, the invisible body's skybox texture,
 * the signal lights and an optional display switcher. Callers then push move state, animator
 * parameters, visibility, radius and armor or hit values, and most calls pass to AutoBind-bound
 * sub-controllers, skipping any that are null. Body materials are read lazily from the renderers
 * named by the PrefabShipDesc and cached. Weapon setup turns the ship's logic weapon equip into
 * WeaponSlotGroupConstructInfo records, and many virtual members return empty defaults that
 * subclasses can override.
 */
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.ClientSolarSystemNs;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Runtime.SolarSystem.Weapon;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{


    public class SpaceShipLODController : SpaceObjectLODController, ISpaceShipController, IWeaponOwnerProvider
    {
        /// <summary>
        /// Filled on the first successful GetShipBodyMaterial call from the body renderer's
        /// material, which in Unity is a per-renderer instance, so shader values written through it
        /// affect only this ship. Once set, it is returned without looking at the renderer again.
        /// </summary>
        protected Material m_shipBodyMaterial;
        /// <summary>
        /// Filled the same way by GetShipInvisibleBodyMaterial, only from a SkinnedMeshRenderer;
        /// InitShipInvisibleBody writes the skybox cubemap into it.
        /// </summary>
        protected Material m_shipInvisbileBodyMaterial;
        /// <summary>
        /// Cached copy of the animator's parameter list for HasAnimatorParam, reread whenever it is
        /// null or its length differs from the animator's parameterCount.
        /// </summary>
        protected AnimatorControllerParameter[] m_animatorCtrlParams = null;

        /// <summary>
        /// Create calls GetComponent on this root without a null check, so it must be bound before
        /// Create runs.
        /// </summary>
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_shipBodyRoot;

        [AutoBind("./", AutoBindAttribute.InitState.NotInit, true)]
        public Animator m_shipAnimator;

        [AutoBind("./", AutoBindAttribute.InitState.NotInit, true)]
        public ShipWeaponController m_shipWeaponCtrl;

        [AutoBind("./", AutoBindAttribute.InitState.NotInit, true)]
        public ShipSuperWeaponController m_shipSuperWeaponCtrl;

        [AutoBind("./", AutoBindAttribute.InitState.NotInit, true)]
        public ShipExplosionEffectController m_shipExplosionCtrl;

        [AutoBind("./", AutoBindAttribute.InitState.NotInit, true)]
        protected ShipEngineEffectController m_engineEffectCtrl;

        [AutoBind("./", AutoBindAttribute.InitState.NotInit, true)]
        protected ShipEffectLODController m_shipEffectLODCtrl;

        [AutoBind("./", AutoBindAttribute.InitState.NotInit, true)]
        protected ShipShieldController m_shipShieldCtrl;

        /// <summary>
        /// Read only through the virtual GetPrefabShipDesc; nothing in this class assigns it, so
        /// every lookup that goes through the descriptor returns its empty result while it is null.
        /// </summary>
        protected PrefabShipDesc m_prefabShipDesc;

        protected PrefabSuperWeaponDesc m_prefabSuperWeaponDesc;

        /// <summary>
        /// Set by SetShipRadius and returned unchanged by GetShipRadius.
        /// </summary>
        protected float m_shipRadius;

        protected SkinnedMeshRenderer m_shipSkinnedMeshRenderer;

        protected ShipSignalLightController m_signalLightCtrl;
        
        /// <summary>
        /// The last animation request seen by StartPlayShipAnimation, used to drop exact repeats.
        /// They are stored before the animator checks, so a request that could not be applied
        /// because the animator was missing, uninitialized or lacked the parameter is still
        /// remembered, and the same request sent again returns at once.
        /// </summary>
        protected string m_currAnimatorParamName;
        protected object m_currAnimatorParamObj;

        /// <summary>
        /// Set in Create only when the body root carries a BuildingNodeDisplaySwitcher; otherwise
        /// it stays null and GetSwitcher returns null.
        /// </summary>
        private  BuildingNodeDisplaySwitcher m_switcher;

        /// <summary>
        /// Format key for the per-LOD weapon prefab: with LODLevel 2 it becomes "WeaponLOD2Asset",
        /// the name looked up in the weapon asset's PrefabResourceContainer.
        /// </summary>
        public static string WeaponLODAssetName = "WeaponLOD{0}Asset";

        public override void Create(ClientSpaceObject clientObject, IDynamicAssetProvider dynamicAssetProvider,
            Camera camera = null)
        {
            // The base runs first; the init steps below read ClientSpaceObject and load assets
            // through AllocAsset, both of which come from the base class.
            base.Create(clientObject, dynamicAssetProvider,camera);
            
            // The weapon controller is optional, and every level's InitShipWeaponController uses it.
            if (m_shipWeaponCtrl != null)
            {
                InitShipWeaponController();
            }
            // The super weapon and engine init methods are empty here, so these calls do nothing
            // unless a subclass overrides them; the invisible body step quietly stops if the
            // material, path or cubemap is missing.
            InitShipSuperWeaponController();
            InitShipEngineEffectController();
            InitShipInvisibleBody();


            // May be null when the ship has no signal lights; SetEffectVisible checks before use.
            m_signalLightCtrl = this.GetComponent<ShipSignalLightController>();

            if(m_shipBodyRoot.GetComponent<BuildingNodeDisplaySwitcher>()!=null){
                m_switcher = m_shipBodyRoot.GetComponent<BuildingNodeDisplaySwitcher>();
            }

        }


        /// <summary>
        /// Only the speed values and flags are used here; location and rotation are ignored at this
        /// level. Nothing happens while the object is inactive in the hierarchy, so a hidden ship
        /// gets no engine or trail updates.
        /// </summary>
        public virtual void UpdateShipMoveState(Vector3 location, Vector3 rotation, double currSpeed, double currMaxSpeed,
            double defaultMaxSpeed, double jumpMaxSpeed, bool isJumping, bool isBooster, bool isGridChanged)
        {
            if (this.gameObject.activeInHierarchy)
            {
                if (m_engineEffectCtrl != null)
                {
                    m_engineEffectCtrl.UpdateEngineEffect(currSpeed, currMaxSpeed, defaultMaxSpeed, jumpMaxSpeed,
                        isJumping);
                    // Whether this is the local player's ship is passed along so the trail
                    // controller can treat it on its own terms.
                    m_engineEffectCtrl.UpdateShipTrail(currSpeed, isJumping, isGridChanged, IsSelfPlayerShip());
                }
                
            }
        }

        /// <summary>
        /// Drives the weapon and super weapon controllers once per call; either may be absent.
        /// </summary>
        public void Tick()
        {
            if (m_shipWeaponCtrl != null)
            {
                m_shipWeaponCtrl.Tick();
            }

            if (m_shipSuperWeaponCtrl != null)
            {
                m_shipSuperWeaponCtrl.Tick();
            }
        }

        /// <summary>
        /// Only hides the engine effects; the explosion controller bound above is not used here.
        /// </summary>
        public void StartShipExplosion()
        {
            if (m_engineEffectCtrl != null)
            {
                m_engineEffectCtrl.SetAllEngineEffectVisible(false);
            }
        }

        /// <summary>
        /// Applies one animator parameter by the runtime type of the value: bool goes to SetTrigger
        /// when isTrigger is set (the value itself is then ignored), otherwise to SetBool; float to
        /// SetFloat; int to SetInteger; any other type is dropped after being recorded. Because
        /// repeats are filtered first, firing the trigger ("Fire", true, true) twice in a row sets
        /// it only once; a different request must come in between to fire it again.
        /// </summary>
        public void StartPlayShipAnimation(string animaionParamName, object animaionParamValue, bool isTrigger = false)
        {
            // object.Equals compares boxed values by content, so a new boxed true equals the
            // stored true and the call returns here.
            if (animaionParamName == m_currAnimatorParamName && object.Equals(animaionParamValue, m_currAnimatorParamObj))
            {
                return;
            }

            m_currAnimatorParamName = animaionParamName;
            m_currAnimatorParamObj = animaionParamValue;

            if (m_shipAnimator == null)
            {
                return;
            }

            if (!m_shipAnimator.isInitialized)
            {
                return;
            }

            // Skipping unknown names keeps the animator from being asked for a parameter its
            // controller does not define.
            if (!HasAnimatorParam(animaionParamName))
            {
                return;
            }

            if (animaionParamValue is bool)
            {
                if (isTrigger)
                {
                    m_shipAnimator.SetTrigger(animaionParamName);
                }
                else
                {
                    // Reading first means SetBool is called only when the value actually changes.
                    bool oldValue = m_shipAnimator.GetBool(animaionParamName);
                    if (oldValue != (bool) animaionParamValue)
                    {
                        m_shipAnimator.SetBool(animaionParamName, (bool) animaionParamValue);
                    }
                }
            }
            else if (animaionParamValue is float)
            {
                m_shipAnimator.SetFloat(animaionParamName, (float) animaionParamValue);
            }
            else if (animaionParamValue is int)
            {
                m_shipAnimator.SetInteger(animaionParamName, (int) animaionParamValue);
            }
        }

        /// <summary>
        /// Linear scan of the cached parameter list by name. It reads m_shipAnimator without a null
        /// check, so callers must make sure the animator exists, as StartPlayShipAnimation does.
        /// </summary>
        protected bool HasAnimatorParam(string paramName)
        {
            if (m_animatorCtrlParams == null || m_animatorCtrlParams.Length != m_shipAnimator.parameterCount)
            {
                m_animatorCtrlParams = m_shipAnimator.parameters;
            }

            if (m_animatorCtrlParams == null)
            {
                return false;
            }

            foreach (var param in m_animatorCtrlParams)
            {
                if (param.name == paramName)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Affects only a SkinnedMeshRenderer on the descriptor's body; a body drawn by a plain
        /// MeshRenderer keeps its shadow settings.
        /// </summary>
        public void SetShipReceiveAndCastShadow(bool enable)
        {
            PrefabShipDesc desc = GetPrefabShipDesc();
            if (desc != null && desc.m_shipBody != null)
            {
                SkinnedMeshRenderer skinnedMeshRenderer = desc.m_shipBody.GetComponent<SkinnedMeshRenderer>();
                if (skinnedMeshRenderer != null)
                {
                    skinnedMeshRenderer.shadowCastingMode =
                        enable ? UnityEngine.Rendering.ShadowCastingMode.On : UnityEngine.Rendering.ShadowCastingMode.Off;
                    skinnedMeshRenderer.receiveShadows = enable;
                }
            }
        }
        
        /// <summary>
        /// Spawns a copy of the effect under this ship with worldPositionStays false, so the
        /// asset's local offset is kept relative to the ship, and schedules its destruction after
        /// lastTime seconds. The target argument is not used at this level.
        /// </summary>
        public virtual void PlayCommonEffect(GameObject effectAsset, float lastTime, SpaceShipController target = null)
        {
            var effectObj = GameObject.Instantiate(effectAsset);
            effectObj.transform.SetParent(this.transform, false);
            effectObj.SetActive(true);
            GameObject.Destroy(effectObj, lastTime);
        }

        public IShipWeaponController GetShipWeaponController()
        {
            return m_shipWeaponCtrl;
        }

        public IShipSuperWeaponController GetShipSuperWeaponController()
        {
            return m_shipSuperWeaponCtrl;
        }

        /// <summary>
        /// No burning controller exists at this level, so callers always get null.
        /// </summary>
        public IShipBurningController GetShipBurningController()
        {
            return null;
        }

        public ShipEngineEffectController GetShipEngineEffectController()
        {
            return m_engineEffectCtrl;
        }

        public ShipEffectLODController GetShipEffectLODController()
        {
            return m_shipEffectLODCtrl;
        }

        public ShipShieldController GetShipShieldController()
        {
            return m_shipShieldCtrl;
        }

        public PrefabShipCelestialWeaponDesc GetPrefabShipCelestialWeaponDesc()
        {
            // Searches this object's children, inactive ones included, on every call; nothing is
            // cached.
            return this.GetComponentInChildren<PrefabShipCelestialWeaponDesc>(true);
        }

        /// <summary>
        /// This and the four setters below write one named float on the body's instance material,
        /// and do nothing when no body material can be found.
        /// </summary>
        public void SetArmorRecoverValue(float value)
        {
            Material material = GetShipBodyMaterial();
            if (material != null)
            {
                material.SetFloat("_Restore_LogicVar", value);
            }
        }

        public void SetArmorResistUpValue(float value)
        {
            Material material = GetShipBodyMaterial();
            if (material != null)
            {
                material.SetFloat("_ResistUp_LogicVar", value);
            }
        }

        public void SetArmorResistDownValue(float value)
        {
            Material material = GetShipBodyMaterial();
            if (material != null)
            {
                material.SetFloat("_ResistDown_LogicVar", value);
            }
        }

        public void SetShipOnHitEffectStrength(float hitStrength)
        {
            Material material = GetShipBodyMaterial();
            if (material != null)
            {
                material.SetFloat("_Impact_LogicVar", hitStrength);
            }
        }
        

        public void SetShipBlinkEffectStrength(float strength)
        {
            Material material = GetShipBodyMaterial();
            if (material != null)
            {
                material.SetFloat("_BlinkFX_LogicVar", strength);
            }
        }

        /// <summary>
        /// 获取WeaponEquipSlot应该挂到哪个transform下
        /// </summary>
        /// <returns></returns>
        public Transform GetWeaponOwnerRoot()
        {
            return this.transform;
        }

        /// <summary>
        /// 获取进行蒙皮的skin mesh render
        /// </summary>
        /// <returns></returns>
        public virtual SkinnedMeshRenderer GetOwnerSkinMeshRender()
        {
            return null;
        }

        /// <summary>
        /// Checks that both indexes fall within the descriptor's group list and that group's slot
        /// list and that neither entry is null. With three groups, groupIndex 3 returns false;
        /// indexes must not be negative, since those pass the Count checks and the list indexer
        /// then throws.
        /// </summary>
        public virtual bool IsLogicWeaponSlotWithIndexExist(int groupIndex, int slotIndex)
        {
            PrefabShipDesc shipDesc = GetPrefabShipDesc();
            if (shipDesc == null)
            {
                return false;
            }

            if (shipDesc.LogicWeaponGroupList == null || shipDesc.LogicWeaponGroupList.Count <= groupIndex)
            {
                return false;
            }

            PrefabShipDesc.LogicWeaponGroupDesc logicWeaponGroupDesc = shipDesc.LogicWeaponGroupList[groupIndex];
            if (logicWeaponGroupDesc == null)
            {
                return false;
            }

            if (logicWeaponGroupDesc.LogicWeaponSlots == null ||
                logicWeaponGroupDesc.LogicWeaponSlots.Count <= slotIndex)
            {
                return false;
            }

            PrefabShipDesc.LogicWeaponSlotDesc logicWeaponSlotDesc = logicWeaponGroupDesc.LogicWeaponSlots[slotIndex];
            if (logicWeaponSlotDesc == null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Default for levels without real slot objects: null list and no visible object to create.
        /// </summary>
        public virtual List<GameObject> GetRealSlotsByLogicWeaponSlotIndex(int groupIndex, int slotIndex,
            out bool isCreateVisibleObject)
        {
            isCreateVisibleObject = false;
            return null;
        }

        public virtual List<GameObject> GetRealSlotsBySuperWeaponSlotIndex(int slotIndex)
        {
            return null;
        }

        public virtual List<GameObject> GetRealSlotsByNormalWeaponSlotIndex(int slotIndex)
        {
            return null;
        }

        /// <summary>
        /// Neutral scale defaults of 1.0 for this and the next two methods.
        /// </summary>
        public virtual float GetShipWeaponScale()
        {
            return 1.0f;
        }

        public virtual float GetShipWeaponEffectScale()
        {
            return 1.0f;
        }

        public virtual float GetSuperWeaponScale()
        {
            return 1.0f;
        }

        public virtual PrefabSuperWeaponDesc GetPrefabSuperWeaponDesc()
        {
            return null;
        }

        public virtual PrefabNormalWeaponDesc GetPrefabNormalWeaponDesc()
        {
            return null;
        }


        /// <summary>
        /// Toggles the body GameObject's active state, then every effect sub-controller through
        /// SetEffectVisible.
        /// </summary>
        public void SetShipPartVisible(bool isVisible)
        {
            PrefabShipDesc shipDesc = GetPrefabShipDesc();
            if (shipDesc != null && shipDesc.m_shipBody != null)
            {
                shipDesc.m_shipBody.SetActive(isVisible);
            }

            SetEffectVisible(isVisible);
        }

        /// <summary>
        /// Each sub-controller is optional and checked separately, so a ship without, for example,
        /// a shield still has its other effects switched.
        /// </summary>
        public void SetEffectVisible(bool isVisible)
        {
            if (m_engineEffectCtrl != null)
            {
                m_engineEffectCtrl.SetAllEngineEffectVisible(isVisible);
            }

            if (m_shipEffectLODCtrl != null)
            {
                m_shipEffectLODCtrl.SetVisible(isVisible);
            }

            if (m_shipShieldCtrl != null)
            {
                m_shipShieldCtrl.SetVisible(isVisible);
            }

            if (m_signalLightCtrl != null)
            {
                m_signalLightCtrl.SetVisible(isVisible);
            }
        }

        /// <summary>
        /// Keeps the value for GetShipRadius and passes it on to the shield so it can size itself.
        /// </summary>
        public void SetShipRadius(float raduis)
        {
            m_shipRadius = raduis;
            if (m_shipShieldCtrl != null)
            {
                m_shipShieldCtrl.SetShipRadius(raduis);
            }
        }

        public float GetShipRadius()
        {
            return m_shipRadius;
        }

        /// <summary>
        /// Builds only the normal-attack group. Create calls this only when m_shipWeaponCtrl is
        /// bound, because it is used here without a check; when the logic group is missing or not
        /// the client type, nothing is created.
        /// </summary>
        protected virtual void InitShipWeaponController()
        {
            WeaponSlotGroupConstructInfo normalWeaponInfo = GetNormalWeaponGroupConstructInfoFromClientShipObject();
            if (normalWeaponInfo != null)
            {
                m_shipWeaponCtrl.CreateShipNormalWeaponGroupControl(normalWeaponInfo, this);
            }
        }

        protected virtual void InitShipSuperWeaponController()
        {
           
        }

        protected virtual void InitShipEngineEffectController()
        {
            
        }

        /// <summary>
        /// Each step returns quietly on failure: no invisible material, an empty cubemap path or a
        /// cubemap that fails to load all leave the material untouched.
        /// </summary>
        protected void InitShipInvisibleBody()
        {
            Material shipInvisbilMaterial = GetShipInvisibleBodyMaterial();
            if (shipInvisbilMaterial == null)
            {
                return;
            }

            string cubemapResPath = GetSkyboxCubmapResPath();
            if (string.IsNullOrEmpty(cubemapResPath))
            {
                return;
            }

            Cubemap skyBoxCubemap = AllocAsset<Cubemap>(cubemapResPath);
            if (skyBoxCubemap == null)
            {
                return;
            }

            shipInvisbilMaterial.SetTexture("_SkyboxCubeMap", skyBoxCubemap);
        }


        public virtual PrefabShipDesc GetPrefabShipDesc()
        {
            return m_prefabShipDesc;
        }

        public BuildingNodeDisplaySwitcher GetSwitcher(){
            return m_switcher;
        }

        public virtual Vector3 GetLocalTargetAimPointForHit()
        {
            return Vector3.zero;
        }

        public virtual void GetLocalHitPoint(Vector3 worldBulletLocation, Vector3 localAimPoint, bool isHit,
            out Vector3 localHitPoint, out Vector3 localHitPointNormal)
        {
            localHitPoint = Vector3.zero;
            localHitPointNormal = Vector3.zero;
        }

        public virtual bool GetLocalHitPointAfterPenetration(Vector3 worldBulletLocation, Vector3 localAimPoint,
            bool isHit,
            out Vector3 localHitPoint, out Vector3 localHitPointNormal, out Vector3 localHitPointAfterPenetration,
            out Vector3 localHitPointNormalAfterPenetration)
        {
            localHitPoint = Vector3.zero;
            localHitPointNormal = Vector3.zero;
            localHitPointAfterPenetration = Vector3.zero;
            localHitPointNormalAfterPenetration = Vector3.zero;
            return false;
        }

        /// <summary>
        /// Falls back to 1.0 when there is no descriptor.
        /// </summary>
        public virtual float GetTargetScale()
        {
            PrefabShipDesc desc = GetPrefabShipDesc();
            if (desc != null)
            {
                return desc.m_shipScale;
            }

            return 1.0f;
        }

        /// <summary>
        /// Makes one record per static high-slot group, in list order, with GroupIndex equal to
        /// that position. StartLogicWeaponIndex is a running sum of the earlier groups' totals:
        /// totals of 2, 3 and 1 give start indexes 0, 2 and 5. Only weapon groups get an art path,
        /// so equip groups end up with no LOD prefab and no effect assets.
        /// </summary>
        protected List<WeaponSlotGroupConstructInfo> GetWeaponGroupConstructInfoListFromClientShipObject(int LODLevel)
        {
            List<WeaponSlotGroupConstructInfo> retList = new List<WeaponSlotGroupConstructInfo>();
            List<LBStaticWeaponEquipSlotGroup> lbGroupList = this.ClientSpaceObject.GetLBInSpaceWeaponEquip()
                .GetStaticHighSlotGroupList();
            int startSlotIndex = 0;
            for (int i = 0; i < lbGroupList.Count; i++)
            {
                LBStaticWeaponEquipSlotGroup lbStaticGroup = lbGroupList[i];
                WeaponSlotGroupConstructInfo info = new WeaponSlotGroupConstructInfo();
                info.GroupIndex = i;
                info.ItemType = lbStaticGroup.GetItemType();
                if (lbStaticGroup.GetItemType() == StoreItemType.StoreItemType_Weapon)
                {
                    info.WeaponType = lbStaticGroup.GetWeaponCategory();
                }
                else if (lbStaticGroup.GetItemType() == StoreItemType.StoreItemType_Equip)
                {
                    info.EquipType = lbStaticGroup.GetEquipCategory();
                }
                // Total slots come from the equipped turret or equip count, while used slots come
                // from GetWeaponEquipItemCount, which is the config turret count for weapons and 1
                // otherwise.
                info.TotalLogicWeaponSlotCount = lbStaticGroup.GetEquipedWeaponTurrentOrEquipCount();
                info.UsedLogicWeaponSlotCount = GetWeaponEquipItemCount(lbStaticGroup);
                info.UnitCount = GetWeaponEquipUnitCount(lbStaticGroup);
                info.WaveCount = GetWeaponEquipWaveCount(lbStaticGroup);
                info.StartLogicWeaponIndex = startSlotIndex;
                startSlotIndex += info.TotalLogicWeaponSlotCount;

                PrefabWeaponEffectDesc prefabWeaponEffectDesc = null;
                string weaponAssetResPath = GetWeaponEquipArtResource(lbStaticGroup,
                    ClientSpaceObject.GetShipConfInfo().GrandFaction);
                if (!string.IsNullOrEmpty(weaponAssetResPath))
                {
                    GameObject weaponAsset = AllocAsset<GameObject>(weaponAssetResPath);
                    if (weaponAsset != null)
                    {
                        prefabWeaponEffectDesc = weaponAsset.GetComponent<PrefabWeaponEffectDesc>();
                        // The container is used without a null check, so each loaded weapon asset
                        // must carry a PrefabResourceContainer; the LOD prefab is picked with
                        // WeaponLODAssetName and the LOD level.
                        PrefabResourceContainer container = weaponAsset.GetComponent<PrefabResourceContainer>();
                        info.WeaponLODPrefab =
                            container.GetAsset<GameObject>(string.Format(WeaponLODAssetName, LODLevel));
                    }
                }

                // Effect assets are fetched by fixed names from the effect descriptor; when the
                // asset or descriptor is missing these fields keep their defaults.
                if (prefabWeaponEffectDesc != null)
                {
                    info.BulletEffectAsset = prefabWeaponEffectDesc.GetAsset<GameObject>("BulletEffectAsset");
                    info.OnHitEffectAsset = prefabWeaponEffectDesc.GetAsset<GameObject>("OnHitEffectAsset");
                    info.FireEffectAsset = prefabWeaponEffectDesc.GetAsset<GameObject>("FireEffectAsset");
                    info.ChargingEffectAsset = prefabWeaponEffectDesc.GetAsset<GameObject>("ChargingEffectAsset");
                    info.WeaponEffectScale = prefabWeaponEffectDesc.WeaponEffectScale;
                }


                retList.Add(info);
            }

            return retList;
        }

        /// <summary>
        /// Weapons map to a full art path built from the fixed ship-part weapon folder, the faction
        /// and the weapon config's ArtResString; equips and every other item type get an empty
        /// string, which the caller treats as having no art.
        /// </summary>
        protected string GetWeaponEquipArtResource(LBStaticWeaponEquipSlotGroup lbStaticGroup, GrandFaction grandFaction)
        {
            if (lbStaticGroup.GetItemType() == StoreItemType.StoreItemType_Weapon)
            {
                return CommonLogicUtil.GetWeaponArtResFullPath(
                    "Assets/GameProject/RuntimeAssets/ShipParts/Weapons/", grandFaction,
                    lbStaticGroup.GetConfInfo<ConfigDataWeaponInfo>().ArtResString);
            }
            else if (lbStaticGroup.GetItemType() == StoreItemType.StoreItemType_Equip)
            {
                return string.Empty;
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Weapons report their config turret count cast to int; equips and every other type count
        /// as 1. The unit and wave count helpers below follow the same pattern.
        /// </summary>
        protected int GetWeaponEquipItemCount(LBStaticWeaponEquipSlotGroup lbStaticGroup)
        {
            if (lbStaticGroup.GetItemType() == StoreItemType.StoreItemType_Weapon)
            {
                return (int)lbStaticGroup.GetConfInfo<ConfigDataWeaponInfo>().TurretCount;
            }
            else if (lbStaticGroup.GetItemType() == StoreItemType.StoreItemType_Equip)
            {
                return 1;
            }
            else
            {
                return 1;
            }
        }

        /// <summary>
        /// Turret count of a weapon group's config, used as the normal-attack group's slot total.
        /// </summary>
        protected int GetWeaponItemCount(LBWeaponGroupBase lbWeaponGroup)
        {
            return (int)lbWeaponGroup.GetConfInfo().TurretCount;
        }

        protected int GetWeaponEquipUnitCount(LBStaticWeaponEquipSlotGroup lbStaticGroup)
        {
            if (lbStaticGroup.GetItemType() == StoreItemType.StoreItemType_Weapon)
            {
                return (int) lbStaticGroup.GetConfInfo<ConfigDataWeaponInfo>().UnitCount;
            }
            else if (lbStaticGroup.GetItemType() == StoreItemType.StoreItemType_Equip)
            {
                return 1;
            }
            else
            {
                return 1;
            }
        }

        protected int GetWeaponEquipWaveCount(LBStaticWeaponEquipSlotGroup lbStaticGroup)
        {
            if (lbStaticGroup.GetItemType() == StoreItemType.StoreItemType_Weapon)
            {
                return (int) lbStaticGroup.GetConfInfo<ConfigDataWeaponInfo>().WaveCountInWaveGroup;
            }
            else if (lbStaticGroup.GetItemType() == StoreItemType.StoreItemType_Equip)
            {
                return 1;
            }
            else
            {
                return 1;
            }
        }


        /// <summary>
        /// Never returns null: with no super weapon group the record keeps its default field
        /// values. Otherwise total and used slots are both the equipped item count, starting at
        /// logic index 0.
        /// </summary>
        protected WeaponSlotGroupConstructInfo GetSuperWeaponGroupConstructInfoFromClientShipObject(int LODLevel)
        {
            WeaponSlotGroupConstructInfo info = new WeaponSlotGroupConstructInfo();
            LBSuperWeaponGroupBase lbSuperGroup = this.ClientSpaceObject.GetLBInSpaceWeaponEquip().GetSuperWeaponGroup();
            if (lbSuperGroup == null)
            {
                return info;
            }

            info.WeaponType = lbSuperGroup.GetWeaponCategory();
            info.TotalLogicWeaponSlotCount = lbSuperGroup.GetEquipedItemCount();
            info.UsedLogicWeaponSlotCount = lbSuperGroup.GetEquipedItemCount();
            info.UnitCount = GetSuperWeaponEquipUnitCount(lbSuperGroup);
            info.WaveCount = GetSuperWeaponEquipWaveCount(lbSuperGroup);
            info.StartLogicWeaponIndex = 0;
            return info;
        }

        
        /// <summary>
        /// Returns null when the normal-attack group is missing or is not an
        /// LBWeaponGroupNormalAttackClient; every slot counts as used, and no LOD prefab is
        /// attached.
        /// </summary>
        protected WeaponSlotGroupConstructInfo GetNormalWeaponGroupConstructInfoFromClientShipObject()
        {
            WeaponSlotGroupConstructInfo info = null;
            LBWeaponGroupNormalAttackClient lbNormalGroup =
                ClientSpaceObject.GetLBInSpaceWeaponEquip().GetNormalAttackWeaponGroup() as
                    LBWeaponGroupNormalAttackClient;
            if (lbNormalGroup != null)
            {
                info = new WeaponSlotGroupConstructInfo();
                info.WeaponType = lbNormalGroup.GetWeaponCategory();
                info.TotalLogicWeaponSlotCount = GetWeaponItemCount(lbNormalGroup);
                info.UsedLogicWeaponSlotCount = info.TotalLogicWeaponSlotCount;
                info.UnitCount = (int)lbNormalGroup.GetConfInfo().UnitCount;
                info.WaveCount = (int)lbNormalGroup.GetConfInfo().WaveCountInWaveGroup;
                info.StartLogicWeaponIndex = 0;
                info.WeaponLODPrefab = null;
            }

            return info;
        }

        protected int GetSuperWeaponEquipUnitCount(LBSuperWeaponGroupBase lbSuperGroup)
        {
            return lbSuperGroup.GetConfInfo().UnitCount;
        }

        protected int GetSuperWeaponEquipWaveCount(LBSuperWeaponGroupBase lbSuperGroup)
        {
            return (int) lbSuperGroup.GetConfInfo().WaveCount;
        }

        /// <summary>
        /// Prefers a SkinnedMeshRenderer on the body and falls back to a MeshRenderer. A failed
        /// lookup is not cached, so later calls try again, for example once a subclass's descriptor
        /// becomes available.
        /// </summary>
        public Material GetShipBodyMaterial()
        {
            if (m_shipBodyMaterial != null)
            {
                return m_shipBodyMaterial;
            }

            PrefabShipDesc desc = GetPrefabShipDesc();
            if (desc == null)
            {
                return null;
            }

            if (desc.m_shipBody == null)
            {
                return null;
            }

            SkinnedMeshRenderer meshRenderer = desc.m_shipBody.GetComponent<SkinnedMeshRenderer>();
            if (meshRenderer != null)
            {
                m_shipBodyMaterial = meshRenderer.material;
            }
            else
            {
                MeshRenderer mRenderer = desc.m_shipBody.GetComponent<MeshRenderer>();
                if (mRenderer != null)
                {
                    m_shipBodyMaterial = mRenderer.material;
                }
                else
                {
                    return null;
                }
            }

            return m_shipBodyMaterial;
        }

        /// <summary>
        /// Unlike the body lookup, only a SkinnedMeshRenderer is considered here.
        /// </summary>
        protected Material GetShipInvisibleBodyMaterial()
        {
            if (m_shipInvisbileBodyMaterial != null)
            {
                return m_shipInvisbileBodyMaterial;
            }


            PrefabShipDesc desc = GetPrefabShipDesc();
            if (desc == null)
            {
                return null;
            }

            if (desc.m_shipInvisibleBody == null)
            {
                return null;
            }

            SkinnedMeshRenderer meshRenderer = desc.m_shipInvisibleBody.GetComponent<SkinnedMeshRenderer>();

            if (meshRenderer == null)
            {
                return null;
            }

            m_shipInvisbileBodyMaterial = meshRenderer.material;

            return m_shipInvisbileBodyMaterial;
        }

        /// <summary>
        /// Resolves the skybox cubemap of the current solar system through its template and a
        /// resource-path entry. It returns empty when the game manager is missing or either config
        /// lookup fails; the player context is used without a null check after the cast, so it must
        /// be a ProjectXPlayerContext.
        /// </summary>
        private string GetSkyboxCubmapResPath()
        {
            if (GameManager.Instance == null)
            {
                return string.Empty;
            }

            ProjectXPlayerContext context = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            ConfigDataGESolarSystemTemplateInfo info1 =
                context.ConfigDataLoader.GetConfigDataGESolarSystemTemplateInfo(context.CurrSolarSystemInfo.TemplateId);
            if (info1 != null)
            {
                ConfigDataGEOtherResPathDataInfo info2 = context.ConfigDataLoader
                    .GetConfigDataGEOtherResPathDataInfo(info1.SkyBoxCubmapResID);
                if (info2 != null)
                {
                    return CommonLogicUtil.GetOtherArtResFullPath("Assets/GameProject/RuntimeAssets/", info2.ResPath);
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// True only when the client object is a ClientSelfPlayerSpaceShip or a type derived from
        /// it.
        /// </summary>
        protected bool IsSelfPlayerShip()
        {
            return ClientSpaceObject as ClientSelfPlayerSpaceShip != null;
        }

        /// <summary>
        /// Null when the base object is not a ClientSpaceShip, which the weapon builders above
        /// would then dereference.
        /// </summary>
        public ClientSpaceShip ClientSpaceObject
        {
            get { return m_clientSpaceObject as ClientSpaceShip; }
        }
    }
}
