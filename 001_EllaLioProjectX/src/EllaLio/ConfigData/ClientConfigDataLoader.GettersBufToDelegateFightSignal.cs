/*
 * Gives read access to loaded configuration tables, each held in an int-keyed dictionary field on
 * the loader. Each row type has up to three accessors. A GetAll getter returns the whole
 * dictionary. An Ex variant calls that getter and returns its Values as a non-generic IEnumerable.
 * Every table except the ConfigDataBufEffectInfo one also has a single-row lookup that returns
 * null when the key is absent. These methods only read the m_...Data fields and never assign them,
 * so the tables must be filled before any getter is called; while a field is null, GetAll returns
 * null and the Ex and single-row getters throw NullReferenceException.
 */
using System.Collections.Generic;
using UnityEngine;
namespace EllaLio.ConfigData
{
    public partial class ClientConfigDataLoader
        : global::EllaLio.ZendaNex.Runtime.ConfigData
        .ClientConfigDataLoaderBase,
        IConfigDataLoader
    {
        #region 代码生成

    #region Data

        // ConfigDataBufEffectInfo
        public System.Collections.Generic.Dictionary<int, ConfigDataBufEffectInfo>
                GetAllConfigDataBufEffectInfo()
        {
          // Hands back the field's own dictionary reference, not a copy, so an Add or Remove made
          // by a caller changes the table that every later getter call sees.
          return m_ConfigDataBufEffectInfoData;
        }
        /// <summary>
        /// Declared as non-generic IEnumerable, so each item comes out typed as object and has to
        /// be cast to ConfigDataBufEffectInfo before its members can be read.
        /// </summary>
        public System.Collections.IEnumerable
                GetAllConfigDataBufEffectInfoEx()
        {
          // Goes through GetAllConfigDataBufEffectInfo rather than the field, so both accessors
          // share one source. Values is a live view, so adding or removing entries while it is
          // being enumerated makes the enumerator throw InvalidOperationException.
          return GetAllConfigDataBufEffectInfo().Values;
        }

        // ConfigDataBufInfo
        public System.Collections.Generic.Dictionary<int, ConfigDataBufInfo>
                GetAllConfigDataBufInfo()
        {
          return m_ConfigDataBufInfoData;
        }
        public System.Collections.IEnumerable
                GetAllConfigDataBufInfoEx()
        {
          return GetAllConfigDataBufInfo().Values;
        }
        /// <summary>
        /// This table has a single-row getter, unlike the ConfigDataBufEffectInfo table above. It
        /// reads m_ConfigDataBufInfoData directly instead of going through GetAllConfigDataBufInfo.
        /// </summary>
        public ConfigDataBufInfo GetConfigDataBufInfo(int key)
        {
          // Left unassigned because TryGetValue always writes its out argument: the stored row on
          // a hit, or null (the default for a class) on a miss.
          ConfigDataBufInfo ret;
          // Worked case: with rows stored under keys 1 and 5, key 5 takes the true branch and
          // returns that row, while key 7 skips it and falls through to return null.
          if (m_ConfigDataBufInfoData
            .TryGetValue(key, out ret))
          {
            return ret;
          }
          // A missing key yields null instead of the KeyNotFoundException the dictionary indexer
          // would throw, so callers must check the result for null.
          return null;
        }

        // ConfigDataCameraShakeLevelConfig
        public System.Collections.Generic.Dictionary<int, ConfigDataCameraShakeLevelConfig>
                GetAllConfigDataCameraShakeLevelConfig()
        {
          return m_ConfigDataCameraShakeLevelConfigData;
        }
        public System.Collections.IEnumerable
                GetAllConfigDataCameraShakeLevelConfigEx()
        {
          // Values drops the keys. A caller that needs each row's key should enumerate
          // GetAllConfigDataCameraShakeLevelConfig() itself, whose items are KeyValuePair<int,
          // ConfigDataCameraShakeLevelConfig>.
          return GetAllConfigDataCameraShakeLevelConfig().Values;
        }
        public ConfigDataCameraShakeLevelConfig GetConfigDataCameraShakeLevelConfig(int key)
        {
          ConfigDataCameraShakeLevelConfig ret;
          // Any int is a valid key here, including 0 and negative values. Such keys are looked up
          // like any other and give null only if no row was stored under them.
          if (m_ConfigDataCameraShakeLevelConfigData
            .TryGetValue(key, out ret))
          {
            return ret;
          }
          return null;
        }

        // ConfigDataCameraShakeSourceTypeInfo
        public System.Collections.Generic.Dictionary<int, ConfigDataCameraShakeSourceTypeInfo>
                GetAllConfigDataCameraShakeSourceTypeInfo()
        {
          return m_ConfigDataCameraShakeSourceTypeInfoData;
        }
        public System.Collections.IEnumerable
                GetAllConfigDataCameraShakeSourceTypeInfoEx()
        {
          return GetAllConfigDataCameraShakeSourceTypeInfo().Values;
        }
        public ConfigDataCameraShakeSourceTypeInfo GetConfigDataCameraShakeSourceTypeInfo(int key)
        {
          ConfigDataCameraShakeSourceTypeInfo ret;
          if (m_ConfigDataCameraShakeSourceTypeInfoData
            .TryGetValue(key, out ret))
          {
            return ret;
          }
          return null;
        }

        // ConfigDataChapterBranchQuestInfo
        public System.Collections.Generic.Dictionary<int, ConfigDataChapterBranchQuestInfo>
                GetAllConfigDataChapterBranchQuestInfo()
        {
          return m_ConfigDataChapterBranchQuestInfoData;
        }
        public System.Collections.IEnumerable
                GetAllConfigDataChapterBranchQuestInfoEx()
        {
          // Each call fetches the dictionary again and returns its current Values, so rows stored
          // after an earlier call still show up in later enumerations.
          return GetAllConfigDataChapterBranchQuestInfo().Values;
        }
        public ConfigDataChapterBranchQuestInfo GetConfigDataChapterBranchQuestInfo(int key)
        {
          ConfigDataChapterBranchQuestInfo ret;
          if (m_ConfigDataChapterBranchQuestInfoData
            .TryGetValue(key, out ret))
          {
            // The returned row is the instance held in the table, so setting its members changes
            // what every later lookup with the same key returns.
            return ret;
          }
          return null;
        }

        // ConfigDataCharChipInfo
        public System.Collections.Generic.Dictionary<int, ConfigDataCharChipInfo>
                GetAllConfigDataCharChipInfo()
        {
          return m_ConfigDataCharChipInfoData;
        }
        public System.Collections.IEnumerable
                GetAllConfigDataCharChipInfoEx()
        {
          // With an empty dictionary this enumeration simply yields nothing; it throws only while
          // the table field is null.
          return GetAllConfigDataCharChipInfo().Values;
        }
        public ConfigDataCharChipInfo GetConfigDataCharChipInfo(int key)
        {
          ConfigDataCharChipInfo ret;
          // Costs one hash lookup on average, so fetching a known key this way is cheaper than
          // scanning GetAllConfigDataCharChipInfoEx for a matching row.
          if (m_ConfigDataCharChipInfoData
            .TryGetValue(key, out ret))
          {
            return ret;
          }
          return null;
        }

        // ConfigDataCharChipRandomBufPoolInfo
        public System.Collections.Generic.Dictionary<int, ConfigDataCharChipRandomBufPoolInfo>
                GetAllConfigDataCharChipRandomBufPoolInfo()
        {
          return m_ConfigDataCharChipRandomBufPoolInfoData;
        }
        public System.Collections.IEnumerable
                GetAllConfigDataCharChipRandomBufPoolInfoEx()
        {
          // Non-generic IEnumerable carries no Count, so counting rows through it means walking
          // all of them. GetAllConfigDataCharChipRandomBufPoolInfo().Count reads the count
          // directly.
          return GetAllConfigDataCharChipRandomBufPoolInfo().Values;
        }
        public ConfigDataCharChipRandomBufPoolInfo GetConfigDataCharChipRandomBufPoolInfo(int key)
        {
          ConfigDataCharChipRandomBufPoolInfo ret;
          if (m_ConfigDataCharChipRandomBufPoolInfoData
            .TryGetValue(key, out ret))
          {
            return ret;
          }
          return null;
        }

        // ConfigDataCharChipSlotInfo
        public System.Collections.Generic.Dictionary<int, ConfigDataCharChipSlotInfo>
                GetAllConfigDataCharChipSlotInfo()
        {
          // While m_ConfigDataCharChipSlotInfoData is still null, this returns null without error.
          // The failure then surfaces later, at the Ex or single-row getter.
          return m_ConfigDataCharChipSlotInfoData;
        }
        public System.Collections.IEnumerable
                GetAllConfigDataCharChipSlotInfoEx()
        {
          return GetAllConfigDataCharChipSlotInfo().Values;
        }
        public ConfigDataCharChipSlotInfo GetConfigDataCharChipSlotInfo(int key)
        {
          ConfigDataCharChipSlotInfo ret;
          if (m_ConfigDataCharChipSlotInfoData
            .TryGetValue(key, out ret))
          {
            return ret;
          }
          return null;
        }

        // ConfigDataCharChipSuitInfo
        public System.Collections.Generic.Dictionary<int, ConfigDataCharChipSuitInfo>
                GetAllConfigDataCharChipSuitInfo()
        {
          return m_ConfigDataCharChipSuitInfoData;
        }
        public System.Collections.IEnumerable
                GetAllConfigDataCharChipSuitInfoEx()
        {
          // LINQ operators need a typed sequence, so this result must go through
          // Cast<ConfigDataCharChipSuitInfo>() before Where or Select. The dictionary's own
          // generic Values avoids that step.
          return GetAllConfigDataCharChipSuitInfo().Values;
        }
        public ConfigDataCharChipSuitInfo GetConfigDataCharChipSuitInfo(int key)
        {
          ConfigDataCharChipSuitInfo ret;
          if (m_ConfigDataCharChipSuitInfoData
            .TryGetValue(key, out ret))
          {
            return ret;
          }
          return null;
        }

        // ConfigDataCharLevelInfo
        public System.Collections.Generic.Dictionary<int, ConfigDataCharLevelInfo>
                GetAllConfigDataCharLevelInfo()
        {
          return m_ConfigDataCharLevelInfoData;
        }
        public System.Collections.IEnumerable
                GetAllConfigDataCharLevelInfoEx()
        {
          // Dictionary promises no enumeration order, so walking these values need not visit keys
          // 1, 2, 3 in that order. Sort by key when order matters.
          return GetAllConfigDataCharLevelInfo().Values;
        }
        public ConfigDataCharLevelInfo GetConfigDataCharLevelInfo(int key)
        {
          ConfigDataCharLevelInfo ret;
          // A key with no row, such as one past the highest stored key, returns null. No fallback
          // to the nearest stored row takes place.
          if (m_ConfigDataCharLevelInfoData
            .TryGetValue(key, out ret))
          {
            return ret;
          }
          return null;
        }

        // ConfigDataCharProfessionInfo
        public System.Collections.Generic.Dictionary<int, ConfigDataCharProfessionInfo>
                GetAllConfigDataCharProfessionInfo()
        {
          return m_ConfigDataCharProfessionInfoData;
        }
        public System.Collections.IEnumerable
                GetAllConfigDataCharProfessionInfoEx()
        {
          // A foreach with a typed loop variable over this result inserts an explicit cast on each
          // item. The cast succeeds here because every value has the table's row type.
          return GetAllConfigDataCharProfessionInfo().Values;
        }
        public ConfigDataCharProfessionInfo GetConfigDataCharProfessionInfo(int key)
        {
          ConfigDataCharProfessionInfo ret;
          if (m_ConfigDataCharProfessionInfoData
            .TryGetValue(key, out ret))
          {
            return ret;
          }
          return null;
        }

        // ConfigDataCharRangeInfo
        public System.Collections.Generic.Dictionary<int, ConfigDataCharRangeInfo>
                GetAllConfigDataCharRangeInfo()
        {
          return m_ConfigDataCharRangeInfoData;
        }
        public System.Collections.IEnumerable
                GetAllConfigDataCharRangeInfoEx()
        {
          return GetAllConfigDataCharRangeInfo().Values;
        }
        public ConfigDataCharRangeInfo GetConfigDataCharRangeInfo(int key)
        {
          ConfigDataCharRangeInfo ret;
          if (m_ConfigDataCharRangeInfoData
            .TryGetValue(key, out ret))
          {
            return ret;
          }
          return null;
        }

        // ConfigDataCommonFuncNpcTalkerSelectInfo
        public System.Collections.Generic.Dictionary<int, ConfigDataCommonFuncNpcTalkerSelectInfo>
                GetAllConfigDataCommonFuncNpcTalkerSelectInfo()
        {
          return m_ConfigDataCommonFuncNpcTalkerSelectInfoData;
        }
        public System.Collections.IEnumerable
                GetAllConfigDataCommonFuncNpcTalkerSelectInfoEx()
        {
          return GetAllConfigDataCommonFuncNpcTalkerSelectInfo().Values;
        }
        public ConfigDataCommonFuncNpcTalkerSelectInfo GetConfigDataCommonFuncNpcTalkerSelectInfo(int key)
        {
          ConfigDataCommonFuncNpcTalkerSelectInfo ret;
          if (m_ConfigDataCommonFuncNpcTalkerSelectInfoData
            .TryGetValue(key, out ret))
          {
            return ret;
          }
          return null;
        }

        // ConfigDataConfigableConst
        public System.Collections.Generic.Dictionary<int, ConfigDataConfigableConst>
                GetAllConfigDataConfigableConst()
        {
          // ContainsKey on this dictionary tells an absent key from a present one without relying
          // on the null that the single-row getter returns on a miss.
          return m_ConfigDataConfigableConstData;
        }
        public System.Collections.IEnumerable
                GetAllConfigDataConfigableConstEx()
        {
          return GetAllConfigDataConfigableConst().Values;
        }
        public ConfigDataConfigableConst GetConfigDataConfigableConst(int key)
        {
          ConfigDataConfigableConst ret;
          if (m_ConfigDataConfigableConstData
            .TryGetValue(key, out ret))
          {
            return ret;
          }
          return null;
        }

        // ConfigDataConfigIDRangeInfo
        public System.Collections.Generic.Dictionary<int, ConfigDataConfigIDRangeInfo>
                GetAllConfigDataConfigIDRangeInfo()
        {
          return m_ConfigDataConfigIDRangeInfoData;
        }
        public System.Collections.IEnumerable
                GetAllConfigDataConfigIDRangeInfoEx()
        {
          return GetAllConfigDataConfigIDRangeInfo().Values;
        }
        public ConfigDataConfigIDRangeInfo GetConfigDataConfigIDRangeInfo(int key)
        {
          ConfigDataConfigIDRangeInfo ret;
          if (m_ConfigDataConfigIDRangeInfoData
            .TryGetValue(key, out ret))
          {
            return ret;
          }
          return null;
        }

        // ConfigDataConstellationFeatsPoolInfo
        public System.Collections.Generic.Dictionary<int, ConfigDataConstellationFeatsPoolInfo>
                GetAllConfigDataConstellationFeatsPoolInfo()
        {
          return m_ConfigDataConstellationFeatsPoolInfoData;
        }
        public System.Collections.IEnumerable
                GetAllConfigDataConstellationFeatsPoolInfoEx()
        {
          // Hands out the collection object itself rather than a snapshot. A caller holding it
          // sees later changes to the same dictionary, but not a different dictionary assigned to
          // the field afterwards.
          return GetAllConfigDataConstellationFeatsPoolInfo().Values;
        }
        public ConfigDataConstellationFeatsPoolInfo GetConfigDataConstellationFeatsPoolInfo(int key)
        {
          ConfigDataConstellationFeatsPoolInfo ret;
          if (m_ConfigDataConstellationFeatsPoolInfoData
            .TryGetValue(key, out ret))
          {
            return ret;
          }
          return null;
        }

        // ConfigDataConstellationInfo
        public System.Collections.Generic.Dictionary<int, ConfigDataConstellationInfo>
                GetAllConfigDataConstellationInfo()
        {
          return m_ConfigDataConstellationInfoData;
        }
        public System.Collections.IEnumerable
                GetAllConfigDataConstellationInfoEx()
        {
          return GetAllConfigDataConstellationInfo().Values;
        }
        public ConfigDataConstellationInfo GetConfigDataConstellationInfo(int key)
        {
          ConfigDataConstellationInfo ret;
          if (m_ConfigDataConstellationInfoData
            .TryGetValue(key, out ret))
          {
            return ret;
          }
          return null;
        }

        // ConfigDataCrackBoxInfo
        public System.Collections.Generic.Dictionary<int, ConfigDataCrackBoxInfo>
                GetAllConfigDataCrackBoxInfo()
        {
          return m_ConfigDataCrackBoxInfoData;
        }
        public System.Collections.IEnumerable
                GetAllConfigDataCrackBoxInfoEx()
        {
          return GetAllConfigDataCrackBoxInfo().Values;
        }
        public ConfigDataCrackBoxInfo GetConfigDataCrackBoxInfo(int key)
        {
          ConfigDataCrackBoxInfo ret;
          if (m_ConfigDataCrackBoxInfoData
            .TryGetValue(key, out ret))
          {
            return ret;
          }
          return null;
        }

        // ConfigDataCriminalLevelInfo
        public System.Collections.Generic.Dictionary<int, ConfigDataCriminalLevelInfo>
                GetAllConfigDataCriminalLevelInfo()
        {
          return m_ConfigDataCriminalLevelInfoData;
        }
        public System.Collections.IEnumerable
                GetAllConfigDataCriminalLevelInfoEx()
        {
          return GetAllConfigDataCriminalLevelInfo().Values;
        }
        public ConfigDataCriminalLevelInfo GetConfigDataCriminalLevelInfo(int key)
        {
          ConfigDataCriminalLevelInfo ret;
          if (m_ConfigDataCriminalLevelInfoData
            .TryGetValue(key, out ret))
          {
            return ret;
          }
          return null;
        }

        // ConfigDataCurrencyInfo
        public System.Collections.Generic.Dictionary<int, ConfigDataCurrencyInfo>
                GetAllConfigDataCurrencyInfo()
        {
          // Several threads may read this dictionary at once only while nothing writes to it;
          // Dictionary gives no guarantee for reads that overlap a write.
          return m_ConfigDataCurrencyInfoData;
        }
        public System.Collections.IEnumerable
                GetAllConfigDataCurrencyInfoEx()
        {
          return GetAllConfigDataCurrencyInfo().Values;
        }
        public ConfigDataCurrencyInfo GetConfigDataCurrencyInfo(int key)
        {
          ConfigDataCurrencyInfo ret;
          if (m_ConfigDataCurrencyInfoData
            .TryGetValue(key, out ret))
          {
            return ret;
          }
          return null;
        }

        // ConfigDataCutInfo
        public System.Collections.Generic.Dictionary<int, ConfigDataCutInfo>
                GetAllConfigDataCutInfo()
        {
          return m_ConfigDataCutInfoData;
        }
        public System.Collections.IEnumerable
                GetAllConfigDataCutInfoEx()
        {
          return GetAllConfigDataCutInfo().Values;
        }
        public ConfigDataCutInfo GetConfigDataCutInfo(int key)
        {
          ConfigDataCutInfo ret;
          // A dictionary cannot hold duplicate keys, so each key maps to at most one row, and that
          // row is the one returned.
          if (m_ConfigDataCutInfoData
            .TryGetValue(key, out ret))
          {
            return ret;
          }
          return null;
        }

        // ConfigDataCutTextInfo
        public System.Collections.Generic.Dictionary<int, ConfigDataCutTextInfo>
                GetAllConfigDataCutTextInfo()
        {
          return m_ConfigDataCutTextInfoData;
        }
        public System.Collections.IEnumerable
                GetAllConfigDataCutTextInfoEx()
        {
          return GetAllConfigDataCutTextInfo().Values;
        }
        public ConfigDataCutTextInfo GetConfigDataCutTextInfo(int key)
        {
          ConfigDataCutTextInfo ret;
          if (m_ConfigDataCutTextInfoData
            .TryGetValue(key, out ret))
          {
            return ret;
          }
          return null;
        }

        // ConfigDataDamageResistInfo
        public System.Collections.Generic.Dictionary<int, ConfigDataDamageResistInfo>
                GetAllConfigDataDamageResistInfo()
        {
          return m_ConfigDataDamageResistInfoData;
        }
        public System.Collections.IEnumerable
                GetAllConfigDataDamageResistInfoEx()
        {
          return GetAllConfigDataDamageResistInfo().Values;
        }
        public ConfigDataDamageResistInfo GetConfigDataDamageResistInfo(int key)
        {
          ConfigDataDamageResistInfo ret;
          // If a null value was stored under a key, TryGetValue returns true and the method still
          // returns null. A null result alone cannot tell a stored null from an absent key.
          if (m_ConfigDataDamageResistInfoData
            .TryGetValue(key, out ret))
          {
            return ret;
          }
          return null;
        }

        // ConfigDataDelegateFightSignalPoolInfo
        public System.Collections.Generic.Dictionary<int, ConfigDataDelegateFightSignalPoolInfo>
                GetAllConfigDataDelegateFightSignalPoolInfo()
        {
          return m_ConfigDataDelegateFightSignalPoolInfoData;
        }
        public System.Collections.IEnumerable
                GetAllConfigDataDelegateFightSignalPoolInfoEx()
        {
          return GetAllConfigDataDelegateFightSignalPoolInfo().Values;
        }
        /// <summary>
        /// Like every single-row getter here, it reads the same field that its GetAll getter
        /// returns. Pointing the two at different fields would make lookups and enumerations of one
        /// table disagree.
        /// </summary>
        public ConfigDataDelegateFightSignalPoolInfo GetConfigDataDelegateFightSignalPoolInfo(int key)
        {
          ConfigDataDelegateFightSignalPoolInfo ret;
          if (m_ConfigDataDelegateFightSignalPoolInfoData
            .TryGetValue(key, out ret))
          {
            return ret;
          }
          return null;
        }
    #endregion

        #endregion
    }

}
