/*
 * Holds protobuf type extensions in two static dictionaries, one keyed by type full name and one
 * by message id, and exposes them through Handler. Register always writes into the default
 * handler's tables. If Handler is set to another implementation, lookups go to that object, and
 * later registrations are still stored but no longer seen through Handler.
 */
using System.Collections.Generic;

namespace ProtoBuf
{
    /// <summary>
    /// The protobuf type extensions in force (Handler). The default handler holds the extensions
    /// registered with it, by type name and by message id.
    /// </summary>
    public static class ProtobufExensionHelper
    {
        private class RegisteredExtensionHandler : IProtobufExtensionHandler
        {
            public readonly Dictionary<string, IProtobufExtensionTypeInfo> m_byTypeName = new Dictionary<string, IProtobufExtensionTypeInfo>();
            public readonly Dictionary<int, IProtobufExtensionTypeInfo> m_byMsgId = new Dictionary<int, IProtobufExtensionTypeInfo>();

            public IProtobufExtensionTypeInfo GetExtTypeInfo(string typeFullName)
            {
                IProtobufExtensionTypeInfo info;
                // A null name returns null here before it reaches TryGetValue, which throws on a
                // null key.
                return typeFullName != null && m_byTypeName.TryGetValue(typeFullName, out info) ? info : null;
            }

            public IProtobufExtensionTypeInfo GetExtTypeInfo(int msgId)
            {
                IProtobufExtensionTypeInfo info;
                return m_byMsgId.TryGetValue(msgId, out info) ? info : null;
            }
        }

        private static readonly RegisteredExtensionHandler s_registered = new RegisteredExtensionHandler();

        public static IProtobufExtensionHandler Handler { get; set; } = s_registered;

        public static void Register(string typeFullName, IProtobufExtensionTypeInfo info)
        {
            // The indexer overwrites any earlier entry for the same key instead of throwing, so
            // the last registration wins.
            s_registered.m_byTypeName[typeFullName] = info;
        }

        public static void Register(int msgId, IProtobufExtensionTypeInfo info)
        {
            s_registered.m_byMsgId[msgId] = info;
        }
    }
}
