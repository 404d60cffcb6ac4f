/*
 * Tactical equip group that also provides properties to a ship-wide calculator. Initialize builds
 * its own calculator and cache, fetches the global logic-block calculator and registers itself
 * there as a provider. The cache maps each global config property id to its value and keeps a
 * bitmask of their property groups for HasPropertiesGroup_. Each Tick raises the activation event
 * after the base tick, and subclasses supply the modify factor.
 */
using EllaLio.ConfigData;
using EllaLio.PropertiesCalculater;
using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common
{
    [Serializable]
    public abstract class LBTacticalEquipGroupGlobalDynamicPropertiesProviderBase : LBTacticalEquipGroupBase
    {
        protected Dictionary<int, float> m_globalPropertiesInfoDict;
        protected uint m_singleItemPropertiesMask;

        public event Action<LBTacticalEquipGroupGlobalDynamicPropertiesProviderBase> EventOnTacticalEquipGlobalDynamicPropertiesProviderActivate;

        protected LBTacticalEquipGroupGlobalDynamicPropertiesProviderBase(ILBInSpaceShip ownerShip)
            : base(ownerShip)
        {
            m_globalPropertiesInfoDict = new Dictionary<int, float>();
        }

        public override void Initialize()
        {
            // The calculator and cache are set up before the provider is added to the global
            // calculator.
            InitPropertiesCalculater();
            InitPropertiesCache();
            m_lbShipCompPropertiesCalc = GetGlobalLogicBlockCompPropertiesCalc();
            PropertiesCalculaterBase propertiesCalculater = m_lbShipCompPropertiesCalc.GetPropertiesCalculater();
            propertiesCalculater.AddProvider(this);
        }

        protected void InitPropertiesCache()
        {
            // Clearing first lets a repeated call rebuild the cache. A repeated id within the
            // global part of the list still makes Dictionary.Add throw.
            m_globalPropertiesInfoDict.Clear();
            m_singleItemPropertiesMask = 0u;
            if (m_confInfo != null)
            {
                var propertiesList = m_confInfo.PropertiesList;
                // Entries before LocalPropertiesCount are local; the rest are global. With 5
                // entries and a local count of 2, indices 2 to 4 are cached.
                for (int i = m_confInfo.LocalPropertiesCount; i < m_confInfo.PropertiesList.Count; i++)
                {
                    m_globalPropertiesInfoDict.Add(propertiesList[i].Id, propertiesList[i].Value);
                    ConfigDataPropertiesInfo configDataPropertiesInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataPropertiesInfo(propertiesList[i].Id);
                    if (configDataPropertiesInfo != null)
                    {
                        // Each known property sets the bit for its group, so group 3 sets bit
                        // value 8.
                        m_singleItemPropertiesMask |= 1u << configDataPropertiesInfo.Group;
                    }
                }
            }
        }

        protected override bool HasPropertiesGroup_(int cacheGroup)
        {
            return (m_singleItemPropertiesMask & (1 << cacheGroup)) != 0;
        }

        public sealed override bool IsHostile()
        {
            return false;
        }

        public override void Tick(uint currTime)
        {
            base.Tick(currTime);
            // Raised on every tick while there is at least one subscriber.
            if (this.EventOnTacticalEquipGlobalDynamicPropertiesProviderActivate != null)
            {
                this.EventOnTacticalEquipGlobalDynamicPropertiesProviderActivate(this);
            }
        }

        public abstract float GetModifyFactor(ILBSpaceTarget target = null);

        public float GetModifyFinalFakeValue(ILBSpaceTarget target = null)
        {
            // The first config property value scaled by the subclass factor. For example, 0.2
            // times a factor of 1.5 gives 0.3. This needs a non-empty PropertiesList.
            return GetConfInfo().PropertiesList[0].Value * GetModifyFactor(target);
        }
    }
}
