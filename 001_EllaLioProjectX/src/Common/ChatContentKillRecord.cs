/*
 * A chat message that links to a kill record by carrying its info.
 */
namespace EllaLio.ProjectX.Common
{
    public class ChatContentKillRecord : ChatInfo
    {
        public KillRecordInfo m_killRecordInfo;
    }
}
