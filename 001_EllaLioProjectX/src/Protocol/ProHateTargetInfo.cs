/*
 * Pairs two uint values, an initial threat value and a target object id.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProHateTargetInfo
    {
        /// <summary>
        /// The name is used as written.
        /// </summary>
        [ProtoMember(1)]
        public uint InitThreadValue { get; set; }

        [ProtoMember(2)]
        public uint TargetObjId { get; set; }
    }
}
