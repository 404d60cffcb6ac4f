// Stand-in for the game server: the settings area's requests (the GM panel's commands) and the
// system announcements pushed to a player who enters the world.
using System;
using EllaLio.LibClient;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.LibClient;
using EllaLio.ProjectX.Protocol;

namespace GameServer
{
    public partial class ClientSession
    {
        // The client's ConfigDataSystemMessage rows of the server-pushed announcements (type
        // ServerPush: the text comes with the notice).
        public static readonly int[] AnnouncementMessageIds = { 37001, 37002 };
        public static readonly string[] Announcements =
        {
            "Welcome, commander: the stand-in server is open.",
            "Maintenance notice: the server restarts with no warning; your progress lasts for its run.",
        };

        /// <summary>
        /// The settings area's messages; false for any other.
        /// </summary>
        private bool HandleSettings(ReceivedPackage package)
        {
            switch (package.MsgId)
            {
                case LibClientProtoProvider.MsgId_GMClientProtocolReq:
                    OnGMClientProtocolReq((GMClientProtocolReq)package.Msg);
                    return true;
            }
            return false;
        }

        /// <summary>
        /// A GM command as the panel sends it: the name, then key/value pairs. GMDISCONNECT drops
        /// this connection after the ack (the client then logs in again by its session);
        /// GMADDCURRENCY is the markets' (ClientSession.Markets.cs); any other command is refused
        /// with ArgumentError.
        /// </summary>
        private void OnGMClientProtocolReq(GMClientProtocolReq req)
        {
            var parts = (req.CmdParameterList ?? string.Empty).Split(new[] { ' ', ',', ':', '=' }, StringSplitOptions.RemoveEmptyEntries);
            var command = parts.Length > 0 ? parts[0].ToUpperInvariant() : string.Empty;
            var ack = new GMClientProtocolAck { Result = (int)ErrorCodes.ArgumentError };
            if (command == "GMDISCONNECT" && parts.Length == 1)
            {
                ack.Result = (int)ErrorCodes.OK;
            }
            else
            {
                TryGMAddCurrency(parts, ack);
            }
            m_log(string.Format("{0}: GMClientProtocolReq \"{1}\" -> {2}", m_name, req.CmdParameterList, ack.Result));
            Send(ack);
            if (command == "GMDISCONNECT" && ack.Result == (int)ErrorCodes.OK)
            {
                m_connection.Disconnect();
            }
        }

        // The announcements go out this long after a world enter, once the client's screens that
        // show them are up.
        public static readonly TimeSpan AnnouncementDelay = TimeSpan.FromSeconds(5);

        private DateTime? m_announcementsDue;

        /// <summary>
        /// The server's announcements, one notice each (the station screen's announcement bar
        /// shows them in turn), when they are due; the same texts are in the login announcement
        /// of the HTTP side.
        /// </summary>
        private void SendDueAnnouncements(DateTime now)
        {
            if (IsClosed || m_announcementsDue == null || now < m_announcementsDue.Value)
            {
                return;
            }
            m_announcementsDue = null;
            m_log(string.Format("{0}: SystemAnnouncementNtf {1}", m_name, string.Join(", ", AnnouncementMessageIds)));
            for (var i = 0; i < AnnouncementMessageIds.Length; i++)
            {
                Send(new SystemAnnouncementNtf { Id = AnnouncementMessageIds[i], Content = Announcements[i] });
            }
        }
    }
}
