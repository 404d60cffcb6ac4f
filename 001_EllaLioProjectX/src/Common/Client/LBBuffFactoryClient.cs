/*
 * Builds client buff objects from a buff id. CreateBuf looks the id up in buff config, switches on
 * the configured type to choose a class, and for paired flat and Percent types passes a flag
 * telling the buff which variant it is. It returns null in two cases: when no config exists for
 * the id, and when the type has no case, which is also logged as an error. The second overload
 * draws an instance id from a caller's allocator before delegating. One shared instance is exposed
 * through Instance and created lazily under a lock.
 */
using EllaLio.ConfigData;
using System;
using static EllaLio.ProjectX.Common.ConfigDataHelper;

namespace EllaLio.ProjectX.Common.Client
{
    public class LBBuffFactoryClient : ILBBuffFactory
    {
        /// <summary>
        /// Backing store for Instance; null until the first read of Instance, after which that same
        /// object is returned every time.
        /// </summary>
        protected static ILBBuffFactory m_instance;

        public LBBuffFactoryClient()
        {
        }

        /// <summary>
        /// instanceId defaults to 0 when omitted; each branch passes it unchanged to the buff
        /// constructor.
        /// </summary>
        public LBBufBase CreateBuf(int bufId, uint instanceId = 0)
        {
            ConfigDataBufInfo configDataBufInfo = ConfigDataLoader.GetConfigDataBufInfo(bufId);
            // An unknown bufId returns null silently, unlike an unhandled type, which is logged;
            // callers must handle null either way.
            if (configDataBufInfo == null)
            {
                return null;
            }
            switch(configDataBufInfo.Type)
            {
                case BufType.BufType_PropertiesModify:
                    // Property-modify buffs with no fight buf type become a plain LBBufBase; any
                    // other fight buf type becomes an LBShipFightBuf.
                    if (configDataBufInfo.FightBufType == ShipFightBufType.ShipFightBufType_None)
                    {
                        return new LBBufBase(configDataBufInfo, instanceId);
                    }
                    return new LBShipFightBuf(configDataBufInfo, instanceId);
                // The last argument is the percentage flag: each flat type passes false and its
                // Percent twin passes true, so BufType_DOTShieldPercent yields an
                // LBBufDOTShieldClient with true.
                case BufType.BufType_DOTShield:
                    return new LBBufDOTShieldClient(configDataBufInfo, instanceId, false);
                case BufType.BufType_DOTShieldPercent:
                    return new LBBufDOTShieldClient(configDataBufInfo, instanceId, true);
                case BufType.BufType_DOTArmor:
                    return new LBBufDOTArmorClient(configDataBufInfo, instanceId, false);
                case BufType.BufType_DOTArmorPercent:
                    return new LBBufDOTArmorClient(configDataBufInfo, instanceId, true);
                // Only the Percent form of this energy type has a case here, and its class takes
                // no flag argument.
                case BufType.BufType_DOTEnergyPercent:
                    return new LBBufDOTEnergyClient(configDataBufInfo, instanceId);
                case BufType.BufType_HOTShield:
                    return new LBBufHOTShieldClient(configDataBufInfo, instanceId, false);
                case BufType.BufType_HOTShieldPercent:
                    return new LBBufHOTShieldClient(configDataBufInfo, instanceId, true);
                case BufType.BufType_HOTArmor:
                    return new LBBufHOTArmorClient(configDataBufInfo, instanceId, false);
                case BufType.BufType_HOTArmorPercent:
                    return new LBBufHOTArmorClient(configDataBufInfo, instanceId, true);
                // Unlike the energy type above, this one has both a flat and a Percent case
                // sharing one class.
                case BufType.BufType_HOTEnergy:
                    return new LBBufHOTEnergyClient(configDataBufInfo, instanceId, false);
                case BufType.BufType_HOTEnergyPercent:
                    return new LBBufHOTEnergyClient(configDataBufInfo, instanceId, true);
                // These four types map to classes without a Client suffix, built from config and
                // instance id alone.
                case BufType.BufType_ShieldEx:
                    return new LBBufShieldEx(configDataBufInfo, instanceId);
                case BufType.BufType_ArmorEx:
                    return new LBBufArmorEx(configDataBufInfo, instanceId);
                case BufType.BufType_ShieldProtect:
                    return new LBBufShieldProtect(configDataBufInfo, instanceId);
                case BufType.BufType_ArmorProtect:
                    return new LBBufArmorProtect(configDataBufInfo, instanceId);
                case BufType.BufType_HOTSuperWeaponEnergy:
                    return new LBBufHOTSuperWeaponEnergyClient(configDataBufInfo, instanceId);
                case BufType.BufType_DOTSuperWeaponEnergy:
                    return new LBBufDOTSuperWeaponEnergyClient(configDataBufInfo, instanceId);
                case BufType.BufType_WeaponEquipCDSpeedUpByKillTarget:
                    return new LBBufWeaponEquipCDSpeedUpByKillTargetClient(configDataBufInfo, instanceId);
                case BufType.BufType_EndByHighSlotLaunch:
                    return new LBBufEndByHighSlotLaunchClient(configDataBufInfo, instanceId);
                // This class is declared in EllaLio.ProjectX.Common rather than the Client
                // namespace, yet is built here like its neighbours.
                case BufType.BufType_EndByHighSlotAndSuperWeaponEquipLaunch:
                    return new LBBufEndByHighSlotAndSuperWeaponEquipLaunchClient(configDataBufInfo, instanceId);
                case BufType.BufType_EndByHighAndMiddleSlotLaunch:
                    return new LBBufEndByHighAndMiddleSlotLaunchClient(configDataBufInfo, instanceId);
                case BufType.BufType_DOTShieldAndArmor:
                    return new LBBufDOTShieldAndArmorClient(configDataBufInfo, instanceId, false);
                case BufType.BufType_DOTShieldAndArmorPercent:
                    return new LBBufDOTShieldAndArmorClient(configDataBufInfo, instanceId, true);
                case BufType.BufType_LimitDamage:
                    return new LBBufLimitDamage(configDataBufInfo, instanceId);
                case BufType.BufType_ShipAnimation:
                    return new LBBufShipAnimation(configDataBufInfo, instanceId);
                // A display-only buff gets the same plain LBBufBase as a property-modify buff
                // without a fight buf type.
                case BufType.BufType_PureDisplayEffect:
                    return new LBBufBase(configDataBufInfo, instanceId);
                default:
                    // The first argument is passed as true, and the type value is formatted into
                    // the message before null is returned.
                    CommonLogHelper.LogImp.ErrorLog(true, "LBBuffFactoryClient::CreateBuf bufType={0} error", new object[] { configDataBufInfo.Type });
                    return null;
            }
        }

        /// <summary>
        /// The allocator is called exactly once, before the config lookup, so an id is drawn even
        /// when bufId is unknown and null comes back.
        /// </summary>
        public LBBufBase CreateBuf(int bufId, Func<uint> instanceIdAllocater)
        {
            return CreateBuf(bufId, instanceIdAllocater());
        }

        public static ILBBuffFactory Instance
        {
            get
            {
                // Locking on the type object makes concurrent first reads create only one factory;
                // later reads still take the lock.
                lock (typeof(LBBuffFactoryClient))
                {
                    if (m_instance == null)
                    {
                        m_instance = new LBBuffFactoryClient();
                    }
                    return m_instance;
                }
            }
        }
    }
}
