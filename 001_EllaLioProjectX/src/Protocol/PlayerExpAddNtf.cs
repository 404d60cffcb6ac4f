/*
 * Protobuf-net message with a uint ExpAdd at tag 1 and a bool IgnoreDailyExpLimit at tag 2.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class PlayerExpAddNtf
    {
        [ProtoMember(1)]
        public uint ExpAdd { get; set; }

        [ProtoMember(2)]
        public bool IgnoreDailyExpLimit { get; set; }
    }
}
