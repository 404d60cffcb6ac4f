using System;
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
            return GetStringInTable(key, id => Loader.GetConfigDataST_CN(id)?.Value, id => Loader.GetConfigDataST_EN(id)?.Value, id => Loader.GetConfigDataST_TW(id)?.Value);
        }

        public override string GetStringInStoryStringTable(string key)
        {
            return GetStringInTable(key, id => Loader.GetConfigDataSST_CN(id)?.Value, id => Loader.GetConfigDataSST_EN(id)?.Value, id => Loader.GetConfigDataSST_TW(id)?.Value);
        }

        public override string GetStringInGDBStringTable(string key)
        {
            return GetStringInTable(key, id => Loader.GetConfigDataGDBST_CN(id)?.Value, id => Loader.GetConfigDataGDBST_EN(id)?.Value, id => Loader.GetConfigDataGDBST_TW(id)?.Value);
        }

        /// <summary>
        /// Reads the key's row from the current language's table of one string table (_CN unless
        /// the language is EN or TW).
        /// </summary>
        private string GetStringInTable(string key, Func<int, string> getCN, Func<int, string> getEN, Func<int, string> getTW)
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
                    value = getEN(id);
                    break;
                case "TW":
                    value = getTW(id);
                    break;
                default:
                    value = getCN(id);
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
