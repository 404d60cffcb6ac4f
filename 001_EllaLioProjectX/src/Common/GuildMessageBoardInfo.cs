using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// The messages of a guild's message board loaded so far, newest first, at the server's
    /// m_version.
    /// </summary>
    [Serializable]
    public class GuildMessageBoardInfo
    {
        public ushort m_version;
        public List<GuildMessageInfo> m_messageList = new List<GuildMessageInfo>();
    }
}
