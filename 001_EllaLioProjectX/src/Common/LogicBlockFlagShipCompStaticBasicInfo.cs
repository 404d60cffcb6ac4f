/*
 * Keeps a flag ship's current fuel in memory. PostInitialize loads it from the ship's data
 * container, and each applied change is written back through that container. Initialize must run
 * first so the owner ship is set.
 */
using System;

namespace EllaLio.ProjectX.Common
{
    public class LogicBlockFlagShipCompStaticBasicInfo
    {
        private double m_currFuel;
        private ILBStaticFlagShip m_ownerShip;

        public LogicBlockFlagShipCompStaticBasicInfo()
        {
        }

        public void Initialize(ILBStaticFlagShip ship)
        {
            m_ownerShip = ship;
        }

        public void PostInitialize()
        {
            IFlagShipDataContainer shipDc = m_ownerShip.GetShipDataContainer() as IFlagShipDataContainer;
            m_currFuel = shipDc.GetCurrShipFuel();
        }

        public double GetCurrFuel()
        {
            return m_currFuel;
        }

        public void ChangeFuel(double changeValue)
        {
            // Changes smaller than 0.1 in size, such as 0.05 or -0.09, are dropped and nothing is
            // written back.
            if (System.Math.Abs(changeValue) < 0.1)
            {
                return;
            }
            if (changeValue < 0)
            {
                // Draining stops at zero: with 10 fuel, -15 gives 0 and -4 gives 6.
                m_currFuel = System.Math.Abs(changeValue) > m_currFuel ? 0 : m_currFuel + changeValue;
            }
            else
            {
                var shipDc = m_ownerShip.GetShipDataContainer() as IFlagShipDataContainer;
                var relativeData = shipDc.GetConfRelativeData();
                // Refuelling stops at the config store size: with 90 fuel and a cap of 100, +20
                // gives 100.
                m_currFuel = System.Math.Min(m_currFuel + changeValue, relativeData.EnergyPackageStoreSize);
            }

            var dc = m_ownerShip.GetShipDataContainer() as IStaticFlagShipDataContainer;
            dc.UpdateCurrShipFuel(m_currFuel);
        }
    }
}
