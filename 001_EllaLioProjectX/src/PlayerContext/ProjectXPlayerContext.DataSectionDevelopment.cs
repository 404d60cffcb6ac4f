using System;
using EllaLio.ProjectX.Common;

namespace EllaLio.ProjectX.PlayerContext
{
    public partial class ProjectXPlayerContext
    {
        /// <summary>
        /// The development logic block's data container; the development feature keeps no data
        /// of its own on the client (IDevelopmentDataContainer asks for none).
        /// </summary>
        [Serializable]
        public class DataSectionDevelopment : DataSection, IDevelopmentDataContainer
        {
        }

        private readonly DataSectionDevelopment m_dsDevelopment = new DataSectionDevelopment();

        public IDevelopmentDataContainer GetDevelopmentDC()
        {
            return m_dsDevelopment;
        }
    }
}
