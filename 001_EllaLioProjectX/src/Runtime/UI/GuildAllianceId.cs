/*
 * Turns 32-bit guild and alliance ids into short ids and records each pairing in one static
 * dictionary shared by all instances. Setting GuildId or AllianceId computes and stores the
 * matching short id at once. Guild entries use keys 0x800 to 0x27FF, and alliance entries use keys
 * 0 to 0x7FF, so the two kinds never share a key.
 */
using EllaLio.ProjectX.Common;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class GuildAllianceId
    {
        private uint m_guildId;
        public ushort m_guildShortId;
        private uint m_allianceId;
        public ushort m_allianceShortId;
        private static readonly Dictionary<int, uint> m_guildAllianceShortIdDict = new Dictionary<int, uint>();

        public uint GuildId
        {
            get
            {
                return this.m_guildId;
            }
            set
            {
                this.m_guildId = value;
                this.m_guildShortId = IntIdToShort(this.m_guildId, 0x2000, 0x800, 7);
            }
        }

        public uint AllianceId
        {
            get
            {
                return this.m_allianceId;
            }
            set
            {
                this.m_allianceId = value;
                this.m_allianceShortId = IntIdToShort(this.m_allianceId, 0x800, 0, 7);
            }
        }

        /// <summary>
        /// Key 0 always counts as taken. Any other key counts as taken only when a different id
        /// holds it, so setting the same id again gets back its old slot.
        /// </summary>
        private static bool CheckShortIdConflicted(int keyId, uint intId)
        {
            return ((keyId == 0) || (m_guildAllianceShortIdDict.ContainsKey(keyId) && !(m_guildAllianceShortIdDict[keyId] == intId)));
        }

        /// <summary>
        /// Starts at intId % maxCount and, while the key is taken, steps by 1 &lt;&lt; loopBit
        /// (128) modulo maxCount, at most maxCount &gt;&gt; loopBit times (64 for guilds, 16 for
        /// alliances). Example: alliance id 0x800 gives 0, and key 0 is taken, so it moves to 128.
        /// The entry is written even when the loop ran out.
        /// </summary>
        private static ushort IntIdToShort(uint intId, ushort maxCount, int offset, int loopBit)
        {
            ushort num = (ushort) (intId % maxCount);
            for (int i = maxCount >> loopBit; CheckShortIdConflicted(num + offset, intId) && (i > 0); i--)
            {
                num = (ushort) ((num + (1 << loopBit)) % maxCount);
            }
            m_guildAllianceShortIdDict[num + offset] = intId;
            return num;
        }
    }
}
