/*
 * Describes one guild store slot: index, delete flag, uint version, uint flag and the item itself.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProGuildStoreItemInfo
    {
        [ProtoMember(1)]
        public int Index { get; set; }

        /// <summary>
        /// A deleted slot still carries its index and version.
        /// </summary>
        [ProtoMember(2)]
        public bool Deleted { get; set; }

        [ProtoMember(3)]
        public uint Version { get; set; }

        [ProtoMember(4)]
        public uint Flag { get; set; }

        /// <summary>
        /// Nested item; stays null when field 5 is absent.
        /// </summary>
        [ProtoMember(5)]
        public ProItemInfo ItemInfo { get; set; }
    }
}
