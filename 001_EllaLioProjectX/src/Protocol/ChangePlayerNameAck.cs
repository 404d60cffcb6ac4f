/*
 * Pairs the new player name string with a Result code.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ChangePlayerNameAck
    {
        [ProtoMember(1)]
        public string NewCharactorPlayerName { get; set; }

        [ProtoMember(2)]
        public int Result { get; set; }
    }
}
