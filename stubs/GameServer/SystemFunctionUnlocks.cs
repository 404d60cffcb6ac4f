// Stand-in for the game server: which system functions a character has open, from the unlock quests of the config data the client ships.
using System;
using System.Collections.Generic;
using EllaLio.ConfigData;

namespace GameServer
{
    /// <summary>
    /// ConfigDataSystemFuncTypeInfo.asset under the config data folder (the protobuf bytes of a
    /// List&lt;ConfigDataSystemFuncTypeInfo&gt;): a function is open once its unlock quest is
    /// completed (the bit of the quest's StorageIndex), or from the start when it names none. A
    /// function without a row stays closed.
    /// </summary>
    public class SystemFunctionUnlocks
    {
        private readonly List<ConfigDataSystemFuncTypeInfo> m_rows = new List<ConfigDataSystemFuncTypeInfo>();
        private readonly Dictionary<int, int> m_storageIndexOfQuest = new Dictionary<int, int>();

        public static SystemFunctionUnlocks Load(string dataRoot, Action<string> log)
        {
            var unlocks = new SystemFunctionUnlocks();
            unlocks.m_rows.AddRange(ConfigDataFiles.ReadRows<ConfigDataSystemFuncTypeInfo>(dataRoot, "ConfigDataSystemFuncTypeInfo.asset", log));
            foreach (var quest in ConfigDataFiles.ReadRows<ConfigDataQuestInfo>(dataRoot, "ConfigDataQuestInfo.asset", log))
            {
                unlocks.m_storageIndexOfQuest[quest.ID] = quest.StorageIndex;
            }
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
                int storageIndex;
                if (row.UnlockQuestId != 0 && !(m_storageIndexOfQuest.TryGetValue(row.UnlockQuestId, out storageIndex) && storageIndex > 0
                    && IsBitSet(questCompletionSet, storageIndex)))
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
