/*
 * Protobuf-net contract carrying a single int room id as field 1.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class InSpaceBackgroundRoomOpenNtf
    {
        [ProtoMember(1)]
        public int RoomId { get; set; }
    }
}
