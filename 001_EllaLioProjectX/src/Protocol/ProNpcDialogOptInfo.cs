/*
 * Describes one dialog option: an int OptType followed by three int fields P1, P2 and P3.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProNpcDialogOptInfo
    {
        [ProtoMember(1)]
        public int OptType { get; set; }

        [ProtoMember(2)]
        public int P1 { get; set; }

        [ProtoMember(3)]
        public int P2 { get; set; }

        [ProtoMember(4)]
        public int P3 { get; set; }
    }
}
