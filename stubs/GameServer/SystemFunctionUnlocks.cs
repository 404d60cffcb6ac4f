// Stand-in for the game server: which system functions a character has open, from the unlock quests of the config data the client ships.
using System;
using System.Collections.Generic;
using EllaLio.ConfigData;

namespace GameServer
{
    /// <summary>
    /// ConfigDataSystemFuncTypeInfo.asset under the config data folder (the protobuf bytes of a
    /// List&lt;ConfigDataSystemFuncTypeInfo&gt;): a function is open once its unlock quest is
    /// completed, or from the start when it names none. A function without a row stays closed.
    /// </summary>
    public class SystemFunctionUnlocks
    {
        private readonly List<ConfigDataSystemFuncTypeInfo> m_rows = new List<ConfigDataSystemFuncTypeInfo>();

        public static SystemFunctionUnlocks Load(string dataRoot, Action<string> log)
        {
            var unlocks = new SystemFunctionUnlocks();
            unlocks.m_rows.AddRange(ConfigDataFiles.ReadRows<ConfigDataSystemFuncTypeInfo>(dataRoot, "ConfigDataSystemFuncTypeInfo.asset", log));
            return unlocks;
        }

        /// <summary>
        /// The open functions as the client's bit set reads them: the bit of each function's
        /// number, 64 a word.
        /// </summary>
        public List<ulong> BuildOpenState(List<ulong> questCompletionSet)
        {
            var openState = new List<ulong>();
            foreach (var row in m_rows)
            {
                if (row.UnlockQuestId != 0 && !IsBitSet(questCompletionSet, row.UnlockQuestId))
                {
                    continue;
                }
                SetBit(openState, (int)row.SystemFuncType);
            }
            return openState;
        }

        /// <summary>
        /// The functions whose open animation counts as shown: those the client has shown, and
        /// those open from the start, which no unlock brings to show.
        /// </summary>
        public List<ulong> BuildOpenAnimation(IEnumerable<int> shown)
        {
            var bits = new List<ulong>();
            foreach (var row in m_rows)
            {
                if (row.UnlockQuestId == 0)
                {
                    SetBit(bits, (int)row.SystemFuncType);
                }
            }
            foreach (var funcType in shown)
            {
                SetBit(bits, funcType);
            }
            return bits;
        }

        private static void SetBit(List<ulong> bits, int index)
        {
            while (bits.Count <= index / 64)
            {
                bits.Add(0);
            }
            bits[index / 64] |= 1UL << (index % 64);
        }

        private static bool IsBitSet(List<ulong> bits, int index)
        {
            return index >= 0 && index / 64 < bits.Count && (bits[index / 64] & (1UL << (index % 64))) != 0;
        }
    }
}
