using System;

namespace EllaLio.ProjectX.PlayerContext
{
    /// <summary>
    /// The session state the login and world enter handlers keep, the delegates behind the
    /// session events with add/remove accessors, and the names under which those handlers raise
    /// the session events declared as plain events.
    /// </summary>
    public partial class ProjectXPlayerContext
    {
        private int m_serverSiteId;
        private int m_serverRealmId;
        private bool m_isResumeEnterWorld;

        private Action<bool> m_eventOnApplicationPause;
        private Action<int, string> m_eventOnChangePlayerNameAck;
        private Action<int> m_eventOnCreateCharactorAck;
        private Action<object> m_eventOnPlayerInfoInitAck;
        private Action m_eventOnPlayerInfoInitEnd;
        private Action<int> m_eventOnResetCharacterInfoAck;
        private Action m_eventServerHeartBeatNtf;

        private Action<int> m_eventOnWorldEnterAck
        {
            get { return EventOnWorldEnterAck; }
        }

        private Action m_eventOnSolarSystemTransferPrepareStartNtf
        {
            get { return EventOnSolarSystemTransferPrepareStartNtf; }
        }

        private Action m_eventOnSolarSystemTransferStartNtf
        {
            get { return EventOnSolarSystemTransferStartNtf; }
        }

        private Action<int> m_eventOnServerDisconnectSolo
        {
            get { return EventOnServerDisconnectNtf; }
        }

        private Action<int> m_eventOnExchangeGiftCDKeyAck
        {
            get { return EventExchangeGiftCDKeyAck; }
        }

        private Action<string, string, string> m_eventOnConfigMD5Inconsistency
        {
            get { return EventOnConfigDataMD5InfoNtf; }
        }
    }
}
