/*
 * Loads a hotfix assembly's bytes from an asset and hands them to wxb.hotMgr.Init through an
 * IResLoad implementation. HotfixManager.Init is a coroutine that creates a HotfixResLoader and
 * waits for it to load "<root>/<name>_dll.asset" into a MemoryStream. It then checks whether that
 * stream was set. On failure it logs, clears the loader and stops. On success it passes the loader
 * and assembly name to hotMgr.Init, then clears the loader's stream references.
 * CreateHotfixManager must run before Instance returns anything but null.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using EllaLio.ZendaNex.Runtime.Resource;
using UnityEngine;
using wxb;

namespace EllaLio.ZendaNex.Runtime.Hotfix
{
    public class HotfixManager
    {
        public class HotfixResLoader : IResLoad
        {
            MemoryStream m_hotfixAssemblyStream;
            MemoryStream m_hotfixAssemblyPdbStream;
            MemoryStream m_hotfixAssemblyMdbStream;

            public Stream GetStream(string path)
            {
                // The stream is picked by the extension at the end of the requested path, and any
                // other ending returns null.
                if (path.EndsWith(".dll"))
                {
                    return m_hotfixAssemblyStream;
                }
                else if (path.EndsWith(".mdb"))
                {
                    return m_hotfixAssemblyMdbStream;
                }
                else if (path.EndsWith(".pdb"))
                {
                    return m_hotfixAssemblyPdbStream;
                }
                else
                {
                    return null;
                }
            }

            public IEnumerator Init()
            {
                GameClientSetting gameClientSetting = GameManager.Instance.GameClientSetting;
                // For example, root "Hotfix" and name "Game" give "Hotfix/Game_dll.asset".
                string hotfixAssemblyAssetName = $"{gameClientSetting.HotfixSettings.HotfixAssemblyAssetRoot}/{gameClientSetting.HotfixSettings.HotfixAssemblyName}_dll.asset";
                // The callback runs only when the asset loaded, so on failure
                // m_hotfixAssemblyStream stays null and IsHotfixAssemblyLoadSuccessed reports
                // false.
                yield return LoadAssemblyFromAsset(hotfixAssemblyAssetName, (MemoryStream res) =>
                {
                    m_hotfixAssemblyStream = res;
                });
                yield return null;
            }

            public bool IsHotfixAssemblyLoadSuccessed()
            {
                return m_hotfixAssemblyStream != null;
            }

            /// <summary>
            /// Runs after hotMgr.Init and on failure so the loader stops holding the streams.
            /// </summary>
            public void Clear()
            {
                m_hotfixAssemblyStream = null;
                m_hotfixAssemblyPdbStream = null;
                m_hotfixAssemblyMdbStream = null;
            }

            IEnumerator LoadAssemblyFromAsset(string assetName, Action<MemoryStream> onEnd)
            {
                BytesScripableObject asset = null;
                // The lambda stores the loaded asset in the local so it can be checked once the
                // yielded load finishes.
                yield return EllaLio.ZendaNex.Runtime.Resource.ResourceManager.Instance.LoadAsset<BytesScripableObject>(
                    assetName,
                    (lpath, lasset) =>
                    {
                        asset = lasset;
                    },
                    false,
                    false
                    );
                if (asset == null)
                {
                    Debug.LogError($"HotfixResLoader load asset fail assetName={assetName}");
                    yield break;
                }

                if (onEnd != null)
                {
                    // The bytes are wrapped in a new MemoryStream whose position starts at zero,
                    // ready for reading.
                    onEnd(new MemoryStream(asset.GetBytes()));
                }
            }

            /// <summary>
            /// Reads the whole file into memory, returning null when the file is absent or, after
            /// logging, when reading throws.
            /// </summary>
            MemoryStream LoadAssemblyFromFile(string path)
            {
                try
                {
                    if (!File.Exists(path))
                    {
                        return null;
                    }

                    return new MemoryStream(File.ReadAllBytes(path));
                }
                catch (Exception e)
                {
                    Debug.LogError($"HotfixResLoader loadFile failed path: {path}, e.msg:{e.Message}");
                }

                return null;
            }
        }

        private static HotfixManager m_instance;
        private HotfixResLoader m_hotfixResLoader;

        private HotfixManager()
        {

        }

        /// <summary>
        /// Creates the single instance lazily, and later calls return the same object.
        /// </summary>
        public static HotfixManager CreateHotfixManager()
        {
            if (m_instance == null)
            {
                m_instance = new HotfixManager();
            }

            return m_instance;
        }

        public IEnumerator Init()
        {
            m_hotfixResLoader = new HotfixResLoader();
            yield return m_hotfixResLoader.Init();
            // The loader's Init has to finish first, because this check only sees the stream once
            // the asset callback has run.
            if (!m_hotfixResLoader.IsHotfixAssemblyLoadSuccessed())
            {
                Debug.LogError("HotfixManager Init hotfixResLoader failed!");
                m_hotfixResLoader.Clear();
                yield break;
            }

            string hotfixDllName = GameManager.Instance.GameClientSetting.HotfixSettings.HotfixAssemblyName;
            // The loader must still hold its streams here, so the Clear call comes after this one.
            wxb.hotMgr.Init(hotfixDllName, m_hotfixResLoader);
            m_hotfixResLoader.Clear();
            yield return null;
        }

        public static HotfixManager Instance
        {
            get
            {
                return m_instance;
            }
        }
    }
}
