/*
 * Pairs a store item with an int change value.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProGuildStoreItemUpdateInfo
    {
        /// <summary>
        /// An int, so it can hold negative changes.
        /// </summary>
        [ProtoMember(1)]
        public int ChangeValue { get; set; }

        [ProtoMember(2)]
        public ProGuildStoreItemInfo Item { get; set; }
    }
}
