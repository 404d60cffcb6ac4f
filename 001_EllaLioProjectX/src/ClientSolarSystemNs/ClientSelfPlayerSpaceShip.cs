/*
 * Models the local player's own ship. It extends the player ship with AOI hacker and
 * guild-alliance teleport blocks, self-specific space-object and pick/drop-box blocks, and the
 * ship's stored items. The space context drives it as an AOI watcher, and each enter, leave or
 * tick-over event is handed to the AOI block. CheckCmdMove screens movement commands before use,
 * and CollectAllResources adds the art, warp-tunnel, space-dust and audio assets loaded only for
 * the own ship. Initialize replaces the parent's sequence rather than extending it, so every block
 * the parent sets up is repeated here.
 */
using EllaLio.ProjectX.Common;
using System.Collections.Generic;
using EllaLio.ProjectX.SimSolarSystemNs;
using EllaLio.Utils;
using EllaLio.ProjectX.Common.Client;

namespace EllaLio.ProjectX.ClientSolarSystemNs
{
    public class ClientSelfPlayerSpaceShip : ClientPlayerSpaceShip,
        IClientSpaceAOIWatcher
    {
        public ClientSelfPlayerSpaceShip(uint objId, int confId,
            IInSpacePlayerShipDataContainer dc,
            ILBInSpacePlayerShipCaptain captain,
            IClientSolarSytemSpaceContext spaceContext,
            IPlayerInfoProvider playerInfoProvider,
            ShipGuildInfo guildInfo = null)
            : base(objId, confId, dc, captain, spaceContext, playerInfoProvider, guildInfo)
        {
        }

        /// <summary>
        /// Follows the parent's order with the self-specific block types. The item store is filled
        /// right after InitializeAllComp, and the AOI hacker and guild-alliance teleport blocks are
        /// initialized last, before post-init.
        /// </summary>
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
            m_lbGuildAllianceTeleport = new LogicBlockShipCompGuildAllianceTeleportClient();

            if (!this.InitializeAllComp())
            {
                return false;
            }

            // m_lbItemStore is not assigned in this class and may be null, so the stored item list
            // is loaded only when a store exists.
            if (null != m_lbItemStore)
            {
                if (!m_lbItemStore.InitializeShipStoreItem(this.DataContainer.GetInSpaceShipStoreItemList()))
                {
                    return false;
                }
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

            if (null != m_lbGuildAllianceTeleport)
            {
                if (!m_lbGuildAllianceTeleport.Initialize(this))
                {
                    return false;
                }
            }

            if (!this.PostInitializeAllComp())
            {
                return false;
            }

            return true;
        }

        protected override bool PostInitializeAllComp()
        {
            bool ret = base.PostInitializeAllComp();

            if (!m_lbAOIHacker.PostInitialize())
            {
                return false;
            }

            // This block is null when a subclass's Initialize never creates it, as in the
            // flag-ship variant, whose post-init runs through this method.
            if (null != m_lbGuildAllianceTeleport)
            {
                if (!m_lbGuildAllianceTeleport.PostInitialize())
                {
                    return false;
                }
            }

            return ret;
        }

        /// <summary>
        /// Returns false for a command that cannot or need not run. That covers a jumping ship, a
        /// None type, a MoveToDirection that already matches the current Rotation, and a
        /// target-relative command naming an object the space context cannot find. For example,
        /// MoveArroundTarget with an unknown m_targetObjId fails, while any other non-None type
        /// passes.
        /// </summary>
        public bool CheckCmdMove(SimSpaceShip.MoveCmd cmd)
        {
            if (this.SimObject.IsJumping())
            {
                return false;
            }

            if (cmd.m_type == SimSpaceShip.MoveCmd.CmdType.None)
            {
                return false;
            }

            // This uses exact equality with Rotation, so a direction that differs only slightly
            // still counts as a new command.
            if (cmd.m_type == SimSpaceShip.MoveCmd.CmdType.MoveToDirection
                && this.Rotation == cmd.m_vectorParam)
            {
                return false;
            }

            if (cmd.m_type == SimSpaceShip.MoveCmd.CmdType.MoveCloseToTarget
                || cmd.m_type == SimSpaceShip.MoveCmd.CmdType.MoveAwayFromTarget
                || cmd.m_type == SimSpaceShip.MoveCmd.CmdType.MoveArroundTarget)
            {
                ClientSpaceObject obj = m_spaceContext.GetObjectByObjId<ClientSpaceObject>(cmd.m_targetObjId);
                if (null == obj)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Four paths are added after the parent's, without checking for ones already in the list.
        /// </summary>
        public override void CollectAllResources(List<string> resList)
        {
            base.CollectAllResources(resList);

            resList.Add(this.GetLBResource().GetArtLOD0ResourcePath());
            resList.Add(this.GetJumpingTunnelAssetPath());
            resList.Add(this.GetSpaceDustAssetPath());
            resList.Add(this.GetShipAudioAssetPath());
        }

        public string GetJumpingTunnelAssetPath()
        {
            string assetPath =
                "Assets/GameProject/RuntimeAssets/FX/MovementFX_ABS/WarpTunnel/WarpTunnel_001_Pfb.prefab";

            return assetPath;
        }

        public string GetSpaceDustAssetPath()
        {
            string assetPath =
                "Assets/GameProject/RuntimeAssets/FX/MovementFX_ABS/SpaceDust/SpaceDust_001_Pfb.prefab";

            return assetPath;
        }

        public string GetShipAudioAssetPath()
        {
            string assetPath =
                "Assets/GameProject/RuntimeAssets/Ships/ShipAudio_ABS/SelfShipAudioPrefab.prefab";

            return assetPath;
        }

        public LogicBlockShipCompAOIHackerClient GetLBAOIHacker()
        {
            return m_lbAOIHacker;
        }

        /// <summary>
        /// Each AOI watcher callback is forwarded unchanged to m_lbAOI, which is not assigned in
        /// this class, so view tracking lives in that block.
        /// </summary>
        public void OnObjectEnterView(ClientSpaceObject obj)
        {
            m_lbAOI.OnObjectEnterView(obj);
        }

        public void OnObjLeaveView(ClientSpaceObject obj)
        {
            m_lbAOI.OnObjLeaveView(obj);
        }

        public void OnTickOver()
        {
            m_lbAOI.OnTickOver();
        }

        /// <summary>
        /// The value is read through DataContainer, so this throws if the data container is not a
        /// player-ship container.
        /// </summary>
        public ulong InstanceId
        {
            get
            {
                return DataContainer.GetInstanceId();
            }
        }

        protected LogicBlockShipCompAOIHackerClient m_lbAOIHacker;
    }
}
