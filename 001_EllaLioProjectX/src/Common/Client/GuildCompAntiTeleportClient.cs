/*
 * Client-side anti-teleport component of a guild. It stores the anti-teleport effect list and its
 * data version in the owner's guild data container, and it reads that version back. The activation
 * check adds nothing of its own and defers to the base logic.
 */
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common.Client
{
    public class GuildCompAntiTeleportClient : GuildCompAntiTeleportBase, IGuildCompAntiTeleportClient
    {
        protected IGuildClientCompOwner m_owner;
        public GuildCompAntiTeleportClient(IGuildClientCompOwner owner) : base(owner)
        {
            m_owner = owner;
        }
        /// <summary>
        /// Adds no client logic; the result and errCode come straight from the base check.
        /// </summary>
        public override bool CheckForActivateAntiTeleportEffect(string gameUserId, ulong buildingInsId, out int errCode)
        {
            return base.CheckForActivateAntiTeleportEffect(gameUserId, buildingInsId, out errCode);
        }

        public void UpdateGuildAntiTeleportInfoList(List<GuildAntiTeleportEffectInfo> list, int dataVersion)
        {
            this.DC.UpdateGuildAntiTeleportInfoList(list, dataVersion);
        }

        public int GetAntiTeleportInfoVersion()
        {
            return this.DC.GetAntiTeleportEffectInfoVersion();
        }

        /// <summary>
        /// Fetched from the owner on every access rather than cached, so it always reaches the
        /// container the owner returns at that moment.
        /// </summary>
        protected IGuildDataContainerClient DC
        {
            get
            {
                return m_owner.GetGuildDataContainer();
            }
        }
    }
}
