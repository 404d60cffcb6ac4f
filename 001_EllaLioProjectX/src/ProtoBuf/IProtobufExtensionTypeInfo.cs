using System;

namespace ProtoBuf
{
    /// <summary>
    /// What the hotfix side registers for a protobuf type it extends: the type to read in its
    /// place.
    /// </summary>
    public interface IProtobufExtensionTypeInfo
    {
        Type ExtType { get; }
    }
}
