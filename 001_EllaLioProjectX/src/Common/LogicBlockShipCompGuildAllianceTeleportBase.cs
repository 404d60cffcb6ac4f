/*
 * Decides whether a ship may use a teleport tunnel. Initialize stores the owner ship, and
 * CheckForUseTeleportTunnel later reads that ship's current solar system and buff flags, so
 * Initialize must run first.
 */
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    public class LogicBlockShipCompGuildAllianceTeleportBase
    {
        protected ILBInSpaceShip m_ownerShip;

        public LogicBlockShipCompGuildAllianceTeleportBase()
        {
        }

        public virtual bool Initialize(ILBInSpaceShip ownerShip)
        {
            m_ownerShip = ownerShip;

            return true;
        }

        public virtual bool PostInitialize()
        {
            return true;
        }

        public virtual void Tick()
        {
        }

        /// <summary>
        /// A destination equal to the current solar system fails with -3036. This is checked before
        /// the buff flag, so -3035 is reported only for a different system. On success errCode is
        /// 0.
        /// </summary>
        public virtual bool CheckForUseTeleportTunnel(int destSolarSystemId, out int errCode)
        {
            if (destSolarSystemId == m_ownerShip.GetSpaceCtx().GetCurrentSolarSystemId())
            {
                errCode = -3036;
                return false;
            }

            // check buf state
            if (m_ownerShip.GetLBBufContainer().TestGamePlayFlag(BufGamePlayFlag.BufGamePlayFlag_FlagShipTeleportDisable))
            {
                errCode = -3035;
                return false;
            }

            errCode = 0;
            return true;
        }
    }
}
