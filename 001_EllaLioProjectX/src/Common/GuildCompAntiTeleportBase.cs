using System;
using System.Collections.Generic;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// The guild's anti-teleport effects: buildings that, once activated, stop teleports into a
    /// solar system for a while and then need a cooldown.
    /// </summary>
    [Serializable]
    public class GuildCompAntiTeleportBase : GuildCompBase, IGuildCompAntiTeleportBase
    {
        public GuildCompAntiTeleportBase(IGuildCompOwnerBase owner)
            : base(owner)
        {
        }

        /// <summary>
        /// Only a member allowed to activate anti-teleport may do it.
        /// </summary>
        public virtual bool CheckForActivateAntiTeleportEffect(string gameUserId, ulong buildingInsId, out int errCode)
        {
            return GetMemberWithPermission(gameUserId, GuildPermission.GuildPermission_AntiTeleportActivate, out errCode) != null;
        }

        /// <summary>
        /// Any member of the guild may ask for the anti-teleport info.
        /// </summary>
        public bool CheckForAntiTeleportInfoReq(string gameUserId, out int errCode)
        {
            errCode = 0;
            if (kfl.GetCompMemberList().GetMember(gameUserId) == null)
            {
                errCode = ErrorCode.ErrCodeGuildYourGuildMemberNotFoundInGuild;
                return false;
            }
            return true;
        }

        public GuildAntiTeleportEffectInfo GetGuildAntiTeleportEffectBySolarSystemId(int destSolarSystemId)
        {
            return DC.GetGuildAntiTeleportEffectBySolarSystemId(destSolarSystemId);
        }

        public GuildAntiTeleportEffectInfo GetGuildAntiTeleportEffectById(ulong instanceId)
        {
            return DC.GetGuildAntiTeleportEffectById(instanceId);
        }

        public List<GuildAntiTeleportEffectInfo> GetAllGuildAntiTeleportEffectList()
        {
            return DC.GetAllGuildAntiTeleportEffectList();
        }

        /// <summary>
        /// The effect on a solar system works from its start time until its end time.
        /// </summary>
        public bool IsAntiTeleportEffectActivate(DateTime currTime, int destSolarSystemId)
        {
            GuildAntiTeleportEffectInfo info = DC.GetGuildAntiTeleportEffectBySolarSystemId(destSolarSystemId);
            return info != null && currTime >= info.m_antiTeleportEffectStartTime && currTime < info.m_antiTeleportEffectEndTime;
        }
    }
}
