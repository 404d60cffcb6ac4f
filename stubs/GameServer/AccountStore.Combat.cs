// Stand-in for the game server: the NPC ships' config rows, shared by all connections.
using System;

namespace GameServer
{
    public partial class AccountStore
    {
        private CombatConfig m_combatConfig;

        public CombatConfig GetCombatConfig(Action<string> log)
        {
            lock (m_lock)
            {
                if (m_combatConfig == null)
                {
                    m_combatConfig = new CombatConfig(m_settings.FindDataRoot(), log);
                }
                return m_combatConfig;
            }
        }
    }
}
