using EllaLio.ConfigData;
using EllaLio.PropertiesCalculater;

namespace EllaLio.ProjectX.Common.Client
{
    // 所有持有的对象皆为 Fake 对象,Fake的意思只是假装自己可以满足FireCheck的要求
    public class LBFakeStaticPlayerShipClient: ILBFakeStaticShipClient
    {
        /// <summary>
        /// The tech buff container is not used by this ship directly; it is handed to the
        /// properties calc as its tech property provider.
        /// </summary>
        public LBFakeStaticPlayerShipClient(ILBStaticPlayerShip ship, LBBuffContainer techBufContainer)
        {
            m_sourceShip = ship;

            // Every component field is assigned before any Initialize runs, so the getters on this
            // ship already return non-null components while the components initialize each other
            // through it.
            m_lbCompBasicCtx = new LogicBlockShipCompStaticBasicCtxClient(this);

            m_lbCompFakeWeaponEquip = new LogicBlockShipCompFakeStaticWeaponEquipClient();
            m_lbCompFakePropertiesCalc = new LogicBlockShipCompFakeStaticPropertiesCalcClient();
            m_lbCompFakeWeaponEquipSetup = new LogicBlockShipCompFakeWeaponEquipSetupClient4PlayerShip();
            m_lbCompFakeWeaponAmmoSetup = new LogicBlockShipCompFakeWeaponAmmoSetup4PlayerShipClient();
            m_lbCompFakeWeaponEquipSetupEnv = new LogicBlockShipCompFakeWeaponEquipSetupEnv4PlayerShip();
            m_lbCompResouce = new LogicBlockShipCompStaticResource();

            m_lbCompFakeWeaponEquip.Initialize(this);

            // The setup component is given the source ship's real weapon equip, while
            // GetLBWeaponEquip on this object returns the fake one created above.
            m_lbCompFakeWeaponEquipSetup.Initialize(this, m_sourceShip.GetLBWeaponEquip());

            m_lbCompFakeWeaponAmmoSetup.Initialize(this);

            m_lbCompFakeWeaponEquipSetupEnv.Initialize(this);

            // The properties calc is initialized after the fake weapon equip, whose slot groups it
            // adds as property providers.
            m_lbCompFakePropertiesCalc.Initialize(this, techBufContainer);

            m_lbCompResouce.Initialize(this);

            // This second phase starts only after every component has run Initialize. Only these
            // three components get a post step here.
            m_lbCompFakeWeaponEquip.PostInitialize();
            m_lbCompFakePropertiesCalc.PostInitialize();
            m_lbCompFakeWeaponEquipSetupEnv.PostInitialize();
        }

        public LogicBlockShipCompStaticResource GetLBResouce()
        {
            return m_lbCompResouce;
        }

        public ILBStaticPlayerShip GetSourceRealStaticShip()
        {
            return m_sourceShip;
        }

        /// <summary>
        /// Returns the fake weapon equip. GetSourceShipWeaponEquip returns the real one from the
        /// source ship.
        /// </summary>
        public LogicBlockShipCompStaticWeaponEquipBase GetLBWeaponEquip()
        {
            return m_lbCompFakeWeaponEquip;
        }

        public LogicBlockCompPropertiesCalc GetLBPropertiesCalc()
        {
            return m_lbCompFakePropertiesCalc;
        }

        public LogicBlockShipCompStaticBasicCtx GetLBStaticBasicCtx()
        {
            return m_lbCompBasicCtx;
        }

        /// <summary>
        /// The captain is not faked. The properties calc also reads the captain straight from the
        /// source ship.
        /// </summary>
        public LogicBlockShipCompStaticCaptain GetLBCaptain()
        {
            return m_sourceShip.GetLBCaptain();
        }

        public ILBPlayerContext GetLBPlayerContext()
        {
            return m_sourceShip.GetLBPlayerContext();
        }

        public IShipDataContainer GetShipDataContainer()
        {
            return m_sourceShip.GetShipDataContainer();
        }

        public ConfigDataSpaceShipInfo GetShipConfInfo()
        {
            return m_sourceShip.GetShipConfInfo();
        }

        public float GetDefaultAroundRadius(ILBSpaceTarget target)
        {
            return m_sourceShip.GetDefaultAroundRadius(target);
        }

        public ILBBuffFactory GetBufFactory()
        {
            return m_sourceShip.GetBufFactory();
        }

        public IShipItemStoreDataContainer GetShipItemStoreDataContainer()
        {
            return m_sourceShip.GetShipItemStoreDataContainer();
        }

        public LogicBlockShipCompItemStoreBase GetLBShipItemStore()
        {
            return m_sourceShip.GetLBShipItemStore();
        }

        /// <summary>
        /// Returns the real ship's weapon equip, unlike GetLBWeaponEquip, which returns this ship's
        /// fake copy.
        /// </summary>
        public LogicBlockShipCompStaticWeaponEquipBase GetSourceShipWeaponEquip()
        {
            return m_sourceShip.GetLBWeaponEquip();
        }

        public ulong GetInstanceId()
        {
            return m_sourceShip.GetInstanceId();
        }

        public LogicBlockShipCompWeaponEquipSetupBase GetLBWeaponEquipSetup()
        {
            return m_lbCompFakeWeaponEquipSetup;
        }

        public LogicBlockShipCompWeaponEquipSetupEnv4PlayerShip GetLBWeaponEquipSetupEnv()
        {
            return m_lbCompFakeWeaponEquipSetupEnv;
        }

        public LogicBlockShipCompWeaponAmmoSetup4PlayerShip GetLBWeaponAmmoSetup()
        {
            return m_lbCompFakeWeaponAmmoSetup;
        }

        public int GetHangarIndex()
        {
            return m_sourceShip.GetHangarIndex();
        }

        /// <summary>
        /// Every pass-through getter reads from this ship, so it must be set before any component
        /// Initialize call.
        /// </summary>
        protected ILBStaticPlayerShip m_sourceShip;

        protected LogicBlockShipCompFakeStaticWeaponEquipClient m_lbCompFakeWeaponEquip;

        protected LogicBlockShipCompFakeWeaponEquipSetupClient4PlayerShip m_lbCompFakeWeaponEquipSetup;

        protected LogicBlockShipCompFakeWeaponAmmoSetup4PlayerShipClient m_lbCompFakeWeaponAmmoSetup;

        protected LogicBlockShipCompFakeWeaponEquipSetupEnv4PlayerShip m_lbCompFakeWeaponEquipSetupEnv;

        protected LogicBlockShipCompFakeStaticPropertiesCalcClient m_lbCompFakePropertiesCalc;

        protected LogicBlockShipCompStaticBasicCtxClient m_lbCompBasicCtx;

        protected LogicBlockShipCompStaticResource m_lbCompResouce;
    }
}
