using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime.ConfigData;

namespace EllaLio.ConfigData
{
    public partial class ClientConfigDataLoader : ClientConfigDataLoaderBase, IConfigDataLoader
    {
        /// <summary>
        /// The MD5 of each table asset read, by "tablename.bin" in lower case, for the check
        /// against the list the server sends.
        /// </summary>
        public Dictionary<string, string> ConfigDataMD5Dict
        {
            get { return m_assetMD5Dict; }
        }
    }
}
