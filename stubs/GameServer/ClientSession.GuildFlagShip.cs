// Stand-in for the game server: the guild flag ship requests of one client connection.
using System;
using System.Linq;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Protocol;

namespace GameServer
{
    /// <summary>
    ///   GuildFlagShipHangarSimpleInfoReq -> GuildFlagShipHangarSimpleInfoAck: the flag ships the
    ///       guild's hangars hold (the stand-in keeps none) and their slots (AccountStore.GuildHangarSlots)
    /// </summary>
    public partial class ClientSession
    {
        private bool HandleGuildFlagShip(object msg, DateTime now)
        {
            switch (msg)
            {
                case GuildFlagShipHangarSimpleInfoReq _:
                    AccountStore.Guild guild;
                    MemberGuild(out guild);
                    var ack = new GuildFlagShipHangarSimpleInfoAck { HangarSlotCount = guild != null ? m_store.GuildHangarSlots(guild, now) : 0 };
                    m_log(string.Format("{0}: GuildFlagShipHangarSimpleInfoReq -> {1} flag ships, {2} hangar slots", m_name, ack.FlagShipCount, ack.HangarSlotCount));
                    Send(ack);
                    return true;
            }
            return false;
        }
    }
}
