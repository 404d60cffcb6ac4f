// Stand-in for the game server: the star map's requests on one client connection.
using EllaLio.ProjectX.Protocol;

namespace GameServer
{
    /// <summary>
    ///   StarMapGuildOccupyInfoReq -> StarMapGuildOccupyInfoAck: the guild occupancy of one
    ///       starfield. No guild of the stand-in holds a solar system, so the static part (the
    ///       guilds and alliances and what they occupy) and the dynamic part (battles) are empty;
    ///       each goes only to a client whose version of it differs from the server's.
    /// </summary>
    public partial class ClientSession
    {
        public const int StarMapGuildOccupyStaticVersion = 1;
        public const int StarMapGuildOccupyDynamicVersion = 1;

        private bool HandleStarMapRequest(object msg)
        {
            switch (msg)
            {
                case StarMapGuildOccupyInfoReq req:
                    OnStarMapGuildOccupyInfoReq(req);
                    return true;
            }
            return false;
        }

        private void OnStarMapGuildOccupyInfoReq(StarMapGuildOccupyInfoReq req)
        {
            var ack = new StarMapGuildOccupyInfoAck
            {
                StarFieldId = req.StarFieldId,
                CurrStaticVersion = StarMapGuildOccupyStaticVersion,
                CurrDynamicVersion = StarMapGuildOccupyDynamicVersion,
            };
            if (req.CurrStaticVersion != StarMapGuildOccupyStaticVersion)
            {
                ack.StaticInfo = new ProStarMapGuildOccupyStaticInfo { StarFieldId = req.StarFieldId, Version = StarMapGuildOccupyStaticVersion };
            }
            if (req.CurrDynamicVersion != StarMapGuildOccupyDynamicVersion)
            {
                ack.DynamicInfo = new ProStarMapGuildOccupyDynamicInfo { StarFieldId = req.StarFieldId, Version = StarMapGuildOccupyDynamicVersion };
            }
            m_log(string.Format("{0}: StarMapGuildOccupyInfoReq starfield {1} -> {2}, {3} occupied solar systems", m_name, req.StarFieldId, ack.Result,
                ack.StaticInfo != null ? ack.StaticInfo.GuildOccupyInfoList.Count : 0));
            Send(ack);
        }
    }
}
