using System;
using System.Collections.Generic;
using UnityEngine;

namespace EllaLio.ZendaNex.Runtime.Resource
{
    /// <summary>
    /// The files shipped under StreamingAssets (StreamingAssets/StreamingAssetsFileList.json);
    /// a platform that cannot list that folder reads what is there from this list.
    /// </summary>
    [Serializable]
    public class StreamingAssetsFileList : ScriptableObject
    {
        public const string FileName = "StreamingAssetsFileList.json";

        public List<ListItem> m_fileList = new List<ListItem>();

        [Serializable]
        public class ListItem
        {
            public string m_bundleName;
            public int m_bundleVersion;
            public string m_filePath;
        }
    }
}
