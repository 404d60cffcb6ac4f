using System;
using System.Collections.Generic;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Protocol;

namespace EllaLio.ProjectX.PlayerContext
{
    public partial class ProjectXPlayerContext
    {
        /// <summary>
        /// The box cracking (decoding) slots: how many slots there are, the boxes queued (the
        /// first one is being cracked between the start and end time) and the cracked boxes whose
        /// reward is still to be taken. Boxes are named by their item store index.
        /// </summary>
        [Serializable]
        public class DataSectionCrackInfo : DataSection, ICrackDataContainer
        {
            private CrackSlotInfo m_crackSlotInfo;
            private List<int> m_crackedBoxList;

            public DataSectionCrackInfo()
            {
                m_crackSlotInfo = new CrackSlotInfo();
                if (m_crackSlotInfo.m_inQueueItemIndexList == null)
                {
                    m_crackSlotInfo.m_inQueueItemIndexList = new List<int>();
                }
                m_crackedBoxList = new List<int>();
            }

            /// <summary>
            /// The slots, the queue with its times (ticks) and the cracked boxes, as the server
            /// keeps them.
            /// </summary>
            public void InitPlayerCrackInfo(DSPlayerCrackInfoNtf msg)
            {
                m_crackSlotInfo.m_availableSlotCount = msg.AvailableSlotCount;
                m_crackSlotInfo.m_inQueueItemIndexList = new List<int>(msg.InQueueItemIndexList);
                m_crackSlotInfo.m_startTime = new DateTime(msg.StartTime);
                m_crackSlotInfo.m_endTime = new DateTime(msg.EndTime);
                m_crackedBoxList = new List<int>(msg.CrackedBoxList);
                SetVersion((ushort)msg.Version);
            }

            public CrackSlotInfo GetCrackSlotInfo()
            {
                return m_crackSlotInfo;
            }

            public void ExtendCrackSlot()
            {
                m_crackSlotInfo.m_availableSlotCount++;
                SetDirty();
            }

            public void CrackSlotQueueAddBox(int boxItemIndex)
            {
                m_crackSlotInfo.m_inQueueItemIndexList.Add(boxItemIndex);
                SetDirty();
            }

            public void UpdateCrackSlotQueue(DateTime startTime, DateTime endTime)
            {
                m_crackSlotInfo.m_startTime = startTime;
                m_crackSlotInfo.m_endTime = endTime;
                SetDirty();
            }

            public void CrackSlotQueueRemoveBox(int boxItemIndex)
            {
                SetDirtyWhen(m_crackSlotInfo.m_inQueueItemIndexList.Remove(boxItemIndex));
            }

            public List<int> GetCrackedBoxList()
            {
                return m_crackedBoxList;
            }

            public void CrackedBoxAdd(int boxItemIndex)
            {
                m_crackedBoxList.Add(boxItemIndex);
                SetDirty();
            }

            public void CrackedBoxRemove(int boxItemIndex)
            {
                SetDirtyWhen(m_crackedBoxList.Remove(boxItemIndex));
            }
        }
    }
}
