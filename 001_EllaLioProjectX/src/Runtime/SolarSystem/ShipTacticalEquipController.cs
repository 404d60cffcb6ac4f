using System;
using System.Collections.Generic;
using EllaLio.ConfigData;
using EllaLio.ProjectX.ClientSolarSystemNs;
using EllaLio.ProjectX.Common;
using EllaLio.ZendaNex.Runtime.Prefab;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    /// <summary>
    /// Plays and stops a ship's tactical equipment effects through the owner ship's effect
    /// controller: the launch effect once on fire, the charge effect as a loop while the equipment
    /// works (ended by the end or cancel event), the extra effect once on buff events, and one
    /// loop for a global dynamic properties provider whose look follows a value of the ship
    /// (speed, energy, shield, distance to its target ...). Init must run before any other call.
    /// </summary>
    public class ShipTacticalEquipController : PrefabControllerBase
    {
        protected SpaceShipController m_ownerShip = null;

        /// <summary>
        /// The charge loop started by PlayTacticalEquipProcessEffect; null when none runs.
        /// </summary>
        private SpaceShipEffectBase m_processLoopEffect = null;

        /// <summary>
        /// The loop of a global dynamic properties provider; null when none runs.
        /// </summary>
        private SpaceShipEffectBase m_dynamicPropertiesProviderLoopEffect = null;

        public void Init(SpaceShipController ownerShip)
        {
            this.m_ownerShip = ownerShip;
        }

        /// <summary>
        /// Appends the resources of the equipment's launch, charge and extra effects to resList so
        /// they load before play. Empty names are skipped; duplicates are not removed.
        /// </summary>
        public void CollectAllTacticalEquipDynamicResPath(LBTacticalEquipGroupBase equip, List<string> resList)
        {
            ConfigDataShipTacticalEquipInfo confInfo = equip.GetConfInfo();
            if (confInfo == null)
            {
                return;
            }
            if (!string.IsNullOrEmpty(confInfo.LaunchEffect))
            {
                ShipEffectCtrl.CollectAllDynamicResPathByEffectName(confInfo.LaunchEffect, resList);
            }
            if (!string.IsNullOrEmpty(confInfo.ChargeEffect))
            {
                ShipEffectCtrl.CollectAllDynamicResPathByEffectName(confInfo.ChargeEffect, resList);
            }
            if (!string.IsNullOrEmpty(confInfo.ExtraEffect))
            {
                ShipEffectCtrl.CollectAllDynamicResPathByEffectName(confInfo.ExtraEffect, resList);
            }
        }

        public void PlayTacticalEquipFireEffect(LBTacticalEquipGroupBase equip, SpaceShipController targetShipCtrl)
        {
            PlayOnceEffect(GetLaunchEffectName(equip), targetShipCtrl);
        }

        public void PlayTacticalEquipExtraEffect(LBTacticalEquipGroupBase equip, SpaceShipController targetShipCtrl)
        {
            ConfigDataShipTacticalEquipInfo confInfo = equip.GetConfInfo();
            PlayOnceEffect(confInfo != null ? confInfo.ExtraEffect : null, targetShipCtrl);
        }

        /// <summary>
        /// The equipment works: its charge effect plays, as a named effect or as a loop that lasts
        /// the charge time (milliseconds in the config) unless the end or cancel event stops it.
        /// </summary>
        public void PlayTacticalEquipProcessEffect(ClientSpaceShip ship, LBTacticalEquipGroupBase equip)
        {
            ConfigDataShipTacticalEquipInfo confInfo = equip.GetConfInfo();
            if (confInfo == null || string.IsNullOrEmpty(confInfo.ChargeEffect))
            {
                return;
            }

            ShipNamedEffectType namedEffectType;
            if (ShipEffectCtrl.TryGetShipNameEffectType(confInfo.ChargeEffect, out namedEffectType))
            {
                ShipEffectCtrl.PlayNamedEffect(namedEffectType, m_ownerShip);
                return;
            }

            StopProcessLoopEffect();
            m_processLoopEffect = ShipEffectCtrl.PlayCommonLoopEffect(confInfo.ChargeEffect, m_ownerShip, confInfo.ChargeTime / 1000f);
        }

        public void PlayTacticalEquipEndEffect(ClientSpaceShip ship, LBTacticalEquipGroupBase equip)
        {
            StopProcessEffect(equip);
        }

        public void PlayTacticalEquipCancelEffect(ClientSpaceShip ship, LBTacticalEquipGroupBase equip)
        {
            StopProcessEffect(equip);
        }

        public bool IsDynamicPropertiesProviderTacticalEquipEffectPlaying()
        {
            return m_dynamicPropertiesProviderLoopEffect != null;
        }

        /// <summary>
        /// Follows the ship's speed as a percentage of its cruise speed, from 0 to 100.
        /// </summary>
        public void PlayTacticalEquipGlobalDynamicPropertiesProviderBySpeedOverPercent(LBTacticalEquipGroupGlobalDynamicPropertiesProviderBase equip, SpaceShipController ownerShipCtrl)
        {
            PlayDynamicPropertiesProviderEffect(equip, ownerShipCtrl, LoopEffectChangingByLerpParam01Type.ChangingBySpeedOverPercent, 0f, 100f, false);
        }

        /// <summary>
        /// Follows the ship's speed, from standing still to its current cruise speed.
        /// </summary>
        public void PlayTacticalEquipClobalDynamicPropertiesProviderBySelfSpeedEffect(LBTacticalEquipGroupGlobalDynamicPropertiesProviderBase equip, SpaceShipController ownerShipCtrl)
        {
            PlayDynamicPropertiesProviderEffect(equip, ownerShipCtrl, LoopEffectChangingByLerpParam01Type.ChangingBySelfSpeed, 0f, GetMaxCruiseSpeed(ownerShipCtrl), false);
        }

        /// <summary>
        /// Follows how far the ship flies above its cruise speed, up to twice that speed.
        /// </summary>
        public void PlayTacticalEquipClobalDynamicPropertiesProviderBySpeedOverloadEffect(LBTacticalEquipGroupGlobalDynamicPropertiesProviderBase equip, SpaceShipController ownerShipCtrl)
        {
            PlayDynamicPropertiesProviderEffect(equip, ownerShipCtrl, LoopEffectChangingByLerpParam01Type.ChangingBySpeedOverload, 0f, GetMaxCruiseSpeed(ownerShipCtrl), false);
        }

        /// <summary>
        /// Follows the ship's energy share, from empty (0) to full (1).
        /// </summary>
        public void PlayTacticalEquipGlobalDynamicPropertiesProviderBySelfEnergyEffect(LBTacticalEquipGroupGlobalDynamicPropertiesProviderBase equip, SpaceShipController ownerShipCtrl)
        {
            PlayDynamicPropertiesProviderEffect(equip, ownerShipCtrl, LoopEffectChangingByLerpParam01Type.ChangingBySelfEnergyPercent, 0f, 1f, false);
        }

        /// <summary>
        /// Follows the ship's shield share, from empty (0) to full (1).
        /// </summary>
        public void PlayTacticalEquipGlobalDynamicPropertiesProviderBySelfShieldEffect(LBTacticalEquipGroupGlobalDynamicPropertiesProviderBase equip, SpaceShipController ownerShipCtrl)
        {
            PlayDynamicPropertiesProviderEffect(equip, ownerShipCtrl, LoopEffectChangingByLerpParam01Type.ChangingBySelfShieldPercent, 0f, 1f, false);
        }

        /// <summary>
        /// Follows the distance to the target that getTargetShip picks for the ship, from 0 to the
        /// equipment's range; the effect is strongest near the target (reversed).
        /// </summary>
        public void PlayTacticalEquipGlobalDynamicPropertiesProviderByTargetDistanceEffect(LBTacticalEquipGroupGlobalDynamicPropertiesProviderBase equip, SpaceShipController targetShipCtrl, Func<SpaceShipController, SpaceShipController> getTargetShip)
        {
            ConfigDataShipTacticalEquipInfo confInfo = equip != null ? equip.GetConfInfo() : null;
            float range = confInfo != null ? confInfo.RangMax : 0f;
            PlayDynamicPropertiesProviderEffect(equip, targetShipCtrl, LoopEffectChangingByLerpParam01Type.ChangingByDistanceToTarget, 0f, range, true, getTargetShip);
        }

        /// <summary>
        /// Follows the number of targets around the ship between the equipment's minimum and
        /// maximum target counts.
        /// </summary>
        public void PlayTacticalEquipGlobalDynamicPropertiesProviderByLocalTargetCountEffect(LBTacticalEquipGroupPropertiesProviderByLocalTargetCount equip, SpaceShipController targetShipCtrl, Func<SpaceShipController, SpaceShipController> getTargetShip)
        {
            if (equip == null)
            {
                return;
            }
            SpaceShipEffectBase effect = PlayDynamicPropertiesProviderEffect(equip, targetShipCtrl, LoopEffectChangingByLerpParam01Type.ChangingByLocalTargetCount);
            SpaceShipCommonLoopEffect_ChangingByLocalTargetCount countEffect = effect as SpaceShipCommonLoopEffect_ChangingByLocalTargetCount;
            if (countEffect != null)
            {
                countEffect.InitEffectChangingData(equip.LocalTargetCountMin, equip.LocalTargetCountMax, false);
            }
        }

        /// <summary>
        /// Plays the provider's effect on the target while its shield share gives the bonus; the
        /// caller stops it with StopTacticalEquipGroupGlobalDynamicPropertiesProviderEffect.
        /// </summary>
        public void PlayTacticalEquipGlobalDynamicPropertiesProviderByTargetShieldPercent(LBTacticalEquipGroupGlobalDynamicPropertiesProviderBase equip, SpaceShipController targetShipCtrl)
        {
            string effectName = GetLaunchEffectName(equip);
            if (string.IsNullOrEmpty(effectName))
            {
                return;
            }
            StopTacticalEquipGroupGlobalDynamicPropertiesProviderEffect();
            m_dynamicPropertiesProviderLoopEffect = ShipEffectCtrl.PlayCommonLoopEffect(effectName, targetShipCtrl, 0f);
        }

        public void StopTacticalEquipGroupGlobalDynamicPropertiesProviderEffect()
        {
            if (m_dynamicPropertiesProviderLoopEffect != null)
            {
                ShipEffectCtrl.StopCommonLoopEffect(m_dynamicPropertiesProviderLoopEffect);
                m_dynamicPropertiesProviderLoopEffect = null;
            }
        }

        /// <summary>
        /// Starts the provider's launch effect as a loop that follows a ship value mapped between
        /// minValue and maxValue; it runs until stopped. A running provider loop is replaced.
        /// </summary>
        protected SpaceShipEffectBase PlayDynamicPropertiesProviderEffect(LBTacticalEquipGroupBase equip, SpaceShipController targetShipCtrl,
            LoopEffectChangingByLerpParam01Type effectType, params object[] extraParams)
        {
            string effectName = GetLaunchEffectName(equip);
            if (string.IsNullOrEmpty(effectName))
            {
                return null;
            }
            StopTacticalEquipGroupGlobalDynamicPropertiesProviderEffect();
            m_dynamicPropertiesProviderLoopEffect = ShipEffectCtrl.PlayCommonLoopEffectChangingByLerp01(effectName, targetShipCtrl, 0f, effectType, extraParams);
            return m_dynamicPropertiesProviderLoopEffect;
        }

        protected void PlayOnceEffect(string effectName, SpaceShipController targetShipCtrl)
        {
            if (string.IsNullOrEmpty(effectName))
            {
                return;
            }

            ShipNamedEffectType namedEffectType;
            if (ShipEffectCtrl.TryGetShipNameEffectType(effectName, out namedEffectType))
            {
                ShipEffectCtrl.PlayNamedEffect(namedEffectType, targetShipCtrl);
            }
            else
            {
                ShipEffectCtrl.PlayCommonOnceEffect(effectName, targetShipCtrl);
            }
        }

        /// <summary>
        /// Ends what PlayTacticalEquipProcessEffect started: the named charge effect, or the
        /// held charge loop.
        /// </summary>
        protected void StopProcessEffect(LBTacticalEquipGroupBase equip)
        {
            ConfigDataShipTacticalEquipInfo confInfo = equip != null ? equip.GetConfInfo() : null;
            ShipNamedEffectType namedEffectType;
            if (confInfo != null && !string.IsNullOrEmpty(confInfo.ChargeEffect) &&
                ShipEffectCtrl.TryGetShipNameEffectType(confInfo.ChargeEffect, out namedEffectType))
            {
                ShipEffectCtrl.StopNamedEffect(namedEffectType);
            }
            StopProcessLoopEffect();
        }

        protected void StopProcessLoopEffect()
        {
            if (m_processLoopEffect != null)
            {
                ShipEffectCtrl.StopCommonLoopEffect(m_processLoopEffect);
                m_processLoopEffect = null;
            }
        }

        protected static string GetLaunchEffectName(LBTacticalEquipGroupBase equip)
        {
            ConfigDataShipTacticalEquipInfo confInfo = equip != null ? equip.GetConfInfo() : null;
            return confInfo != null ? confInfo.LaunchEffect : null;
        }

        protected static float GetMaxCruiseSpeed(SpaceShipController shipCtrl)
        {
            ClientSpaceShip clientShip = shipCtrl != null ? shipCtrl.ClientSpaceObject : null;
            if (clientShip == null || clientShip.SimObject == null)
            {
                return 0f;
            }
            return (float)clientShip.SimObject.GetCurrMaxCruiseSpeed();
        }

        /// <summary>
        /// Looked up from the owner on every access; Init must have set m_ownerShip.
        /// </summary>
        protected ShipEffectController ShipEffectCtrl
        {
            get
            {
                return this.m_ownerShip.GetShipEffectCtrl();
            }
        }
    }
}
