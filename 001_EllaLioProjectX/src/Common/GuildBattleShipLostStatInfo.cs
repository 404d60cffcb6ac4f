/*
 * Per-ship-type loss tally for one battle side: the ship config id, the number lost and their
 * value as a double.
 */
using System;

namespace EllaLio.ProjectX.Common
{
    [Serializable]
    public class GuildBattleShipLostStatInfo
    {
        public GuildBattleGroupType m_groupType;
        public int m_shipConfigId;
        public int m_selfLostCount;
        public double m_selfLostBindMoney;
    }
}
