// Stand-in for the game server: the config rows of the NPC ships that fight in space.
using System;
using System.Collections.Generic;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;

namespace GameServer
{
    /// <summary>
    /// The NPC monster rows and the NPC ship rows and templates that give a monster its ship by level.
    /// </summary>
    public class CombatConfig
    {
        public readonly List<ConfigDataNpcMonsterInfo> Monsters;
        private readonly Dictionary<int, ConfigDataNpcShipInfo> m_npcShips = new Dictionary<int, ConfigDataNpcShipInfo>();
        private readonly Dictionary<int, ConfigDataNpcShipTemplateInfo> m_templates = new Dictionary<int, ConfigDataNpcShipTemplateInfo>();

        public CombatConfig(string dataRoot, Action<string> log)
        {
            Monsters = ConfigDataFiles.ReadRows<ConfigDataNpcMonsterInfo>(dataRoot, "ConfigDataNpcMonsterInfo.asset", log);
            foreach (var row in ConfigDataFiles.ReadRows<ConfigDataNpcShipInfo>(dataRoot, "ConfigDataNpcShipInfo.asset", log))
            {
                m_npcShips[row.ID] = row;
            }
            foreach (var row in ConfigDataFiles.ReadRows<ConfigDataNpcShipTemplateInfo>(dataRoot, "ConfigDataNpcShipTemplateInfo.asset", log))
            {
                m_templates[row.ID] = row;
            }
        }

        /// <summary>
        /// The space ship config of a monster at a level: the first template of its NPC ship
        /// whose level range holds it; 0 for none.
        /// </summary>
        public int GetShipConfId(ConfigDataNpcMonsterInfo monster, int level)
        {
            ConfigDataNpcShipInfo npcShip;
            ConfigDataNpcShipTemplateInfo template;
            if (m_npcShips.TryGetValue(monster.NpcShipID, out npcShip)
                && m_templates.TryGetValue(NpcShipDataContainerBase.GetNpcShipTemplateIdByMonsterLevel(npcShip, level), out template))
            {
                return template.ShipConfId;
            }
            return 0;
        }
    }
}
