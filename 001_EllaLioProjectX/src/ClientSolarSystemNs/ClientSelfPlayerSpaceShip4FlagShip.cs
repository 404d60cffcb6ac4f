/*
 * Models the local player's flag ship. It keeps the self-ship blocks and adds flag-ship basic-info
 * and teleport blocks, but has no item store and no guild-alliance teleport. Initialize repeats
 * the self-ship sequence without loading stored items, then creates and initializes the two
 * flag-ship blocks, so those fields stay null while the earlier blocks initialize.
 * PostInitializeAllComp chains to the self-ship version, which already copes with the missing
 * guild-alliance teleport block, and then post-initializes the flag-ship blocks.
 */
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;

namespace EllaLio.ProjectX.ClientSolarSystemNs
{
    public class ClientSelfPlayerSpaceShip4FlagShip :
        ClientSelfPlayerSpaceShip, ILBInSpaceFlagShip
    {
        /// <summary>
        /// The flag-ship container is passed where a player-ship container is expected, so the
        /// DataContainer property still resolves for it.
        /// </summary>
        public ClientSelfPlayerSpaceShip4FlagShip(uint objId, int confId,
            IInSpaceFlagShipDataContainer dc, ILBInSpacePlayerShipCaptain captain,
            IClientSolarSytemSpaceContext spaceContext,
            IPlayerInfoProvider playerInfoProvider,
            ShipGuildInfo guildInfo = null)
            : base(objId, confId, dc, captain, spaceContext, playerInfoProvider, guildInfo)
        {
        }

        public override bool Initialize()
        {
            m_lbPropertiesCalc = new LogicBlockPlayerShipCompInSpacePropertiesCalc();
            m_lbSpaceObject = new LogicBlockShipCompSpaceObjectClient4Self();
            m_lbPlayerInfo = new LogicBlockShipCompPlayerInfoClient();
            m_lbPickDropBox = new LogicBlockShipCompPickDropBoxClient4SelfPlayer();
            m_lbWingShipCtrl = new LogicBlockShipCompWingShipCtrlClient();
            m_lbPVP = new LogicBlockShipCompPVPClient();
            m_lbInteractionMaker = new LogicBlockShipCompInteractionMakerClient();
            m_lbAOIHacker = new LogicBlockShipCompAOIHackerClient();

            if (!this.InitializeAllComp())
            {
                return false;
            }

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

            if (!m_lbAOIHacker.Initialize(this))
            {
                return false;
            }

            // Each flag-ship block is created and initialized in one step. A failure here returns
            // before the teleport block is created, which leaves that field null.
            m_lbFlagShipBasicInfo = 
                new LogicBlockFlagShipCompInSpaceBasicInfoClient();
            if (!m_lbFlagShipBasicInfo.Initialize(this))
            {
                return false;
            }

            m_lbFlagShipTeleport = new LogicBlockFlagShipCompTeleportClient();
            if (!m_lbFlagShipTeleport.Initialize(this))
            {
                return false;
            }
            
            if (!this.PostInitializeAllComp())
            {
                return false;
            }

            return true;
        }

        protected override bool PostInitializeAllComp()
        {
            // As in the parent, the base result is kept in ret so the flag-ship blocks still
            // post-initialize after a base failure. Any failure of theirs returns false at once.
            bool ret = base.PostInitializeAllComp();

            if (!m_lbAOIHacker.PostInitialize())
            {
                return false;
            }

            if (!this.m_lbFlagShipBasicInfo.PostInitialize())
            {
                return false;
            }

            if (!this.m_lbFlagShipTeleport.PostInitialize())
            {
                return false;
            }

            return ret;
        }

        /// <summary>
        /// Returning null leaves the flag ship without an item store, and its Initialize never
        /// loads stored items.
        /// </summary>
        protected override LogicBlockShipCompItemStoreClient CreateShipCompItemStore()
        {
            return null;
        }

        public LogicBlockFlagShipCompInSpaceBasicInfoBase GetLBFlagShipBasicInfo()
        {
            return m_lbFlagShipBasicInfo;
        }

        public LogicBlockFlagShipCompTeleportBase GetLBFlagShipTeleport()
        {
            return this.m_lbFlagShipTeleport;
        }

        protected LogicBlockFlagShipCompInSpaceBasicInfoClient m_lbFlagShipBasicInfo;
        protected LogicBlockFlagShipCompTeleportClient m_lbFlagShipTeleport;
    }
}
