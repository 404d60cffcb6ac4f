/*
 * Pools reusable byte buffers of one fixed size (1024 * 3 * 16 = 49152 bytes) behind a lazily
 * created shared instance. Request hands out a pooled buffer or allocates a new one, and Recycle
 * zeroes a buffer and keeps it for reuse.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime
{
    public class ByteArrayFactory
    {
        private readonly Stack<byte[]> m_pool;
        private const int BytesForPoint = 3;
        private readonly int m_length;
        private const int PoolDepth = 16;
        private static ByteArrayFactory m_instance;

        public ByteArrayFactory()
        {
            m_pool = new Stack<byte[]>();
            // The length is fixed per instance, and Recycle uses it to decide whether a buffer
            // belongs to this pool.
            m_length = 1024 * BytesForPoint * 16;
        }

        public static ByteArrayFactory Instance
        {
            get
            {
                if (m_instance == null)
                    m_instance = new ByteArrayFactory();
                return m_instance;
            }
        }

        public byte[] Request()
        {
            return m_pool.Count > 0 ? m_pool.Pop() : new byte[m_length];
        }

        public void Recycle(byte[] bytes)
        {
            // A buffer of any other length, or one arriving while 16 are already pooled, is simply
            // not kept.
            if (bytes.Length == m_length && m_pool.Count < PoolDepth)
            {
                Array.Clear(bytes, 0, m_length);
                m_pool.Push(bytes);
            }
        }

        public void DestroyPool()
        {
            m_pool.Clear();
        }
    }
}
