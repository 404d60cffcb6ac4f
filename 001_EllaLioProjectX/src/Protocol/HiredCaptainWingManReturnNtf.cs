/*
 * Protobuf-net contract with a captain's instance id and an IsDestroy flag that is false when
 * absent.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class HiredCaptainWingManReturnNtf
    {
        [ProtoMember(1)]
        public ulong CaptainInstanceId { get; set; }

        [ProtoMember(2)]
        public bool IsDestroy { get; set; }
    }
}
