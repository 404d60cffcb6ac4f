/*
 * Gives keyed and whole-table read access to the loader's config tables, each held in an int-keyed
 * Dictionary field named after its row type with a Data suffix. Every table gets the same pair of
 * methods. The first is a single-row getter that looks the key up with TryGetValue and returns
 * null when no row is stored. The second is a GetAll method that returns the loader's own
 * dictionary reference. Each method reads only its own field, so they can be called in any order,
 * and they return whatever that field holds at call time.
 */
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    public partial class ClientConfigDataLoader : EllaLio.ZendaNex.Runtime.ConfigData.ClientConfigDataLoaderBase, IConfigDataLoader
    {
        /// <summary>
        /// Returns the row stored under key, or null when the table has no entry for it. For
        /// example, asking for key 5 when only keys 1 and 2 are stored yields null instead of
        /// throwing KeyNotFoundException, so callers must null-check before reading the row.
        /// </summary>
        public ConfigDataFactionCreditNpcInfo GetConfigDataFactionCreditNpcInfo(int key)
        {
            // TryGetValue does one hash lookup and reports success through its bool result, which
            // avoids a ContainsKey check followed by an indexer read that would hash the key
            // twice.
            if (m_ConfigDataFactionCreditNpcInfoData.TryGetValue(key, out var value))
            {
                return value;
            }
            // Reached only when the key is missing. Any int, including zero or a negative number,
            // goes straight to the dictionary with no range check.
            return null;
        }

        /// <summary>
        /// Hands out the loader's own dictionary rather than a copy. Adding, removing or replacing
        /// entries through the returned reference changes what every later call to the single-row
        /// getter for this table sees.
        /// </summary>
        public Dictionary<int, ConfigDataFactionCreditNpcInfo> GetAllConfigDataFactionCreditNpcInfo()
        {
            return m_ConfigDataFactionCreditNpcInfoData;
        }

        /// <summary>
        /// Because a Dictionary cannot hold duplicate keys, each key maps to at most one row, so
        /// the lookup never has to choose between several matching rows.
        /// </summary>
        public ConfigDataFactionCreditQuestWeeklyRewardInfo GetConfigDataFactionCreditQuestWeeklyRewardInfo(int key)
        {
            if (m_ConfigDataFactionCreditQuestWeeklyRewardInfoData.TryGetValue(key, out var value))
            {
                return value;
            }
            return null;
        }

        /// <summary>
        /// Enumerating the returned dictionary while code adds or removes entries in it makes the
        /// enumerator throw InvalidOperationException. Callers that need to change the table should
        /// collect their changes during the loop and apply them afterwards.
        /// </summary>
        public Dictionary<int, ConfigDataFactionCreditQuestWeeklyRewardInfo> GetAllConfigDataFactionCreditQuestWeeklyRewardInfo()
        {
            return m_ConfigDataFactionCreditQuestWeeklyRewardInfoData;
        }

        public ConfigDataFactionCreditQuestWeeklyRewardLevelInfo GetConfigDataFactionCreditQuestWeeklyRewardLevelInfo(int key)
        {
            if (m_ConfigDataFactionCreditQuestWeeklyRewardLevelInfoData.TryGetValue(key, out var value))
            {
                return value;
            }
            return null;
        }

        public Dictionary<int, ConfigDataFactionCreditQuestWeeklyRewardLevelInfo> GetAllConfigDataFactionCreditQuestWeeklyRewardLevelInfo()
        {
            return m_ConfigDataFactionCreditQuestWeeklyRewardLevelInfoData;
        }

        /// <summary>
        /// A null result cannot be told apart from a stored null value. If the dictionary held null
        /// under this key, TryGetValue would succeed and this method would still return null.
        /// </summary>
        public ConfigDataFactionInfo GetConfigDataFactionInfo(int key)
        {
            if (m_ConfigDataFactionInfoData.TryGetValue(key, out var value))
            {
                return value;
            }
            return null;
        }

        /// <summary>
        /// Dictionary does not guarantee iteration order, so code that needs rows in key order
        /// should sort the keys itself, for example turning keys 3, 1, 2 into 1, 2, 3 before use.
        /// </summary>
        public Dictionary<int, ConfigDataFactionInfo> GetAllConfigDataFactionInfo()
        {
            return m_ConfigDataFactionInfoData;
        }

        public ConfigDataFlagShipEquipRelativeInfo GetConfigDataFlagShipEquipRelativeInfo(int key)
        {
            if (m_ConfigDataFlagShipEquipRelativeInfoData.TryGetValue(key, out var value))
            {
                return value;
            }
            return null;
        }

        public Dictionary<int, ConfigDataFlagShipEquipRelativeInfo> GetAllConfigDataFlagShipEquipRelativeInfo()
        {
            return m_ConfigDataFlagShipEquipRelativeInfoData;
        }

        /// <summary>
        /// The doubled Data in the field name comes from the naming pattern used by every field
        /// here: the row type name, ConfigDataFlagShipRelativeData, followed by the Data suffix.
        /// </summary>
        public ConfigDataFlagShipRelativeData GetConfigDataFlagShipRelativeData(int key)
        {
            if (m_ConfigDataFlagShipRelativeDataData.TryGetValue(key, out var value))
            {
                return value;
            }
            return null;
        }

        public Dictionary<int, ConfigDataFlagShipRelativeData> GetAllConfigDataFlagShipRelativeData()
        {
            return m_ConfigDataFlagShipRelativeDataData;
        }

        public ConfigDataFlagShipWeaponRelativeInfo GetConfigDataFlagShipWeaponRelativeInfo(int key)
        {
            if (m_ConfigDataFlagShipWeaponRelativeInfoData.TryGetValue(key, out var value))
            {
                return value;
            }
            return null;
        }

        public Dictionary<int, ConfigDataFlagShipWeaponRelativeInfo> GetAllConfigDataFlagShipWeaponRelativeInfo()
        {
            return m_ConfigDataFlagShipWeaponRelativeInfoData;
        }

        public ConfigDataFleetFormationInfo GetConfigDataFleetFormationInfo(int key)
        {
            if (m_ConfigDataFleetFormationInfoData.TryGetValue(key, out var value))
            {
                return value;
            }
            return null;
        }

        public Dictionary<int, ConfigDataFleetFormationInfo> GetAllConfigDataFleetFormationInfo()
        {
            return m_ConfigDataFleetFormationInfoData;
        }

        public ConfigDataFleetPositionInfo GetConfigDataFleetPositionInfo(int key)
        {
            if (m_ConfigDataFleetPositionInfoData.TryGetValue(key, out var value))
            {
                return value;
            }
            return null;
        }

        public Dictionary<int, ConfigDataFleetPositionInfo> GetAllConfigDataFleetPositionInfo()
        {
            return m_ConfigDataFleetPositionInfoData;
        }

        /// <summary>
        /// This getter reads only its own field and touches no other table, so a lookup here never
        /// depends on whether any other table has entries.
        /// </summary>
        public ConfigDataFreeSignalLevelLimit GetConfigDataFreeSignalLevelLimit(int key)
        {
            if (m_ConfigDataFreeSignalLevelLimitData.TryGetValue(key, out var value))
            {
                return value;
            }
            return null;
        }

        public Dictionary<int, ConfigDataFreeSignalLevelLimit> GetAllConfigDataFreeSignalLevelLimit()
        {
            return m_ConfigDataFreeSignalLevelLimitData;
        }

        public ConfigDataGEBrushInfo GetConfigDataGEBrushInfo(int key)
        {
            if (m_ConfigDataGEBrushInfoData.TryGetValue(key, out var value))
            {
                return value;
            }
            return null;
        }

        public Dictionary<int, ConfigDataGEBrushInfo> GetAllConfigDataGEBrushInfo()
        {
            return m_ConfigDataGEBrushInfoData;
        }

        /// <summary>
        /// Constant rows are fetched by int key like every other table. A missing key gives null,
        /// not a default-valued row.
        /// </summary>
        public ConfigDataGEConfigableConst GetConfigDataGEConfigableConst(int key)
        {
            if (m_ConfigDataGEConfigableConstData.TryGetValue(key, out var value))
            {
                return value;
            }
            return null;
        }

        public Dictionary<int, ConfigDataGEConfigableConst> GetAllConfigDataGEConfigableConst()
        {
            return m_ConfigDataGEConfigableConstData;
        }

        public ConfigDataGEFaction_StarGateTemplateMapInfo GetConfigDataGEFaction_StarGateTemplateMapInfo(int key)
        {
            if (m_ConfigDataGEFaction_StarGateTemplateMapInfoData.TryGetValue(key, out var value))
            {
                return value;
            }
            return null;
        }

        /// <summary>
        /// Callers that test many keys can call ContainsKey or TryGetValue on the returned
        /// dictionary directly instead of calling the single-row getter repeatedly. Both paths read
        /// the same object.
        /// </summary>
        public Dictionary<int, ConfigDataGEFaction_StarGateTemplateMapInfo> GetAllConfigDataGEFaction_StarGateTemplateMapInfo()
        {
            return m_ConfigDataGEFaction_StarGateTemplateMapInfoData;
        }

        public ConfigDataGEFaction_StationTemplateMapInfo GetConfigDataGEFaction_StationTemplateMapInfo(int key)
        {
            if (m_ConfigDataGEFaction_StationTemplateMapInfoData.TryGetValue(key, out var value))
            {
                return value;
            }
            return null;
        }

        public Dictionary<int, ConfigDataGEFaction_StationTemplateMapInfo> GetAllConfigDataGEFaction_StationTemplateMapInfo()
        {
            return m_ConfigDataGEFaction_StationTemplateMapInfoData;
        }

        public ConfigDataGEGrayColorToSolarSystemTemplateMapInfo GetConfigDataGEGrayColorToSolarSystemTemplateMapInfo(int key)
        {
            if (m_ConfigDataGEGrayColorToSolarSystemTemplateMapInfoData.TryGetValue(key, out var value))
            {
                return value;
            }
            return null;
        }

        public Dictionary<int, ConfigDataGEGrayColorToSolarSystemTemplateMapInfo> GetAllConfigDataGEGrayColorToSolarSystemTemplateMapInfo()
        {
            return m_ConfigDataGEGrayColorToSolarSystemTemplateMapInfoData;
        }

        public ConfigDataGEMoonCountDataInfo GetConfigDataGEMoonCountDataInfo(int key)
        {
            if (m_ConfigDataGEMoonCountDataInfoData.TryGetValue(key, out var value))
            {
                return value;
            }
            return null;
        }

        public Dictionary<int, ConfigDataGEMoonCountDataInfo> GetAllConfigDataGEMoonCountDataInfo()
        {
            return m_ConfigDataGEMoonCountDataInfoData;
        }

        public ConfigDataGEMoonResInfo GetConfigDataGEMoonResInfo(int key)
        {
            if (m_ConfigDataGEMoonResInfoData.TryGetValue(key, out var value))
            {
                return value;
            }
            return null;
        }

        public Dictionary<int, ConfigDataGEMoonResInfo> GetAllConfigDataGEMoonResInfo()
        {
            return m_ConfigDataGEMoonResInfoData;
        }

        public ConfigDataGenderFeatsPoolInfo GetConfigDataGenderFeatsPoolInfo(int key)
        {
            if (m_ConfigDataGenderFeatsPoolInfoData.TryGetValue(key, out var value))
            {
                return value;
            }
            return null;
        }

        public Dictionary<int, ConfigDataGenderFeatsPoolInfo> GetAllConfigDataGenderFeatsPoolInfo()
        {
            return m_ConfigDataGenderFeatsPoolInfoData;
        }

        public ConfigDataGEOtherResPathDataInfo GetConfigDataGEOtherResPathDataInfo(int key)
        {
            if (m_ConfigDataGEOtherResPathDataInfoData.TryGetValue(key, out var value))
            {
                return value;
            }
            return null;
        }

        public Dictionary<int, ConfigDataGEOtherResPathDataInfo> GetAllConfigDataGEOtherResPathDataInfo()
        {
            return m_ConfigDataGEOtherResPathDataInfoData;
        }

        public ConfigDataGEPlanetDataInfo GetConfigDataGEPlanetDataInfo(int key)
        {
            if (m_ConfigDataGEPlanetDataInfoData.TryGetValue(key, out var value))
            {
                return value;
            }
            return null;
        }

        /// <summary>
        /// Because this returns the stored reference, a caller that keeps it sees later changes to
        /// the table without calling again.
        /// </summary>
        public Dictionary<int, ConfigDataGEPlanetDataInfo> GetAllConfigDataGEPlanetDataInfo()
        {
            return m_ConfigDataGEPlanetDataInfoData;
        }

        public ConfigDataGEResPathDataInfo GetConfigDataGEResPathDataInfo(int key)
        {
            if (m_ConfigDataGEResPathDataInfoData.TryGetValue(key, out var value))
            {
                return value;
            }
            return null;
        }

        public Dictionary<int, ConfigDataGEResPathDataInfo> GetAllConfigDataGEResPathDataInfo()
        {
            return m_ConfigDataGEResPathDataInfoData;
        }

        /// <summary>
        /// The same null-on-miss rule applies here. A new table added alongside these should keep
        /// both the null return and the direct dictionary return, so that callers written against
        /// the other getters behave the same.
        /// </summary>
        public ConfigDataGERockyPlanetTemperatureInfo GetConfigDataGERockyPlanetTemperatureInfo(int key)
        {
            if (m_ConfigDataGERockyPlanetTemperatureInfoData.TryGetValue(key, out var value))
            {
                return value;
            }
            return null;
        }

        public Dictionary<int, ConfigDataGERockyPlanetTemperatureInfo> GetAllConfigDataGERockyPlanetTemperatureInfo()
        {
            return m_ConfigDataGERockyPlanetTemperatureInfoData;
        }
    }
}
