/*
 * Gathers the property sources of a fake static ship into one provider list: the fake weapon slot
 * groups, the source ship's captain, a config provider built from the source ship, and an external
 * tech provider. Initialize must run first, because CollectProviderList reads the owner and both
 * provider fields that it sets.
 */
using EllaLio.ConfigData;
using EllaLio.PropertiesCalculater;

namespace EllaLio.ProjectX.Common.Client
{
    // Client的属性计算属于纯计算性质的组件，Property计算的seed本质上为 IPropertiesProvider;传入的数据也被整理为通用的IPropertyProvider
    public class LogicBlockShipCompFakeStaticPropertiesCalcClient: LogicBlockCompPropertiesCalc
    {
        public LogicBlockShipCompFakeStaticPropertiesCalcClient()
        {
        }

        // Initialize时将飞船上需要IPropertiesProvider角色由BlockShipComp转化为IpropertiesProvider角色
        public bool Initialize(ILBFakeStaticShipClient ownerShip, IPropertiesProvider techPropertiesProvider)
        {
            m_ownerShip = ownerShip;
            // Config properties come from the real source ship, not from the fake wrapper.
            m_configPropertiesProvider = new LBShipConfigPropertiesProvider(ownerShip.GetSourceRealStaticShip());
            m_techPropertiesProvider = techPropertiesProvider;
            // The base Initialize is called only after the owner and both provider fields are set.
            this.Initialize();
            return true;
        }

        /// <summary>
        /// The providers are added in this order: each slot group of the owner's fake weapon equip,
        /// then the source ship's captain, then the config provider, then the tech provider.
        /// </summary>
        protected override void CollectProviderList()
        {
            var lbWeapon = m_ownerShip.GetLBWeaponEquip();
            foreach (var weaponGroup in lbWeapon.GetAllWeaponEquipSlotGroups())
            {
                m_providerList.Add(weaponGroup);
            }

            m_providerList.Add(m_ownerShip.GetSourceRealStaticShip().GetLBCaptain());
            m_providerList.Add(m_configPropertiesProvider);
            m_providerList.Add(m_techPropertiesProvider);
        }

        protected ILBFakeStaticShipClient m_ownerShip;
        protected LBShipConfigPropertiesProvider m_configPropertiesProvider;
        protected IPropertiesProvider m_techPropertiesProvider;
    }
}
