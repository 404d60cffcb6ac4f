/*
 * Keeps one in-memory table per config type, from ship types through super weapons. Each table is
 * a Dictionary from an Int32 id to a config object, and each has three ways to read it. The
 * single-row getter does one TryGetValue and returns null for an absent id, so an empty table
 * answers every id with null instead of throwing. The GetAll getter returns the dictionary itself,
 * so callers see later changes and can make their own. The Ex variant is a lazy iterator that
 * yields only the values, untyped, each time it is enumerated.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace EllaLio.ConfigData
{
    public partial class ClientConfigDataLoader : EllaLio.ZendaNex.Runtime.ConfigData.ClientConfigDataLoaderBase, IConfigDataLoader
    {
        /// <summary>
        /// Every table in this loader follows the same pattern: a dictionary keyed by the numeric
        /// config id, plus three accessors. Each dictionary is created with the loader, empty until
        /// its table is read.
        /// </summary>
        System.Collections.Generic.Dictionary<Int32, ConfigDataShipTypeInfo> m_ConfigDataShipTypeInfoData = new System.Collections.Generic.Dictionary<Int32, ConfigDataShipTypeInfo>();

        /// <summary>
        /// Returns the ship type row for key, or null when key is absent. For example, if the table
        /// holds ids 1001 and 1002, key 1001 yields that row and key 7 yields null, with no
        /// exception thrown.
        /// </summary>
        public ConfigDataShipTypeInfo GetConfigDataShipTypeInfo(Int32 key)
        {
            // Receives the value from TryGetValue; on a miss the dictionary sets it to default,
            // which is null for this reference type.
            ConfigDataShipTypeInfo configObj;
            // One hash probe both tests and fetches. This avoids a separate ContainsKey call plus
            // the indexer, and also avoids the KeyNotFoundException the indexer throws for an
            // unknown id.
            if (m_ConfigDataShipTypeInfoData.TryGetValue(key, out configObj))
                return configObj;
            // Reached for any id not in the table, including every id while the table is still
            // empty. Callers must check for null before using the result.
            return null;
        }

        /// <summary>
        /// Returns the loader's own dictionary object, not a copy. An Add or Remove made through
        /// this reference changes what GetConfigDataShipTypeInfo returns afterwards.
        /// </summary>
        public System.Collections.Generic.Dictionary<Int32, ConfigDataShipTypeInfo> GetAllConfigDataShipTypeInfo()
        {
            return m_ConfigDataShipTypeInfoData;
        }

        /// <summary>
        /// Iterator method: nothing runs until the caller starts enumerating. Each foreach over the
        /// result walks the dictionary again from the start and sees its contents at that moment.
        /// </summary>
        public System.Collections.IEnumerable GetAllConfigDataShipTypeInfoEx()
        {
            // Changing a Dictionary while it is being enumerated makes the next step throw
            // InvalidOperationException. The table must therefore not change during a walk of this
            // sequence.
            foreach (var configObj in m_ConfigDataShipTypeInfoData)
            {
                // Only the value of each key/value pair is yielded, and the id is dropped. Because
                // the return type is the non-generic IEnumerable, each item arrives typed as
                // object and must be cast to ConfigDataShipTypeInfo.
                yield return configObj.Value;
            }
            yield break;
        }

        /// <summary>
        /// Signal table keyed by id.
        /// </summary>
        System.Collections.Generic.Dictionary<Int32, ConfigDataSignalInfo> m_ConfigDataSignalInfoData = new System.Collections.Generic.Dictionary<Int32, ConfigDataSignalInfo>();

        /// <summary>
        /// Same single-probe lookup against the signal table. Key 5 in a table holding ids 5 and 6
        /// returns the id-5 row, and any absent key returns null.
        /// </summary>
        public ConfigDataSignalInfo GetConfigDataSignalInfo(Int32 key)
        {
            ConfigDataSignalInfo configObj;
            // The out variable is read only when TryGetValue reports a hit.
            if (m_ConfigDataSignalInfoData.TryGetValue(key, out configObj))
                return configObj;
            return null;
        }

        /// <summary>
        /// The returned dictionary is the live signal table. Its Count gives the number of rows
        /// currently held and is 0 while the table is empty.
        /// </summary>
        public System.Collections.Generic.Dictionary<Int32, ConfigDataSignalInfo> GetAllConfigDataSignalInfo()
        {
            return m_ConfigDataSignalInfoData;
        }

        /// <summary>
        /// Yields values in the dictionary's enumeration order, which the Dictionary type does not
        /// define as ascending id order. Callers that need sorted output must sort it themselves.
        /// </summary>
        public System.Collections.IEnumerable GetAllConfigDataSignalInfoEx()
        {
            foreach (var configObj in m_ConfigDataSignalInfoData)
            {
                yield return configObj.Value;
            }
            yield break;
        }

        /// <summary>
        /// Simple-object table keyed by id.
        /// </summary>
        System.Collections.Generic.Dictionary<Int32, ConfigDataSimpleObjectInfo> m_ConfigDataSimpleObjectInfoData = new System.Collections.Generic.Dictionary<Int32, ConfigDataSimpleObjectInfo>();

        /// <summary>
        /// Returns null both for an unknown id and for any lookup made while the table has no rows,
        /// so null alone does not tell the caller which case occurred.
        /// </summary>
        public ConfigDataSimpleObjectInfo GetConfigDataSimpleObjectInfo(Int32 key)
        {
            ConfigDataSimpleObjectInfo configObj;
            if (m_ConfigDataSimpleObjectInfoData.TryGetValue(key, out configObj))
                return configObj;
            return null;
        }

        /// <summary>
        /// Because this is the field itself, replacing entries through it affects every other
        /// reader of the simple-object table in this loader.
        /// </summary>
        public System.Collections.Generic.Dictionary<Int32, ConfigDataSimpleObjectInfo> GetAllConfigDataSimpleObjectInfo()
        {
            return m_ConfigDataSimpleObjectInfoData;
        }

        /// <summary>
        /// For an empty table the iterator finishes on the first MoveNext and yields nothing.
        /// </summary>
        public System.Collections.IEnumerable GetAllConfigDataSimpleObjectInfoEx()
        {
            foreach (var configObj in m_ConfigDataSimpleObjectInfoData)
            {
                yield return configObj.Value;
            }
            yield break;
        }

        /// <summary>
        /// Camera table keyed by id.
        /// </summary>
        System.Collections.Generic.Dictionary<Int32, ConfigDataSimpleProgramCamera> m_ConfigDataSimpleProgramCameraData = new System.Collections.Generic.Dictionary<Int32, ConfigDataSimpleProgramCamera>();

        /// <summary>
        /// Key values are used as given, so zero or negative ids are looked up like any other and
        /// miss unless a row was stored under them.
        /// </summary>
        public ConfigDataSimpleProgramCamera GetConfigDataSimpleProgramCamera(Int32 key)
        {
            ConfigDataSimpleProgramCamera configObj;
            if (m_ConfigDataSimpleProgramCameraData.TryGetValue(key, out configObj))
                return configObj;
            return null;
        }

        /// <summary>
        /// Typed access to the camera rows. Unlike the Ex form, items here keep their
        /// ConfigDataSimpleProgramCamera type and their ids.
        /// </summary>
        public System.Collections.Generic.Dictionary<Int32, ConfigDataSimpleProgramCamera> GetAllConfigDataSimpleProgramCamera()
        {
            return m_ConfigDataSimpleProgramCameraData;
        }

        /// <summary>
        /// Each call returns a new iterator object, so enumerating the result twice walks the
        /// camera table twice.
        /// </summary>
        public System.Collections.IEnumerable GetAllConfigDataSimpleProgramCameraEx()
        {
            foreach (var configObj in m_ConfigDataSimpleProgramCameraData)
            {
                yield return configObj.Value;
            }
            yield break;
        }

        /// <summary>
        /// Delegate-mission pool count table keyed by id.
        /// </summary>
        System.Collections.Generic.Dictionary<Int32, ConfigDataSolarSystemDelegateMissionPoolCountInfo> m_ConfigDataSolarSystemDelegateMissionPoolCountInfoData = new System.Collections.Generic.Dictionary<Int32, ConfigDataSolarSystemDelegateMissionPoolCountInfo>();

        /// <summary>
        /// Lookup is by exact id. A Dictionary holds at most one entry per key, so there is never a
        /// choice between duplicate rows.
        /// </summary>
        public ConfigDataSolarSystemDelegateMissionPoolCountInfo GetConfigDataSolarSystemDelegateMissionPoolCountInfo(Int32 key)
        {
            ConfigDataSolarSystemDelegateMissionPoolCountInfo configObj;
            if (m_ConfigDataSolarSystemDelegateMissionPoolCountInfoData.TryGetValue(key, out configObj))
                return configObj;
            return null;
        }

        /// <summary>
        /// Returns the same dictionary instance on every call; two results compared with
        /// ReferenceEquals are equal.
        /// </summary>
        public System.Collections.Generic.Dictionary<Int32, ConfigDataSolarSystemDelegateMissionPoolCountInfo> GetAllConfigDataSolarSystemDelegateMissionPoolCountInfo()
        {
            return m_ConfigDataSolarSystemDelegateMissionPoolCountInfoData;
        }

        /// <summary>
        /// The foreach inside this iterator starts only when the caller first calls MoveNext, not
        /// when this method returns.
        /// </summary>
        public System.Collections.IEnumerable GetAllConfigDataSolarSystemDelegateMissionPoolCountInfoEx()
        {
            foreach (var configObj in m_ConfigDataSolarSystemDelegateMissionPoolCountInfoData)
            {
                yield return configObj.Value;
            }
            yield break;
        }

        /// <summary>
        /// Flourish level table keyed by id.
        /// </summary>
        System.Collections.Generic.Dictionary<Int32, ConfigDataSolarSystemFlourishLevelInfo> m_ConfigDataSolarSystemFlourishLevelInfoData = new System.Collections.Generic.Dictionary<Int32, ConfigDataSolarSystemFlourishLevelInfo>();

        /// <summary>
        /// A null result means the flourish level id has no row in the table. It is not an error
        /// signal from the lookup itself.
        /// </summary>
        public ConfigDataSolarSystemFlourishLevelInfo GetConfigDataSolarSystemFlourishLevelInfo(Int32 key)
        {
            ConfigDataSolarSystemFlourishLevelInfo configObj;
            if (m_ConfigDataSolarSystemFlourishLevelInfoData.TryGetValue(key, out configObj))
                return configObj;
            return null;
        }

        /// <summary>
        /// Gives both ids and rows of the flourish level table, for callers that need the id
        /// alongside each row.
        /// </summary>
        public System.Collections.Generic.Dictionary<Int32, ConfigDataSolarSystemFlourishLevelInfo> GetAllConfigDataSolarSystemFlourishLevelInfo()
        {
            return m_ConfigDataSolarSystemFlourishLevelInfoData;
        }

        /// <summary>
        /// Items of a non-generic IEnumerable are not type-checked by the compiler. Casting them to
        /// a different config type fails only at run time.
        /// </summary>
        public System.Collections.IEnumerable GetAllConfigDataSolarSystemFlourishLevelInfoEx()
        {
            foreach (var configObj in m_ConfigDataSolarSystemFlourishLevelInfoData)
            {
                yield return configObj.Value;
            }
            yield break;
        }

        /// <summary>
        /// Guild output table keyed by id.
        /// </summary>
        System.Collections.Generic.Dictionary<Int32, ConfigDataSolarSystemGuildMinrealOutputInfo> m_ConfigDataSolarSystemGuildMinrealOutputInfoData = new System.Collections.Generic.Dictionary<Int32, ConfigDataSolarSystemGuildMinrealOutputInfo>();

        /// <summary>
        /// Exact match only: for a table holding ids 10, 20 and 30, key 20 returns its row and key
        /// 25 returns null. No nearest-id search is done.
        /// </summary>
        public ConfigDataSolarSystemGuildMinrealOutputInfo GetConfigDataSolarSystemGuildMinrealOutputInfo(Int32 key)
        {
            ConfigDataSolarSystemGuildMinrealOutputInfo configObj;
            if (m_ConfigDataSolarSystemGuildMinrealOutputInfoData.TryGetValue(key, out configObj))
                return configObj;
            return null;
        }

        public System.Collections.Generic.Dictionary<Int32, ConfigDataSolarSystemGuildMinrealOutputInfo> GetAllConfigDataSolarSystemGuildMinrealOutputInfo()
        {
            return m_ConfigDataSolarSystemGuildMinrealOutputInfoData;
        }

        /// <summary>
        /// Values come out one per stored id, so the sequence length equals the dictionary's Count
        /// at the time of the walk.
        /// </summary>
        public System.Collections.IEnumerable GetAllConfigDataSolarSystemGuildMinrealOutputInfoEx()
        {
            foreach (var configObj in m_ConfigDataSolarSystemGuildMinrealOutputInfoData)
            {
                yield return configObj.Value;
            }
            yield break;
        }

        /// <summary>
        /// Initial pool count table keyed by id.
        /// </summary>
        System.Collections.Generic.Dictionary<Int32, ConfigDataSolarSystemPoolCountInitInfo> m_ConfigDataSolarSystemPoolCountInitInfoData = new System.Collections.Generic.Dictionary<Int32, ConfigDataSolarSystemPoolCountInitInfo>();

        /// <summary>
        /// The lookup costs one hash probe regardless of how many rows the table holds.
        /// </summary>
        public ConfigDataSolarSystemPoolCountInitInfo GetConfigDataSolarSystemPoolCountInitInfo(Int32 key)
        {
            ConfigDataSolarSystemPoolCountInitInfo configObj;
            if (m_ConfigDataSolarSystemPoolCountInitInfoData.TryGetValue(key, out configObj))
                return configObj;
            return null;
        }

        public System.Collections.Generic.Dictionary<Int32, ConfigDataSolarSystemPoolCountInitInfo> GetAllConfigDataSolarSystemPoolCountInitInfo()
        {
            return m_ConfigDataSolarSystemPoolCountInitInfoData;
        }

        /// <summary>
        /// The dictionary enumerator is created inside the iterator. An exception for a table
        /// changed mid-walk therefore surfaces in the caller's loop, not at this method call.
        /// </summary>
        public System.Collections.IEnumerable GetAllConfigDataSolarSystemPoolCountInitInfoEx()
        {
            foreach (var configObj in m_ConfigDataSolarSystemPoolCountInitInfoData)
            {
                yield return configObj.Value;
            }
            yield break;
        }

        /// <summary>
        /// Quest pool count table keyed by id.
        /// </summary>
        System.Collections.Generic.Dictionary<Int32, ConfigDataSolarSystemQuestPoolCountInfo> m_ConfigDataSolarSystemQuestPoolCountInfoData = new System.Collections.Generic.Dictionary<Int32, ConfigDataSolarSystemQuestPoolCountInfo>();

        /// <summary>
        /// Follows the same rule as every getter here: present id returns the stored row, absent id
        /// returns null.
        /// </summary>
        public ConfigDataSolarSystemQuestPoolCountInfo GetConfigDataSolarSystemQuestPoolCountInfo(Int32 key)
        {
            ConfigDataSolarSystemQuestPoolCountInfo configObj;
            if (m_ConfigDataSolarSystemQuestPoolCountInfoData.TryGetValue(key, out configObj))
                return configObj;
            return null;
        }

        public System.Collections.Generic.Dictionary<Int32, ConfigDataSolarSystemQuestPoolCountInfo> GetAllConfigDataSolarSystemQuestPoolCountInfo()
        {
            return m_ConfigDataSolarSystemQuestPoolCountInfoData;
        }

        /// <summary>
        /// Lazy and untyped like the other Ex accessors; the yielded objects are
        /// ConfigDataSolarSystemQuestPoolCountInfo instances boxed only as object references.
        /// </summary>
        public System.Collections.IEnumerable GetAllConfigDataSolarSystemQuestPoolCountInfoEx()
        {
            foreach (var configObj in m_ConfigDataSolarSystemQuestPoolCountInfoData)
            {
                yield return configObj.Value;
            }
            yield break;
        }

        /// <summary>
        /// Sound resource table keyed by id.
        /// </summary>
        System.Collections.Generic.Dictionary<Int32, ConfigDataSoundResTable> m_ConfigDataSoundResTableData = new System.Collections.Generic.Dictionary<Int32, ConfigDataSoundResTable>();

        /// <summary>
        /// Returns null for an unknown sound id. Code that uses the result without checking would
        /// throw NullReferenceException at its first member access.
        /// </summary>
        public ConfigDataSoundResTable GetConfigDataSoundResTable(Int32 key)
        {
            ConfigDataSoundResTable configObj;
            if (m_ConfigDataSoundResTableData.TryGetValue(key, out configObj))
                return configObj;
            return null;
        }

        public System.Collections.Generic.Dictionary<Int32, ConfigDataSoundResTable> GetAllConfigDataSoundResTable()
        {
            return m_ConfigDataSoundResTableData;
        }

        /// <summary>
        /// The yielded objects are the stored sound rows themselves, not copies, since only
        /// references are passed out.
        /// </summary>
        public System.Collections.IEnumerable GetAllConfigDataSoundResTableEx()
        {
            foreach (var configObj in m_ConfigDataSoundResTableData)
            {
                yield return configObj.Value;
            }
            yield break;
        }

        /// <summary>
        /// Space ship rows keyed by their Int32 id, read through the three accessors that follow.
        /// </summary>
        System.Collections.Generic.Dictionary<Int32, ConfigDataSpaceShipInfo> m_ConfigDataSpaceShipInfoData = new System.Collections.Generic.Dictionary<Int32, ConfigDataSpaceShipInfo>();

        /// <summary>
        /// The object returned is the same instance held in the dictionary, not a copy. A caller
        /// that changes it changes what later lookups of the same id return.
        /// </summary>
        public ConfigDataSpaceShipInfo GetConfigDataSpaceShipInfo(Int32 key)
        {
            ConfigDataSpaceShipInfo configObj;
            if (m_ConfigDataSpaceShipInfoData.TryGetValue(key, out configObj))
                return configObj;
            return null;
        }

        public System.Collections.Generic.Dictionary<Int32, ConfigDataSpaceShipInfo> GetAllConfigDataSpaceShipInfo()
        {
            return m_ConfigDataSpaceShipInfoData;
        }

        /// <summary>
        /// Walks the space ship table lazily; breaking out of the caller's foreach early stops the
        /// walk without visiting the remaining rows.
        /// </summary>
        public System.Collections.IEnumerable GetAllConfigDataSpaceShipInfoEx()
        {
            foreach (var configObj in m_ConfigDataSpaceShipInfoData)
            {
                yield return configObj.Value;
            }
            yield break;
        }

        /// <summary>
        /// Signal difficulty table keyed by id.
        /// </summary>
        System.Collections.Generic.Dictionary<Int32, ConfigDataSpaceSignalDifficultyInfo> m_ConfigDataSpaceSignalDifficultyInfoData = new System.Collections.Generic.Dictionary<Int32, ConfigDataSpaceSignalDifficultyInfo>();

        /// <summary>
        /// A hit returns the difficulty row stored under key; a miss, including any id while the
        /// table is empty, returns null.
        /// </summary>
        public ConfigDataSpaceSignalDifficultyInfo GetConfigDataSpaceSignalDifficultyInfo(Int32 key)
        {
            ConfigDataSpaceSignalDifficultyInfo configObj;
            if (m_ConfigDataSpaceSignalDifficultyInfoData.TryGetValue(key, out configObj))
                return configObj;
            return null;
        }

        public System.Collections.Generic.Dictionary<Int32, ConfigDataSpaceSignalDifficultyInfo> GetAllConfigDataSpaceSignalDifficultyInfo()
        {
            return m_ConfigDataSpaceSignalDifficultyInfoData;
        }

        /// <summary>
        /// Sequence order follows the dictionary's internal enumeration, not difficulty or id
        /// order.
        /// </summary>
        public System.Collections.IEnumerable GetAllConfigDataSpaceSignalDifficultyInfoEx()
        {
            foreach (var configObj in m_ConfigDataSpaceSignalDifficultyInfoData)
            {
                yield return configObj.Value;
            }
            yield break;
        }

        /// <summary>
        /// Space signal rows keyed by Int32 id, kept apart from the signal table earlier in this
        /// class. Each table has its own dictionary, so an id present in one says nothing about the
        /// other.
        /// </summary>
        System.Collections.Generic.Dictionary<Int32, ConfigDataSpaceSignalInfo> m_ConfigDataSpaceSignalInfoData = new System.Collections.Generic.Dictionary<Int32, ConfigDataSpaceSignalInfo>();

        /// <summary>
        /// Looks only in the space signal dictionary; an id that exists only in the signal table
        /// still returns null here.
        /// </summary>
        public ConfigDataSpaceSignalInfo GetConfigDataSpaceSignalInfo(Int32 key)
        {
            ConfigDataSpaceSignalInfo configObj;
            if (m_ConfigDataSpaceSignalInfoData.TryGetValue(key, out configObj))
                return configObj;
            return null;
        }

        public System.Collections.Generic.Dictionary<Int32, ConfigDataSpaceSignalInfo> GetAllConfigDataSpaceSignalInfo()
        {
            return m_ConfigDataSpaceSignalInfoData;
        }

        /// <summary>
        /// Each enumeration sees the space signal table as it is at that moment; it is not a
        /// snapshot taken when this method was called.
        /// </summary>
        public System.Collections.IEnumerable GetAllConfigDataSpaceSignalInfoEx()
        {
            foreach (var configObj in m_ConfigDataSpaceSignalInfoData)
            {
                yield return configObj.Value;
            }
            yield break;
        }

        /// <summary>
        /// Signal pool table keyed by id.
        /// </summary>
        System.Collections.Generic.Dictionary<Int32, ConfigDataSpaceSignalPoolInfo> m_ConfigDataSpaceSignalPoolInfoData = new System.Collections.Generic.Dictionary<Int32, ConfigDataSpaceSignalPoolInfo>();

        /// <summary>
        /// Single-probe lookup of a signal pool row; null means no row carries that id.
        /// </summary>
        public ConfigDataSpaceSignalPoolInfo GetConfigDataSpaceSignalPoolInfo(Int32 key)
        {
            ConfigDataSpaceSignalPoolInfo configObj;
            if (m_ConfigDataSpaceSignalPoolInfoData.TryGetValue(key, out configObj))
                return configObj;
            return null;
        }

        /// <summary>
        /// Live reference to the signal pool table: a caller's Clear on it would leave every later
        /// GetConfigDataSpaceSignalPoolInfo call returning null.
        /// </summary>
        public System.Collections.Generic.Dictionary<Int32, ConfigDataSpaceSignalPoolInfo> GetAllConfigDataSpaceSignalPoolInfo()
        {
            return m_ConfigDataSpaceSignalPoolInfoData;
        }

        public System.Collections.IEnumerable GetAllConfigDataSpaceSignalPoolInfoEx()
        {
            foreach (var configObj in m_ConfigDataSpaceSignalPoolInfoData)
            {
                yield return configObj.Value;
            }
            yield break;
        }

        /// <summary>
        /// Station shop table keyed by id.
        /// </summary>
        System.Collections.Generic.Dictionary<Int32, ConfigDataSpaceStationNpcShopInfo> m_ConfigDataSpaceStationNpcShopInfoData = new System.Collections.Generic.Dictionary<Int32, ConfigDataSpaceStationNpcShopInfo>();

        /// <summary>
        /// Returns the station shop row for key, or null. For example, with ids 300 and 301 stored,
        /// key 302 gives null.
        /// </summary>
        public ConfigDataSpaceStationNpcShopInfo GetConfigDataSpaceStationNpcShopInfo(Int32 key)
        {
            ConfigDataSpaceStationNpcShopInfo configObj;
            if (m_ConfigDataSpaceStationNpcShopInfoData.TryGetValue(key, out configObj))
                return configObj;
            return null;
        }

        public System.Collections.Generic.Dictionary<Int32, ConfigDataSpaceStationNpcShopInfo> GetAllConfigDataSpaceStationNpcShopInfo()
        {
            return m_ConfigDataSpaceStationNpcShopInfoData;
        }

        /// <summary>
        /// Yields rows only; a caller that also needs the shop id must use
        /// GetAllConfigDataSpaceStationNpcShopInfo instead.
        /// </summary>
        public System.Collections.IEnumerable GetAllConfigDataSpaceStationNpcShopInfoEx()
        {
            foreach (var configObj in m_ConfigDataSpaceStationNpcShopInfoData)
            {
                yield return configObj.Value;
            }
            yield break;
        }

        /// <summary>
        /// Station resource table keyed by id.
        /// </summary>
        System.Collections.Generic.Dictionary<Int32, ConfigDataSpaceStationResInfo> m_ConfigDataSpaceStationResInfoData = new System.Collections.Generic.Dictionary<Int32, ConfigDataSpaceStationResInfo>();

        /// <summary>
        /// Same null-on-miss rule as the other getters, applied to station resource rows.
        /// </summary>
        public ConfigDataSpaceStationResInfo GetConfigDataSpaceStationResInfo(Int32 key)
        {
            ConfigDataSpaceStationResInfo configObj;
            if (m_ConfigDataSpaceStationResInfoData.TryGetValue(key, out configObj))
                return configObj;
            return null;
        }

        public System.Collections.Generic.Dictionary<Int32, ConfigDataSpaceStationResInfo> GetAllConfigDataSpaceStationResInfo()
        {
            return m_ConfigDataSpaceStationResInfoData;
        }

        /// <summary>
        /// Deferred like the other Ex accessors, so rows added before the caller starts enumerating
        /// are included even if added after this call returned.
        /// </summary>
        public System.Collections.IEnumerable GetAllConfigDataSpaceStationResInfoEx()
        {
            foreach (var configObj in m_ConfigDataSpaceStationResInfoData)
            {
                yield return configObj.Value;
            }
            yield break;
        }

        /// <summary>
        /// Station scene table keyed by id.
        /// </summary>
        System.Collections.Generic.Dictionary<Int32, ConfigDataSpaceStationSceneInfo> m_ConfigDataSpaceStationSceneInfoData = new System.Collections.Generic.Dictionary<Int32, ConfigDataSpaceStationSceneInfo>();

        /// <summary>
        /// The station scene lookup does not fall back to any default row. An absent id yields null
        /// and nothing else.
        /// </summary>
        public ConfigDataSpaceStationSceneInfo GetConfigDataSpaceStationSceneInfo(Int32 key)
        {
            ConfigDataSpaceStationSceneInfo configObj;
            if (m_ConfigDataSpaceStationSceneInfoData.TryGetValue(key, out configObj))
                return configObj;
            return null;
        }

        public System.Collections.Generic.Dictionary<Int32, ConfigDataSpaceStationSceneInfo> GetAllConfigDataSpaceStationSceneInfo()
        {
            return m_ConfigDataSpaceStationSceneInfoData;
        }

        /// <summary>
        /// The values are typed as object; callers cast each to ConfigDataSpaceStationSceneInfo
        /// before use.
        /// </summary>
        public System.Collections.IEnumerable GetAllConfigDataSpaceStationSceneInfoEx()
        {
            foreach (var configObj in m_ConfigDataSpaceStationSceneInfoData)
            {
                yield return configObj.Value;
            }
            yield break;
        }

        /// <summary>
        /// Station type table keyed by id.
        /// </summary>
        System.Collections.Generic.Dictionary<Int32, ConfigDataSpaceStationTypeInfo> m_ConfigDataSpaceStationTypeInfoData = new System.Collections.Generic.Dictionary<Int32, ConfigDataSpaceStationTypeInfo>();

        /// <summary>
        /// Returns the station type row stored under key, or null when there is none.
        /// </summary>
        public ConfigDataSpaceStationTypeInfo GetConfigDataSpaceStationTypeInfo(Int32 key)
        {
            ConfigDataSpaceStationTypeInfo configObj;
            if (m_ConfigDataSpaceStationTypeInfoData.TryGetValue(key, out configObj))
                return configObj;
            return null;
        }

        /// <summary>
        /// Shared, not copied: iterating this dictionary while another caller adds a station type
        /// row throws InvalidOperationException on the next step.
        /// </summary>
        public System.Collections.Generic.Dictionary<Int32, ConfigDataSpaceStationTypeInfo> GetAllConfigDataSpaceStationTypeInfo()
        {
            return m_ConfigDataSpaceStationTypeInfoData;
        }

        public System.Collections.IEnumerable GetAllConfigDataSpaceStationTypeInfoEx()
        {
            foreach (var configObj in m_ConfigDataSpaceStationTypeInfoData)
            {
                yield return configObj.Value;
            }
            yield break;
        }

        /// <summary>
        /// Star gate table keyed by id.
        /// </summary>
        System.Collections.Generic.Dictionary<Int32, ConfigDataStarGateInfo> m_ConfigDataStarGateInfoData = new System.Collections.Generic.Dictionary<Int32, ConfigDataStarGateInfo>();

        /// <summary>
        /// Star gate lookup by exact id, one hash probe, null when absent.
        /// </summary>
        public ConfigDataStarGateInfo GetConfigDataStarGateInfo(Int32 key)
        {
            ConfigDataStarGateInfo configObj;
            if (m_ConfigDataStarGateInfoData.TryGetValue(key, out configObj))
                return configObj;
            return null;
        }

        public System.Collections.Generic.Dictionary<Int32, ConfigDataStarGateInfo> GetAllConfigDataStarGateInfo()
        {
            return m_ConfigDataStarGateInfoData;
        }

        /// <summary>
        /// An empty star gate table produces an empty sequence rather than null, so a foreach over
        /// it is always valid.
        /// </summary>
        public System.Collections.IEnumerable GetAllConfigDataStarGateInfoEx()
        {
            foreach (var configObj in m_ConfigDataStarGateInfoData)
            {
                yield return configObj.Value;
            }
            yield break;
        }

        /// <summary>
        /// Star gate scene rows keyed by Int32 id, separate from the star gate table above, so the
        /// two tables may hold different id sets.
        /// </summary>
        System.Collections.Generic.Dictionary<Int32, ConfigDataStarGateSceneInfo> m_ConfigDataStarGateSceneInfoData = new System.Collections.Generic.Dictionary<Int32, ConfigDataStarGateSceneInfo>();

        /// <summary>
        /// Looks only in the star gate scene dictionary; finding a star gate row for the same id
        /// does not make this lookup succeed.
        /// </summary>
        public ConfigDataStarGateSceneInfo GetConfigDataStarGateSceneInfo(Int32 key)
        {
            ConfigDataStarGateSceneInfo configObj;
            if (m_ConfigDataStarGateSceneInfoData.TryGetValue(key, out configObj))
                return configObj;
            return null;
        }

        public System.Collections.Generic.Dictionary<Int32, ConfigDataStarGateSceneInfo> GetAllConfigDataStarGateSceneInfo()
        {
            return m_ConfigDataStarGateSceneInfoData;
        }

        /// <summary>
        /// Lazily yields the star gate scene rows one at a time, as object references.
        /// </summary>
        public System.Collections.IEnumerable GetAllConfigDataStarGateSceneInfoEx()
        {
            foreach (var configObj in m_ConfigDataStarGateSceneInfoData)
            {
                yield return configObj.Value;
            }
            yield break;
        }

        /// <summary>
        /// Same null-on-miss lookup applied to the string table. Code that reads text through the
        /// returned row must handle null for an unknown id.
        /// </summary>
        public ConfigDataStringTable GetConfigDataStringTable(Int32 key)
        {
            ConfigDataStringTable configObj;
            if (m_ConfigDataStringTableData.TryGetValue(key, out configObj))
                return configObj;
            return null;
        }

        /// <summary>
        /// Returns the string table dictionary itself; ContainsKey on it lets a caller test for an
        /// id without fetching the row.
        /// </summary>
        public System.Collections.Generic.Dictionary<Int32, ConfigDataStringTable> GetAllConfigDataStringTable()
        {
            return m_ConfigDataStringTableData;
        }

        /// <summary>
        /// Walks the string table rows lazily; the ids are not part of the sequence.
        /// </summary>
        public System.Collections.IEnumerable GetAllConfigDataStringTableEx()
        {
            foreach (var configObj in m_ConfigDataStringTableData)
            {
                yield return configObj.Value;
            }
            yield break;
        }

        /// <summary>
        /// Sub-rank table keyed by id.
        /// </summary>
        System.Collections.Generic.Dictionary<Int32, ConfigDataSubRankInfo> m_ConfigDataSubRankInfoData = new System.Collections.Generic.Dictionary<Int32, ConfigDataSubRankInfo>();

        /// <summary>
        /// Sub-rank rows are matched by exact id. Asking for id 3 in a table holding only 1, 2 and
        /// 4 returns null, not a neighbouring rank.
        /// </summary>
        public ConfigDataSubRankInfo GetConfigDataSubRankInfo(Int32 key)
        {
            ConfigDataSubRankInfo configObj;
            if (m_ConfigDataSubRankInfoData.TryGetValue(key, out configObj))
                return configObj;
            return null;
        }

        public System.Collections.Generic.Dictionary<Int32, ConfigDataSubRankInfo> GetAllConfigDataSubRankInfo()
        {
            return m_ConfigDataSubRankInfoData;
        }

        /// <summary>
        /// Order of the yielded sub-rank rows is the dictionary's enumeration order, which is not
        /// guaranteed to follow rank ids.
        /// </summary>
        public System.Collections.IEnumerable GetAllConfigDataSubRankInfoEx()
        {
            foreach (var configObj in m_ConfigDataSubRankInfoData)
            {
                yield return configObj.Value;
            }
            yield break;
        }

        /// <summary>
        /// Super weapon table keyed by id.
        /// </summary>
        System.Collections.Generic.Dictionary<Int32, ConfigDataSuperWeaponInfo> m_ConfigDataSuperWeaponInfoData = new System.Collections.Generic.Dictionary<Int32, ConfigDataSuperWeaponInfo>();

        /// <summary>
        /// Returns the super weapon row for key, or null when the id is absent or the table holds
        /// no rows.
        /// </summary>
        public ConfigDataSuperWeaponInfo GetConfigDataSuperWeaponInfo(Int32 key)
        {
            ConfigDataSuperWeaponInfo configObj;
            if (m_ConfigDataSuperWeaponInfoData.TryGetValue(key, out configObj))
                return configObj;
            return null;
        }

        /// <summary>
        /// Live reference to the super weapon table, shared by every caller of this loader.
        /// </summary>
        public System.Collections.Generic.Dictionary<Int32, ConfigDataSuperWeaponInfo> GetAllConfigDataSuperWeaponInfo()
        {
            return m_ConfigDataSuperWeaponInfoData;
        }

        /// <summary>
        /// Untyped, deferred walk over the super weapon rows; each enumeration starts a fresh pass
        /// over the dictionary.
        /// </summary>
        public System.Collections.IEnumerable GetAllConfigDataSuperWeaponInfoEx()
        {
            foreach (var configObj in m_ConfigDataSuperWeaponInfoData)
            {
                yield return configObj.Value;
            }
            yield break;
        }
    }
}
