using System;
using System.Collections.Generic;

namespace EllaLio.ZendaNex.Runtime.Resource
{
    /// <summary>
    /// What a resource release holds: its version, the basic version (a client whose basic
    /// version differs must be reinstalled, not updated) and every asset file with its size and
    /// MD5. The copy shipped with the client is StreamingAssets/BundleData.json; the update
    /// server has the same file for the latest release.
    /// </summary>
    [Serializable]
    public class BundleData
    {
        public const string FileName = "BundleData.json";

        public int m_version;
        public int m_basicVersion;
        public List<SingleBundleData> m_bundleList = new List<SingleBundleData>();

        [Serializable]
        public class SingleBundleData
        {
            // Path of the file under the asset file root, with '/' separators.
            public string m_bundleName;
            public long m_size;
            public string m_md5;
        }

        public SingleBundleData FindBundle(string bundleName)
        {
            return m_bundleList.Find((item) => item.m_bundleName == bundleName);
        }
    }
}
