/*
 * Builds the client-side model of a player-controlled ship by attaching a set of logic blocks to
 * ClientSpaceShip: properties calc, space object, player info, pick/drop box, wing-ship control,
 * PVP and interaction maker. Initialize creates every block, runs the base InitializeAllComp,
 * initializes each block in a set order and then runs PostInitializeAllComp. The first step that
 * fails makes the whole call return false. After setup, Tick advances the base ship and then the
 * interaction maker, and the getters give other code access to the blocks. Subclasses override
 * Initialize and PostInitializeAllComp to swap in or add blocks.
 */
using System.Collections.Generic;
using EllaLio.ProjectX.Common;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ProjectX.Common.Client;

namespace EllaLio.ProjectX.ClientSolarSystemNs
{
    public abstract class ClientPlayerSpaceShip : ClientSpaceShip,
        ILBInSpacePlayerShip
    {
        public ClientPlayerSpaceShip(uint objId, int confId,
            IInSpacePlayerShipDataContainer dc,
            ILBInSpacePlayerShipCaptain captain,
            IClientSolarSytemSpaceContext spaceContext,
            IPlayerInfoProvider playerInfoProvider,
            ShipGuildInfo guildInfo = null)
            : base(objId, confId, dc, captain, spaceContext, guildInfo)
        {
            m_playerInfoProvider = playerInfoProvider;
        }

        /// <summary>
        /// All block fields are assigned before any Initialize call, so none of them is null while
        /// the others initialize. A false return leaves the ship partly set up, and blocks already
        /// initialized are not rolled back.
        /// </summary>
        public override bool Initialize()
        {
            m_lbPropertiesCalc = new LogicBlockPlayerShipCompInSpacePropertiesCalc();
            m_lbSpaceObject = new LogicBlockShipCompSpaceObjectClient();
            m_lbPlayerInfo = new LogicBlockShipCompPlayerInfoClient();
            m_lbPickDropBox = new LogicBlockShipCompPickDropBoxClient();
            m_lbWingShipCtrl = new LogicBlockShipCompWingShipCtrlClient();
            m_lbPVP = new LogicBlockShipCompPVPClient();
            m_lbInteractionMaker = new LogicBlockShipCompInteractionMakerClient();

            if (!this.InitializeAllComp())
            {
                return false;
            }

            // m_lbIFF is not assigned in this class, so it must exist once InitializeAllComp
            // returns. It needs the captain's faction credit map, and Captain is null when the
            // stored captain is not a player-ship captain, which would throw here.
            if (!m_lbIFF.Initialize(this, this.Captain.GetPlayerFactionCreditMap()))
            {
                return false;
            }

            if (!m_lbPropertiesCalc.Initialize(this))
            {
                return false;
            }

            if (!m_lbSpaceObject.Initialize(this, m_spaceContext))
            {
                return false;
            }

            if (!m_lbPlayerInfo.Initialize(this, m_playerInfoProvider))
            {
                return false;
            }

            if (!m_lbPickDropBox.Initialize(this))
            {
                return false;
            }

            if (!m_lbWingShipCtrl.Initialize(this))
            {
                return false;
            }

            if (!m_lbPVP.Initialize(this, this.Captain.GetPlayerPVPInfo()))
            {
                return false;
            }

            if (!m_lbInteractionMaker.Initialize(this))
            {
                return false;
            }

            if (!this.PostInitializeAllComp())
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// The base post-init result is held in ret instead of being returned at once, so these
        /// blocks still post-initialize when the base fails. For example, a false base result with
        /// all five blocks succeeding gives false. If any block fails, the method returns false at
        /// that block and skips the rest.
        /// </summary>
        protected override bool PostInitializeAllComp()
        {
            bool ret = base.PostInitializeAllComp();

            if (!m_lbPlayerInfo.PostInitialize())
            {
                return false;
            }

            if (!m_lbPickDropBox.PostInitialize())
            {
                return false;
            }

            if (!m_lbWingShipCtrl.PostInitialize())
            {
                return false;
            }

            if (!m_lbPVP.PostInitialize())
            {
                return false;
            }

            if (!m_lbInteractionMaker.PostInitialize())
            {
                return false;
            }

            return ret;
        }

        public override ConfigData.SpaceObjectType GetInstanceType()
        {
            return ConfigData.SpaceObjectType.SpaceObjectType_PlayerShip;
        }

        /// <summary>
        /// Paths are appended to the caller's list, not replaced, and the resource block decides
        /// what is added.
        /// </summary>
        public override void CollectAllResources(List<string> resList)
        {
            this.GetLBResource().CollectAllResources(resList);
        }

        protected override LogicBlockShipCompIFFBase CreateShipCompIFF()
        {
            return new LogicBlockShipCompIFF4PlayerClient();
        }

        protected override LogicBlockShipCompItemStoreClient CreateShipCompItemStore()
        {
            return new LogicBlockShipCompItemStoreClient();
        }

        public override bool IsPlayerShip()
        {
            return true;
        }

        public override bool IsHiredCaptainShip()
        {
            return false;
        }

        public override bool IsNpcShip()
        {
            return false;
        }

        public ILogicBlockShipCompPlayerInfo GetLBPlayerInfo()
        {
            return m_lbPlayerInfo;
        }

        public LogicBlockShipCompPickDropBoxBase GetLBPickDropBox()
        {
            return m_lbPickDropBox;
        }

        public LogicBlockShipCompWingShipCtrlBase GetLBWingShipCtrl()
        {
            return m_lbWingShipCtrl;
        }

        public LogicBlockShipCompInteractionMakerBase GetLBInteractionMaker()
        {
            return m_lbInteractionMaker;
        }

        /// <summary>
        /// m_lbGuildAllianceTeleport is never set in this class, so this returns null unless a
        /// subclass assigns it.
        /// </summary>
        public LogicBlockShipCompGuildAllianceTeleportBase GetLBGuildAllianceTeleport()
        {
            return m_lbGuildAllianceTeleport;
        }

        public override LogicBlockShipCompPVPBase GetLBPVP()
        {
            return m_lbPVP;
        }

        /// <summary>
        /// The interaction maker gets the space context's absolute time, not the delta, and only
        /// after the base tick.
        /// </summary>
        public override void Tick(uint deltaMillisecond)
        {
            base.Tick(deltaMillisecond);

            uint currTime = m_spaceContext.GetCurrTime();
            m_lbInteractionMaker.Tick(currTime);
        }

        /// <summary>
        /// Casts the base captain, and yields null rather than throwing when it is not a
        /// player-ship captain.
        /// </summary>
        protected ILBInSpacePlayerShipCaptain Captain
        {
            get
            {
                return m_captain as ILBInSpacePlayerShipCaptain;
            }
        }

        protected IInSpacePlayerShipDataContainer DataContainer
        {
            get
            {
                return m_dataContainer as IInSpacePlayerShipDataContainer;
            }
        }

        protected LogicBlockShipCompPlayerInfoClient m_lbPlayerInfo;
        protected LogicBlockShipCompPickDropBoxClient m_lbPickDropBox;
        protected IPlayerInfoProvider m_playerInfoProvider;
        protected LogicBlockShipCompWingShipCtrlClient m_lbWingShipCtrl;
        protected LogicBlockShipCompPVPClient m_lbPVP;
        protected LogicBlockShipCompInteractionMakerClient m_lbInteractionMaker;
        protected LogicBlockShipCompGuildAllianceTeleportClient m_lbGuildAllianceTeleport;
    }
}
