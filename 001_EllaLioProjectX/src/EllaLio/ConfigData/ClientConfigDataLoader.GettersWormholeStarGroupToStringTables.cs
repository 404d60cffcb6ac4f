/*
 * Int-keyed config tables are exposed here through two access patterns. The WormholeStarGateScene,
 * WormholeStarGroup, Scene3D, SpaceSimpleObject3D, SpaceShip3D, Stargate3D and SpaceStation3D
 * tables are read straight from their dictionaries, with no loading step. The ST, SST and GDBST
 * tables are lazy-loaded: a single-key lookup first resolves the key to an asset name, asks the
 * base loader to load that asset, and only then reads the dictionary. Readiness checks query the
 * asset's load state without loading anything. The Clear methods empty a table's dictionary only.
 */
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime.ConfigData;
using EllaLio.ProjectX.Common;
using System.Collections;
using UnityEngine;

namespace EllaLio.ConfigData
{
	public partial class ClientConfigDataLoader : ClientConfigDataLoaderBase, IConfigDataLoader 
	{
		/// <summary>
		/// Boxes each KeyValuePair as object through a non-generic IEnumerable. The iterator is
		/// deferred, so the dictionary is walked only when the caller enumerates, and changing it
		/// during that walk makes the Dictionary enumerator throw InvalidOperationException.
		/// </summary>
		public IEnumerable GetAllConfigDataWormholeStarGateSceneInfoEx()
		{
			foreach (var kvp in m_ConfigDataWormholeStarGateSceneInfoData)
			{
				yield return kvp;
			}
		}
		/// <summary>
		/// A missing key gives null rather than an exception, so callers must null-check the
		/// result.
		/// </summary>
		public ConfigDataWormholeStarGroupInfo GetConfigDataWormholeStarGroupInfo(int key)
		{
			ConfigDataWormholeStarGroupInfo configData = null;
			// TryGetValue does a single hash lookup and leaves configData null on a miss.
			if(m_ConfigDataWormholeStarGroupInfoData.TryGetValue(key, out configData))
			{
				return configData;
			}
			return null;
		}

        /// <summary>
        /// Returns the field itself, so any Add or Remove by a caller changes what every later
        /// lookup sees.
        /// </summary>
        public Dictionary<int, ConfigDataWormholeStarGroupInfo> GetAllConfigDataWormholeStarGroupInfo()
		{
			return m_ConfigDataWormholeStarGroupInfoData;
		}
		/// <summary>
		/// Same deferred, boxed enumeration as the other Ex methods, here over the star group
		/// table.
		/// </summary>
		public IEnumerable GetAllConfigDataWormholeStarGroupInfoEx()
		{
			foreach (var kvp in m_ConfigDataWormholeStarGroupInfoData)
			{
				yield return kvp;
			}
		}
		/// <summary>
		/// Plain lookup with no loading step; an absent key returns null.
		/// </summary>
		public ConfigDataScene3DInfo GetConfigDataScene3DInfo(int key)
		{
			ConfigDataScene3DInfo configData = null;
			if(m_ConfigDataScene3DInfoData.TryGetValue(key, out configData))
			{
				return configData;
			}
			return null;
		}

        /// <summary>
        /// Hands out the live Scene3D dictionary instance.
        /// </summary>
        public Dictionary<int, ConfigDataScene3DInfo> GetAllConfigDataScene3DInfo()
		{
			return m_ConfigDataScene3DInfoData;
		}
		/// <summary>
		/// Yields KeyValuePair&lt;int, ConfigDataScene3DInfo&gt; entries typed only as object, so
		/// callers must cast each item.
		/// </summary>
		public IEnumerable GetAllConfigDataScene3DInfoEx()
		{
			foreach (var kvp in m_ConfigDataScene3DInfoData)
			{
				yield return kvp;
			}
		}
		/// <summary>
		/// Returns null when the key is absent; nothing is logged on a miss, unlike the lazy-loaded
		/// tables further down.
		/// </summary>
		public ConfigDataSpaceSimpleObject3DInfo GetConfigDataSpaceSimpleObject3DInfo(int key)
		{
			ConfigDataSpaceSimpleObject3DInfo configData = null;
			if(m_ConfigDataSpaceSimpleObject3DInfoData.TryGetValue(key, out configData))
			{
				return configData;
			}
			return null;
		}

        /// <summary>
        /// Returns the same dictionary instance on every call.
        /// </summary>
        public Dictionary<int, ConfigDataSpaceSimpleObject3DInfo> GetAllConfigDataSpaceSimpleObject3DInfo()
		{
			return m_ConfigDataSpaceSimpleObject3DInfoData;
		}
		/// <summary>
		/// Enumeration is deferred until the caller iterates.
		/// </summary>
		public IEnumerable GetAllConfigDataSpaceSimpleObject3DInfoEx()
		{
			foreach (var kvp in m_ConfigDataSpaceSimpleObject3DInfoData)
			{
				yield return kvp;
			}
		}
		/// <summary>
		/// Single TryGetValue lookup; a missing key returns null.
		/// </summary>
		public ConfigDataSpaceShip3DInfo GetConfigDataSpaceShip3DInfo(int key)
		{
			ConfigDataSpaceShip3DInfo configData = null;
			if(m_ConfigDataSpaceShip3DInfoData.TryGetValue(key, out configData))
			{
				return configData;
			}
			return null;
		}

        /// <summary>
        /// Returns the shared instance, so caller mutations are visible to every user of the
        /// loader.
        /// </summary>
        public Dictionary<int, ConfigDataSpaceShip3DInfo> GetAllConfigDataSpaceShip3DInfo()
		{
			return m_ConfigDataSpaceShip3DInfoData;
		}
		/// <summary>
		/// Each item is a boxed KeyValuePair; the key and value must be read after casting.
		/// </summary>
		public IEnumerable GetAllConfigDataSpaceShip3DInfoEx()
		{
			foreach (var kvp in m_ConfigDataSpaceShip3DInfoData)
			{
				yield return kvp;
			}
		}
		/// <summary>
		/// Plain lookup with no logging; null means the key is absent.
		/// </summary>
		public ConfigDataStargate3DInfo GetConfigDataStargate3DInfo(int key)
		{
			ConfigDataStargate3DInfo configData = null;
			if(m_ConfigDataStargate3DInfoData.TryGetValue(key, out configData))
			{
				return configData;
			}
			return null;
		}

        /// <summary>
        /// Returns the field directly, not a copy.
        /// </summary>
        public Dictionary<int, ConfigDataStargate3DInfo> GetAllConfigDataStargate3DInfo()
		{
			return m_ConfigDataStargate3DInfoData;
		}
		/// <summary>
		/// Deferred iterator; it throws if the dictionary changes while the caller is iterating.
		/// </summary>
		public IEnumerable GetAllConfigDataStargate3DInfoEx()
		{
			foreach (var kvp in m_ConfigDataStargate3DInfoData)
			{
				yield return kvp;
			}
		}
		/// <summary>
		/// Returns null for an unknown key.
		/// </summary>
		public ConfigDataSpaceStation3DInfo GetConfigDataSpaceStation3DInfo(int key)
		{
			ConfigDataSpaceStation3DInfo configData = null;
			if(m_ConfigDataSpaceStation3DInfoData.TryGetValue(key, out configData))
			{
				return configData;
			}
			return null;
		}

        /// <summary>
        /// Same live-instance return as the other GetAll methods.
        /// </summary>
        public Dictionary<int, ConfigDataSpaceStation3DInfo> GetAllConfigDataSpaceStation3DInfo()
		{
			return m_ConfigDataSpaceStation3DInfoData;
		}
		/// <summary>
		/// Yields boxed entries of the space station table.
		/// </summary>
		public IEnumerable GetAllConfigDataSpaceStation3DInfoEx()
		{
			foreach (var kvp in m_ConfigDataSpaceStation3DInfoData)
			{
				yield return kvp;
			}
		}
		/// <summary>
		/// Three steps run in order: resolve the key to the name of the asset holding it, load that
		/// asset, then read the dictionary. For example, if the key's index entry names an asset,
		/// and the load returns true, and the dictionary now has the key, its record is returned.
		/// Any other outcome logs an error and returns null.
		/// </summary>
		public ConfigDataST_CN GetConfigDataST_CN(int key)
		{
			// The table name is passed as a literal, and the same literal is used in each call of
			// this method, so the asset name resolves and loads within one table.
			string lazyLoadConfigAssetName = GetLazyLoadConfigAssetNameByKey("ConfigDataST_CN", key);
			// A null or empty name means the key has no entry in the table's index. The method
			// logs and returns before attempting any load.
			if (string.IsNullOrEmpty(lazyLoadConfigAssetName))
			{
				Debug.LogError(string.Format("GetConfigDataST_CN error: ConfigDataST_CN has not data with key:{0}", key));
				return null;
			}

			// Runs on every call, including repeated lookups of the same key.
			bool ret = LoadLazyLoadConfigDataAsset("ConfigDataST_CN", lazyLoadConfigAssetName);
			ConfigDataST_CN configData = null;
			if (ret == true)
			{
				// The dictionary is consulted only after the load reports success.
				if(m_ConfigDataST_CNData.TryGetValue(key, out configData))
				{
					return configData;
				}
			}
			// Reached both when the load fails and when the key is still absent after a successful
			// load, yet the message names a load failure in both cases.
			Debug.LogError(string.Format("GetConfigDataST_CN error:  LoadLazyLoadConfigDataAsset with configAssetName:{0} failed", lazyLoadConfigAssetName));
			return null;
		}

		/// <summary>
		/// Never calls LoadLazyLoadConfigDataAsset, so unlike GetConfigDataST_CN it triggers no
		/// loading and returns the dictionary as it stands.
		/// </summary>
		public Dictionary<int, ConfigDataST_CN> GetAllConfigDataST_CN()
		{
			return m_ConfigDataST_CNData;
		}
		/// <summary>
		/// Enumerates only what the dictionary holds right now; no assets are loaded by iterating.
		/// </summary>
		public IEnumerable GetAllConfigDataST_CNEx()
		{
			foreach (var kvp in m_ConfigDataST_CNData)
			{
				yield return kvp;
			}
		}

		/// <summary>
		/// Reports whether the asset holding this key is loaded, without loading it. It returns
		/// false for an unknown key, for missing asset info, or for any state other than Loaded.
		/// </summary>
		public bool IsConfigDataST_CNReady(int key)
		{
			string lazyLoadConfigAssetName = GetLazyLoadConfigAssetNameByKey("ConfigDataST_CN", key);
			if (string.IsNullOrEmpty(lazyLoadConfigAssetName))
			{
				return false;
			}
			// Looks up the asset info by table and asset name. A null result means no info is
			// recorded for that asset.
			LazyLoadConfigAssetInfo assetInfo = GetLazyLoadConfigAssetInfo("ConfigDataST_CN", lazyLoadConfigAssetName);
			if (assetInfo == null)
			{
				return false;
			}
			// Only the Loaded state counts as ready; every other state value returns false.
			if (assetInfo.m_state != LazyLoadConfigAsssetState.Loaded)
			{
				return false;
			}
			else
			{
				return true;
			}
		}

		/// <summary>
		/// Touches only the dictionary, not the asset-info state read by IsConfigDataST_CNReady, so
		/// that check can still return true after clearing.
		/// </summary>
		public void ClearConfigDataST_CN()
		{
			m_ConfigDataST_CNData.Clear();
		}

		/// <summary>
		/// Same resolve, load and read sequence as GetConfigDataST_CN, using the "ConfigDataST_EN"
		/// table name in all three steps.
		/// </summary>
		public ConfigDataST_EN GetConfigDataST_EN(int key)
		{
			string lazyLoadConfigAssetName = GetLazyLoadConfigAssetNameByKey("ConfigDataST_EN", key);
			if (string.IsNullOrEmpty(lazyLoadConfigAssetName))
			{
				Debug.LogError(string.Format("GetConfigDataST_EN error: ConfigDataST_EN has not data with key:{0}", key));
				return null;
			}

			// A false result skips the dictionary read and goes straight to the error log below.
			bool ret = LoadLazyLoadConfigDataAsset("ConfigDataST_EN", lazyLoadConfigAssetName);
			ConfigDataST_EN configData = null;
			if (ret == true)
			{
				if(m_ConfigDataST_ENData.TryGetValue(key, out configData))
				{
					return configData;
				}
			}
			Debug.LogError(string.Format("GetConfigDataST_EN error:  LoadLazyLoadConfigDataAsset with configAssetName:{0} failed", lazyLoadConfigAssetName));
			return null;
		}

		/// <summary>
		/// Returns the live dictionary without loading, so it can lack entries whose assets were
		/// never loaded through a lookup.
		/// </summary>
		public Dictionary<int, ConfigDataST_EN> GetAllConfigDataST_EN()
		{
			return m_ConfigDataST_ENData;
		}
		public IEnumerable GetAllConfigDataST_ENEx()
		{
			foreach (var kvp in m_ConfigDataST_ENData)
			{
				yield return kvp;
			}
		}

		/// <summary>
		/// Returns false unless a name resolves for the key, asset info exists, and its state is
		/// Loaded.
		/// </summary>
		public bool IsConfigDataST_ENReady(int key)
		{
			string lazyLoadConfigAssetName = GetLazyLoadConfigAssetNameByKey("ConfigDataST_EN", key);
			if (string.IsNullOrEmpty(lazyLoadConfigAssetName))
			{
				return false;
			}
			LazyLoadConfigAssetInfo assetInfo = GetLazyLoadConfigAssetInfo("ConfigDataST_EN", lazyLoadConfigAssetName);
			if (assetInfo == null)
			{
				return false;
			}
			if (assetInfo.m_state != LazyLoadConfigAsssetState.Loaded)
			{
				return false;
			}
			else
			{
				return true;
			}
		}

		/// <summary>
		/// Empties only the English string dictionary; the asset's recorded state is left
		/// unchanged.
		/// </summary>
		public void ClearConfigDataST_EN()
		{
			m_ConfigDataST_ENData.Clear();
		}

		/// <summary>
		/// Same lazy lookup for the TW table; a key missing from the index logs and returns null.
		/// </summary>
		public ConfigDataST_TW GetConfigDataST_TW(int key)
		{
			string lazyLoadConfigAssetName = GetLazyLoadConfigAssetNameByKey("ConfigDataST_TW", key);
			if (string.IsNullOrEmpty(lazyLoadConfigAssetName))
			{
				Debug.LogError(string.Format("GetConfigDataST_TW error: ConfigDataST_TW has not data with key:{0}", key));
				return null;
			}

			bool ret = LoadLazyLoadConfigDataAsset("ConfigDataST_TW", lazyLoadConfigAssetName);
			ConfigDataST_TW configData = null;
			if (ret == true)
			{
				if(m_ConfigDataST_TWData.TryGetValue(key, out configData))
				{
					return configData;
				}
			}
			Debug.LogError(string.Format("GetConfigDataST_TW error:  LoadLazyLoadConfigDataAsset with configAssetName:{0} failed", lazyLoadConfigAssetName));
			return null;
		}

		/// <summary>
		/// No load happens here, unlike the single-key getter.
		/// </summary>
		public Dictionary<int, ConfigDataST_TW> GetAllConfigDataST_TW()
		{
			return m_ConfigDataST_TWData;
		}
		public IEnumerable GetAllConfigDataST_TWEx()
		{
			foreach (var kvp in m_ConfigDataST_TWData)
			{
				yield return kvp;
			}
		}

		/// <summary>
		/// Querying readiness never starts a load, so it is safe to poll.
		/// </summary>
		public bool IsConfigDataST_TWReady(int key)
		{
			string lazyLoadConfigAssetName = GetLazyLoadConfigAssetNameByKey("ConfigDataST_TW", key);
			if (string.IsNullOrEmpty(lazyLoadConfigAssetName))
			{
				return false;
			}
			LazyLoadConfigAssetInfo assetInfo = GetLazyLoadConfigAssetInfo("ConfigDataST_TW", lazyLoadConfigAssetName);
			if (assetInfo == null)
			{
				return false;
			}
			if (assetInfo.m_state != LazyLoadConfigAsssetState.Loaded)
			{
				return false;
			}
			else
			{
				return true;
			}
		}

		/// <summary>
		/// Clears the dictionary only; the readiness check reads asset state and is unaffected.
		/// </summary>
		public void ClearConfigDataST_TW()
		{
			m_ConfigDataST_TWData.Clear();
		}

		/// <summary>
		/// Lazy lookup for SST_CN, following the same step order as the ST getters.
		/// </summary>
		public ConfigDataSST_CN GetConfigDataSST_CN(int key)
		{
			string lazyLoadConfigAssetName = GetLazyLoadConfigAssetNameByKey("ConfigDataSST_CN", key);
			if (string.IsNullOrEmpty(lazyLoadConfigAssetName))
			{
				Debug.LogError(string.Format("GetConfigDataSST_CN error: ConfigDataSST_CN has not data with key:{0}", key));
				return null;
			}

			bool ret = LoadLazyLoadConfigDataAsset("ConfigDataSST_CN", lazyLoadConfigAssetName);
			ConfigDataSST_CN configData = null;
			if (ret == true)
			{
				if(m_ConfigDataSST_CNData.TryGetValue(key, out configData))
				{
					return configData;
				}
			}
			// The load-failure message is logged even when the load succeeded but the key was
			// absent.
			Debug.LogError(string.Format("GetConfigDataSST_CN error:  LoadLazyLoadConfigDataAsset with configAssetName:{0} failed", lazyLoadConfigAssetName));
			return null;
		}

		public Dictionary<int, ConfigDataSST_CN> GetAllConfigDataSST_CN()
		{
			return m_ConfigDataSST_CNData;
		}
		public IEnumerable GetAllConfigDataSST_CNEx()
		{
			foreach (var kvp in m_ConfigDataSST_CNData)
			{
				yield return kvp;
			}
		}

		/// <summary>
		/// Returns false for unknown keys, missing asset info, or any non-Loaded state.
		/// </summary>
		public bool IsConfigDataSST_CNReady(int key)
		{
			string lazyLoadConfigAssetName = GetLazyLoadConfigAssetNameByKey("ConfigDataSST_CN", key);
			if (string.IsNullOrEmpty(lazyLoadConfigAssetName))
			{
				return false;
			}
			LazyLoadConfigAssetInfo assetInfo = GetLazyLoadConfigAssetInfo("ConfigDataSST_CN", lazyLoadConfigAssetName);
			if (assetInfo == null)
			{
				return false;
			}
			if (assetInfo.m_state != LazyLoadConfigAsssetState.Loaded)
			{
				return false;
			}
			else
			{
				return true;
			}
		}

		/// <summary>
		/// Leaves asset-info state as it is.
		/// </summary>
		public void ClearConfigDataSST_CN()
		{
			m_ConfigDataSST_CNData.Clear();
		}

		/// <summary>
		/// Lazy lookup for SST_EN; every path that returns null writes a Debug.LogError first.
		/// </summary>
		public ConfigDataSST_EN GetConfigDataSST_EN(int key)
		{
			string lazyLoadConfigAssetName = GetLazyLoadConfigAssetNameByKey("ConfigDataSST_EN", key);
			if (string.IsNullOrEmpty(lazyLoadConfigAssetName))
			{
				Debug.LogError(string.Format("GetConfigDataSST_EN error: ConfigDataSST_EN has not data with key:{0}", key));
				return null;
			}

			bool ret = LoadLazyLoadConfigDataAsset("ConfigDataSST_EN", lazyLoadConfigAssetName);
			ConfigDataSST_EN configData = null;
			if (ret == true)
			{
				if(m_ConfigDataSST_ENData.TryGetValue(key, out configData))
				{
					return configData;
				}
			}
			Debug.LogError(string.Format("GetConfigDataSST_EN error:  LoadLazyLoadConfigDataAsset with configAssetName:{0} failed", lazyLoadConfigAssetName));
			return null;
		}

		public Dictionary<int, ConfigDataSST_EN> GetAllConfigDataSST_EN()
		{
			return m_ConfigDataSST_ENData;
		}
		public IEnumerable GetAllConfigDataSST_ENEx()
		{
			foreach (var kvp in m_ConfigDataSST_ENData)
			{
				yield return kvp;
			}
		}

		/// <summary>
		/// Reads state only and does not load.
		/// </summary>
		public bool IsConfigDataSST_ENReady(int key)
		{
			string lazyLoadConfigAssetName = GetLazyLoadConfigAssetNameByKey("ConfigDataSST_EN", key);
			if (string.IsNullOrEmpty(lazyLoadConfigAssetName))
			{
				return false;
			}
			LazyLoadConfigAssetInfo assetInfo = GetLazyLoadConfigAssetInfo("ConfigDataSST_EN", lazyLoadConfigAssetName);
			if (assetInfo == null)
			{
				return false;
			}
			if (assetInfo.m_state != LazyLoadConfigAsssetState.Loaded)
			{
				return false;
			}
			else
			{
				return true;
			}
		}

		/// <summary>
		/// Clears entries without changing load state.
		/// </summary>
		public void ClearConfigDataSST_EN()
		{
			m_ConfigDataSST_ENData.Clear();
		}

		/// <summary>
		/// Lazy lookup for SST_TW, following the same three steps.
		/// </summary>
		public ConfigDataSST_TW GetConfigDataSST_TW(int key)
		{
			string lazyLoadConfigAssetName = GetLazyLoadConfigAssetNameByKey("ConfigDataSST_TW", key);
			if (string.IsNullOrEmpty(lazyLoadConfigAssetName))
			{
				Debug.LogError(string.Format("GetConfigDataSST_TW error: ConfigDataSST_TW has not data with key:{0}", key));
				return null;
			}

			bool ret = LoadLazyLoadConfigDataAsset("ConfigDataSST_TW", lazyLoadConfigAssetName);
			ConfigDataSST_TW configData = null;
			if (ret == true)
			{
				if(m_ConfigDataSST_TWData.TryGetValue(key, out configData))
				{
					return configData;
				}
			}
			Debug.LogError(string.Format("GetConfigDataSST_TW error:  LoadLazyLoadConfigDataAsset with configAssetName:{0} failed", lazyLoadConfigAssetName));
			return null;
		}

		public Dictionary<int, ConfigDataSST_TW> GetAllConfigDataSST_TW()
		{
			return m_ConfigDataSST_TWData;
		}
		public IEnumerable GetAllConfigDataSST_TWEx()
		{
			foreach (var kvp in m_ConfigDataSST_TWData)
			{
				yield return kvp;
			}
		}

		/// <summary>
		/// True only when the asset holding the key is in the Loaded state.
		/// </summary>
		public bool IsConfigDataSST_TWReady(int key)
		{
			string lazyLoadConfigAssetName = GetLazyLoadConfigAssetNameByKey("ConfigDataSST_TW", key);
			if (string.IsNullOrEmpty(lazyLoadConfigAssetName))
			{
				return false;
			}
			LazyLoadConfigAssetInfo assetInfo = GetLazyLoadConfigAssetInfo("ConfigDataSST_TW", lazyLoadConfigAssetName);
			if (assetInfo == null)
			{
				return false;
			}
			if (assetInfo.m_state != LazyLoadConfigAsssetState.Loaded)
			{
				return false;
			}
			else
			{
				return true;
			}
		}

		/// <summary>
		/// Empties only the dictionary.
		/// </summary>
		public void ClearConfigDataSST_TW()
		{
			m_ConfigDataSST_TWData.Clear();
		}

		/// <summary>
		/// Lazy lookup for GDBST_CN; a null or empty asset name ends it before any load.
		/// </summary>
		public ConfigDataGDBST_CN GetConfigDataGDBST_CN(int key)
		{
			string lazyLoadConfigAssetName = GetLazyLoadConfigAssetNameByKey("ConfigDataGDBST_CN", key);
			if (string.IsNullOrEmpty(lazyLoadConfigAssetName))
			{
				Debug.LogError(string.Format("GetConfigDataGDBST_CN error: ConfigDataGDBST_CN has not data with key:{0}", key));
				return null;
			}

			bool ret = LoadLazyLoadConfigDataAsset("ConfigDataGDBST_CN", lazyLoadConfigAssetName);
			ConfigDataGDBST_CN configData = null;
			if (ret == true)
			{
				if(m_ConfigDataGDBST_CNData.TryGetValue(key, out configData))
				{
					return configData;
				}
			}
			Debug.LogError(string.Format("GetConfigDataGDBST_CN error:  LoadLazyLoadConfigDataAsset with configAssetName:{0} failed", lazyLoadConfigAssetName));
			return null;
		}

		public Dictionary<int, ConfigDataGDBST_CN> GetAllConfigDataGDBST_CN()
		{
			return m_ConfigDataGDBST_CNData;
		}
		public IEnumerable GetAllConfigDataGDBST_CNEx()
		{
			foreach (var kvp in m_ConfigDataGDBST_CNData)
			{
				yield return kvp;
			}
		}

		/// <summary>
		/// Readiness check for GDBST_CN, with no loading side effect.
		/// </summary>
		public bool IsConfigDataGDBST_CNReady(int key)
		{
			string lazyLoadConfigAssetName = GetLazyLoadConfigAssetNameByKey("ConfigDataGDBST_CN", key);
			if (string.IsNullOrEmpty(lazyLoadConfigAssetName))
			{
				return false;
			}
			LazyLoadConfigAssetInfo assetInfo = GetLazyLoadConfigAssetInfo("ConfigDataGDBST_CN", lazyLoadConfigAssetName);
			if (assetInfo == null)
			{
				return false;
			}
			if (assetInfo.m_state != LazyLoadConfigAsssetState.Loaded)
			{
				return false;
			}
			else
			{
				return true;
			}
		}

		/// <summary>
		/// Only the dictionary is cleared.
		/// </summary>
		public void ClearConfigDataGDBST_CN()
		{
			m_ConfigDataGDBST_CNData.Clear();
		}

		/// <summary>
		/// Lazy lookup for GDBST_EN; this table has no readiness or clear method among these
		/// members.
		/// </summary>
		public ConfigDataGDBST_EN GetConfigDataGDBST_EN(int key)
		{
			string lazyLoadConfigAssetName = GetLazyLoadConfigAssetNameByKey("ConfigDataGDBST_EN", key);
			if (string.IsNullOrEmpty(lazyLoadConfigAssetName))
			{
				Debug.LogError(string.Format("GetConfigDataGDBST_EN error: ConfigDataGDBST_EN has not data with key:{0}", key));
				return null;
			}

			bool ret = LoadLazyLoadConfigDataAsset("ConfigDataGDBST_EN", lazyLoadConfigAssetName);
			ConfigDataGDBST_EN configData = null;
			if (ret == true)
			{
				if(m_ConfigDataGDBST_ENData.TryGetValue(key, out configData))
				{
					return configData;
				}
			}
			Debug.LogError(string.Format("GetConfigDataGDBST_EN error:  LoadLazyLoadConfigDataAsset with configAssetName:{0} failed", lazyLoadConfigAssetName));
			return null;
		}

		/// <summary>
		/// Returns the live dictionary without triggering any load.
		/// </summary>
		public Dictionary<int, ConfigDataGDBST_EN> GetAllConfigDataGDBST_EN()
		{
			return m_ConfigDataGDBST_ENData;
		}
		/// <summary>
		/// Deferred, boxed enumeration over whatever GDBST_EN entries are currently present.
		/// </summary>
		public IEnumerable GetAllConfigDataGDBST_ENEx()
		{
			foreach (var kvp in m_ConfigDataGDBST_ENData)
			{
				yield return kvp;
			}
		}
    }
}
