using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using EllaLio.Utils;
using EllaLio.ZendaNex.Runtime.Tools;
using UnityEngine;
using Object = UnityEngine.Object;

namespace EllaLio.ZendaNex.Runtime.Resource
{
    /// <summary>
    /// Loads the game's assets by their asset path ("Assets/GameProject/..."). In this build the
    /// assets are plain files under StreamingAssets/&lt;AssetFileRoot&gt; (updated ones under the
    /// persistent data path win): a .prefab is a JSON hierarchy (PrefabFileReader), a .asset holds
    /// raw bytes (BytesScriptableObjectMD5), a .png a Texture2D of the size its header gives
    /// ("file.png@Name" is its sprite Name), a .mat a Material, text files become TextAssets.
    /// Loaded assets are cached until UnloadUnusedResourceAll. The start-up steps (streaming assets, bundle data,
    /// pre-update, manifest) build the index of these files and fetch newer ones when the update
    /// server has them.
    /// </summary>
    public class ResourceManager
    {
        public enum RMState
        {
            None,
            Inited,
            StreamingAssetsFilesProcessEnd,
            BundleDataLoadEnd,
            AssetBundlePreUpdateEnd,
            AssetBundleManifestLoadEnd,
        }

        private static ResourceManager m_instance;

        protected RMState m_state = RMState.None;
        protected GameClientSetting.ResourcesSettingDesc m_setting;
        protected TinyCorutineHelper m_corutineHelper = new TinyCorutineHelper();

        protected string m_streamingAssetFileRoot;
        protected string m_persistentAssetFileRoot;
        protected BundleData m_localBundleData;
        protected string m_downloadBundleUrl;
        protected bool m_disableAssetBundleDownload;
        protected bool m_skipAssetBundlePreUpdateing;

        // Lower-case asset path -> file that holds it.
        protected readonly Dictionary<string, string> m_assetFileIndex = new Dictionary<string, string>();
        // Asset path -> loaded asset.
        protected readonly Dictionary<string, Object> m_assetCache = new Dictionary<string, Object>();
        // Asset path -> time (unscaled) until which a reserved asset stays cached.
        protected readonly Dictionary<string, float> m_reserveUntilDict = new Dictionary<string, float>();

        // Splits "file@SubAssetName", the path of an asset that another file holds.
        protected const char SubAssetSeparator = '@';
        protected static readonly byte[] PngSignature = { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A };

        protected long m_preUpdateingTotalBytes;
        protected long m_preUpdateingDownloadedBytes;

        /// <summary>
        /// Raised after each asset that a load coroutine has loaded.
        /// </summary>
        public event Action EventOnAssetLoaded;

        /// <summary>
        /// Raised when the update server holds a release whose basic version differs from the
        /// client's: the client must be installed again.
        /// </summary>
        public event Action EventOnBundleDataVersionMisMatch;

        public static ResourceManager CreateResourceManager()
        {
            if (m_instance == null)
            {
                m_instance = new ResourceManager();
            }
            return m_instance;
        }

        public static ResourceManager Instance
        {
            get { return m_instance; }
        }

        public bool Initlize(GameClientSetting.ResourcesSettingDesc setting)
        {
            m_setting = setting;
            m_disableAssetBundleDownload = setting.DisableAssetBundleDownload;
            m_skipAssetBundlePreUpdateing = setting.SkipAssetBundlePreUpdateing;
            m_downloadBundleUrl = setting.AssetBundleDownloadUrlRoot;
            m_streamingAssetFileRoot = Path.Combine(Application.streamingAssetsPath, setting.AssetFileRoot ?? string.Empty);
            m_persistentAssetFileRoot = Path.Combine(Application.persistentDataPath, setting.AssetFileRoot ?? string.Empty);
            // The files shipped with the player load from the start (the entry screen shows
            // before the manifest step), as the engine's built-in resources do.
            IndexAssetFiles(m_streamingAssetFileRoot);
            m_state = RMState.Inited;
            return true;
        }

        public void Tick()
        {
            m_corutineHelper.Tick();
        }

        public RMState State
        {
            get { return m_state; }
        }

        #region start-up steps

        /// <summary>
        /// Checks the files that StreamingAssetsFileList names are there; a missing one fails the
        /// step. Without a list there is nothing to check.
        /// </summary>
        public IEnumerator StartStreamingAssetsFilesProcessing(Action<bool> onEnd)
        {
            var listPath = Path.Combine(Application.streamingAssetsPath, StreamingAssetsFileList.FileName);
            bool ret = true;
            if (File.Exists(listPath))
            {
                List<StreamingAssetsFileList.ListItem> items;
                if (!TryReadJson(listPath, out items))
                {
                    ret = false;
                }
                else
                {
                    foreach (var item in items)
                    {
                        var path = Path.Combine(Application.streamingAssetsPath, item.m_filePath ?? item.m_bundleName);
                        if (!File.Exists(path))
                        {
                            Debug.LogError(string.Format("ResourceManager streaming assets file missing: {0}", path));
                            ret = false;
                        }
                    }
                }
            }
            if (ret)
            {
                m_state = RMState.StreamingAssetsFilesProcessEnd;
            }
            yield return null;
            onEnd(ret);
        }

        /// <summary>
        /// Reads the release data shipped with the client (version 0 when there is none).
        /// </summary>
        public IEnumerator StartBundleDataLoading(Action<bool> onEnd)
        {
            var path = Path.Combine(Application.streamingAssetsPath, BundleData.FileName);
            bool ret = true;
            if (File.Exists(path))
            {
                ret = TryReadJson(path, out m_localBundleData);
            }
            else
            {
                m_localBundleData = new BundleData();
            }
            // Files fetched by an earlier update are described by the persistent copy.
            var persistentPath = Path.Combine(Application.persistentDataPath, BundleData.FileName);
            BundleData persistentBundleData;
            if (ret && File.Exists(persistentPath) && TryReadJson(persistentPath, out persistentBundleData)
                && persistentBundleData.m_basicVersion == m_localBundleData.m_basicVersion
                && persistentBundleData.m_version > m_localBundleData.m_version)
            {
                m_localBundleData = persistentBundleData;
            }
            if (ret)
            {
                m_state = RMState.BundleDataLoadEnd;
            }
            yield return null;
            onEnd(ret);
        }

        /// <summary>
        /// Fetches the update server's release data and the files that differ from the client's.
        /// onNotifyDownload gets the total size and must be answered with StartPreDownload or
        /// RefusePreDownload; onBasicVersionUnmatch is called when only a reinstall helps.
        /// Nothing is fetched when downloading is off or skipped, or no server is set.
        /// </summary>
        public IEnumerator StartAssetBundlePreUpdateing(Action<bool> onEnd, Action<long> onNotifyDownload, Action onBasicVersionUnmatch)
        {
            m_preUpdateingTotalBytes = 0;
            m_preUpdateingDownloadedBytes = 0;
            if (m_disableAssetBundleDownload || m_skipAssetBundlePreUpdateing || string.IsNullOrEmpty(m_downloadBundleUrl))
            {
                m_state = RMState.AssetBundlePreUpdateEnd;
                onEnd(true);
                yield break;
            }

            BundleData remoteBundleData = null;
            var bundleDataUrl = string.Format("{0}/{1}", m_downloadBundleUrl.TrimEnd('/'), BundleData.FileName);
            yield return HttpUtil.DownloadFileFromHttp(bundleDataUrl, (ret, www) =>
            {
                if (ret)
                {
                    TryParseJson(www.text, out remoteBundleData);
                }
            });
            if (remoteBundleData == null)
            {
                onEnd(false);
                yield break;
            }
            if (remoteBundleData.m_basicVersion != m_localBundleData.m_basicVersion)
            {
                if (EventOnBundleDataVersionMisMatch != null)
                {
                    EventOnBundleDataVersionMisMatch();
                }
                if (onBasicVersionUnmatch != null)
                {
                    onBasicVersionUnmatch();
                }
                onEnd(false);
                yield break;
            }

            var updateList = new List<BundleData.SingleBundleData>();
            foreach (var remote in remoteBundleData.m_bundleList)
            {
                var local = m_localBundleData.FindBundle(remote.m_bundleName);
                if (local == null || local.m_md5 != remote.m_md5)
                {
                    updateList.Add(remote);
                    m_preUpdateingTotalBytes += remote.m_size;
                }
            }
            if (updateList.Count != 0)
            {
                m_preDownloadAnswer = null;
                onNotifyDownload(m_preUpdateingTotalBytes);
                while (m_preDownloadAnswer == null)
                {
                    yield return null;
                }
                if (m_preDownloadAnswer == false)
                {
                    onEnd(false);
                    yield break;
                }
                foreach (var item in updateList)
                {
                    bool fileRet = false;
                    var fileUrl = string.Format("{0}/{1}", m_downloadBundleUrl.TrimEnd('/'), item.m_bundleName);
                    yield return HttpUtil.DownloadFileFromHttp(fileUrl, (ret, www) =>
                    {
                        if (!ret)
                        {
                            return;
                        }
                        var bytes = www.bytes;
                        if (BytesScriptableObjectMD5.ComputeMD5(bytes) != item.m_md5)
                        {
                            Debug.LogError(string.Format("ResourceManager pre-update md5 mismatch {0}", item.m_bundleName));
                            return;
                        }
                        var path = Path.Combine(m_persistentAssetFileRoot, item.m_bundleName);
                        Directory.CreateDirectory(Path.GetDirectoryName(path));
                        File.WriteAllBytes(path, bytes);
                        m_preUpdateingDownloadedBytes += bytes.Length;
                        fileRet = true;
                    });
                    if (!fileRet)
                    {
                        onEnd(false);
                        yield break;
                    }
                }
                File.WriteAllText(Path.Combine(Application.persistentDataPath, BundleData.FileName),
                    JsonSerializer.Serialize(remoteBundleData, JsonOptions));
            }
            m_localBundleData = remoteBundleData;
            m_state = RMState.AssetBundlePreUpdateEnd;
            onEnd(true);
        }

        private bool? m_preDownloadAnswer;

        public void StartPreDownload()
        {
            m_preDownloadAnswer = true;
        }

        public void RefusePreDownload()
        {
            m_preDownloadAnswer = false;
        }

        /// <summary>
        /// Builds the index from asset path to file: the shipped files first, then the updated
        /// ones over them.
        /// </summary>
        public IEnumerator StartAssetBundleManifestLoading(Action<bool> onEnd)
        {
            m_assetFileIndex.Clear();
            IndexAssetFiles(m_streamingAssetFileRoot);
            IndexAssetFiles(m_persistentAssetFileRoot);
            m_state = RMState.AssetBundleManifestLoadEnd;
            yield return null;
            onEnd(true);
        }

        private void IndexAssetFiles(string root)
        {
            if (!Directory.Exists(root))
            {
                return;
            }
            foreach (var file in Directory.GetFiles(root, "*", SearchOption.AllDirectories))
            {
                var assetPath = Path.GetRelativePath(root, file).Replace('\\', '/');
                m_assetFileIndex[assetPath.ToLowerInvariant()] = file;
                // Some tasks name their prefabs as resource paths, without the extension.
                var resourcePath = Path.ChangeExtension(assetPath, null).ToLowerInvariant();
                if (!m_assetFileIndex.ContainsKey(resourcePath))
                {
                    m_assetFileIndex[resourcePath] = file;
                }
            }
            // A resource path may also leave out the "Assets/" that the asset paths begin with.
            foreach (var key in new List<string>(m_assetFileIndex.Keys))
            {
                if (key.StartsWith("assets/", StringComparison.Ordinal) && !Path.HasExtension(key))
                {
                    m_assetFileIndex.TryAdd(key.Substring("assets/".Length), m_assetFileIndex[key]);
                }
            }
        }

        #endregion

        #region load

        /// <summary>
        /// Loads one asset and calls onEnd(path, asset) (asset null when it failed). A coroutine:
        /// the caller yields on it.
        /// </summary>
        public IEnumerator LoadAsset<T>(string path, Action<string, T> onEnd, bool noErrlog = false, bool loadAync = false) where T : Object
        {
            if (loadAync)
            {
                yield return null;
            }
            var asset = LoadAssetSync<T>(path, noErrlog);
            onEnd(path, asset);
        }

        /// <summary>
        /// Loads one asset now; null when it is missing or of another type.
        /// </summary>
        public T LoadAssetSync<T>(string path, bool noErrlog = false) where T : Object
        {
            return LoadAssetImp(path, typeof(T), noErrlog) as T;
        }

        /// <summary>
        /// Loads what Resources.Load would: path is relative to a Resources folder and has no
        /// extension ("UI/GameEntryLang_CN").
        /// </summary>
        public Object LoadResource(string path, Type type)
        {
            foreach (var folder in m_setting.ResourcesFolders)
            {
                var prefix = string.Format("{0}/{1}.", folder.TrimEnd('/'), path).ToLowerInvariant();
                foreach (var pair in m_assetFileIndex)
                {
                    if (pair.Key.StartsWith(prefix) && pair.Key.IndexOf('/', prefix.Length) < 0)
                    {
                        var asset = LoadAssetImp(pair.Key, type, false);
                        if (asset != null)
                        {
                            return asset;
                        }
                    }
                }
            }
            // Then the engine's own Resources folder.
            var resource = Resources.Load(path, type);
            if (resource == null)
            {
                Debug.LogError(string.Format("ResourceManager.LoadResource fail {0}", path));
            }
            return resource;
        }

        public void StartLoadAssetCorutine(string path, Action<string, Object> onEnd)
        {
            m_corutineHelper.StartCorutine(LoadAsset<Object>(path, (lpath, lasset) =>
            {
                RaiseAssetLoaded();
                onEnd(lpath, lasset);
            }, false, true));
        }

        /// <summary>
        /// Loads every path into resDict (a failed one is left out) and then calls onEnd.
        /// </summary>
        public void StartLoadAssetsCorutine(HashSet<string> pathSet, IDictionary<string, Object> resDict, Action onEnd, bool loadAsync = false)
        {
            m_corutineHelper.StartCorutine(LoadAssetsCorutine(pathSet, resDict, onEnd, loadAsync));
        }

        /// <summary>
        /// Loads the paths ahead of their use and keeps them cached for durationTime seconds,
        /// also through UnloadUnusedResourceAll (0: until the next unload); resDict gets them
        /// too. isLod asks for the LOD forms of models, which are the same files in this build.
        /// isDependenciesOnly loads only what the assets depend on; an asset file of this build
        /// depends on nothing, so the paths are only checked.
        /// </summary>
        public void StartReserveAssetsCorutine(HashSet<string> pathSet, IDictionary<string, Object> resDict, Action onEnd,
            bool isLod = false, int durationTime = 0, bool isDependenciesOnly = false)
        {
            var reserveUntil = Time.unscaledTime + durationTime;
            foreach (var path in pathSet)
            {
                var key = path.Replace('\\', '/').ToLowerInvariant();
                float until;
                if (!m_reserveUntilDict.TryGetValue(key, out until) || until < reserveUntil)
                {
                    m_reserveUntilDict[key] = reserveUntil;
                }
            }
            if (isDependenciesOnly)
            {
                m_corutineHelper.StartCorutine(CheckAssetsCorutine(pathSet, onEnd));
                return;
            }
            m_corutineHelper.StartCorutine(LoadAssetsCorutine(pathSet, resDict, onEnd, false));
        }

        private IEnumerator CheckAssetsCorutine(HashSet<string> pathSet, Action onEnd)
        {
            foreach (var path in new List<string>(pathSet))
            {
                if (!m_assetFileIndex.ContainsKey(GetAssetFileKey(path)))
                {
                    Debug.LogError(string.Format("ResourceManager can not find asset {0}", path));
                }
                RaiseAssetLoaded();
            }
            yield return null;
            if (onEnd != null)
            {
                onEnd();
            }
        }

        private IEnumerator LoadAssetsCorutine(HashSet<string> pathSet, IDictionary<string, Object> resDict, Action onEnd, bool loadAsync)
        {
            foreach (var path in new List<string>(pathSet))
            {
                if (loadAsync)
                {
                    yield return null;
                }
                var asset = LoadAssetImp(path, typeof(Object), false);
                if (asset != null && resDict != null)
                {
                    resDict[path] = asset;
                }
                RaiseAssetLoaded();
            }
            if (onEnd != null)
            {
                onEnd();
            }
        }

        private void RaiseAssetLoaded()
        {
            if (EventOnAssetLoaded != null)
            {
                EventOnAssetLoaded();
            }
        }

        protected Object LoadAssetImp(string path, Type type, bool noErrlog)
        {
            if (string.IsNullOrEmpty(path))
            {
                return null;
            }
            // "file.png@Name" is the sprite Name of an image, as the asset bundles hold an image's
            // sprites by name; an image asked for as a Sprite is its sprite named after the file.
            var subAssetIndex = path.IndexOf(SubAssetSeparator);
            if (subAssetIndex >= 0 && Array.IndexOf(m_setting.ResourcesFolders, path.Substring(0, subAssetIndex)) >= 0)
            {
                // "<Resources folder>@<path>": the asset at that path in the Resources folder.
                return LoadAssetImp(path.Substring(0, subAssetIndex) + "/" + path.Substring(subAssetIndex + 1), type, noErrlog);
            }
            if (subAssetIndex >= 0)
            {
                return LoadSpriteImp(path.Substring(0, subAssetIndex), path.Substring(subAssetIndex + 1), type, noErrlog);
            }
            if (type == typeof(Sprite) && Path.GetExtension(path).ToLowerInvariant() == ".png")
            {
                return LoadSpriteImp(path, Path.GetFileNameWithoutExtension(path), type, noErrlog);
            }
            Object asset;
            var key = path.Replace('\\', '/').ToLowerInvariant();
            if (m_assetCache.TryGetValue(key, out asset) && asset != null)
            {
                return type.IsInstanceOfType(asset) ? asset : null;
            }
            string file;
            if (!m_assetFileIndex.TryGetValue(key, out file) || !File.Exists(file))
            {
                if (!noErrlog)
                {
                    Debug.LogError(string.Format("ResourceManager can not find asset {0}", path));
                }
                return null;
            }
            try
            {
                asset = ReadAssetFile(file, type);
            }
            catch (Exception e)
            {
                Debug.LogError(string.Format("ResourceManager fail to read asset {0}: {1}", path, e.Message));
                return null;
            }
            if (asset == null)
            {
                if (!noErrlog)
                {
                    Debug.LogError(string.Format("ResourceManager asset {0} is not a {1}", path, type.Name));
                }
                return null;
            }
            asset.name = Path.GetFileNameWithoutExtension(file);
            m_assetCache[key] = asset;
            return asset;
        }

        /// <summary>
        /// The sprite spriteName of the image at imagePath. The image files of this build carry
        /// no sprite table, so each of an image's sprites covers the whole texture.
        /// </summary>
        protected Object LoadSpriteImp(string imagePath, string spriteName, Type type, bool noErrlog)
        {
            Object asset;
            var key = string.Format("{0}{1}{2}", imagePath.Replace('\\', '/'), SubAssetSeparator, spriteName).ToLowerInvariant();
            if (!m_assetCache.TryGetValue(key, out asset) || asset == null)
            {
                var texture = LoadAssetImp(imagePath, typeof(Texture2D), noErrlog) as Texture2D;
                if (texture == null)
                {
                    return null;
                }
                asset = Sprite.Create(texture, new Rect(0f, 0f, texture.width, texture.height), new Vector2(0.5f, 0.5f));
                asset.name = spriteName;
                m_assetCache[key] = asset;
            }
            return type.IsInstanceOfType(asset) ? asset : null;
        }

        /// <summary>
        /// The index key of the file that holds the asset at path (a sprite's is its image's).
        /// </summary>
        protected static string GetAssetFileKey(string path)
        {
            var subAssetIndex = path.IndexOf(SubAssetSeparator);
            if (subAssetIndex >= 0)
            {
                path = path.Substring(0, subAssetIndex);
            }
            return path.Replace('\\', '/').ToLowerInvariant();
        }

        /// <summary>
        /// A texture of the size that the PNG's header (its IHDR chunk, first after the
        /// signature) gives. The pixels are not decoded: the texture starts blank.
        /// </summary>
        protected static Texture2D ReadPngFile(string file)
        {
            var header = new byte[24];
            using (var stream = File.OpenRead(file))
            {
                stream.ReadExactly(header, 0, header.Length);
            }
            for (int i = 0; i < PngSignature.Length; i++)
            {
                if (header[i] != PngSignature[i])
                {
                    throw new InvalidDataException("not a PNG file");
                }
            }
            if (header[12] != 'I' || header[13] != 'H' || header[14] != 'D' || header[15] != 'R')
            {
                throw new InvalidDataException("PNG without IHDR chunk");
            }
            int width = (header[16] << 24) | (header[17] << 16) | (header[18] << 8) | header[19];
            int height = (header[20] << 24) | (header[21] << 16) | (header[22] << 8) | header[23];
            return new Texture2D(width, height);
        }

        protected Object ReadAssetFile(string file, Type type)
        {
            var ext = Path.GetExtension(file).ToLowerInvariant();
            Object asset;
            switch (ext)
            {
                case ".prefab":
                    asset = PrefabFileReader.Read(File.ReadAllText(file));
                    break;
                case ".png":
                    asset = ReadPngFile(file);
                    break;
                case ".mat":
                    // A material file of this build is its name alone: a material with no shader,
                    // as nothing renders here.
                    asset = new Material((Shader)null);
                    break;
                case ".asset":
                    var bytesType = typeof(BytesScripableObject).IsAssignableFrom(type) ? type : typeof(BytesScriptableObjectMD5);
                    var bytesAsset = ScriptableObject.CreateInstance(bytesType) as BytesScripableObject;
                    bytesAsset.SetBytes(File.ReadAllBytes(file));
                    asset = bytesAsset;
                    break;
                default:
                    asset = new TextAsset(File.ReadAllText(file));
                    break;
            }
            return type.IsInstanceOfType(asset) ? asset : null;
        }

        #endregion

        #region unload

        public void UnloadAsset(Object asset)
        {
            if (asset == null)
            {
                return;
            }
            string key = null;
            foreach (var pair in m_assetCache)
            {
                if (pair.Value == asset)
                {
                    key = pair.Key;
                    break;
                }
            }
            if (key != null)
            {
                m_assetCache.Remove(key);
            }
        }

        /// <summary>
        /// Drops every cached asset but those of keepSet and those still reserved; onEnd runs
        /// on the next tick, as the engine's unload (an AsyncOperation) ends on a later frame:
        /// the messages the network tick still holds are handled first (a SpaceEnterNtf's start
        /// of the solar system task waits for the SpaceSelfEnterNtf that builds its ship).
        /// </summary>
        public void UnloadUnusedResourceAll(Action onEnd = null, HashSet<string> keepSet = null)
        {
            var keepKeys = new HashSet<string>();
            if (keepSet != null)
            {
                foreach (var path in keepSet)
                {
                    keepKeys.Add(path.Replace('\\', '/').ToLowerInvariant());
                }
            }
            var now = Time.unscaledTime;
            var removeList = new List<string>();
            foreach (var key in m_assetCache.Keys)
            {
                float reserveUntil;
                if (keepKeys.Contains(key) || (m_reserveUntilDict.TryGetValue(key, out reserveUntil) && reserveUntil > now))
                {
                    continue;
                }
                removeList.Add(key);
                m_reserveUntilDict.Remove(key);
            }
            foreach (var key in removeList)
            {
                m_assetCache.Remove(key);
            }
            if (onEnd != null)
            {
                m_corutineHelper.StartCorutine(EndOnNextTick(onEnd));
            }
        }

        private static IEnumerator EndOnNextTick(Action onEnd)
        {
            yield return null;
            onEnd();
        }

        #endregion

        #region download settings and versions

        public void SetDownloadBundleUrl(string url)
        {
            m_downloadBundleUrl = url;
        }

        public void SetDisableAssetBundleDownload(bool disable)
        {
            m_disableAssetBundleDownload = disable;
        }

        public void SetSkipAssetBundlePreUpdateing(bool skip)
        {
            m_skipAssetBundlePreUpdateing = skip;
        }

        public float GetAssetBundleUpdateingPercent()
        {
            return m_preUpdateingTotalBytes <= 0 ? 1f : (float)m_preUpdateingDownloadedBytes / m_preUpdateingTotalBytes;
        }

        public long GetPreUpdateingDownloadedBytes()
        {
            return m_preUpdateingDownloadedBytes;
        }

        public int GetBundleDataVersion()
        {
            return m_localBundleData == null ? 0 : m_localBundleData.m_version;
        }

        public int GetBundleDataBasicVersion()
        {
            return m_localBundleData == null ? 0 : m_localBundleData.m_basicVersion;
        }

        /// <summary>
        /// Asks the update server whether the client's release is still the latest one of its
        /// basic version; onEnd(false) (and EventOnBundleDataVersionMisMatch) when it is not.
        /// Without a server to ask the check passes.
        /// </summary>
        public void StartCheckBundleDataVersion(Action<bool> onEnd)
        {
            m_corutineHelper.StartCorutine(CheckBundleDataVersion(onEnd));
        }

        private IEnumerator CheckBundleDataVersion(Action<bool> onEnd)
        {
            if (m_disableAssetBundleDownload || string.IsNullOrEmpty(m_downloadBundleUrl))
            {
                onEnd(true);
                yield break;
            }
            BundleData remoteBundleData = null;
            var bundleDataUrl = string.Format("{0}/{1}", m_downloadBundleUrl.TrimEnd('/'), BundleData.FileName);
            yield return HttpUtil.DownloadFileFromHttp(bundleDataUrl, (ret, www) =>
            {
                if (ret)
                {
                    TryParseJson(www.text, out remoteBundleData);
                }
            });
            if (remoteBundleData == null)
            {
                onEnd(false);
                yield break;
            }
            bool isMatch = remoteBundleData.m_basicVersion == GetBundleDataBasicVersion()
                && remoteBundleData.m_version == GetBundleDataVersion();
            if (!isMatch && EventOnBundleDataVersionMisMatch != null)
            {
                EventOnBundleDataVersionMisMatch();
            }
            onEnd(isMatch);
        }

        #endregion

        #region json

        protected static readonly JsonSerializerOptions JsonOptions = new JsonSerializerOptions
        {
            IncludeFields = true,
            ReadCommentHandling = JsonCommentHandling.Skip,
            AllowTrailingCommas = true,
        };

        protected static bool TryReadJson<T>(string path, out T value)
        {
            try
            {
                return TryParseJson(File.ReadAllText(path), out value);
            }
            catch (IOException e)
            {
                Debug.LogError(string.Format("ResourceManager fail to read {0}: {1}", path, e.Message));
                value = default(T);
                return false;
            }
        }

        protected static bool TryParseJson<T>(string text, out T value)
        {
            try
            {
                value = JsonSerializer.Deserialize<T>(text, JsonOptions);
                return value != null;
            }
            catch (JsonException e)
            {
                Debug.LogError(string.Format("ResourceManager bad json: {0}", e.Message));
                value = default(T);
                return false;
            }
        }

        #endregion
    }
}
