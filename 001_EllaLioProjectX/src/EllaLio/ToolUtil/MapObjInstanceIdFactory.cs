/*
 * Hands out uint instance ids that pack a slot index into the upper 24 bits and a reuse counter
 * into the low byte. Freed ids are queued with the counter bumped, and they are reissued first-in
 * first-out before any new index is taken.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ToolUtil
{
    [Serializable]
    public class MapObjInstanceIdFactory : IIdFactory
    {
        private int m_maxCount;
        private int m_maxIndex;
        private int m_maxUsedIndex;
        private Queue<uint> m_freeIdPool;

        public MapObjInstanceIdFactory(int maxCount)
        {
            m_freeIdPool = new Queue<uint>();
            // Keeps every index within the 24 bits left after shifting by 8.
            if (maxCount > 0x00ffffff)
            {
                throw new ApplicationException(
                    "MapObjInstanceIdFactory maxCount > 0x00ffffff");
            }

            m_maxCount = maxCount;
            m_maxIndex = m_maxCount - 1;
        }

        public uint AllocId()
        {
            if (m_freeIdPool.Count != 0)
            {
                var oldId = m_freeIdPool.Dequeue();
                return oldId;
            }

            // Index 0 is never issued, because the counter is bumped before use. A factory of
            // maxCount therefore yields maxCount - 1 fresh ids, the first being 1 << 8 = 256.
            if (m_maxUsedIndex >= m_maxIndex)
            {
                throw new ApplicationException("MapObjInstanceIdFactory AllocId() m_maxUsedIndex >= m_maxCount");
            }

            m_maxUsedIndex++;

            var destId = (uint) m_maxUsedIndex;
            destId <<= 8;

            return destId;
        }

        public void FreeId(uint id)
        {
            // The counter wraps through the byte cast: 0x1FF is queued as 0x100, while 0x105
            // becomes 0x106.
            var idIndex = id & 0xffffff00;
            var idSeq = (byte) (id & 0x000000ff);
            idSeq++;
            id = idIndex + idSeq;

            m_freeIdPool.Enqueue(id);
        }

        public static uint GetIdIndex(uint id)
        {
            return id >> 8;
        }

        public static byte GetIdSeq(uint id)
        {
            return (byte) (id & 0x000000ff);
        }

        public void GetFreePoolCopy(ref Queue<uint> freePool)
        {
            foreach (var id in m_freeIdPool)
            {
                freePool.Enqueue(id);
            }
        }

        public int MaxCount
        {
            get { return m_maxCount; }
        }

        public int MaxUsedIndex
        {
            get { return m_maxUsedIndex; }
        }
    }
}
