using EllaLio.ProjectX.Common;
using EllaLio.ZendaNex.Runtime;
using UnityEngine;

namespace EllaLio.ConfigData
{
    /// <summary>
    /// The client's string tables. A string key (the StrKey columns of the config rows, the
    /// LocalizationKey of the galaxy data) is the id of its row written in decimal; the row is read
    /// from the table of the current language: ST_ for the default table, SST_ for the story
    /// table, GDBST_ for the galaxy names, each as _CN, _EN or _TW. A key that no row holds reads
    /// as the key itself, so a missing text shows where it is missing.
    /// </summary>
    public class StringTableManager : StringTableManagerBase, IStringTableProvider
    {
        private ClientConfigDataLoader Loader
        {
            get { return m_configDataLoader as ClientConfigDataLoader; }
        }

        public override string GetStringInDefaultStringTable(string key)
        {
            int id;
            if (!TryGetRowId(key, out id))
            {
                return key ?? string.Empty;
            }
            string value = null;
            switch (m_currLocalization)
            {
                case "EN":
                    value = Loader.GetConfigDataST_EN(id)?.Value;
                    break;
                case "TW":
                    value = Loader.GetConfigDataST_TW(id)?.Value;
                    break;
                default:
                    value = Loader.GetConfigDataST_CN(id)?.Value;
                    break;
            }
            return value ?? key;
        }

        public override string GetStringInStoryStringTable(string key)
        {
            int id;
            if (!TryGetRowId(key, out id))
            {
                return key ?? string.Empty;
            }
            string value = null;
            switch (m_currLocalization)
            {
                case "EN":
                    value = Loader.GetConfigDataSST_EN(id)?.Value;
                    break;
                case "TW":
                    value = Loader.GetConfigDataSST_TW(id)?.Value;
                    break;
                default:
                    value = Loader.GetConfigDataSST_CN(id)?.Value;
                    break;
            }
            return value ?? key;
        }

        public override string GetStringInGDBStringTable(string key)
        {
            int id;
            if (!TryGetRowId(key, out id))
            {
                return key ?? string.Empty;
            }
            string value = null;
            switch (m_currLocalization)
            {
                case "EN":
                    value = Loader.GetConfigDataGDBST_EN(id)?.Value;
                    break;
                case "TW":
                    value = Loader.GetConfigDataGDBST_TW(id)?.Value;
                    break;
                default:
                    value = Loader.GetConfigDataGDBST_CN(id)?.Value;
                    break;
            }
            return value ?? key;
        }

        private bool TryGetRowId(string key, out int id)
        {
            id = 0;
            if (string.IsNullOrEmpty(key) || Loader == null)
            {
                return false;
            }
            if (!int.TryParse(key, out id))
            {
                Debug.LogWarning(string.Format("StringTableManager: key {0} names no string table row", key));
                return false;
            }
            return true;
        }
    }
}
