/*
 * A growable bit set over a byte buffer, bounded by MaxIndex: bit i lives in byte i / 8 at bit i %
 * 8. Reads beyond the current capacity return false without growing the buffer, while writes there
 * enlarge it through EnsureCapacity. The whole state can be written to a byte array with
 * Serialize2ByteArray and read back with DeserializeFromByteArray.
 */
using System;
using System.IO;
using System.Text;

namespace EllaLio.ToolUtil
{
    /// <summary>
    ///     更智能化的按索引访问Byte数组的每一位
    ///     <remarks>
    ///         支持序列化 可当作工具类。
    ///     </remarks>
    /// </summary>
    [Serializable]
    public class BitArrayEx
    {
        [NonSerialized] private const int EveryUnitBitSize = 8;

        [NonSerialized] private const int DefaultArrayLength = 8;

        private byte[] m_array;

        private int m_indexCapacity; // 当前容纳的序号 下标从0开始

        /// <summary>
        /// Exclusive upper bound on the indexes that SetValue and GetValue accept.
        /// </summary>
        private int MaxIndex;

        public BitArrayEx(int maxSize)
        {
            MaxIndex = 65535;
            if (maxSize < 0)
            {
                throw new IndexOutOfRangeException("initSize ArgumentOutOfRange_NeedNonNegNum !");
            }

            InitBitArray(maxSize);
        }

        public BitArrayEx(byte[] array, int indexCapacity, int maxSize)
        {
            MaxIndex = 65535;
            if (maxSize <= 0)
            {
                throw new IndexOutOfRangeException("initSize ArgumentOutOfRange_NeedNonNegNum !");
            }

            if (indexCapacity <= 0)
            {
                throw new IndexOutOfRangeException("initSize ArgumentOutOfRange_indexCapacity !");
            }

            // The copied bytes must fit in the buffer sized here, since Array.Copy throws if array
            // is longer than m_array.
            InitBitArray(maxSize);

            if (indexCapacity >= m_indexCapacity)
            {
                EnsureCapacity(indexCapacity);
            }

            Array.Copy(array, m_array, array.Length);
        }

        /// <summary>
        /// Always starts with an 8-byte buffer. Example: maxSize 20 needs ceil(21 / 8) = 3 bytes,
        /// which fit, so capacity is 20. maxSize 1000 needs 126 bytes, more than 8, so capacity is
        /// capped at 64 bits until a write grows it.
        /// </summary>
        private void InitBitArray(int maxSize)
        {
            MaxIndex = maxSize;

            m_array = new byte[DefaultArrayLength];

            var tempCapacity = (int) Math.Ceiling((maxSize + 1) / (double) EveryUnitBitSize);
            if (tempCapacity > DefaultArrayLength)
            {
                m_indexCapacity = DefaultArrayLength * EveryUnitBitSize;
            }
            else
            {
                m_indexCapacity = maxSize;
            }
        }

        /// <summary>
        /// Resizes from MaxIndex with a fresh 8-byte buffer, discarding any grown buffer and all of
        /// its bits.
        /// </summary>
        public void ReInit()
        {
            InitBitArray(MaxIndex);
        }

        /// <summary>
        /// Zeroes every bit but keeps the buffer size and capacity.
        /// </summary>
        public void Clear()
        {
            Array.Clear(m_array, 0, m_array.Length);
        }

        /// <summary>
        ///     设置指定位
        /// </summary>
        /// <param name="index"></param>
        /// <param name="value"></param>
        public void SetValue(int index, bool value)
        {
            if (index < 0 || index >= MaxIndex)
            {
                throw new IndexOutOfRangeException("Invalid array index!");
            }

            // Grows the buffer before writing so the byte index computed below falls inside it.
            if (index >= m_indexCapacity)
            {
                EnsureCapacity(index);
            }

            var aIndex = index / EveryUnitBitSize;
            var bIndex = index % EveryUnitBitSize;

            if (value)
            {
                m_array[aIndex] |= (byte) (1 << bIndex);
            }
            else
            {
                m_array[aIndex] &= (byte) ~(1 << bIndex);
            }
        }

        /// <summary>
        ///     获取指定的位
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public bool GetValue(int index)
        {
            if (index < 0 || index >= MaxIndex)
            {
                throw new IndexOutOfRangeException("Invalid array index!");
            }

            // Bits past capacity were never stored, so they read as unset.
            if (index >= m_indexCapacity)
            {
                return false;
            }

            var array = index / EveryUnitBitSize;
            var bitIndex = index % EveryUnitBitSize;
            return (byte) (m_array[array] & (byte)(1 << bitIndex)) != 0;
        }

        public int GetCapacity()
        {
            return m_indexCapacity;
        }

        public int GetMaxIndex()
        {
            return MaxIndex;
        }

        /// <summary>
        /// Returns the live buffer rather than a copy, so writes to it change this instance.
        /// </summary>
        public byte[] GetBitArray()
        {
            return m_array;
        }

        public string GetBitArrayBinaryStrInfo()
        {
            var str = new StringBuilder();
            foreach (var by in m_array)
            {
                // Convert.ToString in base 2 drops leading zeros, so each byte's text is 1 to 8
                // digits wide, followed by a bar.
                str.AppendFormat(string.Format("{0}|", Convert.ToString(by, 2)));
            }

            return str.ToString();
        }

        /// <summary>
        /// Layout: MaxIndex, capacity and buffer length as little-endian Int32 values, then the raw
        /// buffer bytes.
        /// </summary>
        public byte[] Serialize2ByteArray()
        {
            using (var ms = new MemoryStream())
            using (var writer = new BinaryWriter(ms))
            {
                writer.Write(MaxIndex);
                writer.Write(m_indexCapacity);
                writer.Write(m_array.Length);
                writer.Write(m_array);
                writer.Flush();
                return ms.ToArray();
            }
        }

        public static BitArrayEx DeserializeFromByteArray(byte[] buff)
        {
            if (buff == null)
            {
                return null;
            }

            using (var reader = new BinaryReader(new MemoryStream(buff)))
            {
                var maxIndex = reader.ReadInt32();
                var indexCapacity = reader.ReadInt32();
                var length = reader.ReadInt32();
                var array = reader.ReadBytes(length);

                // A zero-size instance is built and its fields are overwritten with the stored
                // values; a null buffer gives null.
                var result = new BitArrayEx(0);
                result.MaxIndex = maxIndex;
                result.m_indexCapacity = indexCapacity;
                result.m_array = array;
                return result;
            }
        }

        /// <summary>
        ///     扩充容量
        /// </summary>
        /// <param name="newIndex"></param>
        private void EnsureCapacity(int newIndex)
        {
            // The byte count grows by factors of 8 (8, 64, 512, ...). Example: with MaxIndex 1000
            // and capacity 64, SetValue(100) needs ceil(101 / 8) = 13 bytes, so the buffer becomes
            // 64 bytes and capacity becomes min(512, 1000) = 512.
            var neededArrayMemberCount = (int) Math.Ceiling((newIndex + 1) / (double) EveryUnitBitSize);
            var newArrayLength = DefaultArrayLength;
            while (newArrayLength < neededArrayMemberCount)
            {
                newArrayLength *= DefaultArrayLength;
            }

            Array.Resize(ref m_array, newArrayLength);
            m_indexCapacity = Math.Min(newArrayLength * EveryUnitBitSize, MaxIndex);
        }
    }
}
