/*
 * Presents an owning ship to the combat and space systems as a target and a space object. Most
 * members forward to the owner ship's components: space object, basic context, buf container, fire
 * control, AOI and properties calculator. Initialize must run first, since it stores the owner and
 * the 3D config that nearly every member reads. PostInitialize then loads the target priority for
 * NPC ships. The class itself holds only a few flags and a priority, and subclasses supply the
 * reactions to hits, incoming missiles, drones and equip bufs.
 */
using System;
using EllaLio.ConfigData;
using Dest.Math;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// Abstract base whose hit and buf callbacks are left to subclasses; the query and distance
    /// members are shared by all of them.
    /// </summary>
    [Serializable]
    public abstract class LogicBlockShipCompSpaceTargetBase : ILBSpaceTarget, ILBBufSource, ILBSpaceObject
    {
        /// <summary>
        /// Set only by Initialize; members that dereference it throw a NullReferenceException if
        /// called before Initialize.
        /// </summary>
        protected ILBInSpaceShip m_ownerShip;
        /// <summary>
        /// Looked up by the ship config ID and may be null; GetSpaceObjectRadiusMax treats null, or
        /// a null Collision, as a radius of 0.
        /// </summary>
        protected ConfigDataSpaceShip3DInfo m_conf3DInfo;
        protected TargetNoticeType m_targetNoticeFlag;
        /// <summary>
        /// Null means no value has been set; the property hands it out unchanged.
        /// </summary>
        protected bool? m_isHideInTargetList;
        /// <summary>
        /// Null means no override, so IsWithNotAttackableFlag falls back to the NPC monster config;
        /// a non-null value wins, even false.
        /// </summary>
        protected bool? m_notAttackableFlag;
        protected bool m_isNpcPolice;
        /// <summary>
        /// Filled from the NPC monster config in PostInitialize or by SetTargetPriority; it stays 0
        /// for non-NPC ships unless set.
        /// </summary>
        protected int m_targetPriority;

        public abstract void OnHitByBullet(ILBSpaceTarget srcTarget, ShipEquipSlotType slotType, int slotIndex, bool isHit, bool isCritical, LBBulletDamageInfo damageInfo, LBSpaceProcess bulletFlyProcess);

        public abstract void OnHitByLaser(ILBSpaceTarget srcTarget, ShipEquipSlotType slotType, int slotIndex, bool isCritical, float damageMulti, LBBulletDamageInfo damageInfo, LBSpaceProcess singleLaserFireProcess);

        public abstract void OnHitByDrone(ILBSpaceTarget srcTarget, ShipEquipSlotType slotType, int slotIndex, bool isHit, bool isCritical, LBBulletDamageInfo damageInfo, LBSpaceProcess launchProcess, int droneIndex);

        public abstract void OnHitByEquip(ILBSpaceTarget srcTarget, ShipEquipSlotType slotType, int slotIndex, bool isHit, LBBulletDamageInfo damageInfo, LBSpaceProcess launchProcess);

        public abstract void OnMissileInComming(LBSpaceProcessMissileLaunch process);

        public abstract void OnEnemyDroneFighterAttach(LBSpaceProcessDroneFighterLaunch process);

        public abstract ulong OnAttachBufByEquip(int bufId, uint bufLifeTime, float bufInstanceParam1, ILBSpaceTarget srcTarget, EquipType equipType);

        public abstract void OnDetachBufByEquip(int bufId, ulong instanceid);
  
        protected LogicBlockShipCompSpaceTargetBase()
        {
        }
  
        /// <summary>
        /// Always returns true; it does not check whether the 3D config lookup found anything.
        /// </summary>
        public virtual bool Initialize(ILBInSpaceShip ownerShip)
        {
            m_ownerShip = ownerShip;
            m_conf3DInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataSpaceShip3DInfo(ownerShip.GetShipConfInfo().ID);
            return true;
        }
  
        public virtual bool PostInitialize()
        {
            // Needs m_ownerShip, so it must follow Initialize, and it expects NPC ships to
            // implement ILBInSpaceNpcShip. A SetTargetPriority call made earlier is overwritten
            // here for NPC ships.
            if (m_ownerShip.IsNpcShip())
                m_targetPriority = (m_ownerShip as ILBInSpaceNpcShip).GetNpcMonsterConfInfo().TargetPriority;
            return true;
        }
  
        public void SetIsPolice(bool value)
        {
            m_isNpcPolice = value;
        }
  
        public void SetTargetPriority(int priority)
        {
            m_targetPriority = priority;
        }
  
        // ILBSpaceTarget
  
        public virtual TargetNoticeType TargetNoticeFlag
        {
            get
            {
                return m_targetNoticeFlag;
            }
            set
            {
                m_targetNoticeFlag = value;
            }
        }

        public virtual bool? IsHideInTargetList
        {
            get
            {
                return m_isHideInTargetList;
            }
            set
            {
                m_isHideInTargetList = value;
            }
        }

        public uint GetObjectId()
        {
            return m_ownerShip.GetLBSpaceObject().GetObjectId();
        }
  
        public bool IsWaitForRemove()
        {
            return m_ownerShip.GetLBSpaceObject().IsWaitForRemove();
        }
  
        public string GetSpaceTargetName()
        {
            return string.Empty;
        }
  
        public float GetMinAroundRadius()
        {
            return m_ownerShip.GetShipConfInfo().MinAroundRadius;
        }
  
        public bool IsPlayerShip()
        {
            return m_ownerShip.IsPlayerShip();
        }
  
        public bool IsHiredCaptainShip()
        {
            return m_ownerShip.IsHiredCaptainShip();
        }

        public bool IsNpcShip()
        {
            return m_ownerShip.IsNpcShip();
        }

        public bool IsNpcPolice()
        {
            return m_isNpcPolice;
        }

        public virtual bool? IsNpcNotAttackable
        {
            get
            {
                return m_notAttackableFlag;
            }
            set
            {
                m_notAttackableFlag = value;
            }
        }

        public uint GetGuildId()
        {
            // Hired captain ships are tested before plain NPC ships, and both read their guild
            // through the NPC ship interface. Any other ship gets guild 0.
            if (IsPlayerShip())
                return ((ILBInSpacePlayerShip)m_ownerShip).GetLBGuildInfo().GetGuildId();
            else if (IsHiredCaptainShip())
                return ((ILBInSpaceNpcShip)m_ownerShip).GetLBGuildInfo().GetGuildId();
            else if (IsNpcShip())
                return ((ILBInSpaceNpcShip)m_ownerShip).GetLBGuildInfo().GetGuildId();
            return 0;
        }

        public uint GetAllienceId()
        {
            // Always 0 here, whatever the ship type.
            return 0;
        }

        public bool IsExistFightBuf(int bufId)
        {
            return m_ownerShip.GetLBBufContainer().CheckFightBufById(bufId);
        }

        public object GetSpaceTargetOwner()
        {
            return m_ownerShip;
        }
  
        public LogicBlockShipCompPVPBase GetLBPVP()
        {
            return m_ownerShip.GetLBPVP();        
        }

        public Quaternion GetRotationQuaternion()
        {
            return m_ownerShip.GetLBSpaceObject().GetRotationQuaternion();
        }

        public Vector4D GetTargetVelocity()
        {
            return m_ownerShip.GetTargetVelocity();
        }
        
        public float GetTargetArmor()
        {
            // Armor, shield, energy and the dead and frozen states are current values read from
            // the basic context on each call, not cached here.
            return m_ownerShip.GetLBBasicCtx().GetCurrArmor();
        }

        public float GetTargetShield()
        {
            return m_ownerShip.GetLBBasicCtx().GetCurrShield();
        }

        public float GetTargetEnergy()
        {
            return m_ownerShip.GetLBBasicCtx().GetCurrEnergy();
        }

        public bool IsDead()
        {
            return m_ownerShip.GetLBBasicCtx().IsDead();
        }

        public bool IsStateFreeze()
        {
            return m_ownerShip.GetLBBasicCtx().IsStateFreeze();
        }

        public bool IsInJumping()
        {
            return m_ownerShip.GetLBSpaceObject().IsInJumping();
        }

        public bool IsInJumpPrepare()
        {
            return m_ownerShip.GetLBSpaceObject().IsInJumpPrepare();
        }
  
        public bool IsWithNotAttackableFlag()
        {
            // For NPC ships the explicit override takes precedence: with the flag false and
            // IsNotAttackable true in config, the result is false. Non-NPC ships always report
            // false.
            if (m_ownerShip.IsNpcShip())
            {
                if (m_notAttackableFlag != null)
                    return m_notAttackableFlag.Value;
                var npcShip = m_ownerShip as ILBInSpaceNpcShip;
                if (npcShip != null && npcShip.GetNpcMonsterConfInfo().IsNotAttackable)
                    return true;
            }
            return false;
        }

        public bool IsWithShieldRepairerDisableFlag()
        {
            if (m_ownerShip.IsNpcShip())
            {
                // Only NPC ships are checked; any buf carrying the shield repairer disable
                // gameplay flag is enough.
                var buf = m_ownerShip.GetLBBufContainer().GetFirstBuffByGamePlayFlag(BufGamePlayFlag.BufGamePlayFlag_ShieldRepairerDisable);
                return buf != null;
            }
            return false;
        }

        public bool IsInvisible()
        {
            return m_ownerShip.GetLBSpaceObject().IsInvisible();
        }
  
        public bool IsAvailable4WeaponEquipTarget(bool isHostile)
        {
            // Each call re-reads the current states. The hostile and non-hostile branches differ
            // only in the not-attackable check, so a not-attackable NPC is rejected as a hostile
            // target but still accepted as a non-hostile one.
            if (isHostile)
            {
                return false == IsWaitForRemove()
                    && false == IsDead()
                    && false == IsStateFreeze()
                    && false == IsWithNotAttackableFlag()
                    && false == IsInvisible()
                    && false == IsInJumping();
            }
            else
            {
                return false == IsWaitForRemove()
                    && false == IsDead()
                    && false == IsStateFreeze()
                    && false == IsInvisible()
                    && false == IsInJumping();
            }
        }

        public float CalcPropertiesById(PropertiesId propertiesId)
        {
            return m_ownerShip.GetLBPropertiesCalc().CalcPropertiesById(propertiesId);
        }
  
        public LBSpaceProcess GetProcessByInstanceId(uint instanceId)
        {
            return m_ownerShip.GetLBProcessContainer().GetProcessByInstanceId(instanceId);
        }
  
        public bool HasBuf(int bufId, ulong instanceid)
        {
            var containerBuf = m_ownerShip.GetLBBufContainer();
            // A nonzero instance ID matches that exact buf instance. An ID of 0 falls back to the
            // first buf with the given config ID.
            if (instanceid > 0)
            {
                return null != containerBuf.GetBufByInstanceId(instanceid);
            }
            else
            {
                return null != containerBuf.GetFirstBufByBufConfId(bufId);
            }
        }
  
        public bool IsBufLifeEnd(ulong instanceid)
        {
            var containerBuf = m_ownerShip.GetLBBufContainer();
            var bufObj = containerBuf.GetBufByInstanceId(instanceid);
            // A buf that cannot be found counts as ended. Detached or unknown instances therefore
            // read as expired, never as live.
            if (bufObj != null)
                return bufObj.IsLifeEnd(m_ownerShip.GetSpaceCtx().GetCurrTime());
            else
                return true;
        }
  
        public void OnOtherTargetBlink(ILBSpaceTarget target)
        {
            // Blink, jump and invisibility events about other targets go to this ship's AOI
            // component so it can update what it tracks.
            m_ownerShip.GetLBAOI().OnOtherTargetBlink(target);
        }

        public void OnOtherTargetJump(ILBSpaceTarget target)
        {
            m_ownerShip.GetLBAOI().OnOtherTargetJump(target);
        }

        public void OnOtherTargetInvisibleStart(ILBSpaceTarget target)
        {
            m_ownerShip.GetLBAOI().OnOtherTargetInvisibleStart(target);
        }
  
        public void OnOtherTargetInvisibleEnd(ILBSpaceTarget target)
        {
            m_ownerShip.GetLBAOI().OnOtherTargetInvisibleEnd(target);
        }

        public void OnClearInvisibleByTarget(ILBSpaceTarget target)
        {
            // Clearing invisibility is handled by the space object, not by the AOI component.
            m_ownerShip.GetLBSpaceObject().OnClearInvisibleByTarget(target);
        }
  
        public void OnKillOtherTarget(ILBSpaceTarget target)
        {
            // Kill and lock events go to fire control, which also keeps the hate list counted
            // below.
            m_ownerShip.GetLBFireControll().OnKillOtherTarget(target);
        }
  
        public void OnLockedByOtherTarget(ILBSpaceTarget srcTarget)
        {
            m_ownerShip.GetLBFireControll().OnLockedByOtherTarget(srcTarget);
        }
  
        public void OnClearLockedByOtherTarget(ILBSpaceTarget srcTarget)
        {
            m_ownerShip.GetLBFireControll().OnClearLockedByOtherTarget(srcTarget);
        }
  
        public int GetTargetPriority()
        {
            return m_targetPriority;
        }
  
        public int GetNpcTargetCountInHateList()
        {
            // Counts only NPC entries in this ship's fire control hate list, which differs from
            // the number of NPCs locking this ship below.
            return m_ownerShip.GetLBFireControll().GetNpcCountInHateList();
        }
  
        public int GetLockedMeNpcTargetCount()
        {
            return m_ownerShip.GetLockedMeNpcTargetCount();
        }
  
        // ILBSpaceObject
  
        public float GetSpaceObjectRadiusMax()
        {
            // A missing config gives radius 0, so collider-aware distances then subtract nothing
            // for this ship.
            return m_conf3DInfo != null && m_conf3DInfo.Collision != null ? m_conf3DInfo.Collision.RadiusMax : 0.0f;
        }
  
        public double CalcDistanceToTarget(ILBSpaceObject target, bool considerSpaceObjectCollider = false)
        {
            var ret = Vector3D.Distance(GetLocation(), target.GetLocation());
            if (!considerSpaceObjectCollider)
                return ret;
            // Gives the gap between the two collision spheres, clamped at 0. For example, centers
            // 100 apart with radii 30 and 80 give 100 - 30 - 80 = -10, which is returned as 0.
            return Math.Max(0.0, ret - target.GetSpaceObjectRadiusMax() - GetSpaceObjectRadiusMax());
        }

        public double CalcDistanceToTarget(Vector3D position)
        {
            // Plain center-to-point distance; no radius is ever subtracted in this overload.
            return Vector3D.Distance(GetLocation(), position);
        }
  
        public double CalcDistanceToLocation(Vector3D location, bool considerSpaceObjectCollider = false)
        {
            var ret = Vector3D.Distance(GetLocation(), location);
            if (!considerSpaceObjectCollider)
                return ret;
            // Only this ship's radius is subtracted, since a location has no size. Centers 50
            // apart with radius 20 give 30.
            return Math.Max(0.0, ret - GetSpaceObjectRadiusMax());
        }
  
        public Vector3D GetLocation()
        {
            return m_ownerShip.GetLBSpaceObject().GetLocation();
        }

        public Vector3D GetRotation()
        {
            return m_ownerShip.GetLBSpaceObject().GetRotationEuler();
        }

        /// <summary>
        /// Read-only access to the config stored by Initialize; it is null before Initialize and
        /// when the lookup found nothing.
        /// </summary>
        public ConfigDataSpaceShip3DInfo Conf3DInfo
        {
            get
            {
                return m_conf3DInfo;
            }
        }
    }
}
