namespace ProtoBuf
{
    /// <summary>
    /// Finds the extension registered for a protobuf type, by the type's full name or by the
    /// message id it travels under; null when none is.
    /// </summary>
    public interface IProtobufExtensionHandler
    {
        IProtobufExtensionTypeInfo GetExtTypeInfo(string typeFullName);

        IProtobufExtensionTypeInfo GetExtTypeInfo(int msgId);
    }
}
