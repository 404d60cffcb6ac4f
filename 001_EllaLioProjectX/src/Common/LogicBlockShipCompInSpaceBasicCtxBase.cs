/*
 * Tracks a ship's current armor, shield and energy while in space, clamping each to a maximum
 * computed by the properties calculator and copying every new value into the ship data container.
 * Initialize binds the owner ship, data container and calculator, and must run before
 * PostInitialize, which loads the current values from the container and builds the sorted energy
 * recovery brackets from config. Tick drives passive recovery: armor and energy on every tick, and
 * shield for player ships at most once per 3000 ms, with energy regenerating at a rate that
 * changes as the fill ratio crosses bracket thresholds. Spending energy raises a cost event and
 * can charge the super weapon or super equip group. A damage-based charge is also provided, and
 * both charges are scaled by general and per-faction, per-ship-type multipliers. The class also
 * holds a timed freeze flag, fires hit, miss, dead and leave-station events, and exposes the
 * shield and armor resistances.
 */
using System;
using System.Collections.Generic;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    [Serializable]
    public class LogicBlockShipCompInSpaceBasicCtxBase
    {
        /// <summary>
        /// Source of the data container and properties calculator in Initialize; it is also queried
        /// every tick for death state, player status and current space time.
        /// </summary>
        protected ILBInSpaceShip m_ownerShip;
        /// <summary>
        /// Receives every clamped armor, shield and energy value from the setters, and supplies the
        /// starting values in InitNpcArmorShieldEnergyByShipDC.
        /// </summary>
        protected IShipDataContainer m_shipDC;
        /// <summary>
        /// Computes every maximum, recovery rate, resistance and multiplier used here, so these
        /// values are recomputed on each call rather than stored.
        /// </summary>
        protected LogicBlockCompPropertiesCalc m_lbPropertiesCalc;

        protected bool m_inSpaceInitEnd;

        protected bool m_stateFreeze;
        /// <summary>
        /// Absolute space time at which the freeze ends, set by SetStateFreeze as the current time
        /// plus the requested duration.
        /// </summary>
        protected uint m_stateFreezeTimeoutTime;

        /// <summary>
        /// Returned by IsDead; nothing shown in this class assigns it.
        /// </summary>
        protected bool m_isDead;

        /// <summary>
        /// Current armor, shield and energy are kept within [0, max] by the Set methods, and max is
        /// re-read from the calculator on each set.
        /// </summary>
        protected float m_armorCurr;
        protected float m_shieldCurr;
        protected float m_energyCurr;

        /// <summary>
        /// Null until the first Tick, which only records the baseline time, so no recovery is
        /// applied on the first call.
        /// </summary>
        protected uint? m_lastTickTime;
        /// <summary>
        /// Time of the last applied shield recovery; it advances only when shield recovery actually
        /// runs, so elapsed time builds up between runs.
        /// </summary>
        protected uint m_lastShieldRecoveryTickTime;

        /// <summary>
        /// Energy recovery brackets sorted ascending by energy ratio in PostInitialize; each
        /// bracket's multiplier applies from its ratio up to the next bracket's ratio.
        /// </summary>
        protected List<ShipEnergyRecoveryModify> m_sortedEnergyGrowModifyInfoList;

        /// <summary>
        /// Raised by FireEventOnHitByTarget with the attacker, a critical-hit flag and the damage
        /// details.
        /// </summary>
        public event Action<ILBSpaceTarget, bool, LBBulletDamageInfo> EventOnHitByTarget;

        public event Action<ILBSpaceTarget> EventOnBulletHitMiss;

        public event Action EventOnLeaveStation;

        public event Action<ILBSpaceTarget> EventOnDead;

        /// <summary>
        /// Raised with the positive amount of energy actually removed, which is capped at the
        /// energy on hand.
        /// </summary>
        public event Action<float> EventOnCostEnergy;

        public LogicBlockShipCompInSpaceBasicCtxBase()
        {
            m_sortedEnergyGrowModifyInfoList = new List<ShipEnergyRecoveryModify>();
        }

        /// <summary>
        /// Binds the owner and caches its data container and properties calculator; always returns
        /// true. PostInitialize and every setter depend on these references.
        /// </summary>
        public virtual bool Initialize(ILBInSpaceShip ownerShip)
        {
            m_ownerShip = ownerShip;
            m_shipDC = m_ownerShip.GetShipDataContainer();
            m_lbPropertiesCalc = m_ownerShip.GetLBPropertiesCalc();

            return true;
        }

        /// <summary>
        /// Each config entry gives a ratio in percent and a rate multiplier. A percent of 25
        /// becomes a ratio of 0.25, and a multiplier whose absolute value is below 0.001 is treated
        /// as 1, so a missing value does not stop recovery. Returns true.
        /// </summary>
        public virtual bool PostInitialize()
        {
            // Reads current values from the data container; the setters clamp them to the
            // calculator's maxima, so the calculator must already hold the ship's final
            // properties.
            InitNpcArmorShieldEnergyByShipDC();

            var allEnergyRecoveryInfo = ConfigDataHelper.ConfigDataLoader.GetAllConfigDataShipEnergyRecoveryInfo();
            foreach (var info in allEnergyRecoveryInfo)
            {
                var energyRatio = info.Value.EnergyPercent / 100f;
                var modifyParam = Math.Abs(info.Value.EnergyModifyParam) < 0.001f ? 1 : info.Value.EnergyModifyParam;
                m_sortedEnergyGrowModifyInfoList.Add(new ShipEnergyRecoveryModify(energyRatio, modifyParam));
            }

            // Ascending order is required by GetEnergyRecoveryModifyInfo and
            // TickForEnergyRecovery, which walk the list by index. List.Sort is not stable, so
            // entries with equal ratios may end up in any order.
            m_sortedEnergyGrowModifyInfoList.Sort((info1, info2) =>
            {
                if (info1.m_energyRatio == info2.m_energyRatio)
                {
                    return 0;
                }

                return info1.m_energyRatio < info2.m_energyRatio ? -1 : 1;
            });

            return true;
        }

        public void OnInSpaceInitEnd()
        {
            m_inSpaceInitEnd = true;
        }

        public bool IsInSpaceInitEnd()
        {
            return m_inSpaceInitEnd;
        }

        /// <summary>
        /// Refills armor, shield and energy to their computed maxima; each setter also writes the
        /// value through to the data container.
        /// </summary>
        public void RenewCtx()
        {
            SetCurrArmor(GetArmorMax());
            SetCurrShield(GetShieldMax());
            SetCurrEnergy(GetEnergyMax());
        }

        /// <summary>
        /// Applies the NPC monster config's initial values only when the owner is an NPC ship; for
        /// any other owner nothing changes. Values above the current maxima are clamped by the
        /// setters.
        /// </summary>
        public void InitNpcArmorShieldEnergyByConfig()
        {
            var ownerShip = m_ownerShip as ILBInSpaceNpcShip;
            if (ownerShip == null)
            {
                return;
            }

            var confNpc = ownerShip.GetNpcMonsterConfInfo();
            SetCurrArmor(confNpc.InitArmor);
            SetCurrShield(confNpc.InitShield);
            SetCurrEnergy(confNpc.InitEnergy);
        }

        public void InitNpcArmorShieldEnergyByShipDC()
        {
            SetCurrArmor(m_shipDC.GetCurrArmor());
            SetCurrShield(m_shipDC.GetCurrShield());
            SetCurrEnergy(m_shipDC.GetCurrEnergy());
        }

        /// <summary>
        /// Only raises EventOnLeaveStation when it has subscribers; no state is changed here.
        /// </summary>
        public void OnLeaveStation()
        {
            if (EventOnLeaveStation != null)
            {
                EventOnLeaveStation();
            }
        }

        /// <summary>
        /// Times are in milliseconds. Example: ticks at 1000, 2500 and 4100 apply armor and energy
        /// recovery over 1500 ms and then 1600 ms. Shield recovery, counted from the baseline of
        /// 1000, first runs at 4100 over 3100 ms.
        /// </summary>
        public virtual void Tick(uint currTime)
        {
            if (m_lastTickTime == null)
            {
                m_lastTickTime = currTime;
                m_lastShieldRecoveryTickTime = currTime;
                return;
            }

            var deltaTimeMS = currTime - m_lastTickTime.Value;

            var deltaTimeForShieldRecoveryMS = currTime - m_lastShieldRecoveryTickTime;
            // Shield recovery is batched into steps of at least 3000 ms. For a non-player ship the
            // shield timestamp is never advanced, so its shield never recovers here.
            if (deltaTimeForShieldRecoveryMS >= 3000)
            {
                if (m_ownerShip.IsPlayerShip())
                {
                    TickForShieldRecovery(deltaTimeForShieldRecoveryMS);
                    m_lastShieldRecoveryTickTime = currTime;
                }
            }

            TickForArmorRecovery(deltaTimeMS);
            TickForEnergyRecovery(deltaTimeMS);

            // Updated after recovery so the next delta is measured from this tick.
            m_lastTickTime = currTime;
        }

        #region Property  Start

        /// <summary>
        /// Clamps to [0, max] and then writes to the data container. Example: with max 200, passing
        /// 250 stores 200 and passing -5 stores 0.
        /// </summary>
        public void SetCurrEnergy(float energy)
        {
            if (energy < 0)
            {
                energy = 0;
            }

            var maxEnergy = GetEnergyMax();
            m_energyCurr = (energy > maxEnergy ? maxEnergy : energy);

            m_ownerShip.GetShipDataContainer().UpdateCurrEnergy(m_energyCurr);
        }

        /// <summary>
        /// Adds a signed amount and returns false only if the result would fall below zero, in
        /// which case energy is set to 0. The addSuperWeaponEquipEnergy flag decides whether a cost
        /// also charges the super weapon group; recovery passes false.
        /// </summary>
        public bool ChangeCurrEnergy(float energy, bool addSuperWeaponEquipEnergy = true)
        {
            if (energy < 0.0f)
            {
                // Reports the amount actually removed as a positive number. With 30 energy, a
                // change of -50 reports 30 and a change of -10 reports 10.
                var energyDelta = -(energy + m_energyCurr < 0 ? -m_energyCurr : energy);
                OnEventOnCostEnergy(energyDelta, addSuperWeaponEquipEnergy);
            }

            var newCurrEnergy = m_energyCurr + energy;
            if (newCurrEnergy < 0)
            {
                SetCurrEnergy(0);
                return false;
            }

            // SetCurrEnergy clamps to the maximum, so a positive change can still return true
            // while only part of it is kept.
            SetCurrEnergy(newCurrEnergy);
            return true;
        }

        public float GetEnergyMax()
        {
            return
                m_lbPropertiesCalc.CalcPropertiesById(PropertiesId.PropertiesId_ShipEnergy_Final);
        }

        public float GetCurrEnergy()
        {
            return m_energyCurr;
        }

        /// <summary>
        /// Returns a 0 to 1 fraction; a maximum of 0.01 or less returns 0 so the division never
        /// uses a zero or near-zero maximum.
        /// </summary>
        public float GetEnergyPercent()
        {
            var maxEnergy = GetEnergyMax();
            return maxEnergy > 0.01 ? m_energyCurr / maxEnergy : 0;
        }

        /// <summary>
        /// Same clamp-then-store pattern as SetCurrEnergy, writing to the shield slot of the data
        /// container.
        /// </summary>
        public void SetCurrShield(float shield)
        {
            if (shield < 0.0f)
            {
                shield = 0;
            }

            var maxShield = GetShieldMax();
            m_shieldCurr = (shield > maxShield ? maxShield : shield);

            m_ownerShip.GetShipDataContainer().UpdateCurrShield(m_shieldCurr);
        }

        public float GetShieldMax()
        {
            return
                m_lbPropertiesCalc.CalcPropertiesById(PropertiesId.PropertiesId_ShipShield_Final);
        }

        public float GetCurrShield()
        {
            return m_shieldCurr;
        }

        public float GetShieldPercent()
        {
            var maxShield = GetShieldMax();
            return maxShield > 0.01 ? m_shieldCurr / maxShield : 0;
        }

        /// <summary>
        /// Same clamp-then-store pattern as SetCurrEnergy, writing to the armor slot of the data
        /// container.
        /// </summary>
        public void SetCurrArmor(float armor)
        {
            if (armor < 0.0f)
            {
                armor = 0;
            }

            var maxArmor = GetArmorMax();
            m_armorCurr = (armor > maxArmor ? maxArmor : armor);

            m_ownerShip.GetShipDataContainer().UpdateCurrArmor(m_armorCurr);
        }

        public float GetArmorMax()
        {
            return
                m_lbPropertiesCalc.CalcPropertiesById(PropertiesId.PropertiesId_ShipArmor_Final);
        }

        public float GetCurrArmor()
        {
            return m_armorCurr;
        }

        public float GetArmorPercent()
        {
            var maxArmor = GetArmorMax();
            return maxArmor > 0.01 ? m_armorCurr / maxArmor : 0;
        }

        /// <summary>
        /// Truncates toward zero: a ratio of 0.999 gives 99, and only a full armor bar gives 100.
        /// </summary>
        public int GetArmorPercentInt()
        {
            return (int)(GetArmorPercent() * 100);
        }

        #endregion Property End

        #region CommonState

        public bool IsDead()
        {
            return m_isDead;
        }

        public ShipType GetShipType()
        {
            return m_ownerShip.GetShipConfInfo().Type;
        }

        public float GetShipMaxSpeed()
        {
            var lbpc = m_ownerShip.GetLBPropertiesCalc();
            return lbpc.CalcPropertiesById(PropertiesId.PropertiesId_ShipMaxSpeed_Final);
        }

        /// <summary>
        /// A freeze ends by itself once the space time reaches the stored timeout, even though
        /// m_stateFreeze stays true until it is cleared.
        /// </summary>
        public bool IsStateFreeze()
        {
            var currTime = m_ownerShip.GetSpaceCtx().GetCurrTime();
            if (m_stateFreeze && m_stateFreezeTimeoutTime > currTime)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// timeoutTime is a duration added to the current space time. Clearing the freeze resets
        /// the timeout to 0.
        /// </summary>
        public void SetStateFreeze(bool stateFreeze, uint timeoutTime)
        {
            m_stateFreeze = stateFreeze;
            if (stateFreeze)
            {
                m_stateFreezeTimeoutTime = m_ownerShip.GetSpaceCtx().GetCurrTime() + timeoutTime;
            }
            else
            {
                m_stateFreezeTimeoutTime = 0;
            }
        }

        public float GetShipJumpStableValue()
        {
            var lbpc = m_ownerShip.GetLBPropertiesCalc();
            return lbpc.CalcPropertiesById(PropertiesId.PropertiesId_ShipJumpSteady_Final);
        }

        #endregion CommonState

        #region Recovery

        /// <summary>
        /// Adds rate times elapsed seconds, clamped by SetCurrShield. Example: a rate of 10 over
        /// 3200 ms adds 32. Nothing happens when the ship is dead or the shield is full.
        /// </summary>
        protected void TickForShieldRecovery(uint deltaTimeMs)
        {
            if (m_ownerShip.IsDead())
            {
                return;
            }

            if (m_shieldCurr >= GetShieldMax())
            {
                return;
            }

            var recoveryDelta = m_lbPropertiesCalc.CalcPropertiesById(PropertiesId.PropertiesId_ShipShieldPassiveRecovery_Final);
            // A rate within ±0.01 counts as zero and skips the update. Negative rates beyond that
            // band are still applied, and they lower the shield.
            if (!(recoveryDelta > 0.01 || recoveryDelta < -0.01))
            {
                return;
            }

            SetCurrShield(m_shieldCurr + recoveryDelta * (deltaTimeMs / 1000.0f));
        }

        /// <summary>
        /// Same rate-times-seconds scheme as shield recovery, but it is called on every tick with
        /// the tick's own delta.
        /// </summary>
        protected void TickForArmorRecovery(uint deltaTimeMs)
        {
            if (m_ownerShip.IsDead())
            {
                return;
            }

            if (m_armorCurr >= GetArmorMax())
            {
                return;
            }

            var recoveryDelta = m_lbPropertiesCalc.CalcPropertiesById(PropertiesId.PropertiesId_ShipArmorPassiveRecovery_Final);
            if (!(recoveryDelta > 0.01 || recoveryDelta < -0.01))
            {
                return;
            }

            SetCurrArmor(m_armorCurr + recoveryDelta * (deltaTimeMs / 1000.0f));
        }

        /// <summary>
        /// Integrates energy over the elapsed time piecewise, switching the rate multiplier when
        /// the projected energy crosses the next bracket's ratio of max energy. The total is
        /// applied once at the end without charging the super weapon group.
        /// </summary>
        protected void TickForEnergyRecovery(uint deltaTimeMs)
        {
            if (m_ownerShip.IsDead())
            {
                return;
            }

            if (m_energyCurr >= GetEnergyMax())
            {
                return;
            }

            int currModifyIndex;
            ShipEnergyRecoveryModify currModifyInfo;
            GetEnergyRecoveryModifyInfo(out currModifyIndex, out currModifyInfo);

            var changeEnergyValue = 0.0f;
            var leftDeltaTimeS = (deltaTimeMs / 1000.0f);
            var basicRecoveryDelta = m_lbPropertiesCalc.CalcPropertiesById(PropertiesId.PropertiesId_ShipEnergyPassiveRecovery_Final);
            // Example: brackets at 0 (×2) and 0.5 (×1), max 100, energy 40, base rate 10/s, 2 s
            // elapsed. At 20/s, reaching 50 takes 0.5 s and adds 10. The last bracket then adds 10
            // × 1.5 = 15, so the call adds 25 and energy becomes 65.
            while (leftDeltaTimeS > 0)
            {
                var currModifyRecoveryDelta = basicRecoveryDelta * currModifyInfo.m_modifyParam;
                // The last bracket has no upper bound, so it takes all remaining time.
                if (currModifyIndex == m_sortedEnergyGrowModifyInfoList.Count - 1)
                {
                    changeEnergyValue += currModifyRecoveryDelta * leftDeltaTimeS;
                    break;
                }

                var nextModifyInfo = m_sortedEnergyGrowModifyInfoList[currModifyIndex + 1];
                // Seconds needed at the current rate to reach the next bracket threshold, counting
                // energy already accrued in this loop.
                var needTime = (GetEnergyMax() * nextModifyInfo.m_energyRatio - (m_energyCurr + changeEnergyValue)) / currModifyRecoveryDelta;
                if (needTime >= leftDeltaTimeS)
                {
                    changeEnergyValue += currModifyRecoveryDelta * leftDeltaTimeS;
                }
                else
                {
                    changeEnergyValue += currModifyRecoveryDelta * needTime;
                    currModifyIndex++;
                    currModifyInfo = nextModifyInfo;
                }

                // When needTime covers all remaining time, this makes the remainder zero or
                // negative and ends the loop.
                leftDeltaTimeS -= needTime;
            }

            ChangeCurrEnergy(changeEnergyValue, false);
        }

        /// <summary>
        /// Finds the bracket whose [ratio, next ratio) range holds the current energy fraction, and
        /// falls back to the last bracket. A fraction below the first threshold matches no range
        /// and so also ends at the last bracket. With an empty list the index is 0 and the info is
        /// null.
        /// </summary>
        protected void GetEnergyRecoveryModifyInfo(out int currModifyIndex, out ShipEnergyRecoveryModify currModifyInfo)
        {
            var ratio = GetEnergyPercent();

            currModifyIndex = 0;
            currModifyInfo = null;
            while (currModifyIndex < m_sortedEnergyGrowModifyInfoList.Count)
            {
                if (currModifyIndex == m_sortedEnergyGrowModifyInfoList.Count - 1)
                {
                    currModifyInfo = m_sortedEnergyGrowModifyInfoList[currModifyIndex];
                    break;
                }

                if (ratio >= m_sortedEnergyGrowModifyInfoList[currModifyIndex].m_energyRatio
                && ratio < m_sortedEnergyGrowModifyInfoList[currModifyIndex + 1].m_energyRatio)
                {
                    currModifyInfo = m_sortedEnergyGrowModifyInfoList[currModifyIndex];
                    break;
                }

                currModifyIndex++;
            }
        }

        /// <summary>
        /// Charges the super weapon or super equip group in proportion to damage as a share of
        /// total shield plus armor maximum. Example: 50 damage against 1000 total gives 0.05, which
        /// divided by 0.01 is 5, so the config's per-hit value is multiplied by 5 before the
        /// multipliers.
        /// </summary>
        protected void AddSuperWeaponEnergyOnDamage(float damageCount)
        {
            var superEquipGroup = m_ownerShip.GetLBInSpaceWeaponEquip().GetSuperWeaponEquipGroup();
            if (superEquipGroup == null)
            {
                return;
            }
            var buferRatio = damageCount / (GetShieldMax() + GetArmorMax());

            var addValue = 0.0f;
            // The group is cast to its concrete base type to read the matching config's on-hit
            // value.
            if (superEquipGroup.IsSuperWeapon())
            {
                addValue = ((LBSuperWeaponGroupBase)superEquipGroup).GetConfInfo().AddEnergyOnHitByEnemy * buferRatio / 0.01f;
            }
            else
            {
                addValue = ((LBSuperEquipGroupBase)superEquipGroup).GetConfInfo().AddEnergyOnHitByEnemy * buferRatio / 0.01f;
            }

            var shipDamagedPropertiesId = GetEnergyRecoveryOnHitByEnemyPropertiesIdForGrandFactionShip();

            // The general multipliers and the faction/ship-type multiplier are summed onto 1, so
            // all zero leaves the value unchanged.
            addValue *= 1
                + m_lbPropertiesCalc.CalcPropertiesById(PropertiesId.PropertiesId_SuperWeaponEnergyRecoveryOnHitByEnemyMulti_ES)
                + m_lbPropertiesCalc.CalcPropertiesById(PropertiesId.PropertiesId_SuperWeaponEnergyRecoveryOnHitByEnemyMulti_ED)
                + m_lbPropertiesCalc.CalcPropertiesById(shipDamagedPropertiesId);

            superEquipGroup.AddEnergy(addValue);
        }

        /// <summary>
        /// Maps the owner's grand faction and ship type to the matching on-hit multiplier property.
        /// Any other faction or type falls through to the enum's default value, which is still
        /// passed to the calculator.
        /// </summary>
        PropertiesId GetEnergyRecoveryOnHitByEnemyPropertiesIdForGrandFactionShip()
        {
            var shipConfInfo = m_ownerShip.GetShipConfInfo();
            switch (shipConfInfo.GrandFaction)
            {
                case GrandFaction.GrandFaction_ECD:
                    switch (shipConfInfo.Type)
                    {
                        case ShipType.ShipType_Frigate:
                            return PropertiesId.PropertiesId_EFFSuperWeaponEnergyRecoveryOnHitByEnemyMulti_ES;
                        case ShipType.ShipType_Destroyer:
                            return PropertiesId.PropertiesId_EDDSuperWeaponEnergyRecoveryOnHitByEnemyMulti_ES;
                        case ShipType.ShipType_Cruiser:
                            return PropertiesId.PropertiesId_ECASuperWeaponEnergyRecoveryOnHitByEnemyMulti_ES;
                        case ShipType.ShipType_BattleCruiser:
                            return PropertiesId.PropertiesId_EBCSuperWeaponEnergyRecoveryOnHitByEnemyMulti_ES;
                        case ShipType.ShipType_BattleShip:
                            return PropertiesId.PropertiesId_EBBSuperWeaponEnergyRecoveryOnHitByEnemyMulti_ES;
                    }
                    break;
                case GrandFaction.GrandFaction_NEF:
                    switch (shipConfInfo.Type)
                    {
                        case ShipType.ShipType_Frigate:
                            return PropertiesId.PropertiesId_NFFSuperWeaponEnergyRecoveryOnHitByEnemyMulti_ES;
                        case ShipType.ShipType_Destroyer:
                            return PropertiesId.PropertiesId_NDDSuperWeaponEnergyRecoveryOnHitByEnemyMulti_ES;
                        case ShipType.ShipType_Cruiser:
                            return PropertiesId.PropertiesId_NCASuperWeaponEnergyRecoveryOnHitByEnemyMulti_ES;
                        case ShipType.ShipType_BattleCruiser:
                            return PropertiesId.PropertiesId_NBCSuperWeaponEnergyRecoveryOnHitByEnemyMulti_ES;
                        case ShipType.ShipType_BattleShip:
                            return PropertiesId.PropertiesId_NBBSuperWeaponEnergyRecoveryOnHitByEnemyMulti_ES;
                    }
                    break;
                case GrandFaction.GrandFaction_RS:
                    switch (shipConfInfo.Type)
                    {
                        case ShipType.ShipType_Frigate:
                            return PropertiesId.PropertiesId_RFFSuperWeaponEnergyRecoveryOnHitByEnemyMulti_ES;
                        case ShipType.ShipType_Destroyer:
                            return PropertiesId.PropertiesId_RDDSuperWeaponEnergyRecoveryOnHitByEnemyMulti_ES;
                        case ShipType.ShipType_Cruiser:
                            return PropertiesId.PropertiesId_RCASuperWeaponEnergyRecoveryOnHitByEnemyMulti_ES;
                        case ShipType.ShipType_BattleCruiser:
                            return PropertiesId.PropertiesId_RBCSuperWeaponEnergyRecoveryOnHitByEnemyMulti_ES;
                        case ShipType.ShipType_BattleShip:
                            return PropertiesId.PropertiesId_RBBSuperWeaponEnergyRecoveryOnHitByEnemyMulti_ES;
                    }
                    break;
                case GrandFaction.GrandFaction_OE:
                    switch (shipConfInfo.Type)
                    {
                        case ShipType.ShipType_Frigate:
                            return PropertiesId.PropertiesId_OFFSuperWeaponEnergyRecoveryOnHitByEnemyMulti_ES;
                        case ShipType.ShipType_Destroyer:
                            return PropertiesId.PropertiesId_ODDSuperWeaponEnergyRecoveryOnHitByEnemyMulti_ES;
                        case ShipType.ShipType_Cruiser:
                            return PropertiesId.PropertiesId_OCASuperWeaponEnergyRecoveryOnHitByEnemyMulti_ES;
                        case ShipType.ShipType_BattleCruiser:
                            return PropertiesId.PropertiesId_OBCSuperWeaponEnergyRecoveryOnHitByEnemyMulti_ES;
                        case ShipType.ShipType_BattleShip:
                            return PropertiesId.PropertiesId_OBBSuperWeaponEnergyRecoveryOnHitByEnemyMulti_ES;
                    }
                    break;
                case GrandFaction.GrandFaction_USG:
                    switch (shipConfInfo.Type)
                    {
                        case ShipType.ShipType_Frigate:
                            return PropertiesId.PropertiesId_UFFSuperWeaponEnergyRecoveryOnHitByEnemyMulti_ES;
                        case ShipType.ShipType_Destroyer:
                            return PropertiesId.PropertiesId_UDDSuperWeaponEnergyRecoveryOnHitByEnemyMulti_ES;
                        case ShipType.ShipType_Cruiser:
                            return PropertiesId.PropertiesId_UCASuperWeaponEnergyRecoveryOnHitByEnemyMulti_ES;
                        case ShipType.ShipType_BattleCruiser:
                            return PropertiesId.PropertiesId_UBCSuperWeaponEnergyRecoveryOnHitByEnemyMulti_ES;
                        case ShipType.ShipType_BattleShip:
                            return PropertiesId.PropertiesId_UBBSuperWeaponEnergyRecoveryOnHitByEnemyMulti_ES;
                    }
                    break;
            }

            return default(PropertiesId);
        }

        /// <summary>
        /// Charges the super group in proportion to energy spent as a share of max energy. Example:
        /// spending 20 of 400 gives 0.05, which is 5 times the config's per-use value, before the
        /// multipliers.
        /// </summary>
        protected void AddSuperWeaponEquipOnEnergyCost(float costEnergyValue)
        {
            var superEquipGroup = m_ownerShip.GetLBInSpaceWeaponEquip().GetSuperWeaponEquipGroup();
            if (superEquipGroup == null)
            {
                return;
            }
            var buferRatio = costEnergyValue / GetEnergyMax();

            var addValue = 0.0f;
            if (superEquipGroup.IsSuperWeapon())
            {
                addValue = ((LBSuperWeaponGroupBase)superEquipGroup).GetConfInfo().AddEnergyOnEnergyUse * buferRatio / 0.01f;
            }
            else
            {
                addValue = ((LBSuperEquipGroupBase)superEquipGroup).GetConfInfo().AddEnergyOnEnergyUse * buferRatio / 0.01f;
            }

            var shipDamagedPropertiesId = GetEnergyRecoveryOnEnergyUsePropertiesIdForGrandFactionShip();

            addValue *= 1
                + m_lbPropertiesCalc.CalcPropertiesById(PropertiesId.PropertiesId_SuperWeaponEnergyRecoveryOnEnergyUseMulti_ES)
                + m_lbPropertiesCalc.CalcPropertiesById(PropertiesId.PropertiesId_SuperWeaponEnergyRecoveryOnEnergyUseMulti_ED)
                + m_lbPropertiesCalc.CalcPropertiesById(shipDamagedPropertiesId);

            superEquipGroup.AddEnergy(addValue);
        }

        /// <summary>
        /// Same faction and ship-type lookup as the on-hit version, but it returns the energy-use
        /// multiplier properties and the same default fallback.
        /// </summary>
        PropertiesId GetEnergyRecoveryOnEnergyUsePropertiesIdForGrandFactionShip()
        {
            var shipConfInfo = m_ownerShip.GetShipConfInfo();
            switch (shipConfInfo.GrandFaction)
            {
                case GrandFaction.GrandFaction_ECD:
                    switch (shipConfInfo.Type)
                    {
                        case ShipType.ShipType_Frigate:
                            return PropertiesId.PropertiesId_EFFSuperWeaponEnergyRecoveryOnEnergyUseMulti_ES;
                        case ShipType.ShipType_Destroyer:
                            return PropertiesId.PropertiesId_EDDSuperWeaponEnergyRecoveryOnEnergyUseMulti_ES;
                        case ShipType.ShipType_Cruiser:
                            return PropertiesId.PropertiesId_ECASuperWeaponEnergyRecoveryOnEnergyUseMulti_ES;
                        case ShipType.ShipType_BattleCruiser:
                            return PropertiesId.PropertiesId_EBCSuperWeaponEnergyRecoveryOnEnergyUseMulti_ES;
                        case ShipType.ShipType_BattleShip:
                            return PropertiesId.PropertiesId_EBBSuperWeaponEnergyRecoveryOnEnergyUseMulti_ES;
                    }
                    break;
                case GrandFaction.GrandFaction_NEF:
                    switch (shipConfInfo.Type)
                    {
                        case ShipType.ShipType_Frigate:
                            return PropertiesId.PropertiesId_NFFSuperWeaponEnergyRecoveryOnEnergyUseMulti_ES;
                        case ShipType.ShipType_Destroyer:
                            return PropertiesId.PropertiesId_NDDSuperWeaponEnergyRecoveryOnEnergyUseMulti_ES;
                        case ShipType.ShipType_Cruiser:
                            return PropertiesId.PropertiesId_NCASuperWeaponEnergyRecoveryOnEnergyUseMulti_ES;
                        case ShipType.ShipType_BattleCruiser:
                            return PropertiesId.PropertiesId_NBCSuperWeaponEnergyRecoveryOnEnergyUseMulti_ES;
                        case ShipType.ShipType_BattleShip:
                            return PropertiesId.PropertiesId_NBBSuperWeaponEnergyRecoveryOnEnergyUseMulti_ES;
                    }
                    break;
                case GrandFaction.GrandFaction_RS:
                    switch (shipConfInfo.Type)
                    {
                        case ShipType.ShipType_Frigate:
                            return PropertiesId.PropertiesId_RFFSuperWeaponEnergyRecoveryOnEnergyUseMulti_ES;
                        case ShipType.ShipType_Destroyer:
                            return PropertiesId.PropertiesId_RDDSuperWeaponEnergyRecoveryOnEnergyUseMulti_ES;
                        case ShipType.ShipType_Cruiser:
                            return PropertiesId.PropertiesId_RCASuperWeaponEnergyRecoveryOnEnergyUseMulti_ES;
                        case ShipType.ShipType_BattleCruiser:
                            return PropertiesId.PropertiesId_RBCSuperWeaponEnergyRecoveryOnEnergyUseMulti_ES;
                        case ShipType.ShipType_BattleShip:
                            return PropertiesId.PropertiesId_RBBSuperWeaponEnergyRecoveryOnEnergyUseMulti_ES;
                    }
                    break;
                case GrandFaction.GrandFaction_OE:
                    switch (shipConfInfo.Type)
                    {
                        case ShipType.ShipType_Frigate:
                            return PropertiesId.PropertiesId_OFFSuperWeaponEnergyRecoveryOnEnergyUseMulti_ES;
                        case ShipType.ShipType_Destroyer:
                            return PropertiesId.PropertiesId_ODDSuperWeaponEnergyRecoveryOnEnergyUseMulti_ES;
                        case ShipType.ShipType_Cruiser:
                            return PropertiesId.PropertiesId_OCASuperWeaponEnergyRecoveryOnEnergyUseMulti_ES;
                        case ShipType.ShipType_BattleCruiser:
                            return PropertiesId.PropertiesId_OBCSuperWeaponEnergyRecoveryOnEnergyUseMulti_ES;
                        case ShipType.ShipType_BattleShip:
                            return PropertiesId.PropertiesId_OBBSuperWeaponEnergyRecoveryOnEnergyUseMulti_ES;
                    }
                    break;
                case GrandFaction.GrandFaction_USG:
                    switch (shipConfInfo.Type)
                    {
                        case ShipType.ShipType_Frigate:
                            return PropertiesId.PropertiesId_UFFSuperWeaponEnergyRecoveryOnEnergyUseMulti_ES;
                        case ShipType.ShipType_Destroyer:
                            return PropertiesId.PropertiesId_UDDSuperWeaponEnergyRecoveryOnEnergyUseMulti_ES;
                        case ShipType.ShipType_Cruiser:
                            return PropertiesId.PropertiesId_UCASuperWeaponEnergyRecoveryOnEnergyUseMulti_ES;
                        case ShipType.ShipType_BattleCruiser:
                            return PropertiesId.PropertiesId_UBCSuperWeaponEnergyRecoveryOnEnergyUseMulti_ES;
                        case ShipType.ShipType_BattleShip:
                            return PropertiesId.PropertiesId_UBBSuperWeaponEnergyRecoveryOnEnergyUseMulti_ES;
                    }
                    break;
            }

            return default(PropertiesId);
        }

        #endregion Recovery

        #region Event

        /// <summary>
        /// Returns whether any subscriber was present, so callers can tell if the hit was handled.
        /// </summary>
        protected bool FireEventOnHitByTarget(ILBSpaceTarget target, bool isCritical, LBBulletDamageInfo damageInfo)
        {
            if (EventOnHitByTarget != null)
            {
                EventOnHitByTarget(target, isCritical, damageInfo);
                return true;
            }

            return false;
        }

        protected bool FireEventOnBulletHitMiss(ILBSpaceTarget target)
        {
            if (EventOnBulletHitMiss != null)
            {
                EventOnBulletHitMiss(target);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Raises the cost event first, then charges the super group only when requested;
        /// ChangeCurrEnergy passes its own flag through here.
        /// </summary>
        public void OnEventOnCostEnergy(float costEnergy, bool addSuperWeaponEquipEnergy)
        {
            if (EventOnCostEnergy != null)
            {
                EventOnCostEnergy(costEnergy);
            }

            if (addSuperWeaponEquipEnergy)
            {
                AddSuperWeaponEquipOnEnergyCost(costEnergy);
            }
        }

        /// <summary>
        /// srcTarget is passed to subscribers unchanged; no death state is set here.
        /// </summary>
        public void FireEventOnDead(ILBSpaceTarget srcTarget)
        {
            if (EventOnDead != null)
            {
                EventOnDead(srcTarget);
            }
        }

        #endregion Event

        /// <summary>
        /// Shield resistances first pass the property id through the calculator's replacement
        /// lookup and compute the id it returns. The armor resistances below query their ids
        /// directly.
        /// </summary>
        public float ShieldHeatResist
        {
            get
            {
                return m_lbPropertiesCalc.CalcPropertiesById(m_lbPropertiesCalc.GetReplacementPropertyIdByNoCacheOrFrameCacheGroup(PropertiesId.PropertiesId_ShipShieldHeatDamageResist_Final));
            }
        }

        public float ShieldKineticResist
        {
            get
            {
                return m_lbPropertiesCalc.CalcPropertiesById(m_lbPropertiesCalc.GetReplacementPropertyIdByNoCacheOrFrameCacheGroup(PropertiesId.PropertiesId_ShipShieldKineticDamageResist_Final));
            }
        }

        public float ShieldElectricResist
        {
            get
            {
                return m_lbPropertiesCalc.CalcPropertiesById(m_lbPropertiesCalc.GetReplacementPropertyIdByNoCacheOrFrameCacheGroup(PropertiesId.PropertiesId_ShipShieldElectricDamageResist_Final));
            }
        }

        public float ArmorHeatResist
        {
            get
            {
                return m_lbPropertiesCalc.CalcPropertiesById(PropertiesId.PropertiesId_ShipArmorHeatDamageResist_Final);
            }
        }

        public float ArmorKineticResist
        {
            get
            {
                return m_lbPropertiesCalc.CalcPropertiesById(PropertiesId.PropertiesId_ShipArmorKineticDamageResist_Final);
            }
        }

        public float ArmorElectricResist
        {
            get
            {
                return m_lbPropertiesCalc.CalcPropertiesById(PropertiesId.PropertiesId_ShipArmorElectricDamageResist_Final);
            }
        }
    }
}
