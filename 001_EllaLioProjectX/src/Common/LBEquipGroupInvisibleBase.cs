/*
 * Base for non-hostile, targetless equipment groups whose launch gate and loop energy cost come
 * from a function component built by a subclass factory. The group is itself the component's
 * owner: it supplies the ship, the properties calculator, the slot data, the buff id lists, and
 * the cost and charge calculations. It also takes the charge and loop buff ids from the first two
 * configured buff ids.
 */
using System.Collections.Generic;
using EllaLio.ConfigData;
using PropertiesId = EllaLio.ConfigData.PropertiesId;

namespace EllaLio.ProjectX.Common
{
    public abstract class LBEquipGroupInvisibleBase : LBEquipGroupBase, IEquipFunctionCompInvisibleOwnerBase, IEquipFunctionCompOwner
    {
        protected EquipFunctionCompInvisibleBase m_funcComp;

        protected LBEquipGroupInvisibleBase(
            ILBInSpaceShip ownerShip,
            LBStaticWeaponEquipSlotGroup staticSlotGroup)
            : base(ownerShip, staticSlotGroup)
        {
        }

        /// <summary>
        /// The component is created only after the base has finished, so the factory sees a
        /// base-initialized group. Until this runs, m_funcComp is null, so the launch check and the
        /// loop cost depend on this call having run first.
        /// </summary>
        public override void PostInitialize()
        {
            base.PostInitialize();

            m_funcComp = CreateFuncComp();
        }

        protected abstract EquipFunctionCompInvisibleBase CreateFuncComp();

        public override bool IsNeedTargetOnLaunch()
        {
            return false;
        }

        public override bool IsHostile()
        {
            return false;
        }

        /// <summary>
        /// The component's check runs first and short-circuits: a jumping ship returns -728 and the
        /// base check never runs. If the component's check passes, errCode is overwritten by the
        /// base check's result.
        /// </summary>
        public override bool IsReadyForLaunch(out int errCode)
        {
            return m_funcComp.IsReadyForLaunch(out errCode)
                && base.IsReadyForLaunch(out errCode);
        }

        /// <summary>
        /// The charge time is the final invisibility delay property, converted to uint.
        /// </summary>
        protected override uint CalcChargeTime()
        {
            return (uint)CalcPropertiesById(PropertiesId.PropertiesId_InvisibilityDelay_Final);
        }

        protected float CalcLoopEnergyCost()
        {
            return m_funcComp.CalcLoopEnergyCost();
        }

        ILBInSpaceShip IEquipFunctionCompOwner.GetOwnerShip()
        {
            return m_ownerShip;
        }

        EllaLio.PropertiesCalculater.PropertiesCalculaterBase IEquipFunctionCompOwner.GetPropertiesCalc()
        {
            return m_propertiesCalc;
        }

        ShipEquipSlotType IEquipFunctionCompOwner.GetSlotType()
        {
            return m_staticGroup.GetSlotType();
        }

        int IEquipFunctionCompOwner.GetSlotGroupIndex()
        {
            return m_staticGroup.GetGroupIndex();
        }

        List<int> IEquipFunctionCompOwner.GetConfBufIdList()
        {
            return m_confInfo.BufIdList;
        }

        IEnumerable<int> IEquipFunctionCompOwner.GetSelfBufIdList()
        {
            return m_confInfo.SelfBufIdList;
        }

        ushort IEquipFunctionCompOwner.CalcLaunchEnergyCost()
        {
            return (ushort)CalcLaunchEnergyCost();
        }

        ushort IEquipFunctionCompOwner.CalcLaunchFuelCost()
        {
            return (ushort)CalcLaunchFuelCost();
        }

        ushort IEquipFunctionCompOwner.CalcChargeTime()
        {
            return (ushort)CalcChargeTime();
        }

        ulong IEquipFunctionCompOwner.AttachBufByEquip2Target(
            LBSpaceProcessEquipLaunchBase processEquipLaunch,
            ILBSpaceTarget target,
            int bufId)
        {
            return AttachBufByEquip2Target(processEquipLaunch, target, bufId);
        }

        /// <summary>
        /// With BufIdList [5, 9] the charge buff is 5 and the loop buff is 9. An empty list gives 0
        /// for both, and a single entry gives 0 for the loop buff.
        /// </summary>
        int IEquipFunctionCompInvisibleOwnerBase.GetChargeBufId()
        {
            return (m_confInfo.BufIdList.Count > 0) ? m_confInfo.BufIdList[0] : 0;
        }

        int IEquipFunctionCompInvisibleOwnerBase.GetLoopBufId()
        {
            return (m_confInfo.BufIdList.Count > 1) ? m_confInfo.BufIdList[1] : 0;
        }
    }
}
