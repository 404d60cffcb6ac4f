/*
 * Holds up to 64 on/off flags in one 64-bit word, flag n being bit n, which callers set, clear,
 * test and reset by index.
 */
using System;
using UnityEngine;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ProjectX.Common;

namespace EllaLio.ProjectX.Runtime
{
    public class FlagMask
    {
        private const int MaskLength = 64;
        private const ulong MaskNone = 0;
        private UInt64 m_mask = 0;

        public FlagMask()
        {
        }

        public bool IsHave(int index)
        {
            var ret = m_mask & Bitwise(index);
            return ret != 0;
        }

        public void AddMask(int index)
        {
            m_mask |= Bitwise(index);
        }

        public void RemoveMask(int index)
        {
            m_mask &= ~Bitwise(index);
        }

        public void Clear()
        {
            m_mask = 0;
        }

        public bool IsNone()
        {
            return m_mask == 0;
        }

        /// <summary>
        /// Index 3 gives 8 (binary 1000); an index of 64 or more gives 0, so IsHave returns false
        /// and AddMask or RemoveMask leave the mask unchanged.
        /// </summary>
        static private UInt64 Bitwise(int index)
        {
            if (index < MaskLength)
            {
                return 1ul << index;
            }

            return 0;
        }
    }
}
