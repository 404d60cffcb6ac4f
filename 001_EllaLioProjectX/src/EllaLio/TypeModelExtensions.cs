using System;
using System.IO;
using ProtoBuf;
using ProtoBuf.Meta;

namespace EllaLio
{
    /// <summary>
    /// The protobuf read that honours a type extension (ProtobufExensionHelper.Handler): the game's
    /// loaders and message readers call it as RuntimeTypeModel.Default.Deserialize(stream, null,
    /// type, extInfo).
    /// </summary>
    public static class TypeModelExtensions
    {
        /// <summary>
        /// Reads type from source, or the extended type in its place when extInfo names one.
        /// </summary>
        public static object Deserialize(this TypeModel model, Stream source, object value, Type type, IProtobufExtensionTypeInfo extInfo)
        {
            var readType = extInfo != null && extInfo.ExtType != null ? extInfo.ExtType : type;
            return model.Deserialize(source, value, readType);
        }
    }
}
