/*
 * Client-side ships for players other than the local one. ClientOtherPlayerSpaceShip adds nothing
 * to ClientPlayerSpaceShip. The flag-ship subclass replaces Initialize: it creates and initializes
 * the player component set plus the flag-ship basic-info and teleport blocks. Its
 * PostInitializeAllComp then post-initializes all of them after the base ones. Any step that
 * returns false makes Initialize return false, leaving the later blocks uninitialized.
 */
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;

namespace EllaLio.ProjectX.ClientSolarSystemNs
{
    public class ClientOtherPlayerSpaceShip : ClientPlayerSpaceShip
    {
        public ClientOtherPlayerSpaceShip(uint objId, int confId, IInSpacePlayerShipDataContainer dc, ILBInSpacePlayerShipCaptain captain, IClientSolarSytemSpaceContext spaceContext, IPlayerInfoProvider playerInfoProvider, ShipGuildInfo guildInfo = null)
            : base(objId, confId, dc, captain, spaceContext, playerInfoProvider, guildInfo)
        {
        }
    }

    /// <summary>
    /// Satisfies ILBInSpaceFlagShip by exposing the basic-info and teleport blocks through the two
    /// getters at the end.
    /// </summary>
    public class ClientOtherPlayerSpaceShip4FlagShip : ClientOtherPlayerSpaceShip, ILBInSpaceFlagShip
    {
        protected LogicBlockFlagShipCompInSpaceBasicInfoClient m_lbFlagShipBasicInfo;

        protected LogicBlockFlagShipCompTeleportClient m_lbFlagShipTeleport;


        public ClientOtherPlayerSpaceShip4FlagShip(uint objId, int confId, IInSpaceFlagShipDataContainer dc, ILBInSpacePlayerShipCaptain captain, IClientSolarSytemSpaceContext spaceContext, IPlayerInfoProvider playerInfoProvider, ShipGuildInfo guildInfo = null) : base(objId, confId, dc, captain, spaceContext, playerInfoProvider, guildInfo)
        {
        }

        public override bool Initialize()
        {
            // This uses the player-ship property calculator, not the one the NPC ship creates.
            m_lbPropertiesCalc = new LogicBlockPlayerShipCompInSpacePropertiesCalc();

            m_lbSpaceObject = new LogicBlockShipCompSpaceObjectClient();

            m_lbPlayerInfo = new LogicBlockShipCompPlayerInfoClient();

            m_lbPickDropBox = new LogicBlockShipCompPickDropBoxClient();

            m_lbWingShipCtrl = new LogicBlockShipCompWingShipCtrlClient();

            m_lbPVP = new LogicBlockShipCompPVPClient();

            m_lbInteractionMaker = new LogicBlockShipCompInteractionMakerClient();

            m_lbFlagShipBasicInfo = new LogicBlockFlagShipCompInSpaceBasicInfoClient();

            // The blocks created above are initialized one by one only after this shared step
            // succeeds. Their order below is the order they initialize in.
            if (!InitializeAllComp())
            {
                return false;
            }

            // IFF is seeded with the captain's faction credit map, so the captain must already
            // hold it when Initialize runs.
            if (!m_lbIFF.Initialize(this, Captain.GetPlayerFactionCreditMap()))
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

            // PVP state comes from the captain's PVP info at initialization time.
            if (!m_lbPVP.Initialize(this, Captain.GetPlayerPVPInfo()))
            {
                return false;
            }

            if (!m_lbInteractionMaker.Initialize(this))
            {
                return false;
            }

            m_lbFlagShipBasicInfo = new LogicBlockFlagShipCompInSpaceBasicInfoClient();

            if (!m_lbFlagShipBasicInfo.Initialize(this))
            {
                return false;
            }

            // The teleport block is the last block to initialize, after basic info. Until this
            // point GetLBFlagShipTeleport returns null.
            m_lbFlagShipTeleport = new LogicBlockFlagShipCompTeleportClient();

            if (!m_lbFlagShipTeleport.Initialize(this))
            {
                return false;
            }

            if (!PostInitializeAllComp())
            {
                return false;
            }

            return true;
        }

        protected override bool PostInitializeAllComp()
        {
            // The base result is stored, not checked right away. The blocks below are still
            // post-initialized when the base step fails, and false is returned at the end.
            bool ret = base.PostInitializeAllComp();

            // Each block after the base stops the sequence on failure: for example, a PVP failure
            // returns false and skips interaction maker, basic info and teleport.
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

            if (!m_lbFlagShipBasicInfo.PostInitialize())
            {
                return false;
            }

            if (!m_lbFlagShipTeleport.PostInitialize())
            {
                return false;
            }

            return ret;
        }

        public LogicBlockFlagShipCompInSpaceBasicInfoBase GetLBFlagShipBasicInfo()
        {
            return m_lbFlagShipBasicInfo;
        }

        /// <summary>
        /// Returns the field as is, so it is null if called before Initialize creates the teleport
        /// block.
        /// </summary>
        public LogicBlockFlagShipCompTeleportBase GetLBFlagShipTeleport()
        {
            return m_lbFlagShipTeleport;
        }
    }
}
