/*
 * Drives the visual effects of a ship's super equipment. Each equipment config names up to six
 * effect slots: launch, charge and extras 1 to 4. Each play method resolves one slot's name. A
 * name that maps to a ShipNamedEffectType goes to the owner ship's named-effect API, and any other
 * name plays as a common once or loop effect. Handles of loop effects are stored in private fields
 * so the matching Stop method can end them later. Init must run before any other call, because
 * every effect call reaches the ship's ShipEffectController through m_ownerShip.
 */
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    public class ShipSuperEquipController : PrefabControllerBase
    {
        /// <summary>
        /// Set only by Init, and dereferenced on every ShipEffectCtrl access.
        /// </summary>
        protected SpaceShipController m_ownerShip = null;

        public void Init(SpaceShipController ownerShip)
        {
            this.m_ownerShip = ownerShip;
        }

        /// <summary>
        /// Appends the resource paths for every non-empty effect slot of the equipment's config to
        /// resList, so they can be loaded ahead of time. Empty or null names add nothing.
        /// </summary>
        public void CollectAllSuperEquipDynamicResPath(LBSuperEquipGroupBase equip, List<string> resList)
        {
            if (!string.IsNullOrEmpty(equip.GetConfInfo().LaunchEffect))
            {
                ShipEffectCtrl.CollectAllDynamicResPathByEffectName(equip.GetConfInfo().LaunchEffect, resList);
            }

            if (!string.IsNullOrEmpty(equip.GetConfInfo().ChargeEffect))
            {
                ShipEffectCtrl.CollectAllDynamicResPathByEffectName(equip.GetConfInfo().ChargeEffect, resList);
            }

            if (!string.IsNullOrEmpty(equip.GetConfInfo().ExtraEffect1))
            {
                ShipEffectCtrl.CollectAllDynamicResPathByEffectName(equip.GetConfInfo().ExtraEffect1, resList);
            }

            if (!string.IsNullOrEmpty(equip.GetConfInfo().ExtraEffect2))
            {
                ShipEffectCtrl.CollectAllDynamicResPathByEffectName(equip.GetConfInfo().ExtraEffect2, resList);
            }

            if (!string.IsNullOrEmpty(equip.GetConfInfo().ExtraEffect3))
            {
                ShipEffectCtrl.CollectAllDynamicResPathByEffectName(equip.GetConfInfo().ExtraEffect3, resList);
            }

            if (!string.IsNullOrEmpty(equip.GetConfInfo().ExtraEffect4))
            {
                ShipEffectCtrl.CollectAllDynamicResPathByEffectName(equip.GetConfInfo().ExtraEffect4, resList);
            }
        }

        /// <summary>
        /// A named charge effect is played without keeping a handle. Otherwise a common loop effect
        /// of length chargeTime starts, and its handle is saved for StopSuperEquipChargeEffect. A
        /// second call before the stop overwrites that handle, so only the latest loop can be
        /// stopped here.
        /// </summary>
        public void PlaySuperEquipChargeEffect(LBSuperEquipGroupBase equip, SpaceShipController targetShipCtrl, uint chargeTime)
        {
            string effectName = equip.GetConfInfo().ChargeEffect;
            if (string.IsNullOrEmpty(effectName))
            {
                return;
            }

            ShipNamedEffectType shipNamedEffectType;
            if (ShipEffectCtrl.TryGetShipNameEffectType(effectName, out shipNamedEffectType))
            {
                ShipEffectCtrl.PlayNamedEffect(shipNamedEffectType, targetShipCtrl);
            }
            else
            {
                this.m_superEquipChargeLoopEffect = ShipEffectCtrl.PlayCommonLoopEffect(effectName, targetShipCtrl, chargeTime);
            }
        }

        /// <summary>
        /// The launch effect always plays once. Nothing is stored, so there is no matching stop.
        /// </summary>
        public void PlaySuperEquipFireEffect(LBSuperEquipGroupBase equip, SpaceShipController targetShipCtrl)
        {
            string effectName = equip.GetConfInfo().LaunchEffect;
            if (string.IsNullOrEmpty(effectName))
            {
                return;
            }

            ShipNamedEffectType shipNamedEffectType;
            if (ShipEffectCtrl.TryGetShipNameEffectType(effectName, out shipNamedEffectType))
            {
                ShipEffectCtrl.PlayNamedEffect(shipNamedEffectType, targetShipCtrl);
            }
            else
            {
                ShipEffectCtrl.PlayCommonOnceEffect(effectName, targetShipCtrl);
            }
        }

        /// <summary>
        /// For a non-named name, the function type picks the effect kind. A channel damage-and-buff
        /// equipment gets a loop channel effect, called with a 0 duration argument, and its handle
        /// is kept for StopSuperEquipExtraEffect1. Every other type plays the effect once.
        /// </summary>
        public void PlaySuperEquipExtraEffect1(LBSuperEquipGroupBase equip, SpaceShipController targetShipCtrl)
        {
            string effectName = equip.GetConfInfo().ExtraEffect1;
            if (string.IsNullOrEmpty(effectName))
            {
                return;
            }

            ShipNamedEffectType shipNamedEffectType;
            if (ShipEffectCtrl.TryGetShipNameEffectType(effectName, out shipNamedEffectType))
            {
                ShipEffectCtrl.PlayNamedEffect(shipNamedEffectType, targetShipCtrl);
            }
            else
            {
                SuperEquipFunctionType functionType = equip.GetFunctionType();
                if (functionType == SuperEquipFunctionType.SuperEquipFunctionType_ChannelMakeDamageAndAttachBuff)
                {
                    this.m_superEquipExtraLoopEffect1 = ShipEffectCtrl.PlayCommonLoopChannelEffect(effectName, targetShipCtrl, 0f);
                }
                else
                {
                    ShipEffectCtrl.PlayCommonOnceEffect(effectName, targetShipCtrl);
                }
            }
        }

        /// <summary>
        /// Like extra effect 1, but two function types (periodic damage and channel
        /// damage-and-buff) start a plain loop effect. That handle goes to
        /// StopSuperEquipExtraEffect2.
        /// </summary>
        public void PlaySuperEquipExtraEffect2(LBSuperEquipGroupBase equip, SpaceShipController targetShipCtrl)
        {
            string effectName = equip.GetConfInfo().ExtraEffect2;
            if (string.IsNullOrEmpty(effectName))
            {
                return;
            }

            ShipNamedEffectType shipNamedEffectType;
            if (ShipEffectCtrl.TryGetShipNameEffectType(effectName, out shipNamedEffectType))
            {
                ShipEffectCtrl.PlayNamedEffect(shipNamedEffectType, targetShipCtrl);
            }
            else
            {
                SuperEquipFunctionType functionType = equip.GetFunctionType();
                switch (functionType)
                {
                    case SuperEquipFunctionType.SuperEquipFunctionType_PeriodicDamageAndRecovrgyEnergy:
                    case SuperEquipFunctionType.SuperEquipFunctionType_ChannelMakeDamageAndAttachBuff:
                        this.m_superEquipExtraLoopEffect2 = ShipEffectCtrl.PlayCommonLoopEffect(effectName, targetShipCtrl, 0f);
                        break;
                    default:
                        ShipEffectCtrl.PlayCommonOnceEffect(effectName, targetShipCtrl);
                        break;
                }
            }
        }

        /// <summary>
        /// Extra effect 3 always plays once for a non-named name, whatever the function type.
        /// </summary>
        public void PlaySuperEquipExtraEffect3(LBSuperEquipGroupBase equip, SpaceShipController targetShipCtrl)
        {
            string effectName = equip.GetConfInfo().ExtraEffect3;
            if (string.IsNullOrEmpty(effectName))
            {
                return;
            }

            ShipNamedEffectType shipNamedEffectType;
            if (ShipEffectCtrl.TryGetShipNameEffectType(effectName, out shipNamedEffectType))
            {
                ShipEffectCtrl.PlayNamedEffect(shipNamedEffectType, targetShipCtrl);
            }
            else
            {
                ShipEffectCtrl.PlayCommonOnceEffect(effectName, targetShipCtrl);
            }
        }

        /// <summary>
        /// The slot name is read again to choose the stop path. For a named effect, StopNamedEffect
        /// runs and the stored handle is ignored.
        /// </summary>
        public void StopSuperEquipChargeEffect(LBSuperEquipGroupBase equip)
        {
            string effectName = equip.GetConfInfo().ChargeEffect;
            if (string.IsNullOrEmpty(effectName))
            {
                return;
            }

            ShipNamedEffectType shipNamedEffectType;
            if (ShipEffectCtrl.TryGetShipNameEffectType(effectName, out shipNamedEffectType))
            {
                ShipEffectCtrl.StopNamedEffect(shipNamedEffectType);
            }
            else
            {
                if (this.m_superEquipChargeLoopEffect != null)
                {
                    ShipEffectCtrl.StopCommonLoopEffect(this.m_superEquipChargeLoopEffect);
                }
            }

            // The handle is cleared on both paths, so a later stop call cannot stop the same loop
            // twice.
            this.m_superEquipChargeLoopEffect = null;
        }

        /// <summary>
        /// Only acts on a loop handle stored by PlaySuperEquipExtraEffect1. A named extra effect is
        /// not stopped by this method.
        /// </summary>
        public void StopSuperEquipExtraEffect1()
        {
            if (this.m_superEquipExtraLoopEffect1 != null)
            {
                ShipEffectCtrl.StopCommonLoopEffect(this.m_superEquipExtraLoopEffect1);
                this.m_superEquipExtraLoopEffect1 = null;
            }
        }

        public void StopSuperEquipExtraEffect2()
        {
            if (this.m_superEquipExtraLoopEffect2 != null)
            {
                ShipEffectCtrl.StopCommonLoopEffect(this.m_superEquipExtraLoopEffect2);
                this.m_superEquipExtraLoopEffect2 = null;
            }
        }

        public void StopSuperEquipExtraEffect3()
        {
            if (this.m_superEquipExtraLoopEffect3 != null)
            {
                ShipEffectCtrl.StopCommonLoopEffect(this.m_superEquipExtraLoopEffect3);
                this.m_superEquipExtraLoopEffect3 = null;
            }
        }

        /// <summary>
        /// Resolved on each access instead of cached, so it always reflects the owner ship's
        /// current effect controller.
        /// </summary>
        protected ShipEffectController ShipEffectCtrl
        {
            get
            {
                return this.m_ownerShip.GetShipEffectCtrl();
            }
        }

        private SpaceShipEffectBase m_superEquipChargeLoopEffect = null;
        private SpaceShipEffectBase m_superEquipExtraLoopEffect1 = null;
        private SpaceShipEffectBase m_superEquipExtraLoopEffect2 = null;
        private SpaceShipEffectBase m_superEquipExtraLoopEffect3 = null;
    }
}
