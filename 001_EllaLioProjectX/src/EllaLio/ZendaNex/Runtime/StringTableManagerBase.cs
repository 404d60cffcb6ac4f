namespace EllaLio.ZendaNex.Runtime
{
    /// <summary>
    /// Looks texts up by string key in the string tables of the current language: the default
    /// table, the story table and the galaxy (GDB) table. GameManager makes the game's manager,
    /// named by StringTableSetting.StringTableManagerTypeDNName, once the config data has loaded;
    /// the game's class reads its tables from that config data.
    /// </summary>
    public abstract class StringTableManagerBase
    {
        protected ConfigData.ClientConfigDataLoaderBase m_configDataLoader;
        protected string m_currLocalization;

        public virtual bool Initlize(ConfigData.ClientConfigDataLoaderBase configDataLoader, string localization)
        {
            m_configDataLoader = configDataLoader;
            m_currLocalization = localization;
            return m_configDataLoader != null;
        }

        /// <summary>
        /// Later lookups read the tables of this language.
        /// </summary>
        public virtual void SetLocalization(string localization)
        {
            m_currLocalization = localization;
        }

        public string CurrLocalization
        {
            get { return m_currLocalization; }
        }

        public abstract string GetStringInDefaultStringTable(string key);

        public abstract string GetStringInStoryStringTable(string key);

        public abstract string GetStringInGDBStringTable(string key);
    }
}
