/*
 * Gives read access to a run of configuration tables, each held in an int-keyed dictionary field
 * of the loader. Each table gets up to three readers that share that one field: a single-row
 * lookup that returns null when the id is absent, a method that hands back the dictionary object
 * itself, and an iterator that yields its values as untyped objects. None of these methods fills
 * or changes a table, so their results depend on what the fields hold when they are called. The
 * iterators read the dictionary lazily, so they see its contents at the moment they are
 * enumerated.
 */
using System.Collections;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.ConfigData;

namespace EllaLio.ConfigData
{
    public partial class ClientConfigDataLoader : ClientConfigDataLoaderBase, IConfigDataLoader
    {
        /// <summary>
        /// As an iterator method, this returns at once without touching the dictionary. The loop
        /// below first runs when the caller starts a foreach, and each new enumeration of the
        /// result reads the values again.
        /// </summary>
        public IEnumerable GetAllConfigDataNpcScriptDailogInfoEx()
        {
            // Walks the live Values view, not a snapshot. If rows are added or removed between two
            // steps of the caller's loop, the Dictionary enumerator throws
            // InvalidOperationException on the next step.
            foreach (var value in m_ConfigDataNpcScriptDailogInfoData.Values)
            {
                yield return value;
            }
        }

        /// <summary>
        /// Returns the row stored under key, or null when the table has no such id. Example: if the
        /// table holds ids 10 and 20, a call with 20 gives that row and a call with 15 gives null.
        /// </summary>
        public ConfigDataNpcScriptParamInfo GetConfigDataNpcScriptParamInfo(int key)
        {
            ConfigDataNpcScriptParamInfo value;
            // TryGetValue hashes the key once and reports a miss through its bool result. Indexing
            // with [] instead would throw KeyNotFoundException for an absent id.
            if (m_ConfigDataNpcScriptParamInfoData.TryGetValue(key, out value))
            {
                return value;
            }
            // Null is the only not-found signal, so callers must test the result before reading
            // members from it.
            return null;
        }

        /// <summary>
        /// Hands out the loader's own dictionary rather than a copy. An Add or Remove made by the
        /// caller therefore changes what every later lookup on this table sees.
        /// </summary>
        public Dictionary<int, ConfigDataNpcScriptParamInfo> GetAllConfigDataNpcScriptParamInfo()
        {
            return m_ConfigDataNpcScriptParamInfoData;
        }

        /// <summary>
        /// The non-generic IEnumerable types each yielded row as object, so callers cast it back to
        /// ConfigDataNpcScriptParamInfo. Unlike the dictionary getter, this result gives no way to
        /// modify the table.
        /// </summary>
        public IEnumerable GetAllConfigDataNpcScriptParamInfoEx()
        {
            foreach (var value in m_ConfigDataNpcScriptParamInfoData.Values)
            {
                yield return value;
            }
        }

        /// <summary>
        /// Any int is a valid argument, zero and negative values included. An id with no row yields
        /// null instead of an exception.
        /// </summary>
        public ConfigDataNpcShipAIInfo GetConfigDataNpcShipAIInfo(int key)
        {
            ConfigDataNpcShipAIInfo value;
            if (m_ConfigDataNpcShipAIInfoData.TryGetValue(key, out value))
            {
                return value;
            }
            return null;
        }

        /// <summary>
        /// The returned object is the field itself, so enumerating it while other code edits this
        /// table fails the same way as enumerating the field directly.
        /// </summary>
        public Dictionary<int, ConfigDataNpcShipAIInfo> GetAllConfigDataNpcShipAIInfo()
        {
            return m_ConfigDataNpcShipAIInfoData;
        }

        public IEnumerable GetAllConfigDataNpcShipAIInfoEx()
        {
            // Values come out in the dictionary's internal order, and the Dictionary contract does
            // not tie that order to the keys. Sort by id in the caller if order matters.
            foreach (var value in m_ConfigDataNpcShipAIInfoData.Values)
            {
                yield return value;
            }
        }

        /// <summary>
        /// Returns null both when the id is absent and when the id maps to a null entry, because
        /// only the out value is passed on, not TryGetValue's bool.
        /// </summary>
        public ConfigDataNpcShipInfo GetConfigDataNpcShipInfo(int key)
        {
            ConfigDataNpcShipInfo value;
            if (m_ConfigDataNpcShipInfoData.TryGetValue(key, out value))
            {
                return value;
            }
            return null;
        }

        public Dictionary<int, ConfigDataNpcShipInfo> GetAllConfigDataNpcShipInfo()
        {
            // Count on this dictionary gives the number of rows in the table, and its Keys are
            // exactly the ids the single-row getter will find.
            return m_ConfigDataNpcShipInfoData;
        }

        public IEnumerable GetAllConfigDataNpcShipInfoEx()
        {
            // An empty table makes this loop run zero times, so the caller's foreach simply ends
            // without receiving anything.
            foreach (var value in m_ConfigDataNpcShipInfoData.Values)
            {
                yield return value;
            }
        }

        public ConfigDataNpcShipTemplateInfo GetConfigDataNpcShipTemplateInfo(int key)
        {
            ConfigDataNpcShipTemplateInfo value;
            // On a miss, TryGetValue sets value to null, the default for a reference type. The
            // explicit return null below means the result does not rely on that default.
            if (m_ConfigDataNpcShipTemplateInfoData.TryGetValue(key, out value))
            {
                return value;
            }
            return null;
        }

        public Dictionary<int, ConfigDataNpcShipTemplateInfo> GetAllConfigDataNpcShipTemplateInfo()
        {
            return m_ConfigDataNpcShipTemplateInfoData;
        }

        public IEnumerable GetAllConfigDataNpcShipTemplateInfoEx()
        {
            // Each call creates a fresh iterator object. Enumerating one result twice also reads
            // the table twice, so the second pass reflects any changes made in between.
            foreach (var value in m_ConfigDataNpcShipTemplateInfoData.Values)
            {
                yield return value;
            }
        }

        /// <summary>
        /// Example: on a table whose ids are 1, 2 and 4, a call with 3 finds no entry and returns
        /// null, while a call with 4 returns the stored row object.
        /// </summary>
        public ConfigDataNpcShopItemCategoryInfo GetConfigDataNpcShopItemCategoryInfo(int key)
        {
            ConfigDataNpcShopItemCategoryInfo value;
            if (m_ConfigDataNpcShopItemCategoryInfoData.TryGetValue(key, out value))
            {
                return value;
            }
            return null;
        }

        public Dictionary<int, ConfigDataNpcShopItemCategoryInfo> GetAllConfigDataNpcShopItemCategoryInfo()
        {
            return m_ConfigDataNpcShopItemCategoryInfoData;
        }

        public IEnumerable GetAllConfigDataNpcShopItemCategoryInfoEx()
        {
            foreach (var value in m_ConfigDataNpcShopItemCategoryInfoData.Values)
            {
                yield return value;
            }
        }

        /// <summary>
        /// Returns the stored instance itself, so changes to its fields made through the result are
        /// seen by every later lookup of the same id.
        /// </summary>
        public ConfigDataNpcShopItemInfo GetConfigDataNpcShopItemInfo(int key)
        {
            ConfigDataNpcShopItemInfo value;
            if (m_ConfigDataNpcShopItemInfoData.TryGetValue(key, out value))
            {
                return value;
            }
            return null;
        }

        public Dictionary<int, ConfigDataNpcShopItemInfo> GetAllConfigDataNpcShopItemInfo()
        {
            // A foreach over this gives KeyValuePair entries carrying both id and row. The
            // matching Ex iterator yields rows only, without their ids.
            return m_ConfigDataNpcShopItemInfoData;
        }

        public IEnumerable GetAllConfigDataNpcShopItemInfoEx()
        {
            // If the caller's foreach stops early, this iterator ends and disposes the dictionary
            // enumerator it holds. A caller that takes only the first row reads only one entry.
            foreach (var value in m_ConfigDataNpcShopItemInfoData.Values)
            {
                yield return value;
            }
        }

        public ConfigDataNpcShopItemListInfo GetConfigDataNpcShopItemListInfo(int key)
        {
            ConfigDataNpcShopItemListInfo value;
            if (m_ConfigDataNpcShopItemListInfoData.TryGetValue(key, out value))
            {
                return value;
            }
            return null;
        }

        public Dictionary<int, ConfigDataNpcShopItemListInfo> GetAllConfigDataNpcShopItemListInfo()
        {
            return m_ConfigDataNpcShopItemListInfoData;
        }

        public IEnumerable GetAllConfigDataNpcShopItemListInfoEx()
        {
            foreach (var value in m_ConfigDataNpcShopItemListInfoData.Values)
            {
                yield return value;
            }
        }

        public ConfigDataNpcShopItemSaleCountInfo GetConfigDataNpcShopItemSaleCountInfo(int key)
        {
            ConfigDataNpcShopItemSaleCountInfo value;
            // Ids are matched exactly with int equality, with no nearest-id fallback. An absent id
            // yields null even when neighbouring ids exist.
            if (m_ConfigDataNpcShopItemSaleCountInfoData.TryGetValue(key, out value))
            {
                return value;
            }
            return null;
        }

        public Dictionary<int, ConfigDataNpcShopItemSaleCountInfo> GetAllConfigDataNpcShopItemSaleCountInfo()
        {
            return m_ConfigDataNpcShopItemSaleCountInfoData;
        }

        public IEnumerable GetAllConfigDataNpcShopItemSaleCountInfoEx()
        {
            foreach (var value in m_ConfigDataNpcShopItemSaleCountInfoData.Values)
            {
                yield return value;
            }
        }

        public ConfigDataNpcShopItemTypeInfo GetConfigDataNpcShopItemTypeInfo(int key)
        {
            ConfigDataNpcShopItemTypeInfo value;
            // Dictionary allows many concurrent readers only while no thread writes to it. This
            // lookup takes no lock, so a write from another thread during a read is unsafe.
            if (m_ConfigDataNpcShopItemTypeInfoData.TryGetValue(key, out value))
            {
                return value;
            }
            return null;
        }

        public Dictionary<int, ConfigDataNpcShopItemTypeInfo> GetAllConfigDataNpcShopItemTypeInfo()
        {
            return m_ConfigDataNpcShopItemTypeInfoData;
        }

        public IEnumerable GetAllConfigDataNpcShopItemTypeInfoEx()
        {
            foreach (var value in m_ConfigDataNpcShopItemTypeInfoData.Values)
            {
                yield return value;
            }
        }

        public ConfigDataNpcTalkerInfo GetConfigDataNpcTalkerInfo(int key)
        {
            ConfigDataNpcTalkerInfo value;
            if (m_ConfigDataNpcTalkerInfoData.TryGetValue(key, out value))
            {
                return value;
            }
            return null;
        }

        /// <summary>
        /// Repeated calls return the same object instance for as long as the field keeps the same
        /// dictionary, so reference equality holds between their results.
        /// </summary>
        public Dictionary<int, ConfigDataNpcTalkerInfo> GetAllConfigDataNpcTalkerInfo()
        {
            return m_ConfigDataNpcTalkerInfoData;
        }

        public IEnumerable GetAllConfigDataNpcTalkerInfoEx()
        {
            // No filtering happens here. Every entry in the table is yielded exactly once per
            // enumeration, including any entry whose value is null.
            foreach (var value in m_ConfigDataNpcTalkerInfoData.Values)
            {
                yield return value;
            }
        }

        public ConfigDataNpcTalkerResInfo GetConfigDataNpcTalkerResInfo(int key)
        {
            ConfigDataNpcTalkerResInfo value;
            if (m_ConfigDataNpcTalkerResInfoData.TryGetValue(key, out value))
            {
                return value;
            }
            return null;
        }

        public Dictionary<int, ConfigDataNpcTalkerResInfo> GetAllConfigDataNpcTalkerResInfo()
        {
            return m_ConfigDataNpcTalkerResInfoData;
        }

        public IEnumerable GetAllConfigDataNpcTalkerResInfoEx()
        {
            foreach (var value in m_ConfigDataNpcTalkerResInfoData.Values)
            {
                yield return value;
            }
        }

        public ConfigDataNpcTalkerTemplateInfo GetConfigDataNpcTalkerTemplateInfo(int key)
        {
            ConfigDataNpcTalkerTemplateInfo value;
            if (m_ConfigDataNpcTalkerTemplateInfoData.TryGetValue(key, out value))
            {
                return value;
            }
            return null;
        }

        public Dictionary<int, ConfigDataNpcTalkerTemplateInfo> GetAllConfigDataNpcTalkerTemplateInfo()
        {
            return m_ConfigDataNpcTalkerTemplateInfoData;
        }

        public IEnumerable GetAllConfigDataNpcTalkerTemplateInfoEx()
        {
            foreach (var value in m_ConfigDataNpcTalkerTemplateInfoData.Values)
            {
                yield return value;
            }
        }

        public ConfigDataPassiveSkillInfo GetConfigDataPassiveSkillInfo(int key)
        {
            ConfigDataPassiveSkillInfo value;
            // TryGetValue uses hashing, so on average the lookup takes about the same time however
            // many rows the table holds.
            if (m_ConfigDataPassiveSkillInfoData.TryGetValue(key, out value))
            {
                return value;
            }
            return null;
        }

        public Dictionary<int, ConfigDataPassiveSkillInfo> GetAllConfigDataPassiveSkillInfo()
        {
            return m_ConfigDataPassiveSkillInfoData;
        }

        public IEnumerable GetAllConfigDataPassiveSkillInfoEx()
        {
            foreach (var value in m_ConfigDataPassiveSkillInfoData.Values)
            {
                yield return value;
            }
        }

        public ConfigDataPassiveSkillLevelInfo GetConfigDataPassiveSkillLevelInfo(int key)
        {
            ConfigDataPassiveSkillLevelInfo value;
            if (m_ConfigDataPassiveSkillLevelInfoData.TryGetValue(key, out value))
            {
                return value;
            }
            return null;
        }

        public Dictionary<int, ConfigDataPassiveSkillLevelInfo> GetAllConfigDataPassiveSkillLevelInfo()
        {
            return m_ConfigDataPassiveSkillLevelInfoData;
        }

        public IEnumerable GetAllConfigDataPassiveSkillLevelInfoEx()
        {
            // Each MoveNext on the caller's side runs this loop by one step and yields one value.
            // The iterator never materialises a list of its own.
            foreach (var value in m_ConfigDataPassiveSkillLevelInfoData.Values)
            {
                yield return value;
            }
        }

        public ConfigDataPassiveSkillTypeInfo GetConfigDataPassiveSkillTypeInfo(int key)
        {
            ConfigDataPassiveSkillTypeInfo value;
            if (m_ConfigDataPassiveSkillTypeInfoData.TryGetValue(key, out value))
            {
                return value;
            }
            return null;
        }

        public Dictionary<int, ConfigDataPassiveSkillTypeInfo> GetAllConfigDataPassiveSkillTypeInfo()
        {
            return m_ConfigDataPassiveSkillTypeInfoData;
        }

        public IEnumerable GetAllConfigDataPassiveSkillTypeInfoEx()
        {
            foreach (var value in m_ConfigDataPassiveSkillTypeInfoData.Values)
            {
                yield return value;
            }
        }

        public ConfigDataPersonalTradeItemTypeInfo GetConfigDataPersonalTradeItemTypeInfo(int key)
        {
            ConfigDataPersonalTradeItemTypeInfo value;
            // Example: with a table holding ids 5 and 9, a call with 9 enters the branch and
            // returns at once, while a call with 6 skips it and falls through to null.
            if (m_ConfigDataPersonalTradeItemTypeInfoData.TryGetValue(key, out value))
            {
                return value;
            }
            return null;
        }

        public Dictionary<int, ConfigDataPersonalTradeItemTypeInfo> GetAllConfigDataPersonalTradeItemTypeInfo()
        {
            return m_ConfigDataPersonalTradeItemTypeInfoData;
        }

        public IEnumerable GetAllConfigDataPersonalTradeItemTypeInfoEx()
        {
            foreach (var value in m_ConfigDataPersonalTradeItemTypeInfoData.Values)
            {
                yield return value;
            }
        }

        public ConfigDataPlanetLikeBuildingInfo GetConfigDataPlanetLikeBuildingInfo(int key)
        {
            ConfigDataPlanetLikeBuildingInfo value;
            if (m_ConfigDataPlanetLikeBuildingInfoData.TryGetValue(key, out value))
            {
                return value;
            }
            return null;
        }

        public Dictionary<int, ConfigDataPlanetLikeBuildingInfo> GetAllConfigDataPlanetLikeBuildingInfo()
        {
            return m_ConfigDataPlanetLikeBuildingInfoData;
        }

        public IEnumerable GetAllConfigDataPlanetLikeBuildingInfoEx()
        {
            foreach (var value in m_ConfigDataPlanetLikeBuildingInfoData.Values)
            {
                yield return value;
            }
        }

        public ConfigDataPlayerRegionInfo GetConfigDataPlayerRegionInfo(int key)
        {
            ConfigDataPlayerRegionInfo value;
            if (m_ConfigDataPlayerRegionInfoData.TryGetValue(key, out value))
            {
                return value;
            }
            return null;
        }

        public Dictionary<int, ConfigDataPlayerRegionInfo> GetAllConfigDataPlayerRegionInfo()
        {
            // Since the result is typed as Dictionary, callers can also use ContainsKey or
            // TryGetValue on it directly, with the same hash lookup as the single-row getter.
            return m_ConfigDataPlayerRegionInfoData;
        }

        public IEnumerable GetAllConfigDataPlayerRegionInfoEx()
        {
            foreach (var value in m_ConfigDataPlayerRegionInfoData.Values)
            {
                yield return value;
            }
        }

        public ConfigDataPlayerSpaceShipListInfo GetConfigDataPlayerSpaceShipListInfo(int key)
        {
            ConfigDataPlayerSpaceShipListInfo value;
            if (m_ConfigDataPlayerSpaceShipListInfoData.TryGetValue(key, out value))
            {
                return value;
            }
            return null;
        }

        public Dictionary<int, ConfigDataPlayerSpaceShipListInfo> GetAllConfigDataPlayerSpaceShipListInfo()
        {
            return m_ConfigDataPlayerSpaceShipListInfoData;
        }

        public IEnumerable GetAllConfigDataPlayerSpaceShipListInfoEx()
        {
            foreach (var value in m_ConfigDataPlayerSpaceShipListInfoData.Values)
            {
                yield return value;
            }
        }

        public ConfigDataPlayerStoreItemListInfo GetConfigDataPlayerStoreItemListInfo(int key)
        {
            ConfigDataPlayerStoreItemListInfo value;
            // Reading a member of the result without a null check throws NullReferenceException
            // when the id is missing from this table.
            if (m_ConfigDataPlayerStoreItemListInfoData.TryGetValue(key, out value))
            {
                return value;
            }
            return null;
        }

        public Dictionary<int, ConfigDataPlayerStoreItemListInfo> GetAllConfigDataPlayerStoreItemListInfo()
        {
            return m_ConfigDataPlayerStoreItemListInfoData;
        }

        public IEnumerable GetAllConfigDataPlayerStoreItemListInfoEx()
        {
            foreach (var value in m_ConfigDataPlayerStoreItemListInfoData.Values)
            {
                yield return value;
            }
        }

        public ConfigDataPoliceMonterTeamInfo GetConfigDataPoliceMonterTeamInfo(int key)
        {
            ConfigDataPoliceMonterTeamInfo value;
            if (m_ConfigDataPoliceMonterTeamInfoData.TryGetValue(key, out value))
            {
                return value;
            }
            return null;
        }

        public Dictionary<int, ConfigDataPoliceMonterTeamInfo> GetAllConfigDataPoliceMonterTeamInfo()
        {
            return m_ConfigDataPoliceMonterTeamInfoData;
        }

        public IEnumerable GetAllConfigDataPoliceMonterTeamInfoEx()
        {
            foreach (var value in m_ConfigDataPoliceMonterTeamInfoData.Values)
            {
                yield return value;
            }
        }

        public ConfigDataPredefineGuildBenefitsInfo GetConfigDataPredefineGuildBenefitsInfo(int key)
        {
            ConfigDataPredefineGuildBenefitsInfo value;
            // TryGetValue does not throw for an int key. A missing id takes the fall-through path
            // to null rather than an exception.
            if (m_ConfigDataPredefineGuildBenefitsInfoData.TryGetValue(key, out value))
            {
                return value;
            }
            return null;
        }

        public Dictionary<int, ConfigDataPredefineGuildBenefitsInfo> GetAllConfigDataPredefineGuildBenefitsInfo()
        {
            return m_ConfigDataPredefineGuildBenefitsInfoData;
        }

        public IEnumerable GetAllConfigDataPredefineGuildBenefitsInfoEx()
        {
            foreach (var value in m_ConfigDataPredefineGuildBenefitsInfoData.Values)
            {
                yield return value;
            }
        }

        public ConfigDataPredefineGuildMomentsInfo GetConfigDataPredefineGuildMomentsInfo(int key)
        {
            ConfigDataPredefineGuildMomentsInfo value;
            // Example: with moment ids 1 to 5 stored, key 6 skips the branch and reaches return
            // null, while key 2 returns its row from inside the branch.
            if (m_ConfigDataPredefineGuildMomentsInfoData.TryGetValue(key, out value))
            {
                return value;
            }
            return null;
        }
    }
}
