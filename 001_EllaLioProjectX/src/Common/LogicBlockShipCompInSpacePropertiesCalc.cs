/*
 * Collects the property providers for a ship in space. Initialize stores the owner ship and builds
 * a config provider from it. CollectProviderList then reads both and adds, in order, the ship's
 * captain, every static slot group provider of its weapon equipment, that config provider, and the
 * result of GetLBBufContainer. Initialize must therefore run before the list is collected.
 */
namespace EllaLio.ProjectX.Common
{
    [System.Serializable]
    public class LogicBlockShipCompInSpacePropertiesCalc : LogicBlockCompPropertiesCalc
    {
        protected ILBInSpaceShip m_ownerShip;
        protected LBShipConfigPropertiesProvider m_configPropertiesProvider;

        public LogicBlockShipCompInSpacePropertiesCalc()
        {
        }

        public bool Initialize(ILBInSpaceShip ownerShip)
        {
            m_ownerShip = ownerShip;
            m_configPropertiesProvider = LBShipConfigPropertiesProviderFactory.CreateShipConfigPropertiesProvider(
                m_ownerShip);

            Initialize();
            return true;
        }

        // 角色自然属性需要在每帧计算属性的最后一次计算
        public void TickOnFrameEnd()
        {
            // 强制脏标志位使得在后续的CalcAllProperties中一定会执行计算行为
            SetDirty(5);
        }

        protected override void CollectProviderList()
        {
            // The order of these additions sets the order the providers are held in
            // m_providerList.
            m_providerList.Add(m_ownerShip.GetLBCaptain());

            m_providerList.AddRange(m_ownerShip.GetLBInSpaceWeaponEquip().GetAllStaticSlotGroupProviderList());

            m_providerList.Add(m_configPropertiesProvider);

            m_providerList.Add(m_ownerShip.GetLBBufContainer());
        }
    }
}
