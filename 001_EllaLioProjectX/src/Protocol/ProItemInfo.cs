/*
 * Describes one item: config id, count, ulong instance id, bind flag and item type.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProItemInfo
    {
        [ProtoMember(1)]
        public int ConfigId { get; set; }

        /// <summary>
        /// An int, so nothing here prevents zero or negative counts.
        /// </summary>
        [ProtoMember(2)]
        public int Count { get; set; }

        [ProtoMember(3)]
        public ulong InstanceId { get; set; }

        /// <summary>
        /// Sent as a varint of 0 or 1.
        /// </summary>
        [ProtoMember(4)]
        public bool IsBind { get; set; }

        [ProtoMember(5)]
        public int ItemType { get; set; }
    }
}
