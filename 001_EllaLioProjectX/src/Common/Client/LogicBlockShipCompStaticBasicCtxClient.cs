using System;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// The client's view of a static ship's basic figures, with the CPU and power the ship
    /// offers and whether its fitting stays within them, so the hangar can tell if the ship can
    /// take off.
    /// </summary>
    public class LogicBlockShipCompStaticBasicCtxClient : LogicBlockShipCompStaticBasicCtx
    {
        public LogicBlockShipCompStaticBasicCtxClient(ILBStaticShip ownerShip)
            : base(ownerShip)
        {
        }

        public float CalcPropertiesById(PropertiesId propertiesId)
        {
            return m_ownerShip.GetLBPropertiesCalc().CalcPropertiesById(propertiesId);
        }

        /// <summary>
        /// The string key of the ship's description in its config.
        /// </summary>
        public string GetShipDescriptionStringkey()
        {
            return m_ownerShip.GetShipConfInfo().DescStrKey;
        }

        /// <summary>
        /// CPU and power are whole points; the calculated value is rounded so a multiplier's float
        /// error (99.9999) does not cost a point.
        /// </summary>
        public int GetShipCPUMaxVaule()
        {
            return (int)Math.Round(m_ownerShip.GetLBPropertiesCalc().CalcPropertiesById(PropertiesId.PropertiesId_ShipCPU_Final));
        }

        public int GetShipPowerMaxValue()
        {
            return (int)Math.Round(m_ownerShip.GetLBPropertiesCalc().CalcPropertiesById(PropertiesId.PropertiesId_ShipPower_Final));
        }

        /// <summary>
        /// The fitted items' CPU, rounded up as the fitting screen rounds it, must not exceed the
        /// ship's CPU.
        /// </summary>
        public bool IsCPUEnough4TackOff()
        {
            return Math.Ceiling(SumFittedGroupCost(group => group.CalcTotalCPUCost())) <= GetShipCPUMaxVaule();
        }

        /// <summary>
        /// Likewise for power.
        /// </summary>
        public bool IsPowerEnough4TackOff()
        {
            return Math.Ceiling(SumFittedGroupCost(group => group.CalcTotalPowerCost())) <= GetShipPowerMaxValue();
        }

        private float SumFittedGroupCost(Func<LBFakeInspaceWeaponEquipGroup, float> groupCost)
        {
            float cost = 0f;
            foreach (LBStaticWeaponEquipSlotGroup group in m_ownerShip.GetLBWeaponEquip().GetAllWeaponEquipSlotGroups())
            {
                LBFakeInspaceWeaponEquipGroup fakeGroup = group.InSpaceGroup as LBFakeInspaceWeaponEquipGroup;
                if (fakeGroup != null)
                {
                    cost += groupCost(fakeGroup);
                }
            }
            return cost;
        }
    }
}
