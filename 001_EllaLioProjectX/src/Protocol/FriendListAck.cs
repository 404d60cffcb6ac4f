using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class FriendListAck
    {
        // Only the hotfix delegate registration (AutoIL.ILRegType) names this entry type yet.
        [ProtoContract]
        public class FriendListData
        {
        }
    }
}
