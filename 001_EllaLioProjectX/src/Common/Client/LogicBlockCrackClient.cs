/*
 * Handles box cracking on the client. A store box is suspended into a crack queue slot, a server
 * notice moves the finished box from the queue to the cracked list, and claiming the reward
 * removes the box from the store. Queue and cracked-box data live in m_dc from the base class.
 * This class keeps a UI state list that runs parallel to m_dc's cracked-box list, index for index.
 * Real-money costs arrive already computed and are only deducted here.
 */
using System;
using System.Collections.Generic;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common.Client
{
    public class LogicBlockCrackClient : LogicBlockCrackBase
    {
        /// <summary>
        /// Built lazily by GetCrackedBoxStateList, with one entry per box in
        /// m_dc.GetCrackedBoxList() at the same index, so every add or remove on that list must be
        /// mirrored here.
        /// </summary>
        private List<int> m_CrackedBoxStateList;

        public void CrackSlotExtend(int extendIndex, int realMoneyCost)
        {
            // Negated because ModifyRealMoney takes a signed change: a cost of 50 becomes -50.
            m_lbCharacter.ModifyRealMoney(-1 * realMoneyCost, OperatieLogMoneyChangeType.None);
            ExtendCrackSlot();
        }

        public bool CrackQueueAddBox(int storeItemIndex, int suspendBoxItemIndex, UInt64 suspendBoxItemInstanceId)
        {
            var storeBoxItemInfo = m_lbItemStore.GetItemByIndex(storeItemIndex);
            LBStoreItem suspendItem = null;
            // 尝试挂起放入解锁空位的箱子
            if (!((LogicBlockItemStoreClient)m_lbItemStore).SuspendItem(
                storeBoxItemInfo, 1, ItemSuspendReason.Cracking, suspendBoxItemIndex, suspendBoxItemInstanceId, out suspendItem))
            {
                return false;
            }
            // The queue gets the suspended copy at suspendBoxItemIndex, not the original store
            // item at storeItemIndex.
            var boxItemInfo = m_lbItemStore.GetItemByIndex(suspendBoxItemIndex);
            CrackQueueAddBoxImpl(boxItemInfo);
            return true;
        }

        public void CrackQueueRemoveBox(int boxItemIndex, int resumeBoxItemIndex, UInt64 resumeBoxItemInsId)
        {
            m_dc.CrackSlotQueueRemoveBox(boxItemIndex);

            var boxItemInfo = m_lbItemStore.GetItemByIndex(boxItemIndex);
            LBStoreItem resumeItem = null;
            ((LogicBlockItemStoreClient)m_lbItemStore).ResumeItem(boxItemInfo, 1, resumeBoxItemIndex, resumeBoxItemInsId,
                out resumeItem);
        }

        public void CrackSpeedUpByRealMoney(int realMoneyCost)
        {
            m_lbCharacter.ModifyRealMoney(-1 * realMoneyCost, OperatieLogMoneyChangeType.None);
        }

        public void CrackedBoxGetReward(int boxItemIndex)
        {
            // The state entry is removed at the box's current position before m_dc drops the box,
            // while both lists still line up.
            var idx = m_dc.GetCrackedBoxList().IndexOf(boxItemIndex);
            if (idx >= 0)
            {
                GetCrackedBoxStateList().RemoveAt(idx);
            }
            m_dc.CrackedBoxRemove(boxItemIndex);

            var boxItemInfo = m_lbItemStore.GetItemByIndex(boxItemIndex);
            ((LogicBlockItemStoreClient)m_lbItemStore).RemoveItemDirectly(boxItemInfo, OperateLogItemChangeType.None);
        }

        // 服务器破解箱子时间到, 通知客户端
        public void CrackCompleteNtf(int boxItemIndex)
        {
            // A notice for an empty queue, or for a box that is not queued, changes nothing.
            var crackSlotInfo = GetCrackSlotInfo();
            if (crackSlotInfo.m_inQueueItemIndexList.Count == 0)
            {
                return;
            }
            var idx = crackSlotInfo.m_inQueueItemIndexList.IndexOf(boxItemIndex);
            if (idx == -1)
            {
                return;
            }

            var crackedBoxStateList = GetCrackedBoxStateList();
            m_dc.CrackSlotQueueRemoveBox(boxItemIndex);
            m_dc.CrackedBoxAdd(boxItemIndex);
            crackedBoxStateList.Add((int)UICrackSingleBoxState.CrackSingleBoxState_OnCrackItem);

            // Only completion of the head box restarts the timer; when a later box finishes, the
            // running times stay as they are.
            if (idx != 0)
            {
                return;
            }

            // 这里处理队首箱子完成以后, 队列完全赋值
            if (crackSlotInfo.m_inQueueItemIndexList.Count != 0)
            {
                // The next head's timer starts at the current server time, so a CrackTimeCost of
                // 600 finishes 600 seconds later. A missing item or a cost of 0 returns without
                // touching the queue times.
                int timeCost = 0;
                int firstItemIndex = crackSlotInfo.m_inQueueItemIndexList[0];
                var crackItem = m_lbItemStore.GetItemByIndex(firstItemIndex);
                if (crackItem != null)
                {
                    timeCost = crackItem.GetConfigInfo<ConfigDataCrackBoxInfo>().CrackTimeCost;
                }
                if (timeCost == 0)
                {
                    return;
                }

                var curTime = m_playerCtx.GetCurrServerTime();
                var finishTime = curTime.AddSeconds(timeCost);
                m_dc.UpdateCrackSlotQueue(curTime, finishTime);
            }
            else
            {
                // Both times are set to DateTime.MaxValue when no box is left to crack.
                m_dc.UpdateCrackSlotQueue(DateTime.MaxValue, DateTime.MaxValue);
            }
        }

        public List<int> GetCrackedBoxStateList()
        {
            if (m_CrackedBoxStateList == null)
            {
                m_CrackedBoxStateList = new List<int>();
                for (int i = 0; i < m_dc.GetCrackedBoxList().Count; i++)
                {
                    m_CrackedBoxStateList.Add((int)UICrackSingleBoxState.CrackSingleBoxState_OnCrackItem);
                }
            }

            return m_CrackedBoxStateList;
        }

        public void CrackedAnimationPlay(int boxItemIndex)
        {
            int idx = m_dc.GetCrackedBoxList().IndexOf(boxItemIndex);
            if (idx >= 0)
            {
                m_CrackedBoxStateList[idx] = (int)UICrackSingleBoxState.CrackSingleBoxState_Cracked;
            }
        }
    }
}
