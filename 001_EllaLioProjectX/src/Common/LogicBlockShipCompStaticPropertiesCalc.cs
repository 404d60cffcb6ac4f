/*
 * Gathers the property providers for a ship's static properties: its weapon slot groups, its
 * captain, a config provider built from the ship, and any extra providers. CollectProviderList
 * reads the fields set by Initialize(ownerShip, extras), so that overload has to run first. A
 * subclass swaps in a non-caching calculator.
 */
using System.Collections.Generic;
using EllaLio.PropertiesCalculater;

namespace EllaLio.ProjectX.Common
{
    [System.Serializable]
    public class LogicBlockShipCompStaticPropertiesCalc : LogicBlockCompPropertiesCalc
    {
        protected ILBStaticShip m_ownerShip;

        protected LBShipConfigPropertiesProvider m_configPropertiesProvider;
        private List<IPropertiesProvider> m_extraPropertiesProviders;

        public bool Initialize(ILBStaticShip ownerShip, List<IPropertiesProvider> extraPropertiesProviders)
        {
            m_ownerShip = ownerShip;
            m_configPropertiesProvider =
                LBShipConfigPropertiesProviderFactory.CreateShipConfigPropertiesProvider(m_ownerShip);
            m_extraPropertiesProviders = extraPropertiesProviders;
            // Called only after the owner, config provider and extras are stored.
            Initialize();
            // Always returns true.
            return true;
        }
        
        protected override void CollectProviderList()
        {
            // Adds one provider per weapon slot group, ahead of the captain and config providers.
            foreach (var lbWeaponEquipSlotGroup in m_ownerShip.GetLBWeaponEquip().GetAllWeaponEquipSlotGroups())
            {
                m_providerList.Add(lbWeaponEquipSlotGroup);
            }

            m_providerList.Add(m_ownerShip.GetLBCaptain());
            m_providerList.Add(m_configPropertiesProvider);
            // A null extras list adds nothing.
            if (m_extraPropertiesProviders!=null)
            {
                m_providerList.AddRange(m_extraPropertiesProviders);
            }
        }
    }

    [System.Serializable]
    public class LogicBlockShipCompStaticPropertiesCalcNoCache : LogicBlockShipCompStaticPropertiesCalc
    {
        protected override PropertiesCalculaterBase PropertiesCalc
        {
            get
            {
                // Created on first access and reused afterwards.
                if (m_propertiesCalc == null)
                {
                    m_propertiesCalc = new PropertiesCalculaterNoCache();
                }

                return m_propertiesCalc;
            }
        }
    }
}
