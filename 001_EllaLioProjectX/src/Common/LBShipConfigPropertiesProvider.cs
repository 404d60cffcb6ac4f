namespace EllaLio.ProjectX.Common
{
    using EllaLio.ConfigData;
    using EllaLio.PropertiesCalculater;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Supplies the base values a ship's config row gives (shield, armor, energy, CPU, power, item
    /// store, mass, inertia, jump steady, jump acceleration and max speed, speed, shield and energy
    /// recovery) to the ship's properties calculator, as additive properties. The row never
    /// changes while the ship lives, so the provider never goes dirty.
    /// </summary>
    [Serializable]
    public class LBShipConfigPropertiesProvider : IPropertiesProvider
    {
        protected readonly Dictionary<int, float> m_propertiesDict = new Dictionary<int, float>();
        protected uint m_propertiesMask;

        public LBShipConfigPropertiesProvider(ILBSpaceShipBasic ownerShip)
        {
            InitPropertiesCache(ownerShip.GetShipConfInfo());
        }

        /// <summary>
        /// Reads the config columns that have a base property id, and sets one group bit per
        /// property group they fall in.
        /// </summary>
        protected void InitPropertiesCache(ConfigDataSpaceShipInfo confInfo)
        {
            m_propertiesDict.Clear();
            m_propertiesMask = 0;
            if (confInfo == null)
            {
                return;
            }
            // The base ids that PropertiesCalculater's ship formulas read first (shield 238,
            // armor 234, energy 242, CPU 246, power 250, item store 254, mass 214, inertia 227,
            // jump steady 222, jump max speed 230).
            m_propertiesDict[238] = confInfo.ShieldMax;
            m_propertiesDict[234] = confInfo.ArmorMax;
            m_propertiesDict[242] = confInfo.EnergyMax;
            m_propertiesDict[246] = confInfo.CPUMax;
            m_propertiesDict[250] = confInfo.PowerMax;
            m_propertiesDict[254] = confInfo.StoreSize;
            m_propertiesDict[214] = confInfo.Mass;
            m_propertiesDict[227] = confInfo.MassInertiaParam;
            m_propertiesDict[222] = confInfo.JumpSteady;
            m_propertiesDict[230] = confInfo.JumpMaxSpeed;
            m_propertiesDict[(int)PropertiesId.PropertiesId_ShipJumpAccelerateParam_Base] = confInfo.JumpAccelerateParam;
            m_propertiesDict[(int)PropertiesId.PropertiesId_ShipSpeed_Base] = (float)confInfo.CruiseSpeedMax;
            m_propertiesDict[(int)PropertiesId.PropertiesId_ShipShieldPassiveRecovery_Base] = confInfo.ShieldGrow;
            m_propertiesDict[(int)PropertiesId.PropertiesId_ShipEnergyPassiveRecovery_Base] = confInfo.EnergyGrow;
            foreach (int propertiesId in m_propertiesDict.Keys)
            {
                ConfigDataPropertiesInfo propertiesInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataPropertiesInfo(propertiesId);
                if (propertiesInfo != null)
                {
                    m_propertiesMask |= 1u << propertiesInfo.Group;
                }
            }
        }

        public bool HasProperty(int propertiesId)
        {
            return m_propertiesDict.ContainsKey(propertiesId);
        }

        public bool HasPropertiesGroup(int cacheGroup)
        {
            return (m_propertiesMask & (1u << (cacheGroup & 0x1f))) != 0;
        }

        public uint GetPropertiesGroupMask()
        {
            return m_propertiesMask;
        }

        /// <summary>
        /// The config row is fixed, so there is nothing to tell a listener; subscriptions are not
        /// kept.
        /// </summary>
        public void RegEventOnPropertiesGroupDirty(Action<int> action)
        {
        }

        public void UnregEventOnPropertiesGroupDirty(Action<int> action)
        {
        }

        public bool GetPropertiesByIdAdd(int propertiesId, out float result, object ctx)
        {
            return m_propertiesDict.TryGetValue(propertiesId, out result);
        }

        /// <summary>
        /// The config gives base values only; it takes no part in min, max or multiplier
        /// properties.
        /// </summary>
        public bool GetPropertiesByIdMin(int propertiesId, out float result, object ctx)
        {
            result = 0f;
            return false;
        }

        public bool GetPropertiesByIdMax(int propertiesId, out float result, object ctx)
        {
            result = 0f;
            return false;
        }

        public bool GetPropertiesByIdOneAddMulti(int propertiesId, out float result, object ctx)
        {
            result = 0f;
            return false;
        }

        public bool GetPropertiesByIdOneSubMulti(int propertiesId, out float result, object ctx)
        {
            result = 0f;
            return false;
        }
    }
}
