/*
 * Describes a drop box by its items with counts, the source's monster config id, and a location
 * and rotation as ProVectorDouble values.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProDropBoxViewInfo
    {
        [ProtoMember(1)]
        public List<ProSimpleItemInfoWithCount> DropItemList { get; set; } = new List<ProSimpleItemInfoWithCount>();

        /// <summary>
        /// What dropped the box.
        /// </summary>
        [ProtoMember(2)]
        public string SrcTargetName { get; set; }

        [ProtoMember(3)]
        public int SrcNpcMonsterConfId { get; set; }

        /// <summary>
        /// Location and Rotation are double-precision vectors that stay null when omitted, unlike
        /// DropItemList, which starts empty.
        /// </summary>
        [ProtoMember(4)]
        public ProVectorDouble Location { get; set; }

        [ProtoMember(5)]
        public ProVectorDouble Rotation { get; set; }
    }
}
