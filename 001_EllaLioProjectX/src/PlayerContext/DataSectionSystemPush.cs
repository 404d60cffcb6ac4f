using System;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;

namespace EllaLio.ProjectX.PlayerContext
{
    public partial class ProjectXPlayerContext
    {
        /// <summary>
        /// The player's push target: the device's OS, its push token and the language pushes are
        /// written in. A new registration replaces the old one.
        /// </summary>
        [Serializable]
        public class DataSectionSystemPush : DataSection, ISystemPushDataContainer
        {
            public ClientOSType m_osType;
            public string m_pushToken;
            public LanguageType m_languageType;

            public void UpdatePlayerSystemPushInfo(ClientOSType osType, string pushToken, LanguageType languageType)
            {
                m_osType = osType;
                m_pushToken = pushToken;
                m_languageType = languageType;
                SetDirty();
            }
        }
    }
}
