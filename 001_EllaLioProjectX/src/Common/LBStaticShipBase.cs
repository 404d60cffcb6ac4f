/*
 * Resolves the ship's config once in the constructor and answers type and flag queries from it. It
 * also hands out the data container, the captain and the logic-block components held in protected
 * fields. Derived classes supply the unpack time, the around radius and the buff factory, and can
 * override the item store getter.
 */
using System;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    public abstract class LBStaticShipBase : ILBStaticShip, ILBSpaceShipBasic, ILBShipItemStoreContainer
    {
        protected LogicBlockShipCompStaticWeaponEquipBase m_lbCompWeaponEquip;
        protected LogicBlockShipCompStaticPropertiesCalc m_lbCompPropertiesCalc;
        protected LogicBlockShipCompStaticBasicCtx m_lbCompBasicCtx;
        protected LogicBlockShipCompStaticCaptain m_lbCaptain;

        protected IShipDataContainer m_shipDC;
        protected ConfigDataSpaceShipInfo m_playerShipConf;

        protected int m_drivingLicenseId;
        protected int m_shipHangarIndex;
        private ILBShipCaptain m_caption;

        /// <summary>
        /// The config lookup reads the conf id from shipDC, so shipDC must be non-null and is
        /// assigned first. The config is fetched only here, so a later change to the container's
        /// conf id does not change m_playerShipConf.
        /// </summary>
        public LBStaticShipBase(IShipDataContainer shipDC, int hangarIndex, ILBShipCaptain captain)
        {
            m_shipDC = shipDC;
            m_playerShipConf = ConfigDataHelper.ConfigDataLoader.GetConfigDataSpaceShipInfo(m_shipDC.GetShipConfId());
            m_shipHangarIndex = hangarIndex;
            m_caption = captain;
        }

        public int GetHangarIndex()
        {
            return m_shipHangarIndex;
        }

        public ShipType GetShipType()
        {
            return m_playerShipConf.Type;
        }

        /// <summary>
        /// Flag is a bit set. With Flag = 5 (bits 1 and 4), checking a flag of value 4 gives true
        /// and one of value 2 gives false. A flag value with several bits passes if any one of them
        /// is set.
        /// </summary>
        public bool CheckShipFlag(ShipFlag flag)
        {
            return (m_playerShipConf.Flag & (int)flag) != 0;
        }

        public IShipDataContainer GetShipDataContainer()
        {
            return m_shipDC;
        }

        public ConfigDataSpaceShipInfo GetShipConfInfo()
        {
            return m_playerShipConf;
        }

        public ILBShipCaptain GetShipCaptiain()
        {
            return m_caption;
        }

        public abstract DateTime GetUnpackTime();

        public LogicBlockShipCompStaticBasicCtx GetLBStaticBasicCtx()
        {
            return m_lbCompBasicCtx;
        }

        public LogicBlockShipCompStaticCaptain GetLBCaptain()
        {
            return m_lbCaptain;
        }

        public LogicBlockShipCompStaticWeaponEquipBase GetLBWeaponEquip()
        {
            return m_lbCompWeaponEquip;
        }

        public LogicBlockCompPropertiesCalc GetLBPropertiesCalc()
        {
            return m_lbCompPropertiesCalc;
        }

        /// <summary>
        /// The same data container object is returned here as the item store container.
        /// </summary>
        public IShipItemStoreDataContainer GetShipItemStoreDataContainer()
        {
            return m_shipDC;
        }

        /// <summary>
        /// Returns null unless a derived class overrides it, so callers must allow for no item
        /// store.
        /// </summary>
        public virtual LogicBlockShipCompItemStoreBase GetLBShipItemStore()
        {
            return null;
        }

        public abstract float GetDefaultAroundRadius(ILBSpaceTarget target);
        public abstract ILBBuffFactory GetBufFactory();
    }
}
