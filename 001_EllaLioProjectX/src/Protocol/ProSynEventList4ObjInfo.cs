/*
 * Protobuf contract grouping ProLBSyncEvent and ProLBSyncEventOnHitInfo lists under one ObjectId
 * and EventFlag.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProSynEventList4ObjInfo
    {
        /// <summary>
        /// Both lists start empty, so a message with no entries reads back as empty lists, not
        /// null.
        /// </summary>
        [ProtoMember(1)]
        public List<ProLBSyncEvent> EventList { get; set; } = new List<ProLBSyncEvent>();

        [ProtoMember(2)]
        public List<ProLBSyncEventOnHitInfo> OnHitList { get; set; } = new List<ProLBSyncEventOnHitInfo>();

        // The object the events are for, and its SyncEventFlag bits.
        [ProtoMember(3)]
        public uint ObjectId { get; set; }

        [ProtoMember(4)]
        public uint EventFlag { get; set; }
    }
}
