/*
 * Tracks a flag ship's current and maximum fuel while in space: Initialize stores the owner and
 * its data container, PostInitialize then reads the saved fuel and configured capacity from that
 * container, and ChangeFuel clamps each adjustment and writes the new value back to the container.
 */
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using System;
using System.Linq;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// 太空里常用的基础信息，管理燃料之类的东西
    /// </summary>
    [Serializable]
    public class LogicBlockFlagShipCompInSpaceBasicInfoBase
    {
        protected ILBInSpaceFlagShip m_ownerShip;

        protected IFlagShipDataContainer m_shipDC;

        private double m_currFuel;

        private double m_maxFuel;

        public LogicBlockFlagShipCompInSpaceBasicInfoBase()
        {
        }

        public virtual bool Initialize(ILBInSpaceFlagShip ownerShip)
        {
            m_ownerShip = ownerShip;

            m_shipDC = this.m_ownerShip.GetShipDataContainer() as IFlagShipDataContainer;

            return true;
        }

        /// <summary>
        /// Must run after Initialize, because it reads through m_shipDC.
        /// </summary>
        public virtual bool PostInitialize()
        {
            m_currFuel = m_shipDC.GetCurrShipFuel();

            m_maxFuel = m_shipDC.GetConfRelativeData().EnergyPackageStoreSize;

            return true;
        }

        public double GetCurrFuel()
        {
            return m_currFuel;
        }

        public double GetMaxFuel()
        {
            return m_maxFuel;
        }

        public void ChangeFuel(double changeValue)
        {
            // Changes under 0.1 in magnitude are dropped and nothing is written back; for example,
            // -0.05 leaves fuel unchanged.
            if (Math.Abs(changeValue) < 0.1)
            {
                return;
            }

            if (changeValue < 0)
            {
                // Consumption floors at zero: with 3 fuel, -5 gives 0 and -2 gives 1.
                m_currFuel = Math.Abs(changeValue) > m_currFuel ? 0 : m_currFuel + changeValue;                
            }
            else
            {
                var conf = m_shipDC.GetConfRelativeData();
                // Refuelling is capped by the capacity read from config again rather than by
                // m_maxFuel; with a capacity of 100 and 95 fuel, +10 gives 100.
                m_currFuel = Math.Min(m_currFuel + changeValue, conf.EnergyPackageStoreSize);                
            }

            m_shipDC.UpdateCurrShipFuel(m_currFuel);
        }
    }
}
