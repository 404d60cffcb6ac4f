/*
 * Defines the protobuf-net contract enum of system message kinds, numbered 0 to 3, with zero named
 * Invalid.
 */
using ProtoBuf;

namespace EllaLio.ConfigData
{
    [global::ProtoBuf.ProtoContract(Name = @"SystemMessageType")]
    public enum SystemMessageType
    {
            
        /// <summary>
        /// 0 is what default(SystemMessageType) gives, so an unassigned value reads as Invalid, not
        /// as a real kind.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"SystemMessageType_Invalid", Value = 0)]
        SystemMessageType_Invalid = 0,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemMessageType_ClientOnly", Value = 1)]
        SystemMessageType_ClientOnly = 1,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemMessageType_GameEvent", Value = 2)]
        SystemMessageType_GameEvent = 2,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SystemMessageType_ServerPush", Value = 3)]
        SystemMessageType_ServerPush = 3
    }
}
