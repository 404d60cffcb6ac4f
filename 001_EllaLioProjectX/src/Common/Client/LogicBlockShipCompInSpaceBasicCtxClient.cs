/*
 * Applies server-synced combat events to the client ship's shield, armor, energy and super weapon
 * energy, then raises a C# event so listeners can react. Hit lists, damage-over-time and
 * heal-over-time each have their own handlers. Shield-ex and armor-ex layers are drained from
 * buffs held by the buf container. Initialize must succeed before those handlers run, because it
 * caches that container. The OnHitBy methods change no values and only raise hit or miss
 * notifications.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common.Client
{
    public class LogicBlockShipCompInSpaceBasicCtxClient : LogicBlockShipCompInSpaceBasicCtxBase
    {
        /// <summary>
        /// Each event below is raised after the matching value has already been applied, so
        /// subscribers read the updated state.
        /// </summary>
        public event Action<float> EventOnSetEnergy;
        public event Action<float> EventOnSetShipShield;

        public event Action<LBSyncEventOnHitInfo> EventOnSyncEventHit;
        public event Action<uint, ulong, float, BufType> EventOnSyncEventOnDotDamage;
        public event Action<ulong, float, BufType> EventOnSyncEventOnHOTHeal;

        public event Action<NpcShipAnimEffectType, uint, uint, int> EventOnLBSyncEventNpcShipAnimEffect;
        public event Action EventOnShieldBroken;

        /// <summary>
        /// Cached in Initialize with an "as" cast, so it is null if the owner's container is not
        /// the client type. Shield-ex and armor-ex hits and the DOT event lookup depend on it.
        /// </summary>
        protected LogicBlockShipCompBufContainerClient m_lbBufContainer;


        #region Hotfix

        public LogicBlockShipCompInSpaceBasicCtxClient()
        {
        }

        /// <summary>
        /// The base is initialized first; if it fails, the container is never cached and false is
        /// returned.
        /// </summary>
        public override bool Initialize(ILBInSpaceShip ownerShip)
        {
            if (!base.Initialize(ownerShip))
            {
                return false;
            }

            m_lbBufContainer = m_ownerShip.GetLBBufContainer() as LogicBlockShipCompBufContainerClient;
            return true;
        }
        #endregion

        #region Method

        /// <summary>
        /// A null list is ignored; entries are applied one at a time in list order, each raising
        /// its own event.
        /// </summary>
        public void OnSyncEventOnHitList(List<LBSyncEventOnHitInfo> onHitList)
        {
            if (null != onHitList)
            {
                foreach (var info in onHitList)
                {
                    OnSyncEventOnHit(info);
                }
            }
        }

        protected void OnSyncEventOnHit(LBSyncEventOnHitInfo info)
        {
            // A miss changes no values but still reaches the event at the end.
            if (info.IsHit())
            {
                if (info.IsOnShield())
                {
                    // Super weapon energy is credited only with damage the layer actually
                    // absorbed. Example: shield 30, damage 50 gives a credit of 30, and the shield
                    // drops to 0.
                    var delta = Math.Min(info.m_damage, GetCurrShield());
                    AddSuperWeaponEnergyOnDamage(delta);
                    // The subtraction is clamped at 0, so the shield never goes negative.
                    SetCurrShield( GetCurrShield() > info.m_damage ? GetCurrShield() - info.m_damage : 0);
                }
                else if (info.IsOnArmor())
                {
                    var delta = Math.Min(info.m_damage, GetCurrArmor());
                    AddSuperWeaponEnergyOnDamage(delta);
                    SetCurrArmor(GetCurrArmor() > info.m_damage ? GetCurrArmor() - info.m_damage : 0);
                }
                else if (info.IsOnShieldEx())
                {
                    // Damage is drained through shield-ex buffs in list order, with no super
                    // weapon energy credit. Example: buffs holding 40 and 100 take 60 damage. The
                    // first goes to 0 and leaves 20; the second is left with 80, and the loop
                    // stops. Damage left over after the last buff is dropped.
                    float damage = info.m_damage;
                    var shieldEx = m_lbBufContainer.GetAllFightBufByType(ShipFightBufType.ShipFightBufType_Defense, true, 
                        BufType.BufType_ShieldEx);

                    for (int i = 0; i < shieldEx.Count; i++)
                    {
                        var shield = shieldEx[i] as LBBufShieldEx;
                        if (shield == null)
                        {
                            continue;
                        }

                        float valueLeft = shield.GetValueLeft();
                        // Already-empty buffs are skipped so they absorb nothing.
                        if (valueLeft == 0)
                        {
                            continue;
                        }
                        damage -= valueLeft;
                        // Zero remaining damage also empties the buff; only a negative remainder
                        // means the buff outlasted the hit.
                        if (damage >= 0)
                        {
                            shield.SetValueLeft(0);
                        }
                        else
                        {
                            shield.SetValueLeft(-1 * damage);
                            break;
                        }
                    }
                }
                else if (info.IsOnArmorEx())
                {
                    // Same draining order as shield-ex, applied to armor-ex buffs.
                    float damage = info.m_damage;
                    var armorEx = m_lbBufContainer.GetAllFightBufByType(ShipFightBufType.ShipFightBufType_Defense, true,
                        BufType.BufType_ArmorEx);

                    for (int i = 0; i < armorEx.Count; i++)
                    {
                        var armor = armorEx[i] as LBBufArmorEx;
                        if (armor == null)
                        {
                            continue;
                        }

                        float valueLeft = armor.GetValueLeft();
                        if (valueLeft == 0)
                        {
                            continue;
                        }
                        damage -= valueLeft;
                        if (damage >= 0)
                        {
                            armor.SetValueLeft(0);
                        }
                        else
                        {
                            armor.SetValueLeft(-1 * damage);
                            break;
                        }
                    }
                }
            }

            if(this.EventOnSyncEventHit != null)
            {
                this.EventOnSyncEventHit(info);
            }
        }

        /// <summary>
        /// Reduces the layer named by the DOT buf type, then raises the DOT event with the source
        /// object id of the buff.
        /// </summary>
        public void OnSyncEventOnDotDamage(ulong bufInstanceId, float damage, BufType bufType)
        {
            switch (bufType)
            {
                case BufType.BufType_DOTShield:
                case BufType.BufType_DOTShieldPercent:
                    // Only a DOT with a nonzero buff instance id earns super weapon energy; the
                    // damage itself is applied either way.
                    if(bufInstanceId > 0)
                    {
                        var delta1 = Math.Min(damage, GetCurrShield());
                        AddSuperWeaponEnergyOnDamage(delta1);
                    }
                    SetCurrShield( GetCurrShield() > damage ? GetCurrShield() - damage : 0);
                    break;
                case BufType.BufType_DOTArmor:
                case BufType.BufType_DOTArmorPercent:
                    if (bufInstanceId > 0)
                    {
                        var delta2 = Math.Min(damage, GetCurrArmor());
                        AddSuperWeaponEnergyOnDamage(delta2);
                    }
                    SetCurrArmor(GetCurrArmor() > damage ? GetCurrArmor() - damage : 0);
                    break;
                case BufType.BufType_DOTShieldAndArmor:
                case BufType.BufType_DOTShieldAndArmorPercent:
                    if(bufInstanceId > 0)
                    {
                        // The credit is capped by shield plus armor combined. Example: shield 20,
                        // armor 100, damage 50 gives a credit of 50; the shield drops to 0, 30
                        // spills over, and armor becomes 70.
                        var delta3 = Math.Min(damage, GetCurrShield() + GetCurrArmor());
                        AddSuperWeaponEnergyOnDamage(delta3);
                    }
                    var d = Math.Min(GetCurrShield(), damage);
                    SetCurrShield( GetCurrShield() > damage ? GetCurrShield() - damage : 0);
                    // From here on, damage holds only the spillover past the shield, and the event
                    // below receives that reduced value for this case.
                    damage -= d;
                    if (damage > 0)
                    {
                        SetCurrArmor(GetCurrArmor() > damage ? GetCurrArmor() - damage : 0);
                    }
                    break;
                case BufType.BufType_DOTEnergyPercent:
                    // Energy and super weapon DOTs subtract directly and earn no super weapon
                    // energy credit.
                    ChangeCurrEnergy(-1 * damage, false);
                    break;
                case BufType.BufType_DOTSuperWeaponEnergy:
                    var weapEquipGroup = m_ownerShip.GetLBInSpaceWeaponEquip().GetSuperWeaponEquipGroup();
                    weapEquipGroup.AddEnergy(-1 * damage);
                    break;
                default:
                    break;
            }

            if(this.EventOnSyncEventOnDotDamage != null)
            {
                // The buff lookup only happens when a listener is subscribed. The source id falls
                // back to 0 if no buff with that id exists or it is not an LBShipFightBuf.
                var buf = m_lbBufContainer.GetLBBuffByInstanceId(bufInstanceId) as LBShipFightBuf;
                this.EventOnSyncEventOnDotDamage(null != buf ? buf.SrcTargetObjId : 0,
                    bufInstanceId, damage, bufType);
            }
        }

        /// <summary>
        /// Adds the heal to the named layer; no cap is applied here, so any upper bound rests on
        /// the setters.
        /// </summary>
        public void OnSyncEventOnHotHeal(ulong bufInstanceId, float healValue, BufType bufType)
        {
            switch (bufType)
            {
                case BufType.BufType_HOTShield:
                case BufType.BufType_HOTShieldPercent:
                    SetCurrShield(GetCurrShield() + healValue);
                    break;
                case BufType.BufType_HOTArmor:
                case BufType.BufType_HOTArmorPercent:
                    SetCurrArmor(GetCurrArmor() + healValue);
                    break;
                case BufType.BufType_HOTEnergy:
                case BufType.BufType_HOTEnergyPercent:
                    ChangeCurrEnergy(healValue, false);
                    break;
                case BufType.BufType_HOTSuperWeaponEnergy:
                    var weapEquipGroup = m_ownerShip.GetLBInSpaceWeaponEquip().GetSuperWeaponEquipGroup();
                    weapEquipGroup.AddEnergy(healValue);
                    break;
                default:
                    break;
            }

            if(this.EventOnSyncEventOnHOTHeal != null)
            {
                this.EventOnSyncEventOnHOTHeal(bufInstanceId, healValue, bufType);
            }
        }

        public void OnSyncEventSheldBroken()
        {
            // The shield is zeroed before listeners are notified, so they see the broken state.
            SetCurrShield(0);

            if(this.EventOnShieldBroken != null)
            {
                this.EventOnShieldBroken();
            }
        }

        public void OnSyncEventDead()
        {
            // The dead flag is set before the dead event fires, so handlers see the ship as dead.
            m_isDead = true;
            FireEventOnDead(m_ownerShip);
        }

        public void OnSyncEventSetEnergy(float energyValue)
        {
            // Overwrites energy with the synced absolute value rather than adding to it.
            SetCurrEnergy(energyValue);

            if (this.EventOnSetEnergy != null)
            {
                this.EventOnSetEnergy(energyValue);
            }
        }

        public void OnSyncEventSetShipShield(float shipShield)
        {
            // Overwrites the shield with the synced absolute value.
            SetCurrShield(shipShield);

            if (this.EventOnSetShipShield != null)
            {
                this.EventOnSetShipShield(shipShield);
            }
        }

        /// <summary>
        /// Only forwards the effect timing to listeners; no ship state changes.
        /// </summary>
        public void OnLBSyncEventNpcShipAnimEffect(NpcShipAnimEffectType effect, uint startTime, uint endTime,
            int openParam)
        {
            if(this.EventOnLBSyncEventNpcShipAnimEffect != null)
            {
                this.EventOnLBSyncEventNpcShipAnimEffect(effect, startTime, endTime, openParam);
            }
        }

        /// <summary>
        /// Raises the hit event for a hit and the miss event otherwise.
        /// </summary>
        public void OnHitByBullet(
            ILBSpaceTarget srcTarget,
            ShipEquipSlotType slotType,
            int slotIndex,
            bool isHit,
            bool isCritical,
            LBBulletDamageInfo damageInfo,
            LBSpaceProcess bulletFlyProcess)
        {
            if (isHit)
            {
                FireEventOnHitByTarget(srcTarget, isCritical, damageInfo);
            }
            else
            {
                FireEventOnBulletHitMiss(srcTarget);
            }
        }

        public void OnHitByLaser(
            ILBSpaceTarget srcTarget,
            ShipEquipSlotType slotType,
            int slotIndex,
            bool isCritical,
            float damageMulti,
            LBBulletDamageInfo damageInfo,
            LBSpaceProcess singleLaserFireProcess)
        {
            // Laser hits always raise the hit event.
            FireEventOnHitByTarget(srcTarget, isCritical, damageInfo);
        }

        public void OnHitByDrone(
            ILBSpaceTarget srcTarget,
            ShipEquipSlotType slotType,
            int slotIndex,
            bool isHit,
            bool isCritical,
            LBBulletDamageInfo damageInfo,
            LBSpaceProcess launchProcess,
            int droneIndex)
        {
            // Drone hits always raise the hit event.
            FireEventOnHitByTarget(srcTarget, isCritical, damageInfo);
        }

        public void OnHitByEquip(
            ILBSpaceTarget srcTarget,
            ShipEquipSlotType slotType,
            int slotIndex,
            bool isHit,
            LBBulletDamageInfo damageInfo,
            LBSpaceProcess launchProcess)
        {
            // Equip hits are always reported as non-critical.
            FireEventOnHitByTarget(srcTarget, false, damageInfo);
        }
        #endregion
    }
}
