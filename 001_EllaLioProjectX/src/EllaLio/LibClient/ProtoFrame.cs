using System;
using System.IO;
using System.IO.Compression;

namespace EllaLio.LibClient
{
    /// <summary>
    /// One package on the wire: a 9-byte header, then the body.
    ///   bytes 0-3  package length, header included (big-endian), at most ProtoConst.MaxPackageLength
    ///   bytes 4-7  message id (big-endian)
    ///   byte  8    flags: FlagCompressed when the body is deflated
    /// The body is the protobuf bytes of the message; bodies of ProtoConst.ZipBufferMinLength bytes
    /// or more go deflated when that makes them shorter. Client and server both frame through here.
    /// </summary>
    public static class ProtoFrame
    {
        public const int HeaderLength = 9;
        public const byte FlagCompressed = 1;
        public const int MaxBodyLength = ProtoConst.MaxPackageLength - HeaderLength;

        /// <summary>
        /// Frames a body under msgId. Throws ArgumentException when the package would pass
        /// ProtoConst.MaxPackageLength.
        /// </summary>
        public static byte[] Encode(int msgId, byte[] body)
        {
            byte flags = 0;
            if (body.Length >= ProtoConst.ZipBufferMinLength)
            {
                var zipped = Compress(body);
                if (zipped.Length < body.Length)
                {
                    body = zipped;
                    flags = FlagCompressed;
                }
            }
            if (body.Length > MaxBodyLength)
            {
                throw new ArgumentException(string.Format("ProtoFrame: message {0} is {1} bytes, more than a package holds", msgId, body.Length));
            }
            var package = new byte[HeaderLength + body.Length];
            WriteInt(package, 0, package.Length);
            WriteInt(package, 4, msgId);
            package[8] = flags;
            Buffer.BlockCopy(body, 0, package, HeaderLength, body.Length);
            return package;
        }

        /// <summary>
        /// Reads the first package in buffer[offset, offset + count). False when the bytes do not
        /// hold a whole package yet; throws InvalidDataException when the header is not a valid one.
        /// The body comes back uncompressed.
        /// </summary>
        public static bool TryDecode(byte[] buffer, int offset, int count, out int msgId, out byte[] body, out int packageLength)
        {
            msgId = 0;
            body = null;
            packageLength = 0;
            if (count < HeaderLength)
            {
                return false;
            }
            var length = ReadInt(buffer, offset);
            if (length < HeaderLength || length > ProtoConst.MaxPackageLength)
            {
                throw new InvalidDataException(string.Format("ProtoFrame: bad package length {0}", length));
            }
            if (count < length)
            {
                return false;
            }
            msgId = ReadInt(buffer, offset + 4);
            var flags = buffer[offset + 8];
            body = new byte[length - HeaderLength];
            Buffer.BlockCopy(buffer, offset + HeaderLength, body, 0, body.Length);
            if ((flags & FlagCompressed) != 0)
            {
                body = Decompress(body);
            }
            packageLength = length;
            return true;
        }

        /// <summary>
        /// Writes one package to a stream (blocking).
        /// </summary>
        public static void Write(Stream stream, int msgId, byte[] body)
        {
            var package = Encode(msgId, body);
            stream.Write(package, 0, package.Length);
            stream.Flush();
        }

        /// <summary>
        /// Reads one whole package from a stream (blocking). Null when the stream ends before a
        /// package starts; EndOfStreamException when it ends inside one.
        /// </summary>
        public static byte[] Read(Stream stream, out int msgId)
        {
            msgId = 0;
            var header = new byte[HeaderLength];
            if (!ReadAll(stream, header, 0, HeaderLength, true))
            {
                return null;
            }
            var length = ReadInt(header, 0);
            if (length < HeaderLength || length > ProtoConst.MaxPackageLength)
            {
                throw new InvalidDataException(string.Format("ProtoFrame: bad package length {0}", length));
            }
            var package = new byte[length];
            Buffer.BlockCopy(header, 0, package, 0, HeaderLength);
            ReadAll(stream, package, HeaderLength, length - HeaderLength, false);
            byte[] body;
            int packageLength;
            TryDecode(package, 0, length, out msgId, out body, out packageLength);
            return body;
        }

        /// <summary>
        /// The protobuf bytes of a message contract.
        /// </summary>
        public static byte[] Serialize(object msg)
        {
            using (var ms = new MemoryStream())
            {
                ProtoBuf.Serializer.NonGeneric.Serialize(ms, msg);
                return ms.ToArray();
            }
        }

        public static object Deserialize(byte[] body, Type msgType)
        {
            using (var ms = new MemoryStream(body))
            {
                return ProtoBuf.Meta.RuntimeTypeModel.Default.Deserialize(ms, null, msgType);
            }
        }

        private static bool ReadAll(Stream stream, byte[] buffer, int offset, int count, bool endAllowed)
        {
            var read = 0;
            while (read < count)
            {
                var n = stream.Read(buffer, offset + read, count - read);
                if (n <= 0)
                {
                    if (read == 0 && endAllowed)
                    {
                        return false;
                    }
                    throw new EndOfStreamException("ProtoFrame: stream ended inside a package");
                }
                read += n;
            }
            return true;
        }

        private static byte[] Compress(byte[] data)
        {
            using (var ms = new MemoryStream())
            {
                using (var deflate = new DeflateStream(ms, CompressionLevel.Fastest, true))
                {
                    deflate.Write(data, 0, data.Length);
                }
                return ms.ToArray();
            }
        }

        private static byte[] Decompress(byte[] data)
        {
            using (var input = new MemoryStream(data))
            using (var deflate = new DeflateStream(input, CompressionMode.Decompress))
            using (var output = new MemoryStream())
            {
                deflate.CopyTo(output);
                return output.ToArray();
            }
        }

        private static void WriteInt(byte[] buffer, int offset, int value)
        {
            buffer[offset] = (byte)(value >> 24);
            buffer[offset + 1] = (byte)(value >> 16);
            buffer[offset + 2] = (byte)(value >> 8);
            buffer[offset + 3] = (byte)value;
        }

        private static int ReadInt(byte[] buffer, int offset)
        {
            return (buffer[offset] << 24) | (buffer[offset + 1] << 16) | (buffer[offset + 2] << 8) | buffer[offset + 3];
        }
    }
}
