/*
 * Manages a ship's weapon and equipment groups in space in two layers. Static slot groups, built
 * from the ship config and the data container, describe what is fitted in each slot. In-space
 * groups, created from them by derived classes, do the actual launching. Initialize builds the
 * static layer and then the in-space layer. PostInitialize must follow: it finishes group setup,
 * caches weapon ranges, subscribes to jump, blink, invisibility and properties-dirty events, and
 * turns on a reference-counted switch that gates Tick. Group launch events are re-raised as
 * separate weapon and equip events, and ammo reload and unload keep the data container and the
 * weapon group in step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dest.Math;
using EllaLio.ConfigData;
using EllaLio.PropertiesCalculater;




namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// Serializable base whose Create factory methods throw NotImplementedException, so a derived
    /// class has to override them before Initialize can succeed; CreateNormalAttackGroup is called
    /// on every Initialize.
    /// </summary>
    [System.Serializable]
    public class LogicBlockShipCompInSpaceWeaponEquipBase : ILBInSpaceWeaponEquip
    {
        /// <summary>
        /// Set in Initialize; every other member reaches the ship config, data container, item
        /// store and space-object and AOI components through it, so Initialize has to run before
        /// anything else.
        /// </summary>
        protected ILBInSpaceShip m_ownerShip;
        /// <summary>
        /// Cached in Initialize; the ammo reload and unload paths write slot ammo state back
        /// through it.
        /// </summary>
        protected IShipDataContainer m_shipDC;
        /// <summary>
        /// Assigned only in PostInitialize, where the jump, blink and invisibility handlers are
        /// registered on it.
        /// </summary>
        protected ILogicBlockShipCompSpaceObject m_lbSpaceObject;
        /// <summary>
        /// Mirrors whether the reference count below is positive; Tick does nothing while this is
        /// false.
        /// </summary>
        protected bool m_isSubSystemEnable;
        /// <summary>
        /// Net count of EnableSubSystem(true) calls minus EnableSubSystem(false) calls.
        /// PostInitialize adds one, and each jump start and jump end takes one away and gives it
        /// back.
        /// </summary>
        protected int m_isSubSystemEnableRef;

#region static front door launcher
        /// <summary>
        /// Built only when the config has a nonzero normal attack weapon id; otherwise it stays
        /// null.
        /// </summary>
        protected LBStaticWeaponEquipSlotGroup m_staticNormalAttackGroup;
        /// <summary>
        /// Null when no booster id is found; the repairer field below is null when the config
        /// repairer id is 0.
        /// </summary>
        protected LBStaticWeaponEquipSlotGroup m_staticDefaultBoosterGroup;
        protected LBStaticWeaponEquipSlotGroup m_staticDefaultRepairerGroup;
        /// <summary>
        /// One entry per configured high slot, in config order, even where nothing is fitted.
        /// </summary>
        protected List<LBStaticWeaponEquipSlotGroup> m_staticHighSlotGroupList = new List<LBStaticWeaponEquipSlotGroup>();
        protected List<LBStaticWeaponEquipSlotGroup> m_staticMiddleSlotGroupList = new List<LBStaticWeaponEquipSlotGroup>();
        protected List<LBStaticWeaponEquipSlotGroup> m_staticLowSlotGroupList = new List<LBStaticWeaponEquipSlotGroup>();
        /// <summary>
        /// Collects every static group as it is created, in this order: normal attack, default
        /// booster, default repairer, then the high, middle and low slots.
        /// </summary>
        protected List<IPropertiesProvider> m_allStaticSlotGroupProviderList = new List<IPropertiesProvider>();
#endregion

#region inspace available equip/weapon group
        protected LBWeaponGroupBase m_normalAttackGroup;
        /// <summary>
        /// Holds only in-space groups whose IsOrdinaryWeapon is true. Launchable equips in high
        /// slots go to m_equipGroupList instead, so list positions do not line up with slot
        /// indices.
        /// </summary>
        protected List<LBWeaponGroupBase> m_highSlotWeaponGroupList = new List<LBWeaponGroupBase>();
        /// <summary>
        /// Holds the default booster and repairer groups plus the non-ordinary groups created from
        /// high and middle slots; the tactical and super groups are kept in their own fields.
        /// </summary>
        protected List<LBEquipGroupBase> m_equipGroupList = new List<LBEquipGroupBase>();
        /// <summary>
        /// Holds either a super equip or a super weapon group; GetSuperWeaponGroup and
        /// GetSuperEquipGroup tell them apart by cast.
        /// </summary>
        protected LBSuperWeaponEquipGroupBase m_superWeaponEquipGroup;
        protected LBEquipGroupBase m_defaultBoosterEquipGroup;
        protected LBEquipGroupBase m_defaultRepairerEquipGroup;
        protected LBTacticalEquipGroupBase m_defaultTacticalEquipGroup;
        #endregion

        /// <summary>
        /// Cached largest and smallest positive fire range among the high-slot weapon groups and
        /// the normal attack group. A value whose magnitude is under 0.01 counts as stale, and the
        /// range getters recompute it when they read it.
        /// </summary>
        protected float m_highSlotWeaponRangeMax;
        protected float m_highSlotWeaponRangeMin;

        /// <summary>
        /// One nullable entry per EquipType value. Null means the type has not been checked yet;
        /// otherwise the entry records whether m_equipGroupList holds a group of that type.
        /// HasLaunchableEquipByType fills it lazily.
        /// </summary>
        protected bool?[] m_launchableEquipTypeCache = new bool?[(int)EquipType.EquipType_Max];



        public LogicBlockShipCompInSpaceWeaponEquipBase()
        {
        }




        /// <summary>
        /// Stores the owner and its data container, then builds the static groups before the
        /// in-space groups, because in-space init reads the static booster, repairer, high and
        /// middle slot groups. Returns false at the first stage that fails and leaves in place any
        /// groups already created.
        /// </summary>
        public bool Initialize(ILBInSpaceShip ownerShip)
        {
            m_ownerShip = ownerShip;
            m_shipDC = m_ownerShip.GetShipDataContainer();
            if (!InitAllStaticGroup())
            {
                return false;
            }

            if (!InitAllInSpaceGroup())
            {
                return false;
            }
            
            return true;
        }


        /// <summary>
        /// Only the super weapon or equip group is told to prepare for removal; the other groups
        /// get no call here.
        /// </summary>
        public virtual void PrepareRemoveFromSolarSystem()
        {
            if (m_superWeaponEquipGroup != null) 
            {
                m_superWeaponEquipGroup.Prepare4Remove();
            }
        }

        /// <summary>
        /// Has to run after a successful Initialize, since it post-initializes the in-space groups
        /// and reads ranges from them. The subsystem is enabled last, so Tick stays a no-op until
        /// every handler is registered. Always returns true.
        /// </summary>
        public virtual bool PostInitialize()
        {
            PostInitAllInSpaceGroup();

            // Dirty notifications from the properties calculator invalidate the cached ranges; see
            // OnPropertiesGroupDirty.
            LogicBlockCompPropertiesCalc lbPropertiesCalc = m_ownerShip.GetLBPropertiesCalc();
            lbPropertiesCalc.RegistEventOnPropertiesGroupDirty(OnPropertiesGroupDirty);

            // Ranges are read from the in-space groups, which all exist by this point.
            CalcAllWeaponRangeMaxMin();
          
            m_lbSpaceObject = m_ownerShip.GetLBSpaceObject();
            m_lbSpaceObject.RegEventOnJumpingStart(OnJumpingStart);
            m_lbSpaceObject.RegEventOnJumpingEnd(OnJumpingEnd);
            m_lbSpaceObject.RegEventOnBlinkEnd(OnBlinkEnd);
            m_lbSpaceObject.RegEventOnInvsibleStart(OnInvsibleStart);

            ILogicBlockShipCompAOI lbAOI = m_ownerShip.GetLBAOI();
            lbAOI.EventOnOtherTargetBlink += OnOtherTargetBlink;
            lbAOI.EventOnOtherTargetJump += OnOtherTargetJump;
            lbAOI.EventOnOtherTargetInvisibleStart += OnOtherTargetInvisible;

            // This first enable takes the count from 0 to 1 and turns the subsystem on.
            EnableSubSystem(true);

            return true;
        }

        /// <summary>
        /// Reference-counted switch: each true adds one, each false subtracts one, and only
        /// crossings of zero act. Example: after PostInitialize the count is 1. A jump start drops
        /// it to 0, which disables the subsystem and cancels every group's current launch. The jump
        /// end brings it back to 1 and re-enables it. Two falses followed by one true leave it at
        /// 0, so it stays disabled.
        /// </summary>
        protected virtual void EnableSubSystem(bool isEnable)
        {
            m_isSubSystemEnableRef += isEnable ? 1 : -1;
            if (!m_isSubSystemEnable && m_isSubSystemEnableRef > 0)
            {
                m_isSubSystemEnable = true;
            }
            else if (m_isSubSystemEnable && m_isSubSystemEnableRef <= 0)
            {
                m_isSubSystemEnable = false;
                CancelAllGroupLaunch();
            }
        }


        /// <summary>
        /// Forwards to the tactical group. When none was created (see
        /// IsNecessaryToCreateTacticalEquipGroup), this does nothing and
        /// GetTacticalEquipEnableState reports false.
        /// </summary>
        public virtual void EnableTacticalEquip(bool isEnable)
        {
            if (m_defaultTacticalEquipGroup != null)
            {
                m_defaultTacticalEquipGroup.EnableTacticalEquip(isEnable);
            }
        }

        public virtual bool GetTacticalEquipEnableState()
        {
            if (m_defaultTacticalEquipGroup != null)
            {
                return m_defaultTacticalEquipGroup.GetTacticalEquipEnableState();
            }
            return false;
        }

        /// <summary>
        /// Skipped entirely while the subsystem is disabled. Ticks the normal attack, tactical,
        /// high-slot weapon and super groups, in that order. Groups in m_equipGroupList, including
        /// the default booster and repairer, are not ticked here.
        /// </summary>
        public virtual void Tick(uint currTime)
        {
            if (!m_isSubSystemEnable)
                return;

            if (m_normalAttackGroup != null)
            {
                m_normalAttackGroup.Tick(currTime);
            }

            if (m_defaultTacticalEquipGroup != null)
            {
                m_defaultTacticalEquipGroup.Tick(currTime);
            }

            for (int i = 0; i < m_highSlotWeaponGroupList.Count; i++)
            {
                m_highSlotWeaponGroupList[i].Tick(currTime);
            }

            if (m_superWeaponEquipGroup != null)
            {
                m_superWeaponEquipGroup.Tick(currTime);
            }
        }

        /// <summary>
        /// Unlike Tick, this runs even while the subsystem is disabled. It covers the normal
        /// attack, high-slot weapon and super groups, but not the tactical or equip-list groups.
        /// </summary>
        public virtual void TickOnFrameEnd()
        {
            if (m_normalAttackGroup != null)
            {
                m_normalAttackGroup.TickOnFrameEnd();
            }

            for (int i = 0; i < m_highSlotWeaponGroupList.Count; i++)
            {
                m_highSlotWeaponGroupList[i].TickOnFrameEnd();
            }

            if (m_superWeaponEquipGroup != null)
            {
                m_superWeaponEquipGroup.TickOnFrameEnd();
            }
        }

        /// <summary>
        /// Cancels only the super group's current launch; CancelAllGroupLaunch is the method that
        /// reaches every group.
        /// </summary>
        public virtual void CancelALlProcess()
        {
            if (m_superWeaponEquipGroup != null)
            {
                m_superWeaponEquipGroup.CancelCurrLaunchProcess();
            }
        }



#region static init
        /// <summary>
        /// Loop counts come from the ship config, not from the data container, so each configured
        /// slot gets a static group even when the container has no entry for it. Example:
        /// HighSlotDesc.Count is 4 but the container lists 2 items, so indices 2 and 3 get null
        /// item and ammo info. Middle and low slots carry no ammo info. Always returns true.
        /// </summary>
        protected bool InitAllStaticGroup()
        {
            ConfigDataSpaceShipInfo shipInfo = m_ownerShip.GetShipConfInfo();
            InitNormalAttackWeaponStaticGroup(shipInfo);
            InitDefaultBoosterStaticGroup(shipInfo);
            InitDefaultRepairerStaticGroup(shipInfo);

            // A high slot's ammo info is taken from the same index as its item info.
            ShipSlotGroupInfo[] highSlotGroupItemInfoList = m_ownerShip.GetShipDataContainer().GetHighSoltGroupItemList();
            AmmoInfo[] highSlotAmmoInfoList = m_ownerShip.GetShipDataContainer().GetHighSoltAmmoList();
            for (int i = 0; i < shipInfo.HighSlotDesc.Count; i++)
            {            
                ShipSlotGroupInfo itemInfo = i < highSlotGroupItemInfoList.Length ? highSlotGroupItemInfoList[i] : null;
                AmmoInfo ammoInfo = i < highSlotAmmoInfoList.Length ? highSlotAmmoInfoList[i] : null;
                LBStaticWeaponEquipSlotGroup staticGroup = new LBStaticWeaponEquipSlotGroup(ShipEquipSlotType.ShipEquipSlotType_High, i, itemInfo, ammoInfo);
                m_staticHighSlotGroupList.Add(staticGroup);
                m_allStaticSlotGroupProviderList.Add(staticGroup);
            }

            List<ShipSlotGroupInfo> middleSlotGroupItemInfoList =  m_ownerShip.GetShipDataContainer().GetMiddleSlotItemList();
            for (int i = 0; i < shipInfo.MiddleSlotCount; i++)
            {
                ShipSlotGroupInfo itemInfo = i < middleSlotGroupItemInfoList.Count ? middleSlotGroupItemInfoList[i] : null;
                LBStaticWeaponEquipSlotGroup staticGroup = new LBStaticWeaponEquipSlotGroup(ShipEquipSlotType.ShipEquipSlotType_Middle, i, itemInfo, null);
                m_staticMiddleSlotGroupList.Add(staticGroup);
                m_allStaticSlotGroupProviderList.Add(staticGroup);
            }

            List<ShipSlotGroupInfo> lowSlotGroupItemInfoList =  m_ownerShip.GetShipDataContainer().GetLowSlotItemList();
            for (int i = 0; i < shipInfo.LowSlotCount; i++)
            {
                ShipSlotGroupInfo itemInfo = i < lowSlotGroupItemInfoList.Count ? lowSlotGroupItemInfoList[i] : null;
                LBStaticWeaponEquipSlotGroup staticGroup = new LBStaticWeaponEquipSlotGroup(ShipEquipSlotType.ShipEquipSlotType_Low, i, itemInfo, null);
                m_staticLowSlotGroupList.Add(staticGroup);
                m_allStaticSlotGroupProviderList.Add(staticGroup);
            }

            return true;
        }

        /// <summary>
        /// Any nonzero weapon id creates the static group, even if the weapon config lookup returns
        /// null; in that case the item and ammo info stay null. Otherwise the ammo entry uses the
        /// weapon's default ammo id with a count of 0.
        /// </summary>
        protected virtual void InitNormalAttackWeaponStaticGroup(ConfigDataSpaceShipInfo shipConfigData)
        {
            int weaponId = shipConfigData.NormalAttackWeaponConfId;
            if (weaponId != 0)
            {
                ConfigDataWeaponInfo weaponInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataWeaponInfo(weaponId);
                ShipSlotGroupInfo itemInfo = null;
                AmmoInfo ammoInfo = null;
                if (weaponInfo != null)
                {
                    itemInfo = new ShipSlotGroupInfo()
                    {
                        m_configId = weaponId,
                        m_itemType = StoreItemType.StoreItemType_Weapon,
                        m_storeIndex = -1,
                    };

                    ammoInfo = new AmmoInfo()
                    {
                        m_ammoConfigId = weaponInfo.DefaultAmmoId,
                        m_ammoCount = 0,
                        m_ammoType = StoreItemType.StoreItemType_NormalAmmo,
                    };

                }

                m_staticNormalAttackGroup = new LBStaticWeaponEquipSlotGroup(ShipEquipSlotType.ShipEquipSlotType_NormalAttack, 0, itemInfo, ammoInfo);
                m_allStaticSlotGroupProviderList.Add(m_staticNormalAttackGroup);
            }
        }

        /// <summary>
        /// For an NPC ship, the template's booster id wins and the ship config id is the fallback;
        /// if the template itself is null, no booster is built. Other ships use the ship config id.
        /// Example: template id 0 and ship config id 7 give a booster for id 7. No static group is
        /// created when no id is found.
        /// </summary>
        protected virtual void InitDefaultBoosterStaticGroup(ConfigDataSpaceShipInfo shipConfigData)
        {
            ShipSlotGroupInfo itemInfo = null;
            if (m_ownerShip.IsNpcShip())
            {
                // Relies on every ship that reports IsNpcShip also implementing ILBInSpaceNpcShip.
                ConfigDataNpcShipTemplateInfo npcShipTempInfo = (m_ownerShip as ILBInSpaceNpcShip).GetNpcShipTemplateConfInfo();
                if (npcShipTempInfo != null)
                {
                    if (npcShipTempInfo.DefaultBoosterEquipConfId != 0)
                    {
                        itemInfo = new ShipSlotGroupInfo()
                        {
                            m_configId = npcShipTempInfo.DefaultBoosterEquipConfId,
                            m_itemType = StoreItemType.StoreItemType_Equip,
                            m_storeIndex = -1,
                        };
                    }
                    else if (shipConfigData.DefaultBoosterEquipConfId != 0)
                    {
                        itemInfo = new ShipSlotGroupInfo()
                        {
                            m_configId = shipConfigData.DefaultBoosterEquipConfId,
                            m_itemType = StoreItemType.StoreItemType_Equip,
                            m_storeIndex = -1,
                        };
                    }                   
                }
            }
            else if (shipConfigData.DefaultBoosterEquipConfId != 0)
            {
                itemInfo = new ShipSlotGroupInfo()
                {
                    m_configId = shipConfigData.DefaultBoosterEquipConfId,
                    m_itemType = StoreItemType.StoreItemType_Equip,
                    m_storeIndex = -1,
                };               
            }
            if (itemInfo != null)
            {
                m_staticDefaultBoosterGroup = new LBStaticWeaponEquipSlotGroup(ShipEquipSlotType.ShipEquipSlotType_DefaultBooster, 0, itemInfo, null);
                m_allStaticSlotGroupProviderList.Add(m_staticDefaultBoosterGroup);
            }
        }

        /// <summary>
        /// The repairer comes only from the ship config. A zero id leaves
        /// m_staticDefaultRepairerGroup null, and InitDefaultRepairerInSpaceWeaponGroup then
        /// creates nothing.
        /// </summary>
        protected virtual void InitDefaultRepairerStaticGroup(ConfigDataSpaceShipInfo shipConfigData)
        {
            ShipSlotGroupInfo itemInfo = null;
            if (shipConfigData.DefaultRepairerEquipConfId != 0)
            {
                itemInfo = new ShipSlotGroupInfo()
                {
                    m_configId = shipConfigData.DefaultRepairerEquipConfId,
                    m_itemType = StoreItemType.StoreItemType_Equip,
                    m_storeIndex = -1,
                };

                m_staticDefaultRepairerGroup = new LBStaticWeaponEquipSlotGroup(ShipEquipSlotType.ShipEquipSlotType_DefaultRepairer, 0, itemInfo, null);
                m_allStaticSlotGroupProviderList.Add(m_staticDefaultRepairerGroup);
            }
        }

#endregion


#region group init
        /// <summary>
        /// Failures for the normal attack, booster, repairer and tactical groups are tolerated and
        /// just leave that group unwired. A failure for any high-slot, middle-slot or super group
        /// aborts with false. Each group is wired to the weapon or equip forwarders according to
        /// its slot.
        /// </summary>
        protected bool InitAllInSpaceGroup()
        {
            LBInSpaceWeaponEquipGroupBase inSpaceGroup;
            if (InitNormalAttackInSpaceWeaponGroup(out inSpaceGroup))
            {
                inSpaceGroup.EventOnLaunch2Target += OnWeaponLaunch2Target;
                inSpaceGroup.EventOnLaunchCycleStart += OnWeaponLaunchCycleStart;
                inSpaceGroup.EventOnLaunchCycleEnd += OnWeaponLaunchCycleEnd;
            }
            if (InitDefaultBoosterInSpaceWeaponGroup(out inSpaceGroup))
            {
                inSpaceGroup.EventOnLaunch2Target += OnEquipLaunch2Target;
                inSpaceGroup.EventOnLaunchCycleStart += OnEquipLaunchCycleStart;
                inSpaceGroup.EventOnLaunchCycleEnd += OnEquipLaunchCycleEnd;
            }
            if (InitDefaultRepairerInSpaceWeaponGroup(out inSpaceGroup))
            {
                inSpaceGroup.EventOnLaunch2Target += OnEquipLaunch2Target;
                inSpaceGroup.EventOnLaunchCycleStart += OnEquipLaunchCycleStart;
                inSpaceGroup.EventOnLaunchCycleEnd += OnEquipLaunchCycleEnd;
            }
            LBTacticalEquipGroupBase outGroup;
            if(InitDefaultTacticalEquip(out outGroup))
            {
                outGroup.EventOnLaunch2Target += OnEquipLaunch2Target;
                outGroup.EventOnLaunchCycleStart += OnEquipLaunchCycleStart;
                outGroup.EventOnLaunchCycleEnd += OnEquipLaunchCycleEnd;
            }
            // High slots create groups for launchable equips and weapons alike, and wire both to
            // the weapon events and the ammo handler, even though InitSingleInSpaceGroup files a
            // non-ordinary group in m_equipGroupList.
            for (int i = 0; i < m_staticHighSlotGroupList.Count; i++)
            {
                LBStaticWeaponEquipSlotGroup staticGroup = m_staticHighSlotGroupList[i];
                if (staticGroup.IsLaunchableEquip() || staticGroup.IsWeapon())
                {
                    if (!InitSingleInSpaceGroup(staticGroup, out inSpaceGroup))
                    {
                        return false;
                    }
                    inSpaceGroup.EventOnLaunch2Target += OnWeaponLaunch2Target;
                    inSpaceGroup.EventOnLaunchCycleStart += OnWeaponLaunchCycleStart;
                    inSpaceGroup.EventOnLaunchCycleEnd += OnWeaponLaunchCycleEnd;

                    inSpaceGroup.EventOnAmmoReduce += OnWeaponOnAmmoReduce;
                }
            }

            // Middle slots get in-space groups only for launchable equips; this method creates
            // none for low slots.
            for (int i = 0; i < m_staticMiddleSlotGroupList.Count; i++)
            {
                LBStaticWeaponEquipSlotGroup staticGroup = m_staticMiddleSlotGroupList[i];
                if (staticGroup.IsLaunchableEquip())
                {
                    if (!InitSingleInSpaceGroup(staticGroup, out inSpaceGroup))
                    {
                        return false;
                    }
                    inSpaceGroup.EventOnLaunch2Target += OnEquipLaunch2Target;
                    inSpaceGroup.EventOnLaunchCycleStart += OnEquipLaunchCycleStart;
                    inSpaceGroup.EventOnLaunchCycleEnd += OnEquipLaunchCycleEnd;                
                }
            }
            // A super group is created when either id is nonzero. InitSuperWeaponEquip prefers the
            // super equip when both are set, and the created group's kind decides which forwarders
            // it feeds.
            if (m_ownerShip.GetShipConfInfo().SuperWeaponId != 0 || m_ownerShip.GetShipConfInfo().SuperEquipId != 0)
            {
                if (!InitSuperWeaponEquip(out inSpaceGroup))
                {
                    return false;
                }
                if (inSpaceGroup.IsSuperWeapon())
                {
                    inSpaceGroup.EventOnLaunch2Target += OnWeaponLaunch2Target;
                    inSpaceGroup.EventOnLaunchCycleStart += OnWeaponLaunchCycleStart;
                    inSpaceGroup.EventOnLaunchCycleEnd += OnWeaponLaunchCycleEnd;
                }
                else
                {
                    inSpaceGroup.EventOnLaunch2Target += OnEquipLaunch2Target;
                    inSpaceGroup.EventOnLaunchCycleStart += OnEquipLaunchCycleStart;
                    inSpaceGroup.EventOnLaunchCycleEnd += OnEquipLaunchCycleEnd;
                }
            }
     
            return true;
        }

        /// <summary>
        /// Calls PostInitialize on each in-space group that exists, skipping null fields and null
        /// list entries. Always returns true.
        /// </summary>
        protected bool PostInitAllInSpaceGroup()
        {
            if (m_normalAttackGroup != null)
            {
                m_normalAttackGroup.PostInitialize();
            }
            if (m_defaultBoosterEquipGroup != null)
            {
                m_defaultBoosterEquipGroup.PostInitialize();
            }
            if (m_defaultRepairerEquipGroup != null)
            {
                m_defaultRepairerEquipGroup.PostInitialize();
            }
            if (m_defaultTacticalEquipGroup != null)
            {
                m_defaultTacticalEquipGroup.PostInitialize();
            }
            foreach (var weaponGroup in m_highSlotWeaponGroupList)
			{
                if (weaponGroup != null)
                {
                    weaponGroup.PostInitialize();
                }
            }

            foreach (var equipGroup in m_equipGroupList)
			{
                if (equipGroup != null)
                {
                    equipGroup.PostInitialize();
                }
            }
            if (m_superWeaponEquipGroup != null)
            {
                m_superWeaponEquipGroup.PostInitialize();
            }
            return true;
        }

        /// <summary>
        /// Creates the group through the derived factory, initializes it, and files it by
        /// IsOrdinaryWeapon: ordinary weapons go to the high-slot weapon list, everything else to
        /// the equip list. Returns false only when the factory returns null.
        /// </summary>
        protected bool InitSingleInSpaceGroup(LBStaticWeaponEquipSlotGroup staticGroup, out LBInSpaceWeaponEquipGroupBase inSpaceGroup)
        {
            inSpaceGroup = CreateInSpaceGroup(staticGroup);
            if (inSpaceGroup == null)
            {
                return false;
            }
            inSpaceGroup.Initialize();
            if (inSpaceGroup.IsOrdinaryWeapon())
            {
                m_highSlotWeaponGroupList.Add(inSpaceGroup as LBWeaponGroupBase);
            }
            else
            {
                m_equipGroupList.Add(inSpaceGroup as LBEquipGroupBase);
            }

            return true;
        }

        /// <summary>
        /// The out parameter and the field are set from the same factory call, so on false the
        /// caller gets null. The super equip is chosen when its id is nonzero; otherwise the super
        /// weapon is created.
        /// </summary>
        protected bool InitSuperWeaponEquip(out LBInSpaceWeaponEquipGroupBase inSpaceGroup)
        {
            if (m_ownerShip.GetShipConfInfo().SuperEquipId != 0)
            {
                inSpaceGroup = m_superWeaponEquipGroup = CreateSuperEquipGroup();
            }
            else
            {
                inSpaceGroup = m_superWeaponEquipGroup = CreateSuperWeaponGroup();
            }
            if (m_superWeaponEquipGroup == null)
            {
                return false;
            }
            m_superWeaponEquipGroup.Initialize();
            return true;
        }

        /// <summary>
        /// The normal attack factory is called even when no static normal attack group exists; the
        /// derived factory decides whether to return null.
        /// </summary>
        protected bool InitNormalAttackInSpaceWeaponGroup(out LBInSpaceWeaponEquipGroupBase inSpaceGroup)
        {
            inSpaceGroup = CreateNormalAttackGroup();
            if (inSpaceGroup == null)
            {
                return false;
            }
            inSpaceGroup.Initialize();
            m_normalAttackGroup = inSpaceGroup as LBWeaponGroupBase;
            return true;
        }
        
        /// <summary>
        /// Returns false without calling the factory when there is no static booster. On success
        /// the group is added to m_equipGroupList and also kept in m_defaultBoosterEquipGroup, so
        /// loops over the equip list reach it too.
        /// </summary>
        protected bool InitDefaultBoosterInSpaceWeaponGroup(out LBInSpaceWeaponEquipGroupBase inSpaceGroup)
        {
            if (m_staticDefaultBoosterGroup == null)
            {
                inSpaceGroup = null;
                return false;
            }
            inSpaceGroup = CreateInSpaceGroup(m_staticDefaultBoosterGroup);
            if (inSpaceGroup == null)
            {
                return false;
            }
            inSpaceGroup.Initialize();
            var outGroup = inSpaceGroup as LBEquipGroupBase;
            m_equipGroupList.Add(outGroup);
            m_defaultBoosterEquipGroup = outGroup;
            return true;
        }

        /// <summary>
        /// Same pattern as the booster: a missing static repairer returns false early, and a
        /// created group is stored both in m_equipGroupList and in m_defaultRepairerEquipGroup.
        /// </summary>
        protected bool InitDefaultRepairerInSpaceWeaponGroup(out LBInSpaceWeaponEquipGroupBase inSpaceGroup)
        {
            if (m_staticDefaultRepairerGroup == null)
            {
                inSpaceGroup = null;
                return false;
            }
            inSpaceGroup = CreateInSpaceGroup(m_staticDefaultRepairerGroup);
            if (inSpaceGroup == null)
            {
                return false;
            }
            inSpaceGroup.Initialize();
            var outGroup = inSpaceGroup as LBEquipGroupBase;
            m_equipGroupList.Add(outGroup);
            m_defaultRepairerEquipGroup = outGroup;
            return true;
        }

        /// <summary>
        /// The tactical group is put in no list; it can only be reached through
        /// m_defaultTacticalEquipGroup.
        /// </summary>
        protected bool InitDefaultTacticalEquip(out LBTacticalEquipGroupBase inSpaceGroup)
        {
            inSpaceGroup = null;
            if (!IsNecessaryToCreateTacticalEquipGroup())
            {
                return false;
            }
            inSpaceGroup = CreateTacticalEquipGroup();
            if (inSpaceGroup == null)
            {
                return false;
            }
            inSpaceGroup.Initialize();
            m_defaultTacticalEquipGroup = inSpaceGroup;
            return true;
        }

        /// <summary>
        /// Ships that are not NPCs, and NPCs without an AI config, always get a tactical group.
        /// Other NPCs get one only when bit 32768 of the AI config Flag is set.
        /// </summary>
        protected bool IsNecessaryToCreateTacticalEquipGroup()
        {
            var npcShip = m_ownerShip as ILBInSpaceNpcShip;
            // 玩家船
            if (npcShip == null || npcShip.GetNpcShipAIConfInfo() == null)
            {
                return true;
            }
            // AI配置了该标示
            return (npcShip.GetNpcShipAIConfInfo().Flag & 32768) != 0;
        }
        #endregion

#region group create func
        /// <summary>
        /// Factory hooks supplied by derived classes. These base versions throw
        /// NotImplementedException, so Initialize throws unless CreateNormalAttackGroup is
        /// overridden. The other hooks are needed as soon as their groups are configured.
        /// </summary>
        protected virtual LBInSpaceWeaponEquipGroupBase CreateInSpaceGroup(LBStaticWeaponEquipSlotGroup staticGroup)
        {
            throw new NotImplementedException();
        }

        protected virtual LBSuperWeaponGroupBase CreateSuperWeaponGroup()
        {
            throw new NotImplementedException();
        }

        protected virtual LBSuperEquipGroupBase CreateSuperEquipGroup()
        {
            throw new NotImplementedException();
        }

        protected virtual LBTacticalEquipGroupBase CreateTacticalEquipGroup()
        {
            throw new NotImplementedException();
        }

        protected virtual LBInSpaceWeaponEquipGroupBase CreateNormalAttackGroup()
        {
            throw new NotImplementedException();
        }
        #endregion




        /// <summary>
        /// Property groups numbered below SlotGroupProperty reset both cached ranges to 0, which
        /// the range getters treat as stale and recompute on their next call. Higher groups leave
        /// the cache alone.
        /// </summary>
        protected void OnPropertiesGroupDirty(int group)
        {
            if (group < (int) PropertiesCalculaterGroup.SlotGroupProperty)
            {
                m_highSlotWeaponRangeMax = m_highSlotWeaponRangeMin = 0.0f;
            }
        }


        /// <summary>
        /// Starts max at float.MinValue and min at float.MaxValue, then folds in each positive fire
        /// range from the high-slot weapon groups and the normal attack group; zero or negative
        /// ranges are skipped. Example: high-slot ranges 5000, 0 and 12000 with a normal attack of
        /// 3000 give max 12000 and min 3000. If no group has a positive range, the starting values
        /// remain.
        /// </summary>
        protected void CalcAllWeaponRangeMaxMin()
        {
            m_highSlotWeaponRangeMax = float.MinValue;
            m_highSlotWeaponRangeMin = float.MaxValue;
            foreach (var group in m_highSlotWeaponGroupList)
            {
                float weaponRange = group.GetFireRangeMax();
                if (weaponRange <= 0.0f)
                {
                    continue;
                }
                m_highSlotWeaponRangeMax = Math.Max(m_highSlotWeaponRangeMax, weaponRange);
                m_highSlotWeaponRangeMin = Math.Min(m_highSlotWeaponRangeMin, weaponRange);
            }

            if (m_normalAttackGroup != null)
            {
                float weaponRange = m_normalAttackGroup.GetFireRangeMax();
                if (weaponRange > 0.0f)
                {
                    m_highSlotWeaponRangeMax = Math.Max(m_highSlotWeaponRangeMax, weaponRange);
                    m_highSlotWeaponRangeMin = Math.Min(m_highSlotWeaponRangeMin, weaponRange);
                }
            }

            // Values within 0.01 of zero are stored as exactly 0, the marker the getters use to
            // trigger a recompute.
            if (Math.Abs(m_highSlotWeaponRangeMax) < 0.01)
            {
                m_highSlotWeaponRangeMax = 0.0f;
            }

            if (Math.Abs(m_highSlotWeaponRangeMin) < 0.01)
            {
                m_highSlotWeaponRangeMin = 0.0f;
            }
        }

        #region jumping/blink/invisible handler
        /// <summary>
        /// A jump start takes one reference away. With only the PostInitialize reference held, this
        /// disables the subsystem and cancels every launch.
        /// </summary>
        protected void OnJumpingStart(ILBInSpaceShip ship, Vector3D dest)
        {
            EnableSubSystem(false);
        }

        /// <summary>
        /// The subsystem is re-enabled before the super group gets its jump-end notification.
        /// </summary>
        protected void OnJumpingEnd(ILBInSpaceShip ship)
        {
            EnableSubSystem(true);

            if (GetSuperWeaponEquipGroup() != null)
            {
                GetSuperWeaponEquipGroup().OnJumpingEnd();
            }
        }

        /// <summary>
        /// Blink end and invisibility start cancel all current launches without touching the enable
        /// count, so ticking continues.
        /// </summary>
        protected void OnBlinkEnd(ILBInSpaceShip ownerShip)
        {
            CancelAllGroupLaunch();
        }
        protected void OnInvsibleStart(ILBInSpaceShip ownerShip)
        {
            CancelAllGroupLaunch();
        }

        /// <summary>
        /// When another target blinks, jumps or turns invisible, only launches aimed at that target
        /// are cancelled.
        /// </summary>
        protected void OnOtherTargetBlink(ILBSpaceTarget target)
        {
            CancelAllGroupLaunchByDestTarget(target);
        }
        protected void OnOtherTargetJump(ILBSpaceTarget target)
        {
            CancelAllGroupLaunchByDestTarget(target);
        }
        protected void OnOtherTargetInvisible(ILBSpaceTarget target)
        {
            CancelAllGroupLaunchByDestTarget(target);
        }
        #endregion

        /// <summary>
        /// Reaches the normal attack group, the high-slot weapon groups, every equip-list group
        /// (including the default booster and repairer), the super group and the tactical group.
        /// </summary>
        protected void CancelAllGroupLaunch()
        {
            if (m_normalAttackGroup != null)
            {
                m_normalAttackGroup.CancelCurrLaunchProcess();
            }

            foreach (var group in m_highSlotWeaponGroupList)
            {
                group.CancelCurrLaunchProcess();
            }

            foreach (var group in m_equipGroupList)
            {
                group.CancelCurrLaunchProcess();
            }

            if (m_superWeaponEquipGroup != null)
            {
                m_superWeaponEquipGroup.CancelCurrLaunchProcess();
            }

            if (m_defaultTacticalEquipGroup != null)
            {
                m_defaultTacticalEquipGroup.CancelCurrLaunchProcess();
            }
        }
        /// <summary>
        /// Covers the same groups as CancelAllGroupLaunch, but each group cancels only launches
        /// whose destination is the given target.
        /// </summary>
        protected void CancelAllGroupLaunchByDestTarget(ILBSpaceTarget target)
        {
            if (m_normalAttackGroup != null)
            {
                m_normalAttackGroup.CancelLaunchProcessByDestTarget(target);
            }

            foreach (var group in m_highSlotWeaponGroupList)
            {
                group.CancelLaunchProcessByDestTarget(target);
            }

            foreach (var group in m_equipGroupList)
            {
                group.CancelLaunchProcessByDestTarget(target);
            }

            if (m_superWeaponEquipGroup != null)
            {
                m_superWeaponEquipGroup.CancelLaunchProcessByDestTarget(target);
            }

            if (m_defaultTacticalEquipGroup != null)
            {
                m_defaultTacticalEquipGroup.CancelLaunchProcessByDestTarget(target);
            }
        }

        #region weapon/equip group handler
        /// <summary>
        /// These forwarders re-raise group events to outside subscribers; with no subscriber the
        /// call does nothing. Which event a group feeds is fixed by InitAllInSpaceGroup, so
        /// high-slot launchable equips and a super weapon raise the weapon events.
        /// </summary>
        public event Action<LBInSpaceWeaponEquipGroupBase, ILBSpaceTarget> EventOnWeaponLaunch2Target;
        protected void OnWeaponLaunch2Target(LBInSpaceWeaponEquipGroupBase group, ILBSpaceTarget target)
        {
            if (EventOnWeaponLaunch2Target != null)
            {
                EventOnWeaponLaunch2Target(group, target);
            }
        }

        public event Action<LBInSpaceWeaponEquipGroupBase> EventOnWeaponLaunchCycleStart;
        protected void OnWeaponLaunchCycleStart(LBInSpaceWeaponEquipGroupBase group)
        {
            if (EventOnWeaponLaunchCycleStart != null)
            {
                EventOnWeaponLaunchCycleStart(group);
            }
        }

        public event Action<LBInSpaceWeaponEquipGroupBase, bool>EventOnWeaponLaunchCycleEnd;
        protected void OnWeaponLaunchCycleEnd(LBInSpaceWeaponEquipGroupBase group, bool isCancel)
        {
            if (EventOnWeaponLaunchCycleEnd != null)
            {
                EventOnWeaponLaunchCycleEnd(group, isCancel);
            }
        }

        /// <summary>
        /// Subscribed only for high-slot groups. It is empty here, so ammo reductions have no
        /// effect unless a derived class overrides it.
        /// </summary>
        protected virtual void OnWeaponOnAmmoReduce(AmmoInfo ammoInfo, int changeCount)
        {
        }


        /// <summary>
        /// The equip events are fed by the default booster, repairer and tactical groups, by
        /// middle-slot equips, and by a super equip.
        /// </summary>
        public event Action<LBInSpaceWeaponEquipGroupBase, ILBSpaceTarget> EventOnEquipLaunch2Target;
        protected void OnEquipLaunch2Target(LBInSpaceWeaponEquipGroupBase group, ILBSpaceTarget target)
        {
            if (EventOnEquipLaunch2Target != null)
            {
                EventOnEquipLaunch2Target(group, target);
            }
        }

        public event Action<LBInSpaceWeaponEquipGroupBase> EventOnEquipLaunchCycleStart;
        protected void OnEquipLaunchCycleStart(LBInSpaceWeaponEquipGroupBase group)
        {
            if (EventOnEquipLaunchCycleStart != null)
            {
                EventOnEquipLaunchCycleStart(group);
            }
        }

        public event Action<LBInSpaceWeaponEquipGroupBase, bool> EventOnEquipLaunchCycleEnd;
        protected void OnEquipLaunchCycleEnd(LBInSpaceWeaponEquipGroupBase group, bool isCancel)
        {
            if (EventOnEquipLaunchCycleEnd != null)
            {
                EventOnEquipLaunchCycleEnd(group, isCancel);
            }
        }
        #endregion

        /// <summary>
        /// For each ordinary weapon in the high-slot list, adds a full clip of the ammo already
        /// loaded, without taking anything from the item store, and logs it as AmmoReloadInScript.
        /// Example: a clip size of 40 with 10 loaded records 50 in the data container and passes 40
        /// to the group's ReloadAmmo.
        /// </summary>
        public void OnReloadAllWeaponAmmo(int sceneId = 0)
        {
            var weaponList = GetHighSlotWeaponGroupList();
            foreach (var weapon in weaponList)
            {
                if(weapon == null) continue;
                if (weapon.IsOrdinaryWeapon())
                {
                    ReloadAmmoImplForWeaponGroup(weapon, weapon.GetAmmoType(), weapon.GetAmmoConfId(), 
                        weapon.GetAmmoClipSize(), OperateLogItemChangeType.AmmoReloadInScript);
                }
            }
        }



        #region common funcs
        public LBStaticWeaponEquipSlotGroup GetStaticNormalAttackGroup()
        {
            return m_staticNormalAttackGroup;
        }

        /// <summary>
        /// These getters return the live lists, so a caller that modifies one changes this
        /// component's state.
        /// </summary>
        public List<LBStaticWeaponEquipSlotGroup> GetStaticHighSlotGroupList() {
            return m_staticHighSlotGroupList;
        }
        public List<LBStaticWeaponEquipSlotGroup> GetStaticMiddleSlotGroupList()
        {
            return m_staticMiddleSlotGroupList;
        }

        public List<LBStaticWeaponEquipSlotGroup> GetStaticLowSlotGroupList()
        {
            return m_staticLowSlotGroupList;
        }
        public LBStaticWeaponEquipSlotGroup GetStaticDefaultRepairerGroup()
        {
            return m_staticDefaultRepairerGroup;
        }

        public LBStaticWeaponEquipSlotGroup GetStaticDefaultBoosterGroup()
        {
            return m_staticDefaultBoosterGroup;
        }



        /// <summary>
        /// The list order follows the creation order in InitAllStaticGroup.
        /// </summary>
        public List<IPropertiesProvider> GetAllStaticSlotGroupProviderList()
        {
            return m_allStaticSlotGroupProviderList;
        }
        public LBWeaponGroupBase GetNormalAttackWeaponGroup()
        {
            return m_normalAttackGroup;
        }
        public List<LBWeaponGroupBase> GetHighSlotWeaponGroupList()
        {
            return m_highSlotWeaponGroupList;
        }
        /// <summary>
        /// Searches by each group's own index rather than by list position, since slots holding
        /// equips or nothing have no entry in this list. Returns null when no group matches.
        /// </summary>
        public LBWeaponGroupBase GetHighSlotWeaponGroupByIndex(int index)
        {
            foreach (var group in m_highSlotWeaponGroupList)
            {
                if (group.GetGroupIndex() == index)
                {
                    return group;
                }
            }
            return null;
        }

        public List<LBEquipGroupBase> GetLaunchableEquipGroupList()
        {
            return m_equipGroupList;
        }

        /// <summary>
        /// The default booster and repairer match on slot type alone, and index is ignored. Other
        /// slot types need both the type and GetEquipSlotIndex to match. The first match wins;
        /// otherwise null.
        /// </summary>
        public LBEquipGroupBase GetEquipGroupByIndex(ShipEquipSlotType slotType, int index)
        {
            foreach (var group in m_equipGroupList)
            {
                if (group.GetEquipSlotType() == slotType)
                {
                    if (slotType == ShipEquipSlotType.ShipEquipSlotType_DefaultBooster ||
                        slotType == ShipEquipSlotType.ShipEquipSlotType_DefaultRepairer)
                    {
                        return group;
                    }

                    if (group.GetEquipSlotIndex() == index)
                    {
                        return group;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Uses the type cache to return null early. With readyForLaunch false, the first group of
        /// the type is returned. With true, it returns the first group whose IsReadyForLaunch
        /// succeeds, or null if none is ready; the mag value is discarded.
        /// </summary>
        public LBEquipGroupBase GetEquipGroupByType(EquipType equipType, bool readyForLaunch = false)
        {
            if (!HasLaunchableEquipByType(equipType))
            {
                return null;
            }

            int mag;            
            foreach (var group in m_equipGroupList)
            {
                if (group.GetEquipType() == equipType)
                {
                    if (readyForLaunch)
                    {
                        if (group.IsReadyForLaunch(out mag))
                        {
                           return group;
                        }
                    }
                    else
                    {
                        return group;
                    }                  
                }
            }

            return null;
        }

        /// <summary>
        /// The first query for a type scans m_equipGroupList and stores the answer; later queries
        /// read the cache. Nothing in this class clears the cache, so it reflects the equip list as
        /// it stood at the first query for that type. Valid types are those below EquipType_Max,
        /// the size of the array.
        /// </summary>
        public bool HasLaunchableEquipByType(EquipType type)
        {
            int equipTypeID = (int) type;

            bool?[] cache = m_launchableEquipTypeCache;
            var cacheVal = cache[equipTypeID];

            if (!cacheVal.HasValue)
            {
                cache[equipTypeID] = false;
                
                foreach (var group in m_equipGroupList)
                {
                    if (group.GetEquipType() == type)
                    {
                        cache[equipTypeID] = true;
                        break;
                    }
                }
            }
            return cache[equipTypeID].Value;
        }

        /// <summary>
        /// The as cast yields null when the super group is absent or is of the other kind.
        /// </summary>
        public LBSuperWeaponGroupBase GetSuperWeaponGroup()
        {
            return m_superWeaponEquipGroup as LBSuperWeaponGroupBase;
        }

        public LBSuperEquipGroupBase GetSuperEquipGroup()
        {
            return m_superWeaponEquipGroup as LBSuperEquipGroupBase;
        }

        public LBTacticalEquipGroupBase GetTacticalEquipGroup()
        {
            return m_defaultTacticalEquipGroup;
        }

        public LBSuperWeaponEquipGroupBase GetSuperWeaponEquipGroup()
        {
            return m_superWeaponEquipGroup;
        }

        public LBEquipGroupBase GetDefaultRepairerInSpaceEquipGroup()
        {
            return m_defaultRepairerEquipGroup;
        }

        public LBEquipGroupBase GetDefaultBoosterInSpaceEquipGroup()
        {
            return m_defaultBoosterEquipGroup;
        }

        /// <summary>
        /// Recomputes the ranges first if the cache is stale, then compares the largest positive
        /// range with the owner's distance to the target. With no positive range, the max stays
        /// float.MinValue and this returns false for any non-negative distance.
        /// </summary>
        public bool IsTargetInWeaponRangeMax(ILBSpaceTarget target)
        {
            if (Math.Abs(m_highSlotWeaponRangeMax) < 0.01)
            {
                CalcAllWeaponRangeMaxMin();
            }
            return m_highSlotWeaponRangeMax >= m_ownerShip.CalcDistanceToTarget(target, true);
        }

        /// <summary>
        /// Reads the normal attack group's range on every call instead of using the cache; returns
        /// false when there is no normal attack group.
        /// </summary>
        public bool IsTargetInNormalAttachWeaponRange(ILBSpaceTarget target)
        {
            if (m_normalAttackGroup != null)
            {
                float weaponRange = m_normalAttackGroup.GetFireRangeMax();
                return weaponRange >= m_ownerShip.CalcDistanceToTarget(target, true);
            }
            return false;
        }
        /// <summary>
        /// A stale, near-zero cached minimum is recomputed before it is returned.
        /// </summary>
        public float GetWeaponRangeMin()
        {
            if (Math.Abs(m_highSlotWeaponRangeMin) < 0.01)
            {
                CalcAllWeaponRangeMaxMin();
            }
            return m_highSlotWeaponRangeMin;
        }

        public float GetWeaponRangeMax()
        {
            if (Math.Abs(m_highSlotWeaponRangeMax) < 0.01)
            {
                CalcAllWeaponRangeMaxMin();
            }
            return m_highSlotWeaponRangeMax;
        }

        /// <summary>
        /// Removes the ammo from the ship's item store first. If removal fails, it returns false
        /// with the store's error code, and the group and data container are left as they were.
        /// Only after a successful removal is the ammo loaded and logged as LoadAmmo.
        /// </summary>
        public bool ReloadAmmoImpl(LBWeaponGroupBase group, StoreItemType itemType, int itemConfigId, int count, out int errCode)
        {
            LogicBlockShipCompItemStoreBase itemStore = m_ownerShip.GetLBShipItemStore();
            if (!itemStore.RemoveItem(itemType, itemConfigId, count, out errCode, OperateLogItemChangeType.LoadAmmo))
            {
                return false;
            }

            ReloadAmmoImplForWeaponGroup(group, itemType, itemConfigId, count, OperateLogItemChangeType.LoadAmmo);
            return true;
        }

        /// <summary>
        /// Writes the group's current count plus count to the data container, reading that count
        /// before ReloadAmmo is called, then loads the group. Example: 20 loaded plus a count of 30
        /// records 50. A None cause skips the operation log.
        /// </summary>
        protected void ReloadAmmoImplForWeaponGroup(LBWeaponGroupBase group, StoreItemType itemType, int itemConfigId, int count,
            OperateLogItemChangeType causeId = OperateLogItemChangeType.None, string location = null)
        {          
            m_shipDC.UpdateSlotGroupAmmoInfo(group.GetStaticWeaponEquipGroup().GetGroupIndex(), itemType, itemConfigId, group.GetAmmoCount() + count);
            group.ReloadAmmo(itemConfigId, itemType, count);

            if (causeId != OperateLogItemChangeType.None)
            {
                OutPutAmmoChangeOperationLog(itemType, itemConfigId, count, causeId, location);
            }
        }

        /// <summary>
        /// Unloading as much as is loaded, or more, clears the slot in the data container
        /// (StoreItemType_Max, id 0, count 0) and calls UnloadAmmo. A partial unload stores the
        /// remainder and passes a negative count to ReloadAmmo. Example: 50 loaded and 20 unloaded
        /// records 30 and calls ReloadAmmo with -20.
        /// </summary>
        protected void UnloadAmmoImpl(LBWeaponGroupBase group, int unloadAmmoCount)
        {
            StoreItemType ammoType = group.GetAmmoType();
            int ammoCfgId = group.GetAmmoConfId();
            int ammoCount = group.GetAmmoCount();

            if (unloadAmmoCount >= ammoCount)
            {
                m_shipDC.UpdateSlotGroupAmmoInfo(group.GetStaticWeaponEquipGroup().GetGroupIndex(), StoreItemType.StoreItemType_Max, 0, 0);
                group.UnloadAmmo();
            }
            else
            {
                m_shipDC.UpdateSlotGroupAmmoInfo(group.GetStaticWeaponEquipGroup().GetGroupIndex(), ammoType, ammoCfgId, ammoCount - unloadAmmoCount);
                group.ReloadAmmo(ammoCfgId, ammoType, -1 * unloadAmmoCount);
            }
            // The log uses the ammo type and id read from the group before the unload. The logged change is
            // the requested amount, which may be more than was loaded.
            OutPutAmmoChangeOperationLog(ammoType, ammoCfgId, -1 * unloadAmmoCount, OperateLogItemChangeType.UnloadAmmo);
        }

        /// <summary>
        /// Empty hook; a derived class overrides it to record ammo changes.
        /// </summary>
        protected virtual void OutPutAmmoChangeOperationLog(StoreItemType type, int configId, int changeValue, OperateLogItemChangeType causeId, string location = null)
        {
        }

        /// <summary>
        /// Sums the DPS of the high-slot ordinary weapon groups and the normal attack group. Equip,
        /// tactical and super groups are left out, and with no weapons the result is 0.
        /// </summary>
        public float CalcAllWeaponGroupDPS()
        {
            float totalDps = 0;
            foreach (var group in m_highSlotWeaponGroupList)
            {
                totalDps += group.CalcWeaponGroupDPS();
            }
            if (m_normalAttackGroup != null)
            {
                totalDps += m_normalAttackGroup.CalcWeaponGroupDPS();
            }
            return totalDps;
        }


#endregion
    }
}
