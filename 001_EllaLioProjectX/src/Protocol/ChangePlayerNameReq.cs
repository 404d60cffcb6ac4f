/*
 * Carries the requested new player name as a string.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ChangePlayerNameReq
    {
        [ProtoMember(1)]
        public string NewCharactorPlayerName { get; set; }
    }
}
