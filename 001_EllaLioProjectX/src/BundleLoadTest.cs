/*
 * Measures how long AssetBundles and their assets take to load from StreamingAssets, writing every
 * message both to an on-screen Text and to a timestamped log file. Start first loads each
 * file-list entry whose name ends in "abs", keeping only those named in unLoadBundles, and then
 * loads the "Android" bundle to get the AssetBundleManifest. Load runs LoadAsset on
 * TinyCorutineHelper, which Update ticks each frame. LoadAsset loads the dependencies, then the
 * bundle, then the asset, instantiates and destroys it, logs the time of each stage, and finally
 * unloads the bundles it tracked.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.IO;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Resource;
using EllaLio.Utils;

public class BundleLoadTest : MonoBehaviour
{
    /// <summary>
    /// Runs the LoadAsset coroutines started by Load; it is ticked from Update.
    /// </summary>
    protected TinyCorutineHelper m_corutineHelper = new TinyCorutineHelper();
    /// <summary>
    /// Bundles loaded by timed loads (LoadFrist false), which UnLoadBundle unloads and clears after
    /// each test.
    /// </summary>
    private List<AssetBundle> assetBundles = new List<AssetBundle>();
    /// <summary>
    /// Set only when LoadAllBundle gets through every entry; Load refuses to run until then.
    /// </summary>
    private bool initComplete = false;
    /// <summary>
    /// Guards LoadAsset so only one test runs at a time.
    /// </summary>
    private bool isLoading = false;

    /// <summary>
    /// Bundles named in unLoadBundles, kept loaded after startup so that timed loads reuse them
    /// instead of loading them again.
    /// </summary>
    private Dictionary<string, AssetBundle> commonBundle = new Dictionary<string, AssetBundle>();
    private StreamWriter streamWriter = null;
    //StreamingAssetsFileList是记录StreamingAssets下AssetBundle资源列表及版本号的表格文件
    //由于Streaming是只读不可写的特殊目录，平台不同，路径会有不同，所以单独维护一份
    protected AssetBundleManifest m_manifest = null;
    /// <summary>
    /// Loaded from Resources in Start; LoadAllBundle and GetBundleVersion both read its m_fileList.
    /// </summary>
    private StreamingAssetsFileList m_stramingfileList = null;
    public List<string> unLoadBundles;
    public Text Notice;


    //测试时被选择的AssetBundle
    public string bundleName = null;
    public string assetName = null;

    // Use this for initialization
    IEnumerator Start()
    {
        // The log file name is built from the current month, day, hour, minute and second, without
        // zero padding, followed by BundleTest.txt.
        string filePath = Application.temporaryCachePath + "/Log/";
        if (!Directory.Exists(filePath))
        {
            Directory.CreateDirectory(filePath);
        }
        streamWriter = new StreamWriter(filePath + DateTime.Now.ToString("_MMM_d_H_m_s") + "BundleTest.txt");
        m_stramingfileList = Resources.Load<StreamingAssetsFileList>(PathHelper.StreamingAssetsFileListResourcesName);
        var m_loader = LoadAllBundle();
        // Start drives the nested enumerator itself and yields one frame per step, so each inner
        // yield becomes a frame wait.
        while (m_loader.MoveNext())
        {
            yield return null;
        }
        // If any listed bundle fails, LoadAllBundle stops before setting initComplete, so Start
        // ends here and Load keeps refusing.
        if (!initComplete)
        {
            yield break;        
        }
        m_loader = null;
        AssetBundle manifestBundle = null;
        // LoadFrist true skips the commonBundle shortcut and the timing, and keeps this bundle out
        // of assetBundles, so UnLoadBundle never unloads it.
        m_loader = LoadBundle("Android", (bundle) => { manifestBundle = bundle; }, true);
        while (m_loader.MoveNext())
        {
            yield return null;
        }
        if (manifestBundle == null)
        {
            yield break;
        }
        AssetBundleManifest[] manifests = manifestBundle.LoadAllAssets<AssetBundleManifest>();
        if (manifests == null || manifests.Length <= 0)
        {
            LogFile("Manifest加载失败");
            yield break;
        }
        else
        {
            LogFile("Manifest加载成功");
            m_manifest = manifests[0];
        }

    }

    /// <summary>
    /// Walks the file list in order; each bundle not named in unLoadBundles is unloaded together
    /// with its assets straight away, so only the kept bundles stay in memory.
    /// </summary>
    protected IEnumerator LoadAllBundle()
    {
        var enumerator1 = m_stramingfileList.m_fileList.GetEnumerator();
        while (enumerator1.MoveNext())
        {   
            // Entries that do not end in "abs", such as the manifest bundle, are skipped.
            if (!enumerator1.Current.m_bundleName.EndsWith("abs"))
            {
                continue;
            }
            AssetBundle bundle = null;
            var m_loader = LoadBundle(enumerator1.Current.m_bundleName, (lbundle) => { bundle = lbundle; });
            while (m_loader.MoveNext())
            {
                yield return null;
            }
            if (bundle == null)
            {
                yield break;
            }
            if (unLoadBundles != null && unLoadBundles.Contains(enumerator1.Current.m_bundleName))
            {
                commonBundle[enumerator1.Current.m_bundleName] = bundle;
            }
            else
            {
                bundle.Unload(true);
            }
        }
        LogFile("初始化加载完成");
        initComplete = true;
        yield return null;
    }

    /// <summary>
    /// Loads every dependency that the manifest reports, with LoadFrist false, so each one is timed
    /// and tracked in assetBundles. onComplete(true) is called only when all of them load, and
    /// straight away when there are none. On a failure it returns without calling onComplete, so
    /// the caller's flag stays false. m_manifest must already be set.
    /// </summary>
    protected IEnumerator LoadBundleDependence(string bundleName, Action<bool> onComplete)
    {
        string[] dependenceList = m_manifest.GetAllDependencies(bundleName);
        if (dependenceList != null && dependenceList.Length > 0)
        {
            LogFile(string.Format("Load dependence bundles :count={0}", dependenceList.Length));
            var enumerator = dependenceList.GetEnumerator();
            while (enumerator.MoveNext())
            {
                AssetBundle bundle = null;
                var m_loader = LoadBundle((string)enumerator.Current, (lbundle) => { bundle = lbundle; }, false);
                while (m_loader.MoveNext())
                {
                    yield return null;
                }
                if (bundle == null)
                {
                    yield break;
                }
            }
            LogFile("Load dependence bundles Complete.");
            LogFile(string.Empty);
        }
        onComplete(true);
    }

    protected IEnumerator LoadBundle(string bundleName, Action<AssetBundle> onComplete = null, bool LoadFrist = true)
    {
        if (!LoadFrist &&unLoadBundles.Contains(bundleName))
        {
            LogFile(string.Format("Load {0}:is unload bundle", bundleName));
            onComplete(commonBundle[bundleName]);
            yield break;
        }
        string url = null;
        int version = -1;
        long beginLoad = 0;
        version = GetBundleVersion(bundleName, out url);
        if (url == null || version == -1)
        {
            LogFile(bundleName + "不存在");
            yield break;
        }
        if (!LoadFrist)
        {
            // ToFileTime counts 100 ns ticks, so a difference of 253000 divided by
            // TicksPerMillisecond (10000) logs 25 ms.
            beginLoad = DateTime.Now.ToFileTime();
        }
        WWW iter = WWW.LoadFromCacheOrDownload(url, version);
        // The loop ends when the request finishes or reports an error.
        while (!iter.isDone && string.IsNullOrEmpty(iter.error))
        {
            yield return null;
        }
        if (!string.IsNullOrEmpty(iter.error))
        {
            LogFile(iter.error);
            iter.Dispose();
            yield break;
        }
        // A request that ends without an error but with no bundle also counts as a failure.
        if (!iter.isDone || iter.assetBundle == null)
        {
            Debug.LogError("AssetBundleUpdateingWorker download  fail url = " + url);
            iter.Dispose();
            yield break;
        }
        if (!LoadFrist)
        {
            LogFile(string.Format("load {0}：{1}ms", bundleName, (DateTime.Now.ToFileTime() - beginLoad) / TimeSpan.TicksPerMillisecond));
            assetBundles.Add(iter.assetBundle);
        }
        // The bundle is read before Dispose releases the request.
        AssetBundle loadedBundle = iter.assetBundle;
        iter.Dispose();
        if (onComplete != null)
        {
            onComplete(loadedBundle);
        }
    }

    //卸载AssetBundles
    protected void UnLoadBundle()
    {
        // Unload(true) also destroys objects loaded from these bundles; kept bundles and the
        // manifest bundle are not in this list.
        if (assetBundles != null)
        {
            foreach (var a in assetBundles)
            {
                a.Unload(true);
            }
            assetBundles.Clear();
        }
    }


    protected IEnumerator LoadAsset(string assetName, string bundleName)
    {
        // A second request while one is running is logged and dropped, not queued.
        if (isLoading)
        {
            LogFile("有正在加载的资源前等待");
            yield break;
        }
        isLoading = true;
        Notice.text = string.Empty;
        LogFile(string.Empty);
        long timebefore = DateTime.Now.ToFileTime();
        LogFile(string.Format("BeginLoad {0} from {1} atTime:{2}", assetName, bundleName, DateTime.FromFileTime(timebefore)));
        LogFile(string.Empty);
        bool complete = false;
        var m_loader = LoadBundleDependence(bundleName, (isComplete) => { complete = isComplete; });
        while (m_loader.MoveNext())
        {
            yield return null;
        }
        // Every failure path unloads whatever was tracked so far and clears isLoading, so the next
        // Load starts clean.
        if (!complete)
        {
            UnLoadBundle();
            isLoading = false;
            yield break;
        }
        m_loader = null;
        AssetBundle bundle = null;
        m_loader = LoadBundle(bundleName, (lbundle) => { bundle = lbundle; }, false);
        while (m_loader.MoveNext())
        {
            yield return null;
        }
        if (bundle == null)
        {
            UnLoadBundle();
            isLoading = false;
            yield break;
        }
        long timeBunldeLoad = DateTime.Now.ToFileTime();
        // timebefore was taken before the dependencies, so this figure includes them.
        LogFile(string.Format("time for LoadBundle:{0}ms", (timeBunldeLoad - timebefore) / TimeSpan.TicksPerMillisecond));
        var m_assetReqIter = bundle.LoadAssetAsync(assetName);
        while (!m_assetReqIter.isDone)
        {
            yield return null;
        }
        var asset = m_assetReqIter.asset;
        if (asset == null)
        {
            LogFile(assetName + "资源加载失败");
            UnLoadBundle();
            isLoading = false;
            yield break;
        }

        long timeAssetLoad = DateTime.Now.ToFileTime();
        LogFile(string.Format("time for LoadAsset:{0}ms", (timeAssetLoad - timeBunldeLoad) / TimeSpan.TicksPerMillisecond));
        var obj = Instantiate(asset);
        long timeInstantiate = DateTime.Now.ToFileTime();
        LogFile(string.Format("time for Instantiate:{0}ms", (timeInstantiate - timeAssetLoad) / TimeSpan.TicksPerMillisecond));
        LogFile(string.Format("EndLoad TotalTime:{0}ms", (timeInstantiate - timebefore) / TimeSpan.TicksPerMillisecond));
        LogFile(string.Format("EndLoad atTime:{0}", DateTime.FromFileTime(timeInstantiate)));

        // The instance exists only to time instantiation; unloading, UnloadUnusedAssets and
        // GC.Collect then free memory so the next run starts from a similar state.
        DestroyImmediate(obj);
        UnLoadBundle();
        Resources.UnloadUnusedAssets();
        GC.Collect();
        LogFile(string.Empty);
        isLoading = false;
        yield return null;
    }

    public void Load()
    {
        // Both startup stages must have finished: the bundle pass and the manifest.
        if (!initComplete || m_manifest == null)
        {
            LogFile("未初始化完成，请耐心等待");
            return;
        }
        // These names are normally set by BundleLoadUI.SetAssetAndBundleName.
        if (assetName == null || bundleName == null)
        {
            LogFile("请先选择要加载的prefab");
            return;
        }
        m_corutineHelper.StartCorutine(LoadAsset(assetName, bundleName));
    }

    private void Update()
    {
        m_corutineHelper.Tick();
    }

    private void OnDestroy()
    {
        if (streamWriter != null)
        {
            streamWriter.Close();
        }
    }

    /// <summary>
    /// Each message is appended to the Notice text and flushed to the file at once, so every line
    /// is on disk as soon as it is logged.
    /// </summary>
    public void LogFile(string msg)
    {
        Notice.text  = string.Format("{0}\n{1}", Notice.text, msg);
        lock (streamWriter)
        {  
            streamWriter.WriteLine(msg);
            streamWriter.Flush();
        }
    }
    public void LogFile(int msg)
    {
        LogFile(msg.ToString());
    }

    private int GetBundleVersion(string name, out string path)
    {
        path = null;
        var enumerator = m_stramingfileList.m_fileList.GetEnumerator();
        while (enumerator.MoveNext())
        {
            if (enumerator.Current.m_bundleName == name)
            {
                if (Application.isEditor)
                {
                    path = string.Format("{0}{1}/{2}", "file:///", Application.streamingAssetsPath, enumerator.Current.m_filePath);
                }
                else
                {
                    path = string.Format("{0}/{1}", Application.streamingAssetsPath, enumerator.Current.m_filePath);
                }
                return enumerator.Current.m_bundleVersion;
            }
        }
        return -1;
    }
}
