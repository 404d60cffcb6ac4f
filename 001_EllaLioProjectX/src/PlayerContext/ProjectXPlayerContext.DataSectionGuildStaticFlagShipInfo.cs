using System.Collections.Generic;
using EllaLio.ProjectX.Common;

namespace EllaLio.ProjectX.PlayerContext
{
    public partial class ProjectXPlayerContext
    {
        public partial class DataSectionGuildStaticFlagShipInfo
        {
            /// <summary>
            /// The bufs the flagship keeps while its captain is offline, held in the ship's info.
            /// </summary>
            public void UpdateOffLineBufList(List<OffLineBufInfo> offLineBufList)
            {
                m_shipInfo.m_offLineBufList = offLineBufList ?? new List<OffLineBufInfo>();
            }

            public List<OffLineBufInfo> GetOffLineBufList()
            {
                if (m_shipInfo.m_offLineBufList == null)
                {
                    m_shipInfo.m_offLineBufList = new List<OffLineBufInfo>();
                }
                return m_shipInfo.m_offLineBufList;
            }
        }
    }
}
