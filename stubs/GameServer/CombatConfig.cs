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
        private readonly Dictionary<int, ConfigDataWeaponInfo> m_weapons = new Dictionary<int, ConfigDataWeaponInfo>();
        private readonly Dictionary<int, ConfigDataAmmoInfo> m_ammos = new Dictionary<int, ConfigDataAmmoInfo>();
        public readonly Dictionary<int, ConfigDataShipEquipInfo> Equips = new Dictionary<int, ConfigDataShipEquipInfo>();
        public readonly Dictionary<int, ConfigDataBufInfo> Bufs = new Dictionary<int, ConfigDataBufInfo>();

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
            foreach (var row in ConfigDataFiles.ReadRows<ConfigDataWeaponInfo>(dataRoot, "ConfigDataWeaponInfo.asset", log))
            {
                m_weapons[row.ID] = row;
            }
            foreach (var row in ConfigDataFiles.ReadRows<ConfigDataAmmoInfo>(dataRoot, "ConfigDataAmmoInfo.asset", log))
            {
                m_ammos[row.ID] = row;
            }
            foreach (var row in ConfigDataFiles.ReadRows<ConfigDataShipEquipInfo>(dataRoot, "ConfigDataShipEquipInfo.asset", log))
            {
                Equips[row.ID] = row;
            }
            foreach (var row in ConfigDataFiles.ReadRows<ConfigDataBufInfo>(dataRoot, "ConfigDataBufInfo.asset", log))
            {
                Bufs[row.ID] = row;
            }
            foreach (var row in ConfigDataFiles.ReadRows<ConfigDataNpcMonsterLevelDropListInfo>(dataRoot, "ConfigDataNpcMonsterLevelDropListInfo.asset", log))
            {
                m_levelDropLists[row.ID] = row;
            }
            foreach (var row in ConfigDataFiles.ReadRows<ConfigDataNpcMonsterLevelDropInfo>(dataRoot, "ConfigDataNpcMonsterLevelDropInfo.asset", log))
            {
                m_levelDrops[row.ID] = row;
            }
        }

        private readonly Dictionary<int, ConfigDataNpcMonsterLevelDropListInfo> m_levelDropLists = new Dictionary<int, ConfigDataNpcMonsterLevelDropListInfo>();
        private readonly Dictionary<int, ConfigDataNpcMonsterLevelDropInfo> m_levelDrops = new Dictionary<int, ConfigDataNpcMonsterLevelDropInfo>();

        /// <summary>
        /// The drop row of a monster at a level, as the game's NpcShipDataContainer picks it: the
        /// row of the monster's level drop list whose levels hold the level (0 for none). The
        /// stand-in drops the items of the ItemDropInfo row of the same id.
        /// </summary>
        public int GetLevelDropId(ConfigDataNpcMonsterInfo monster, int level)
        {
            ConfigDataNpcMonsterLevelDropListInfo list;
            if (!m_levelDropLists.TryGetValue(monster.MonsterLevelDropInfoId, out list))
            {
                return 0;
            }
            foreach (var id in list.LevelDropInfoList)
            {
                ConfigDataNpcMonsterLevelDropInfo row;
                if (m_levelDrops.TryGetValue(id, out row) && level >= row.StartLevel && level <= row.EndLevel)
                {
                    return id;
                }
            }
            return 0;
        }

        /// <summary>
        /// One wave of a ship's normal attack, from its weapon and default ammo rows with the
        /// game's formulas (no skills, buffs or penalties): the damage of each unit, the units, the
        /// fire range and the time to the next wave. Null where the ship has no normal attack.
        /// </summary>
        public class NormalAttackWave
        {
            public ConfigDataWeaponInfo Weapon;
            public float UnitDamage;
            public int UnitCount;
            public double FireRange;
            public uint GroupCD;
        }

        public NormalAttackWave GetNormalAttackWave(ConfigDataSpaceShipInfo ship)
        {
            ConfigDataWeaponInfo weapon;
            return ship != null && m_weapons.TryGetValue(ship.NormalAttackWeaponConfId, out weapon) ? GetWeaponWave(weapon.ID, weapon.DefaultAmmoId) : null;
        }

        /// <summary>
        /// One wave of a weapon row with an ammo row loaded (a high slot's weapon and its clip's
        /// ammo), with the same formulas; the group CD is never below one second, as the game's
        /// LBWeaponGroupBase.CalcGroupCD keeps it. Null for a missing row.
        /// </summary>
        public NormalAttackWave GetWeaponWave(int weaponConfId, int ammoConfId)
        {
            ConfigDataWeaponInfo weapon;
            ConfigDataAmmoInfo ammo;
            if (!m_weapons.TryGetValue(weaponConfId, out weapon) || !m_ammos.TryGetValue(ammoConfId, out ammo))
            {
                return null;
            }
            var source = Formula.CalcSourceDamageFinal(Formula.CalcSourceDamageBaseValue(weapon.PropertyDamageBasic, 0, ammo.DamageMulti), 0, 0, 0, 0, 0, 0, 1, 1, 0);
            return new NormalAttackWave
            {
                Weapon = weapon,
                UnitDamage = Formula.CalcReceivedDamageFinalWithTarget(source, 0, 0, 1),
                UnitCount = (int)Math.Max(1, weapon.UnitCount * weapon.TurretCount),
                FireRange = Formula.CalcMaxFireRangeFinal(weapon.FireRangeMax, ammo.FireRangeMaxMulti, 0, 0, 0, 0, 1, 1),
                GroupCD = Math.Max(1000, (uint)Formula.CalcWeaponCD4NextGroup(weapon.CD4NextWaveGroup, 0, 0, 0, 0, 1, 1)),
            };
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
