/*
 * A chat message that links to a delegate mission by carrying its info.
 */
namespace EllaLio.ProjectX.Common
{
    public class ChatContentDelegateMission : ChatInfo
    {
        public DelegateMissionInfo m_delegateMissionInfo;
    }
}
