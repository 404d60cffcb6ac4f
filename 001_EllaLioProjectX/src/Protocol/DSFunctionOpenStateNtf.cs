/*
 * Function open state as two lists of 64-bit values, one for open state and one for open
 * animations, with a Version at tag 2 between them.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class DSFunctionOpenStateNtf
    {
        [ProtoMember(1)]
        public List<ulong> OpenState { get; set; } = new List<ulong>();

        [ProtoMember(2)]
        public int Version { get; set; }

        [ProtoMember(3)]
        public List<ulong> OpenAnimation { get; set; } = new List<ulong>();
    }
}
