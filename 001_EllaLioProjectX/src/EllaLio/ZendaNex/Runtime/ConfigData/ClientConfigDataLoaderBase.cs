using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using EllaLio.ZendaNex.Runtime.Resource;
using UnityEngine;

namespace EllaLio.ZendaNex.Runtime.ConfigData
{
    /// <summary>
    /// Loads config tables from their assets (BytesScriptableObjectMD5, one asset per table, named
    /// after it: "ConfigDataAmmoInfo.asset"). A derived loader names the tables read at start
    /// (GetAllInitLoadConfigDataAssetPath) and registers one reader per table name
    /// (m_deserializFuncDict). Big tables may instead be split into assets loaded on first use:
    /// the index asset LazyLoadConfigDataIndex.asset (JSON text: a list of { "m_configName",
    /// "m_assetName", "m_minKey", "m_maxKey" }) tells which asset holds which keys.
    /// </summary>
    public abstract class ClientConfigDataLoaderBase
    {
        public const string LazyLoadIndexAssetName = "LazyLoadConfigDataIndex";

        public enum LazyLoadConfigAsssetState
        {
            Unload,
            Loaded,
            LoadFailed,
        }

        [Serializable]
        public class LazyLoadConfigAssetInfo
        {
            public string m_configName;
            public string m_assetName;
            public int m_minKey;
            public int m_maxKey;
            [NonSerialized]
            public LazyLoadConfigAsssetState m_state;
        }

        protected GameClientSetting m_gameClientSetting;
        protected string m_configDataAssetPathRoot;

        // Table name -> reader of its asset; the bool tells that the reader runs off the main thread.
        protected Dictionary<string, Action<BytesScriptableObjectMD5, bool>> m_deserializFuncDict =
            new Dictionary<string, Action<BytesScriptableObjectMD5, bool>>();

        // "tablename.bin" (lower case) -> MD5 of the asset read, for the check with the server.
        protected Dictionary<string, string> m_assetMD5Dict = new Dictionary<string, string>();

        // Table name -> its lazily loaded assets.
        protected Dictionary<string, List<LazyLoadConfigAssetInfo>> m_lazyLoadConfigAssetDict =
            new Dictionary<string, List<LazyLoadConfigAssetInfo>>();

        /// <summary>
        /// Raised during StartInitializeFromAsset with the share of the tables read (0..1).
        /// </summary>
        public event Action<float> EventOnLoadingProgress;

        /// <summary>
        /// configDataAssetPathRoot: the folder of the table assets; null or empty takes the one
        /// of the settings.
        /// </summary>
        protected ClientConfigDataLoaderBase(string configDataAssetPathRoot)
        {
            m_gameClientSetting = GameManager.Instance != null ? GameManager.Instance.GameClientSetting : new GameClientSetting();
            m_configDataAssetPathRoot = string.IsNullOrEmpty(configDataAssetPathRoot)
                ? m_gameClientSetting.ConfigDataSetting.GetConfigDataAssetTargetPath()
                : configDataAssetPathRoot;
        }

        protected abstract HashSet<string> GetAllInitLoadConfigDataAssetPath();

        protected abstract void InitDeserializFunc4ConfigData();

        /// <summary>
        /// Starts reading the tables of GetAllInitLoadConfigDataAssetPath one by one; onEnd(true)
        /// once all are read, onEnd(false) at the first that fails. False when it cannot start.
        /// </summary>
        public virtual bool StartInitializeFromAsset(Action<bool> onEnd, out int initLoadDataCount)
        {
            initLoadDataCount = 0;
            if (ResourceManager.Instance == null)
            {
                Debug.LogError("ClientConfigDataLoaderBase.StartInitializeFromAsset fail: no ResourceManager");
                return false;
            }
            m_deserializFuncDict.Clear();
            InitDeserializFunc4ConfigData();
            LoadLazyLoadIndex();

            var pathList = new List<string>(GetAllInitLoadConfigDataAssetPath());
            initLoadDataCount = pathList.Count;
            LoadInitConfigDataAsset(pathList, 0, onEnd);
            return true;
        }

        private void LoadInitConfigDataAsset(List<string> pathList, int index, Action<bool> onEnd)
        {
            if (index >= pathList.Count)
            {
                onEnd(true);
                return;
            }
            ResourceManager.Instance.StartLoadAssetCorutine(pathList[index], (lpath, lasset) =>
            {
                if (!DeserializConfigDataAsset(Path.GetFileNameWithoutExtension(lpath), lasset as BytesScriptableObjectMD5))
                {
                    Debug.LogError(string.Format("ClientConfigDataLoaderBase fail to load config data {0}", lpath));
                    onEnd(false);
                    return;
                }
                ResourceManager.Instance.UnloadAsset(lasset);
                if (EventOnLoadingProgress != null)
                {
                    EventOnLoadingProgress((float)(index + 1) / pathList.Count);
                }
                LoadInitConfigDataAsset(pathList, index + 1, onEnd);
            });
        }

        /// <summary>
        /// Reads one asset with the reader registered for its table. The table name is the asset
        /// name, or for a lazily loaded part the name given.
        /// </summary>
        protected bool DeserializConfigDataAsset(string configName, BytesScriptableObjectMD5 asset, string assetName = null)
        {
            if (asset == null || asset.GetBytes() == null)
            {
                return false;
            }
            Action<BytesScriptableObjectMD5, bool> deserializFunc;
            if (!m_deserializFuncDict.TryGetValue(configName, out deserializFunc))
            {
                Debug.LogError(string.Format("ClientConfigDataLoaderBase no reader for config data {0}", configName));
                return false;
            }
            try
            {
                deserializFunc(asset, false);
            }
            catch (Exception e)
            {
                Debug.LogError(string.Format("ClientConfigDataLoaderBase fail to read config data {0}: {1}", configName, e));
                return false;
            }
            m_assetMD5Dict[string.Format("{0}.bin", assetName ?? configName).ToLower()] = asset.m_MD5;
            return true;
        }

        #region lazy load

        private void LoadLazyLoadIndex()
        {
            m_lazyLoadConfigAssetDict.Clear();
            var path = string.Format("{0}/{1}.asset", m_configDataAssetPathRoot, LazyLoadIndexAssetName);
            var asset = ResourceManager.Instance.LoadAssetSync<BytesScriptableObjectMD5>(path, true);
            if (asset == null)
            {
                return;
            }
            List<LazyLoadConfigAssetInfo> infoList;
            try
            {
                infoList = JsonSerializer.Deserialize<List<LazyLoadConfigAssetInfo>>(asset.GetBytes(),
                    new JsonSerializerOptions { IncludeFields = true });
            }
            catch (JsonException e)
            {
                Debug.LogError(string.Format("ClientConfigDataLoaderBase bad lazy load index: {0}", e.Message));
                return;
            }
            foreach (var info in infoList)
            {
                List<LazyLoadConfigAssetInfo> list;
                if (!m_lazyLoadConfigAssetDict.TryGetValue(info.m_configName, out list))
                {
                    list = new List<LazyLoadConfigAssetInfo>();
                    m_lazyLoadConfigAssetDict.Add(info.m_configName, list);
                }
                list.Add(info);
            }
        }

        /// <summary>
        /// The asset of the table that holds key; null when none does.
        /// </summary>
        protected string GetLazyLoadConfigAssetNameByKey(string configName, int key)
        {
            List<LazyLoadConfigAssetInfo> list;
            if (!m_lazyLoadConfigAssetDict.TryGetValue(configName, out list))
            {
                return null;
            }
            foreach (var info in list)
            {
                if (key >= info.m_minKey && key <= info.m_maxKey)
                {
                    return info.m_assetName;
                }
            }
            return null;
        }

        protected LazyLoadConfigAssetInfo GetLazyLoadConfigAssetInfo(string configName, string assetName)
        {
            List<LazyLoadConfigAssetInfo> list;
            if (!m_lazyLoadConfigAssetDict.TryGetValue(configName, out list))
            {
                return null;
            }
            return list.Find((info) => info.m_assetName == assetName);
        }

        /// <summary>
        /// Reads the part of a table held by assetName, once; true when it is (or was) read.
        /// </summary>
        protected bool LoadLazyLoadConfigDataAsset(string configName, string assetName)
        {
            var info = GetLazyLoadConfigAssetInfo(configName, assetName);
            if (info == null)
            {
                return false;
            }
            if (info.m_state == LazyLoadConfigAsssetState.Loaded)
            {
                return true;
            }
            var path = string.Format("{0}/{1}.asset", m_configDataAssetPathRoot, assetName);
            var asset = ResourceManager.Instance.LoadAssetSync<BytesScriptableObjectMD5>(path);
            var ret = DeserializConfigDataAsset(configName, asset, assetName);
            info.m_state = ret ? LazyLoadConfigAsssetState.Loaded : LazyLoadConfigAsssetState.LoadFailed;
            if (asset != null)
            {
                ResourceManager.Instance.UnloadAsset(asset);
            }
            return ret;
        }

        #endregion
    }
}
